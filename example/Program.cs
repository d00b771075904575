// The host: does the engine's part with the stand-in of stubs/UnityEngine.cs. It builds the scene
// in code, runs the frames, 60 a second, and reads taps and waits typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

    /// <summary>
    /// Tests and Status reach the ball's Rigidbody2D and RoundBall through this field, so Scene
    /// must have run before either.
    /// </summary>
    public static GameObject ball; //Мяч с Ball и RoundBall.
    public static GameObject boxes; //Ряд плит.
    /// <summary>
    /// Place i belongs at x = row x − 2.5·i. Frame works that out from boxes each time and never
    /// reads the tile's own transform, so moving a tile object alone changes nothing.
    /// </summary>
    public static GameObject[] tiles; //Плиты по местам в ряду, null на месте пропасти.
    public static Colliders colliders;
    /// <summary>
    /// Status divides this by 60 to show seconds: after 90 frames it prints t=1.50.
    /// </summary>
    private static int frames; //Кадров с загрузки сцены.

    /// <summary>
    /// Each call builds a fresh scene; only PlayerPrefs.txt outlives it, which is how the tests
    /// imitate a second launch. Every field that a Start method reads (RoundBall.Start takes the
    /// restart button's position, for one) must be set before the final Send("Start").
    /// </summary>
    public static void Scene () {
        // Send and Physics2D.Raycast walk this list, so objects left from an earlier scene would
        // keep receiving messages and taps.
        GameObject.scene.Clear();
        frames = 0;
        Time.deltaTime = 1f / 60;
        // A tap left over from an earlier scene must not count in the first frame of this one.
        // Input.mousePosition is kept, though.
        Input.fire1 = false;
        Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
        boxes = Make("boxes", 0, -5);
        tiles = new GameObject[20];
        for (int i = 0; i < tiles.Length; i++)
        {
            // Places 4, 9, 14 and 19 stay null, which leaves 16 tiles.
            if (i % 5 == 4)
                continue; //каждое пятое место - пропасть
            tiles[i] = Make("tile " + i, -2.5f * i, -5);
            // Tags repeat every three places: 0 yellow, 1 green, 2 red, 3 yellow, and so on; place
            // 5 is red.
            tiles[i].tag = new[] { "yellow", "green", "red" }[i % 3];
            tiles[i].AddComponent<SpriteRenderer>();
            // The colours are listed in tag order, and the tests expect tile 0, 1 and 2 to end
            // with set[0], set[1] and set[2].
            tiles[i].AddComponent<CollorPallet>().colorSet2 = new[] { new Color(1, 0.9f, 0), new Color(0.2f, 0.8f, 0.2f), new Color(0.9f, 0.1f, 0.1f) };
        }

        ball = Make("ball", 0, 0);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Ball>().bouncePower = 2; //отскок сохраняет высоту
        RoundBall round_ball = ball.AddComponent<RoundBall>();
        round_ball.loader = new GameObject("loader");
        // The loader starts hidden and the status line reports it as loader=False.
        round_ball.loader.SetActive(false);
        round_ball.ouch = new GameObject("ouch").AddComponent<Animation>();
        round_ball.ouch.gameObject.AddComponent<Text>();
        round_ball.start_game = new GameObject("start_game");
        round_ball.tap_to_play = Label("tap_to_play");

        colliders = new GameObject("colliders").AddComponent<Colliders>();
        round_ball.colliders = colliders;
        colliders.boxes = boxes;
        colliders.speed = 10;
        colliders.ball = ball;
        // Each button has a collider of radius 1 at (0,2), (-3,2) and (3,2), so a tap at those
        // points hits it. A tap at (20,20) hits none of them.
        colliders.restart = Button("restart", 0, 2);
        colliders.heart = Button("heart", -3, 2);
        colliders.videoAd = Button("videoAd", 3, 2);
        colliders.timer = Label("timer");
        colliders.tap_to_move = Label("tap_to_move");
        colliders.UnityAd = colliders.gameObject.AddComponent<UnityAdsHelper>();
        colliders.analytics = colliders.gameObject.AddComponent<GoogleAnalyticsV3>();
        Send("Start");
    }

    /// <summary>
    /// Each frame runs FixedUpdate, then gravity, the move and the landing check, then Update. The
    /// fire flag set by Tap is cleared only after Update, so GetButtonDown is true for exactly one
    /// frame.
    /// </summary>
    public static void Frame () {
        Send("FixedUpdate");
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
        Vector2 from = ball.transform.position;
        // At 1/60 s per frame, the downward speed grows by about 0.1635 each frame.
        body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * Time.deltaTime); //гравитация
        Vector2 to = new Vector2(from.x + body.velocity.x * Time.deltaTime, from.y + body.velocity.y * Time.deltaTime);
        // With the row at y = -5, the surface is at -4.5, which is the height a landed ball is
        // snapped to.
        float top = boxes.transform.position.y + 0.5f;
        // Tiles are 2.5 apart and each counts 1.25 to either side, so the only gaps are the null
        // places. With the row at x = 10, the ball at x = 0 is over place 4, which is a pit.
        bool over_tile = Enumerable.Range(0, tiles.Length).Any(i => tiles[i] != null && Math.Abs(to.x - (boxes.transform.position.x - 2.5f * i)) <= 1.25f);
        // A landing counts only when the ball crosses the surface from above within this frame. A
        // ball already below it keeps falling until RoundBall sees it two units under the row.
        if (from.y >= top && to.y < top && over_tile) //мяч упал на плиту
        {
            // The ball is snapped to the surface before the message goes out, so the handler sees
            // it resting there.
            ball.transform.position = new Vector2(to.x, top);
            ball.SendMessage("OnCollisionEnter2D", new Collision2D());
        }
        else
            ball.transform.position = to;
        // Update runs after the move, so RoundBall checks for a fall against this frame's
        // position.
        Send("Update");
        Input.fire1 = false;
        frames++;
    }

    public static void Wait (float seconds) {
        // Seconds are rounded to whole frames: 10.5 s gives 630 frames, and anything under half a
        // frame gives none.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Frame();
    }

    /// <summary>
    /// The stub camera makes screen and world points the same, so x and y are world coordinates.
    /// </summary>
    public static void Tap (float x, float y) {
        Input.mousePosition = new Vector2(x, y);
        Input.fire1 = true;
        Frame();
    }

    /// <summary>
    /// Numbers use invariant formatting, so the output has dots regardless of locale. The popup
    /// field shows the popup's text only while its animation plays, and "-" otherwise.
    /// </summary>
    public static string Status () {
        RoundBall round_ball = ball.GetComponent<RoundBall>();
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:0.00} ball_y={1:0.00} row_x={2:0.00} taps={3} playing={4} restart={5} heart={6} videoAd={7} loader={8} in_position={9} timer={10} popup={11} top={12} hint={13} hint_x={14:0.0}",
            frames / 60f, ball.transform.position.y, boxes.transform.position.x, colliders.click_count, round_ball.canPlay,
            colliders.restart.activeSelf, colliders.heart.activeSelf, colliders.videoAd.activeSelf, round_ball.loader.activeSelf, round_ball.in_position,
            colliders.timer.text, round_ball.ouch.isPlaying ? round_ball.ouch.GetComponent<Text>().text : "-", PlayerPrefs.GetInt("Top Score"),
            colliders.tap_to_move.gameObject.activeSelf, colliders.tap_to_move.rectTransform.anchoredPosition.x);
    }

    static void Main () {
        Scene();
        // The colours are printed once, after the Start methods have run and before any input is
        // read.
        foreach (GameObject tile in tiles.Where(t => t != null)) //цвета плит после CollorPallet.Start
        {
            Color c = tile.GetComponent<SpriteRenderer>().color;
            Console.Write(string.Format(CultureInfo.InvariantCulture, "{0}({1},{2},{3}) ", tile.tag, c.r, c.g, c.b));
        }
        Console.WriteLine();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces count as one separator.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float x, y;
            // A bare "tap" reuses the last tap point, which is (0,0) before any tap.
            if (words.Length == 1 && words[0] == "tap")
                Tap(Input.mousePosition.x, Input.mousePosition.y);
            else if (words.Length == 3 && words[0] == "tap" && Number(words[1], out x) && Number(words[2], out y))
                Tap(x, y);
            else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out x))
                Wait(x);
            else
            {
                // An unreadable line runs no frame and prints no status.
                Console.WriteLine("usage: tap | tap X Y | wait S");
                continue;
            }
            Console.WriteLine(Status());
        }
    }

    static bool Number (string word, out float value) {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static GameObject Make (string name, float x, float y) {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector2(x, y);
        return o;
    }

    static GameObject Button (string name, float x, float y) {
        GameObject button = Make(name, x, y);
        button.AddComponent<SpriteRenderer>();
        button.AddComponent<CircleCollider2D>().radius = 1;
        return button;
    }

    /// <summary>
    /// Text.rectTransform looks up a RectTransform component, so one is added here.
    /// </summary>
    static Text Label (string name) {
        GameObject label = new GameObject(name);
        label.AddComponent<RectTransform>();
        return label.AddComponent<Text>();
    }

    /// <summary>
    /// A copy of the list is walked, because a handler that creates GameObjects adds them to the
    /// scene while the loop runs. Inactive objects get nothing.
    /// </summary>
    static void Send (string message) {
        foreach (GameObject o in GameObject.scene.ToList())
            if (o.activeSelf)
                o.SendMessage(message);
    }
}
