using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using ChartboostSDK;

/// <summary>
/// This reads taps, moves the platform row one step per tap, handles the buttons after a fall, and
/// runs the ad retry countdown.
/// </summary>
public class Colliders : MonoBehaviour {

    private float loading_timer; //Для того, чтоб отчитывать 10 секунд.
    private bool second_attempt = false; //если произошел первый запрос неудачно, будет повторно вызван Unity Ads.
    private bool third_attempt = false; //если с первого и со второго неудачно, то вызывается chartBoost.
    private float step = 2.5f; //Дистанция хождения куба в сторону.
    public float next_pos; //хранит следующую позицию куба.
    public int click_count; //счетчик для отслеживания количества нажатий пользователя.
    private bool move; //флаг хождения в сторону.
    public float push_back; //К-т отбрасывания назад.
    public GameObject boxes; //Объект кубов.
    public float speed; //Скорость хождения.
    public GameObject ball; //Объект персонажа.
    public GameObject restart; //Объект кнопки перезагрузки.
    public GameObject heart; //объект кнопки сердечка.
    public GameObject videoAd; //объект кнопки вызова видео рекламы.
    public Text timer; //Текст таймера вызова рекламы.
    public Text tap_to_move; //Текст наставления для хождений.
    public UnityAdsHelper UnityAd; //Объект для подключения Unity Ads.
    public GoogleAnalyticsV3 analytics; //Объект для подключения Google Analytics.


    // Use this for initialization
    void Start () {
        next_pos = boxes.transform.position.x + step; //задаем на первый кадр следующую позицию относительно стартового.
        loading_timer = 10; //устанавливаем таймер для отсчета вызова рекламы, как в качестве подзаголовка.    
        if (PlayerPrefs.GetInt("Top Score") > 10)
            tap_to_move.gameObject.SetActive(false); //скрываем надпись "нажми для хождения", если рекорд хотя бы 11 уже достигался ранее.
    }
	
