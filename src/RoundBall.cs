using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game state on the ball: the start menu, the fall, the continue and the restart. Colliders reads
/// and sets its public members; the row and the buttons are reached through colliders.
/// </summary>
public class RoundBall : MonoBehaviour {

    public GameObject loader; //Крутящийся кружок загрузки рекламы.
    public Animation ouch; //Попап, на нем же текст.
    public GameObject start_game; //Начальное меню.
    public Text tap_to_play; //Надпись "нажми для начала игры".
    public Colliders colliders; //Плиты и кнопки.
    public bool first_time = true; //Первый запуск, показываем меню.
    public bool canPlay; //Идет игра.
    public float time_elapsed; //Секунды игры с последнего нажатия кнопки рекламы.
    public int fail_count; //Падения с последнего нажатия кнопки рекламы.
    public bool in_position; //Кнопка перезапуска на своем месте.
    private Vector2 start_pos; //Стартовая позиция мяча.
    private Vector2 restart_pos; //Место кнопки перезапуска на сцене.

    /// <summary>
    /// restart_pos is read from the scene, so the button must be placed before Start.
    /// </summary>
    void Start () {
        start_pos = transform.position;
        restart_pos = colliders.restart.transform.position;
        HideButtons();
    }

    void Update () {
        if (canPlay)
        {
            time_elapsed += Time.deltaTime;
            // With the row at y -5, the game is lost once the ball is below -7.
            if (transform.position.y < colliders.boxes.transform.position.y - 2) //мяч упал в пропасть
            {
                canPlay = false;
                fail_count++;
                if (colliders.click_count > PlayerPrefs.GetInt("Top Score"))
                    PlayerPrefs.SetInt("Top Score", colliders.click_count); //новый рекорд
                colliders.restart.transform.position = new Vector2(restart_pos.x, restart_pos.y - 10); //кнопка выезжает снизу
                colliders.restart.SetActive(true);
                colliders.heart.SetActive(colliders.heart.GetComponent<CircleCollider2D>().enabled); //сердечко, если продолжение еще не использовано
                // fail_count and time_elapsed are not reset here, so the count carries across
                // restarts.
                colliders.videoAd.SetActive(fail_count >= 3 || time_elapsed >= 60);
            }
        }
        else if (colliders.restart.activeSelf && !in_position) //кнопка перезапуска едет на место
        {
            // Each frame covers deltaTime*speed of the rest, 1/6 at 60 fps and speed 10. Starting
            // 10 below, it is within 0.1 after 26 frames.
            colliders.restart.transform.position = Vector2.Lerp(colliders.restart.transform.position, restart_pos, Time.deltaTime * colliders.speed);
            if (colliders.restart.transform.position.y > restart_pos.y - 0.1)
            {
                colliders.restart.transform.position = restart_pos;
                in_position = true;
            }
        }
    }

    public void Continue () {
        transform.position = start_pos; //мяч на старт
        rigidbody2D.velocity = Vector2.zero;
        canPlay = true;
        // Cleared so that the next fall slides the button in again.
        in_position = false;
        HideButtons();
    }

    public void Restart () {
        colliders.click_count = 0; //счет с нуля
        colliders.boxes.transform.position = new Vector2(0, -5); //плиты на старт
        colliders.heart.GetComponent<CircleCollider2D>().enabled = true; //снова можно продолжить
        // Runs last, after the score and the row are reset.
        Continue();
    }

    void HideButtons () {
        colliders.restart.SetActive(false);
        colliders.heart.SetActive(false);
        colliders.videoAd.SetActive(false);
    }
}
