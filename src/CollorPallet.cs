/*
 * Tints this object's sprite once at start by its tag, with yellow, green and red taking entries
 * 0, 1 and 2 of colorSet2, so red needs at least three colors.
 */
using UnityEngine;


public class CollorPallet : MonoBehaviour {

    public Color[] colorSet1;
    public Color[] colorSet2;
    public Color[] colorSet3;
    public Color[] colorSet4;

    void Start()
    {
        // Any other tag leaves the sprite's color unchanged.
        if (this.tag == "yellow")
        {
            gameObject.GetComponent<SpriteRenderer>().color = colorSet2[0];
        }
        if (this.tag == "green")
        {
            gameObject.GetComponent<SpriteRenderer>().color = colorSet2[1];
        }
        if (this.tag == "red")
        {
            gameObject.GetComponent<SpriteRenderer>().color = colorSet2[2];
        }
    }

    void Update()
    {
    }
}
