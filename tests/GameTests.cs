/*
 * Runs the whole game through Host with no real clock. Each test starts from a reset world on the
 * title after one frame, presses Fire1 or terminal keys through Program.Key, steps frames of 0.02
 * s and checks objects, static scores, shown texts, analytics events and the play log. Start
 * clicks a mode button and runs until the lane loads. Round fixes the aim after a given number of
 * frames, then the power, then runs until the next scene loads. Static state in BowlingBall,
 * PinScore and titlescript outlives scenes and tests, so the constructor sets it back before
 * registering the scenes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

/// <summary>The game as Player/ builds its scenes, from the title of a newly started program.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this setup runs before every one.
    /// </summary>
    public GameTests()
    {
        Host.Reset();
        // The arrow-key test starts from this speed of 4, and the power test starts from this
        // power of 0.
        BowlingBall.MeterSpeed = 4;
        BowlingBall.PowerGageNum = 0;
        BowlingBall.gamecount = 0;
        BowlingBall.challengeFlag = false;
        PinScore.totalpinscore = 0;
        Program.Register();
        Host.Load(0);
        // One frame gives the title's components Awake and Start. It also moves timeSinceLevelLoad
        // past 0, which Program.Key requires before it clicks a title button.
        Host.Step();
    }

    /// <summary>
    /// Letters pass the default ConsoleKey, so for them only the character counts; arrows and
    /// Escape pass '\0' or the escape char with their key.
    /// </summary>
    static void Key(char c, ConsoleKey key = default) => Program.Key(new ConsoleKeyInfo(c, key, false, false, false));

    /// <summary>
    /// Fire1 is held only in the first of the frames, because Host clears pressed input at the end
    /// of every Step.
    /// </summary>
    static void Press(int frames = 1)
    {
        Host.Press("Fire1");
        Host.Step(frames);
    }

    /// <summary>Runs on until the next scene loads.</summary>
    static void Next()
    {
        // Host.Load sets the load time to the current time, so timeSinceLevelLoad drops to 0 in
        // the frame a new scene loads and the loop stops there. The cap of 1000 frames (20 s) ends
        // a run in which no scene ever loads.
        for (int i = 0; i < 1000 && Time.timeSinceLevelLoad > 0; i++) Host.Step();
    }

    /// <summary>A mode button clicked on the title, on to its lane.</summary>
    static void Start(char mode)
    {
        Key(mode);
        Next();
    }

    /// <summary>One round: the aim fixed that many frames after the lane loaded, the power 0.2 s later, on to the next scene.</summary>
    static void Round(int aim = 330)
    {
        // Press(10) holds Fire1 for one frame and then runs 9 more, so the power press comes 10
        // frames, or 0.2 s, after the aim press.
        Host.Step(aim);
        Press(10);
        Press();
        Next();
    }

    static GameObject Ball => GameObject.Find("Ball");

    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Fact]
    public void ANormalGameHasTenRoundsThenTheResultThenTheTitle()
    {
        Start('N');
        int[] hits = new int[10];
        for (int round = 0; round < 10; round++)
        {
            // Alternating aims of 330 and 200 frames give a known spread of hits that sums to 80
            // below.
            Round(round % 2 == 0 ? 330 : 200);
            hits[round] = PinScore.pinscore;
            Assert.Equal(round < 9 ? "Bowling" : "Result", Application.loadedLevelName);
        }
        // ScoreStrings keeps each round's hits as text under the round's index, 0 to 9.
        Assert.Equal(hits.Select(h => h.ToString()), Enumerable.Range(0, 10).Select(r => ScoreBoardScript.ScoreStrings[r]));
        Assert.Equal(80, hits.Sum());
        Host.Step();
        // One more frame lets the result's Text show the total.
        Assert.Equal("スコア：80", Shown("ResultText"));
        (string name, var data) = Analytics.events.Last();
        Assert.Equal("ok", name);
        Assert.Equal("Normal", data["Mode"]);
        Assert.Equal(80, data["TotalScore"]);
        Press();
        Assert.Equal(3, Application.loadedLevel);
        // Only the second press on the result leaves it for the title.
        Press();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TheThrowFixesTheAimThenLaunchesAlongItAndCountsThePinsItKnocksOff()
    {
        Start('N');
        Transform ball = Ball.transform, needle = GameObject.Find("Needle").transform, gauge = GameObject.Find("PowerGauge").transform;
        Host.Step(100);
        float yaw = ball.eulerAngles.y;
        Host.Step(99);
        // The aim still sweeps before any press: the yaw has grown over the 99 frames.
        Assert.True(ball.eulerAngles.y > yaw);
        // The needle turns about z by -4 times the ball's yaw.
        Assert.Equal(-4 * ball.eulerAngles.y, needle.eulerAngles.z, 3);
        Press(50);
        yaw = ball.eulerAngles.y;
        Assert.Equal(yaw, ball.eulerAngles.y);
        Assert.InRange(gauge.localScale.y, 0.01f, 6);
        // The second press launches the ball, yet the velocity stays zero until the next frame
        // runs.
        Press(25);
        Rigidbody body = Ball.GetComponent<Rigidbody>();
        BowlingBall bowling = Ball.GetComponent<BowlingBall>();
        Assert.True(bowling.CircleParticle.isPlaying);
        Assert.Same(bowling.KyuPinSE, Ball.GetComponent<AudioSource>().lastOneShot);
        Assert.Equal(Vector3.zero, body.velocity);
        Host.Step();
        // The heading of the horizontal velocity, atan2(x, z) in degrees, equals the fixed yaw.
        Assert.Equal(yaw, Math.Atan2(body.velocity.x, body.velocity.z) * 180 / Math.PI, 3);
        // This speed fits one AddForce of (20 + 10·gauge y)·100 on the mass of 6 over one step.
        // With a gauge y of 3, that is 5000 / 6 · 0.02 ≈ 16.7.
        Assert.Equal((20 + 10 * gauge.localScale.y) * 100 / 6 * Time.deltaTime, Math.Sqrt(body.velocity.x * body.velocity.x + body.velocity.z * body.velocity.z), 3);

        Host.Step(250);
        GameObject[] pins = Host.All<PinJudge>().Select(p => p.gameObject).ToArray();
        // The physics has no rotation, so a knocked pin shows only by its centre dropping below
        // its standing height of 0.5.
        GameObject[] fallen = pins.Where(p => p.transform.position.y < 0.5f).ToArray();
        Assert.Equal(6, fallen.Length);
        Assert.Equal(6, PinScore.pinscore);
        Assert.Equal("6HIT!", Shown("ScoreText"));
        // Each fallen pin played its sound once, and no standing pin played it.
        Assert.All(pins, p => Assert.Equal(fallen.Contains(p) ? 1 : 0, p.GetComponent<AudioSource>().oneShots));
    }

    [Fact]
    public void TheWallTriggerSwitchesToTheSubCameraAndRemovesTheMeterThenTheWallStopsTheRoll()
    {
        Start('N');
        Host.Step(330);
        Press(10);
        Press();
        Camera main = GameObject.Find("Main Camera").GetComponent<Camera>(), sub = GameObject.Find("subCamera").GetComponent<Camera>();
        // The wait is capped at 300 frames (6 s) for the sub camera to turn on.
        for (int i = 0; i < 300 && !sub.enabled; i++) Host.Step();
        Assert.False(main.enabled);
        Assert.All(new[] { "Needle", "PowerGauge", "ExplainPanel", "MeterSlider", "blackGauge", "MeterObject", "PowerText" }, name => Assert.Null(GameObject.Find(name)));
        AudioSource roll = Ball.GetComponent<AudioSource>();
        Assert.True(roll.isPlaying);
        // Within 25 frames of the trigger, the wall stops the ball and its rolling sound.
        Host.Step(25);
        Assert.False(roll.isPlaying);
    }

    [Fact]
    public void ThePlayLogGetsTheHeaderAtAGamesStartARowAtTheFirstPressAndAFullRowAtTheRoundsEnd()
    {
        string log = Application.dataPath + "Log.csv";
        // The log is deleted first, so the lines read below come from this game alone.
        File.Delete(log);
        Start('N');
        Round();
        Host.Step();
        string[] lines = File.ReadAllLines(log);
        Assert.Equal(4, lines.Length);
        Assert.Equal("TotalTime,GameTime,DeltaTime,PushCount,Score,TotalScore,Angle,Power,GameCount,Bowling,challenge:False", lines[1]);
        string[] push = lines[2].Split(','), end = lines[3].Split(',');
        // PushCount is never reset between tests, so the row is checked against its current value:
        // the row at the first press has one press fewer than the round's final row.
        Assert.Equal(new[] { "7.14", "6.62", "6.62", (titlescript.PushCount - 1).ToString() }, push);
        Assert.Equal(new[] { titlescript.PushCount.ToString(), "10", "10" }, end[3..6]);
        Assert.Equal("1", end[8]);
    }

    [Fact]
    public void ExtremeBowlingReloadsAfterEveryRoundPastTheTenth()
    {
        Start('X');
        for (int round = 0; round < 11; round++)
        {
            Round();
            Assert.Equal("ExtremeBowling", Application.loadedLevelName);
        }
        // ExtremeBowling never goes to the result, so the round count passes ten and the eleventh
        // round's hits go under index 10.
        Assert.Equal(11, BowlingBall.gamecount);
        Assert.Equal("10", ScoreBoardScript.ScoreStrings[10]);
    }

    [Fact]
    public void AModeButtonLoadsItsSceneAfterItsSoundAndEscapeGoesBackThenQuits()
    {
        // The lowercase letter works because Program.Key upper-cases it.
        Key('n');
        Assert.True(GameObject.Find("NormalButton").GetComponent<AudioSource>().isPlaying);
        Host.Step(24);
        Assert.Equal(0, Application.loadedLevel);
        Host.Step(2);
        // The scene loads between 25 and 26 frames after the click, about 0.5 s, while the
        // button's sound plays.
        Assert.Equal(1, Application.loadedLevel);
        // Round(1) fixes the aim one frame after the lane loads.
        Round(1);
        Host.Step();
        // Exactly one copy of the music object exists in the lane.
        Assert.Single(Host.All<Transform>(), t => t.name == "BGMObject(Clone)");
        Key('\u001b', ConsoleKey.Escape);
        Host.Step();
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(Host.quit);
        Host.Step();
        // Back on the title, the lane's music copy is gone.
        Assert.DoesNotContain(Host.All<Transform>(), t => t.name == "BGMObject(Clone)");
        Key('\u001b', ConsoleKey.Escape);
        Host.Step();
        Assert.True(Host.quit);
    }

    [Fact]
    public void TheArrowKeysSetTheMeterSpeedWithinOneToTenAndTheAimSweepFollows()
    {
        Transform slider = GameObject.Find("MeterSpeedSlider").transform;
        // Starting from 4, seven Up presses would reach 11 without the limit but stop at 10.
        // Twelve Down presses stop at 1, and nine Up presses climb from 1 to 10 again.
        foreach ((ConsoleKey key, int times, int speed) in new[] { (ConsoleKey.UpArrow, 7, 10), (ConsoleKey.DownArrow, 12, 1), (ConsoleKey.UpArrow, 9, 10) })
        {
            for (int i = 0; i < times; i++)
            {
                Key('\0', key);
                Host.Step();
            }
            Assert.Equal(speed, BowlingBall.MeterSpeed);
            Assert.Equal(speed.ToString(), Shown("MeterSpeedText"));
            Assert.Equal(speed / 10f, slider.localScale.y, 3);
        }
        Start('N');
        Host.Step(50);
        // At speed 10, the ball's yaw is back within 0.1 of 0 after 50 frames.
        Assert.Equal(0, Ball.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void ThePowerButtonsSetPowerGageNumWithinZeroToTenAndTheLanesGaugeStartsFromIt()
    {
        Transform gauge = GameObject.Find("PowerGauge").transform;
        foreach ((char key, int times, int power) in new[] { ('+', 11, 10), ('-', 12, 0), ('+', 3, 3) })
        {
            // The power buttons are called directly, so every press counts even before the frame
            // runs.
            for (int i = 0; i < times; i++) Key(key);
            Host.Step();
            Assert.Equal(power, BowlingBall.PowerGageNum);
            Assert.Equal(power.ToString(), Shown("PowerText"));
            Assert.Equal(power / 10f, gauge.localScale.y, 3);
        }
        Start('N');
        Host.Step();
        // The lane's gauge starts at PowerGageNum / 10, here 3 / 10.
        Assert.Equal(0.3f, GameObject.Find("PowerGauge").transform.localScale.y, 3);
    }

    [Fact]
    public void AChallengeGoesOnWhileTheChallengePinFallsAndTheTotalRisesAndANewGameStartsAfresh()
    {
        Start('C');
        Host.Step(10);
        LineRenderer line = Ball.GetComponent<LineRenderer>();
        Assert.True(line.enabled);
        Assert.Equal(Ball.transform.position, line.positions[0]);
        // The guide line runs from the ball to radiusChart at the ball's yaw and a length of 5.
        Assert.Equal(Ball.GetComponent<BowlingBall>().radiusChart(Ball.transform.eulerAngles.y, 5), line.positions[1]);
        // An aim after 320 frames brings down the challenge pin, so the challenge goes on to
        // another lane. An aim after 100 frames misses it and ends the game.
        Round(320);
        Assert.Equal("Bowling", Application.loadedLevelName);
        Round(100);
        Assert.Equal("Result", Application.loadedLevelName);
        Host.Step();
        Assert.Equal("ラウンド1までクリア！\n 合計スコア: 11", Shown("ResultText"));
        (string name, var data) = Analytics.events.Last();
        Assert.Equal("ok", name);
        Assert.Equal("Challenge", data["Mode"]);
        Assert.Equal(1, data["Round"]);
        Assert.Equal(11, data["TotalScore"]);

        Press();
        // Leaving the result and waiting a frame brings the title back. The Normal button then
        // resets the count, total and rotation value set by the challenge.
        Press(2);
        Start('N');
        Host.Step();
        Assert.Equal(0, BowlingBall.gamecount);
        Assert.Equal(0, PinScore.totalpinscore);
        Assert.Equal(4, BowlingBall.challengeRotVal);
        Assert.False(Ball.GetComponent<LineRenderer>().enabled);
    }
}