	// Update is called once per frame
	void Update () {

            if (ball.GetComponent<RoundBall>().loader.activeSelf == true) //если идет загрузка рекламы
            {
                loading_timer -= Time.deltaTime;
                timer.text = Mathf.RoundToInt(loading_timer).ToString();

                // The timer starts at 10, so the second request fires once about 4 seconds after
                // the ad button, the third at about 8 seconds, and the timeout at 10. Each flag
                // stops its request from repeating every frame.
                if (loading_timer < 6 && !second_attempt) //если с первого вызова ничего не загрузилось...
                {
                    Debug.Log("Second Attempt: ");
                    second_attempt = true; //переводим флаг в true, чтобы только в течение 5 секунд делалась попытка на вторую загрузку.
                    analytics.LogEvent("Rewarded Video Ad Button", "Second Attempt", "Calling for Unity Ads", 1);

                    UnityAdsHelper.ShowAd("rewardedVideoZone", false); //вызываем вторую рекламу
                }

                if (loading_timer < 2 && !third_attempt)
                {
                    Debug.Log("Third Attempt: ");
                    third_attempt = true;
                    analytics.LogEvent("Rewarded Video Ad Button", "Third Attempt", "Calling for Chartboost Static Ad", 1);
                    Chartboost.showInterstitial(CBLocation.Default);
                }

                if (loading_timer <= 0) //Если очень долго грузит рекламу и  не грузится совсем...
                {
                    // The flags stay true here, so later requests only happen after the flags are
                    // cleared by the next press of the ad button.
                    loading_timer = 10; //устанавливаем таймер заново.
                    ball.GetComponent<RoundBall>().loader.SetActive(false); //скрываем загрузочный кружок.
                    ball.GetComponent<RoundBall>().ouch.gameObject.GetComponent<Text>().text = "can't find your reward"; //добавляем текст в попап.
                    ball.GetComponent<RoundBall>().ouch.Play(); //показываем попап.
                    analytics.LogEvent("Rewarded Video Ad Button", "No Ad was displayed", "There were no ads from the servers", 1);
                }
                // While the loader is shown, this return skips the platform movement below, so a
                // slide in progress pauses until the loader hides.
                return;
            }
            else //если ничего не происходит
            {
                if (ball.GetComponent<RoundBall>().first_time == true) //и если это первый запуск
                {
                    if (Input.GetButtonDown("Fire1")) //и была нажата кнопка
                    {
                        ball.GetComponent<RoundBall>().Restart(); //рестартуем игру в RoundBall
                        ball.GetComponent<RoundBall>().first_time = false; //больше видеть меню запуска не нужно
                        ball.GetComponent<RoundBall>().start_game.SetActive(false); //отключаем видимость начального меню
                        ball.GetComponent<RoundBall>().tap_to_play.gameObject.SetActive(false); //выключаем надпись "нажми для начала игры"
                    }
                    // While the start menu is shown, this return also skips the platform movement.
                    return;
                }
                else //если на первый кадр поменяли, что это не первый запуск
                {
                    if (ball.GetComponent<RoundBall>().canPlay == true) //если можно играть
                    {
                        if (Input.GetButtonDown("Fire1"))
                        {
                            move = true; //ого, нажали!!
                            click_count++; //увеличиваем счетчик
                            // The target is absolute, counted from x = 0 rather than from the
                            // start position; for example, the third tap gives 3 * 2.5 = 7.5.
                            next_pos = step * click_count; //задаем следующую позицию, в которую уйдет коробка
                        }
                    }
                    else //если нельзя, значит персонаж упал и нужно показать кнопку перезапуска игры. т.е. сделать ее кликабельнойе
                    {                        
                        // && binds tighter than ||, so the ad button alone being visible is enough
                        // to enter this branch.
                        if (restart.renderer.isVisible && heart.renderer.isVisible || videoAd.renderer.isVisible)
                        {
                            if (Input.GetButtonDown("Fire1"))
                            {
                                Vector3 tempVector = Camera.main.ScreenToWorldPoint(Input.mousePosition); //временный вектор указателя мыши на игровых координатах
                                // A zero-direction ray only returns a collider that contains the
                                // tap point.
                                RaycastHit2D hit = Physics2D.Raycast(tempVector, Vector2.zero); //бросаем луч во временные координаты мыши

                                if (hit)
                                {
                                    if (hit.transform.gameObject.name == "heart") //если нажали на кнопку сердечка...
                                    {
                                        // The collider is turned off so that later taps cannot
                                        // call Continue again.
                                        heart.GetComponent<CircleCollider2D>().enabled = false; //выключаем коллайдер...
                                        ball.GetComponent<RoundBall>().Continue(); //и запускаем продолжение игры
                                    }
                                    else if (hit.transform.gameObject.name == "videoAd") //если нажали на кнопку ад
                                    {
                                        ball.GetComponent<RoundBall>().time_elapsed = 0; //отменяем таймер
                                        ball.GetComponent<RoundBall>().fail_count = 0; //отменяем счетчик файлов
                                        videoAd.SetActive(false); //скрываем кнопку вызова попапа
                                        loading_timer = 10; //новый таймер
                                        Debug.Log("First Attempt: ");
                                        Chartboost.showRewardedVideo(CBLocation.Default); //показываем Chartboost Rewarded Video
                                        ball.GetComponent<RoundBall>().loader.SetActive(true); //включаем видимость крутящегося кружка                                        
                                        // Both flags must be cleared on each press, or a second ad
                                        // session would skip its retry requests.
                                        second_attempt = false; //флаг в false, чтоб работало написанное выше.Смотри if (loading_timer < 6 && !second_attempt)
                                        third_attempt = false; //флаг в false, чтоб работало написанное выше.Смотри if (loading_timer < 2 && !third_attempt)
                                        analytics.LogEvent("Rewarded Video Ad Button", "Clicked", "Click On The Button", 1);
                                    }
                                    else if (ball.GetComponent<RoundBall>().in_position) //если кликнули на плашку и кнопка повтора игры в положении показа, то перезагружаем игру
                                    {
                                        ball.GetComponent<RoundBall>().Restart();
                                    }
                                }
                                else
                                {
                                    // A tap on empty space also restarts once the restart button
                                    // is in position.
                                    if (ball.GetComponent<RoundBall>().in_position) //если кликнули на плашку и кнопка повтора игры в положении показа, то перезагружаем игру
                                    {
                                        ball.GetComponent<RoundBall>().Restart();
                                    }
                                }
                            }
                        }
                        else if (restart.renderer.isVisible && !heart.renderer.isVisible)
                        {
                            if (Input.GetButtonDown("Fire1"))
                            {
                                ball.GetComponent<RoundBall>().Restart();
                            }
                        }

                    }
                }
            }


      

        if (move == true) //если move, значит можно сдвигать плиты
        {
            
            if (tap_to_move.gameObject.activeSelf) //если надпись "нажми для хождения" видна
            {
                // The target is recomputed from the current position each frame, so the label
                // keeps drifting right for as long as the platforms move.
                Vector2 end = new Vector2(tap_to_move.rectTransform.anchoredPosition.x + 55.2173920f,tap_to_move.rectTransform.anchoredPosition.y);
                // The factor Time.deltaTime * speed is the share of the gap covered this frame.
                // For example, speed 10 at 60 fps covers about a sixth of it.
                tap_to_move.rectTransform.anchoredPosition = Vector2.Lerp(tap_to_move.rectTransform.anchoredPosition, end, Time.deltaTime*speed); //вылетает за границу справа
            }
            

            Vector2 end_boxes = new Vector2((click_count * step), -5f);
            boxes.transform.position = Vector2.Lerp(boxes.transform.position, end_boxes, Time.deltaTime * speed);
            // Lerp only closes a share of the gap each frame and never lands exactly, so the slide
            // stops within 0.1 and snaps. The check assumes the platforms move to the right.
            if (boxes.transform.position.x > next_pos - 0.1) //если достигли следующей позиции (с запасом в 0.1), то прекращаем движение
            {
                boxes.transform.position = new Vector2(next_pos, -5);
                move = false; 
            }
        }

        
	}
}
