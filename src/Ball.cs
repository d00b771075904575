/*
 * Caps the ball's speed each physics step and, on collision, sets its vertical velocity from the
 * value saved before impact.
 */
using UnityEngine;

public class Ball : MonoBehaviour {


	public Vector2 movement;
	public float velY;

	public float bouncePower = 1;
	public float minVelBounce = 2;
	public float maxSpeed = 200f;

	void Start () {
	
	}
	
	void FixedUpdate () {
	
		if(rigidbody2D.velocity.magnitude > maxSpeed)
		{
			rigidbody2D.velocity = rigidbody2D.velocity.normalized * maxSpeed;		
		}
		
		movement = rigidbody2D.velocity;
		velY = rigidbody2D.velocity.y;
	}
	
	void OnCollisionEnter2D(Collision2D colObj)
	{
		// velY is the y velocity from the last FixedUpdate, so -10 with bouncePower 1 becomes 5.
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,velY*-1 * 0.5f * bouncePower);
	}
	

}
