/*
 * Drives the game only through Program's Scene, Frame, Tap and Wait, then checks the public state
 * of the ball, the row, the buttons and the saved top score. xUnit makes a new instance for each
 * test, so the constructor gives every test an empty PlayerPrefs file and a freshly built scene.
 * Helpers such as Play and Fall chain taps and waits into the usual sequences: leave the menu,
 * then move the row until the ball is over a pit.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the scene list, Input and PlayerPrefs.txt: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

    /// <summary>
    /// Scene replaces the ball, so the component is looked up again on each read.
    /// </summary>
    RoundBall round_ball { get { return Program.ball.GetComponent<RoundBall>(); } }

    public GameTests () {
        // File.Delete does not throw when the file is missing, so the first test starts cleanly as
        // well.
        File.Delete("PlayerPrefs.txt");
        Program.Scene();
    }

    /// <summary>
    /// (20,20) lies outside every button's radius, so this tap only counts as a game tap.
    /// </summary>
    static void Play () { //первое нажатие: с меню в игру
        Program.Tap(20, 20);
    }

    /// <summary>
    /// Four taps move the row to x = 10, which puts pit place 4 under the ball. Three seconds (180
    /// frames) give it time to fall below the row.
    /// </summary>
    static void Fall () { //четыре шага, мяч над пропастью
        for (int i = 0; i < 4; i++)
            Program.Tap(20, 20);
        Program.Wait(3);
    }

    [Fact]
    public void TilesTakeTheColourOfTheirTag () {
        Color[] set = Program.tiles[0].GetComponent<CollorPallet>().colorSet2;
        Assert.Equal(set[0], Program.tiles[0].GetComponent<SpriteRenderer>().color); // yellow
        Assert.Equal(set[1], Program.tiles[1].GetComponent<SpriteRenderer>().color); // green
        Assert.Equal(set[2], Program.tiles[2].GetComponent<SpriteRenderer>().color); // red
        GameObject other = new GameObject("other");
        other.AddComponent<SpriteRenderer>().color = new Color(0, 0, 1);
        other.AddComponent<CollorPallet>().colorSet2 = set;
        other.SendMessage("Start");
        Assert.Equal(new Color(0, 0, 1), other.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void BallBouncesAtHalfItsFallingSpeedTimesBouncePowerAndIsCapped () {
        Rigidbody2D body = Program.ball.GetComponent<Rigidbody2D>();
        float falling = 0;
        // The loop stops at the first upward speed, so falling holds the last downward speed
        // before the bounce.
        for (int i = 0; i < 120 && body.velocity.y <= 0; i++) //не больше двух секунд
        {
            falling = body.velocity.y;
            Program.Frame();
        }
        // Half of bouncePower 2 is 1, so the upward speed equals that last falling speed.
        Assert.Equal(-falling * 0.5f * 2, body.velocity.y);
        Assert.Equal(-4.5f, Program.ball.transform.position.y);

        // The magnitude is 500, and the expected (120,-160) has the same direction at length 200:
        // 300/500·200 = 120.
        body.velocity = new Vector2(300, -400);
        Program.ball.SendMessage("FixedUpdate");
        Assert.Equal(120, body.velocity.x, 3);
        Assert.Equal(-160, body.velocity.y, 3);
    }

    [Fact]
    public void FirstTapLeavesTheStartMenu () {
        Program.Wait(1);
        Assert.False(round_ball.canPlay);
        Play();
        Assert.True(round_ball.canPlay);
        Assert.False(round_ball.start_game.activeSelf);
        Assert.False(round_ball.tap_to_play.gameObject.activeSelf);
    }

    [Fact]
    public void EachTapSlidesTheRowOneStepAndTheHintDrifts () {
        Play();
        Program.Tap(20, 20);
        Program.Tap(20, 20);
        Assert.True(Program.colliders.tap_to_move.rectTransform.anchoredPosition.x > 0);
        Program.Wait(1);
        // The first tap only leaves the menu, so two steps of 2.5 put the row at x = 5.
        Assert.Equal(5, Program.boxes.transform.position.x);
    }

    [Fact]
    public void HintIsHiddenOnceTopScoreIsAboveTen () {
        // This is set before Scene so that the Start methods read 11.
        PlayerPrefs.SetInt("Top Score", 11);
        Program.Scene();
        Assert.False(Program.colliders.tap_to_move.gameObject.activeSelf);
    }

    [Fact]
    public void FallStopsTheGameSlidesTheRestartButtonUpAndSavesTopScore () {
        Play();
        Fall();
        Assert.False(round_ball.canPlay);
        Assert.True(round_ball.in_position);
        Assert.Equal(2, Program.colliders.restart.transform.position.y);
        Assert.True(Program.colliders.heart.activeSelf);
        Assert.False(Program.colliders.videoAd.activeSelf);
        // The score 4 comes from the four taps in Fall and is read back from the file after the
        // rebuild.
        Program.Scene(); //следующий запуск
        Assert.Equal(4, PlayerPrefs.GetInt("Top Score"));
    }

    [Fact]
    public void VideoAdButtonShowsAfterSixtySecondsOfPlay () {
        Play();
        // 59 seconds plus the 3 seconds of Fall passes 60.
        round_ball.time_elapsed = 59;
        Fall();
        Assert.True(Program.colliders.videoAd.activeSelf);
    }

    [Fact]
    public void HeartContinuesWithTheSameScoreAndRowOnceAGame () {
        Play();
        Fall();
        Program.Tap(-3, 2);
        Assert.True(round_ball.canPlay);
        Assert.Equal(0, Program.ball.transform.position.y);
        Assert.Equal(4, Program.colliders.click_count);
        // The row was left at x = 10, so the ball drops into the same pit.
        Program.Wait(3); //снова в пропасть
        Assert.False(round_ball.canPlay);
        Assert.False(Program.colliders.heart.activeSelf);
    }

    [Fact]
    public void RestartWaitsForTheButtonInPlaceThenStartsAfresh () {
        Play();
        for (int i = 0; i < 4; i++)
            Program.Tap(20, 20);
        // Frames are stepped one at a time so that the next tap lands while the restart button is
        // still sliding up.
        for (int i = 0; i < 180 && round_ball.canPlay; i++) //до падения
            Program.Frame();
        Program.Tap(20, 20);
        Assert.False(round_ball.canPlay);
        // One second is enough for the button to reach its place.
        Program.Wait(1);
        Program.Tap(20, 20);
        Assert.True(round_ball.canPlay);
        Assert.Equal(0, Program.colliders.click_count);
        Assert.Equal(0, Program.boxes.transform.position.x);
    }

    [Fact]
    public void HeartIsOfferedAgainAfterRestart () {
        Play();
        Fall();
        Program.Tap(-3, 2); //продолжение
        Program.Wait(3);
        Program.Tap(0, 2); //перезапуск
        Fall();
        Assert.True(Program.colliders.heart.activeSelf);
    }

    [Fact]
    public void VideoAdButtonRetriesThenTimesOutAndIgnoresTaps () {
        Play();
        Fall();
        Program.Tap(0, 2);
        Fall();
        Program.Tap(0, 2);
        // This is the third fall since the ad button was last pressed.
        Fall();
        Assert.True(Program.colliders.videoAd.activeSelf);
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Stdout is captured to check the lines the ad and analytics stubs print.
        Console.SetOut(output);
        Program.Tap(3, 2);
        Assert.False(Program.colliders.videoAd.activeSelf);
        Assert.True(round_ball.loader.activeSelf);
        Program.Tap(0, 2); //пока грузится, нажатия не работают
        Assert.False(round_ball.canPlay);
        Assert.Equal("10", Program.colliders.timer.text);
        // The wait is longer than the 10-second timer shown above.
        Program.Wait(10.5f);
        Console.SetOut(console);
        Assert.False(round_ball.loader.activeSelf);
        Assert.True(round_ball.ouch.isPlaying);
        Assert.Equal("can't find your reward", round_ball.ouch.GetComponent<Text>().text);
        string log = output.ToString();
        Assert.Contains("Chartboost: rewarded video", log);
        Assert.Contains("Unity Ads", log);
        Assert.Contains("Chartboost: interstitial", log);
        Assert.Equal(4, log.Split('\n').Count(l => l.StartsWith("Analytics")));
    }
}
