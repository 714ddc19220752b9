/*
 * Drives each small game script through Host, which is reset per test, advances frames with Step
 * and marks a Fire1 press with Press. Each test builds its objects, steps a known number of
 * frames, then checks the positions, values, counts or logs the script should have produced by
 * then. The assertions treat fifty steps as one second. Scene tests register a builder with
 * AddScene and count its calls to detect reloads.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's world is static, as the engine's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmallScriptTests
{
    /// <summary>
    /// Host's world is static, so every test starts from a reset one and cannot see objects left by
    /// another test.
    /// </summary>
    public SmallScriptTests() => Host.Reset();

    /// <summary>
    /// Fire1 is marked before stepping, so the press falls inside the stepped frames and its effect
    /// can be checked right after.
    /// </summary>
    static void Press(int frames = 1)
    {
        Host.Press("Fire1");
        Host.Step(frames);
    }

    [Fact]
    public void BallMoveShuttlesBetweenItsEndsUntilThePress()
    {
        GameObject ball = new GameObject("Ball");
        Rigidbody body = ball.AddComponent<Rigidbody>();
        body.useGravity = false;
        BallMove move = ball.AddComponent<BallMove>();
        move.EndPos = new Vector3(6, 0, 0);
        move.time = 2;
        // Fifty steps bring x to 3, halfway to 6 over time 2; 101 more reach the far end and 50
        // more return to the middle, a shuttle back and forth.
        Host.Step(50);
        Assert.Equal(3, ball.transform.position.x, 2);
        Host.Step(51);
        Assert.Equal(6, ball.transform.position.x);
        Host.Step(50);
        Assert.Equal(3, ball.transform.position.x, 1);
        // Upward velocity is set just before the press so the last check shows the press cleared
        // it.
        body.velocity = Vector3.up;
        Press();
        float held = ball.transform.position.x;
        Host.Step(50);
        Assert.Equal(held, ball.transform.position.x);
        Assert.Equal(0, body.velocity.y);
    }

    [Fact]
    public void BarCtrlSweepsTheSliderUntilThePress()
    {
        Slider slider = new GameObject("Slider").AddComponent<Slider>();
        new GameObject("Bar").AddComponent<BarCtrl>();
        // Sampling once per step over 300 steps, a peak near 1.5 with both ends near 0 shows one
        // sweep up and back down.
        float[] values = Enumerable.Range(0, 300).Select(_ => { Host.Step(); return slider.value; }).ToArray();
        Assert.Equal(1.5, values.Max(), 1);
        Assert.True(values.Min() > -0.02f && values[^1] < 0.1f);
        Press();
        float held = slider.value;
        Host.Step(50);
        Assert.Equal(held, slider.value);
    }

    [Fact]
    public void DrowLineAddsAVertexAFrameAndStartsAgainAfter401()
    {
        LineRenderer line = new GameObject("Line").AddComponent<LineRenderer>();
        line.gameObject.AddComponent<DrowLine>().lr = line;
        // One vertex per step: index 90 sits at x -109 and y 80, which fits x = -199 + i and y =
        // 80·sin(i°), since sin 90° = 1.
        Host.Step(91);
        Assert.Equal(91, line.positions.Length);
        Assert.Equal(new Vector3(-109, 80, 0), line.positions[90]);
        // 402 steps in all: past 401 the line restarts, and its single vertex is back at x -199
        // with y taken from angle 401.
        Host.Step(311);
        Assert.Single(line.positions);
        Assert.Equal(-199, line.positions[0].x);
        Assert.Equal(80 * Mathf.Sin(401 * Mathf.Deg2Rad), line.positions[0].y, 3);
    }

    [Fact]
    public void ParticleCreateMakesOneAtStartThenOneEveryOneToThreeSeconds()
    {
        new GameObject("Spawner").AddComponent<ParticleCreate>().particlePrefab = Host.Prefab("Particle");
        int made = 0, last = 0;
        // The first clone must appear on step 1 and each later one 50 to 151 steps after the
        // previous, one to three seconds with a step of slack; 1000 steps then give at least
        // seven.
        for (int frame = 1; frame <= 1000; frame++)
        {
            Host.Step();
            int count = Host.All<Transform>().Count(t => t.name == "Particle(Clone)");
            if (count == made) continue;
            // The count may grow by exactly one in a step.
            Assert.Equal(made + 1, count);
            Assert.True(made == 0 ? frame == 1 : frame - last >= 50 && frame - last <= 151, "gap " + (frame - last));
            made = count;
            last = frame;
        }
        Assert.True(made >= 7);
    }

    [Fact]
    public void MeteoRotSpinsAtItsOwnRate()
    {
        Transform meteo = new GameObject("Meteo").AddComponent<meteoRot>().transform;
        // After 50 steps, one second, the angles equal the per-second rate, which must be a whole
        // number from -10 to 9; y doubling after 50 more steps confirms a steady rate.
        Host.Step(50);
        Vector3 rate = meteo.eulerAngles;
        Host.Step(50);
        foreach (float perSecond in new[] { rate.x, rate.y, rate.z })
        {
            Assert.InRange(Math.Round(perSecond, 3), -10, 9);
            Assert.Equal(Math.Round(perSecond), perSecond, 3);
        }
        Assert.Equal(2 * rate.y, meteo.eulerAngles.y, 3);
    }

    [Fact]
    public void RotateBallSwingsFromTheFirstPressAndStopsAtTheSecond()
    {
        GameObject ball = new GameObject("Ball");
        Rigidbody body = ball.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = Vector3.up;
        ball.AddComponent<rotateBall>();
        // There is no swing before the first press; 100 steps after it the yaw is 20, and after
        // 100 more it is back at 0.
        Host.Step(10);
        Assert.Equal(0, ball.transform.eulerAngles.y);
        Press(100);
        Assert.Equal(20, ball.transform.eulerAngles.y, 0);
        Host.Step(100);
        Assert.Equal(0, ball.transform.eulerAngles.y, 0);
        // The second press stops the ball and clears the upward velocity set earlier.
        Press(2);
        Assert.Equal(Vector3.zero, body.velocity);
    }

    [Fact]
    public void PingPongMoveSweepsFromPushUntilEnd()
    {
        PingPongMove move = new GameObject("Gauge").AddComponent<PingPongMove>();
        // The value stays 0 until Push, then follows |sin(π·t)| with t in seconds: 25 steps give
        // sin(0.5π) = 1 and 62 steps give |sin(1.24π)|.
        Host.Step(10);
        Assert.Equal(0, move.value);
        move.Push();
        Host.Step(25);
        Assert.Equal(1, move.value, 2);
        Host.Step(37);
        Assert.Equal(Math.Abs(Math.Sin(1.24 * Math.PI)), move.value, 2);
        move.End();
        float held = move.value;
        Host.Step(20);
        Assert.Equal(held, move.value);
    }

    [Fact]
    public void PushFlagCountsAndLogsEveryPress()
    {
        // pushbutton is a static counter that lives on between tests, so it is zeroed before
        // counting.
        PushFlag.pushbutton = 0;
        new GameObject("Flag").AddComponent<PushFlag>();
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured to compare each logged count; the previous writer is restored
        // before the assertions run.
        Console.SetOut(log);
        Press(5);
        Press(5);
        Press();
        Console.SetOut(output);
        Assert.Equal(3, PushFlag.pushbutton);
        Assert.Equal(new[] { "1", "2", "3" }, log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
    }

    [Fact]
    public void PinSoundsBringsTheAudioSourceThatPinJudgePlaysOnceThrough()
    {
        GameObject pin = new GameObject("Pin");
        pin.AddComponent<PinSounds>();
        AudioClip sound = new AudioClip();
        pin.AddComponent<PinJudge>().AudioClip = sound;
        // One step lets the scripts start before the pin moves; two drops, to -1 and then -2, must
        // still give one play of the clip and one point.
        Host.Step();
        int before = PinScore.pinscore;
        pin.transform.position = new Vector3(0, -1, 0);
        Host.Step();
        pin.transform.position = new Vector3(0, -2, 0);
        Host.Step();
        AudioSource source = pin.GetComponent<AudioSource>();
        Assert.Equal(1, source.oneShots);
        Assert.Same(sound, source.lastOneShot);
        Assert.Equal(before + 1, PinScore.pinscore);
    }

    [Fact]
    public void AddForceBallLaunchesOnTheThirdPressAndGoesQuietAtTheWall()
    {
        GameObject ball = new GameObject("Ball");
        ball.transform.eulerAngles = new Vector3(0, 90, 0);
        Rigidbody body = ball.AddComponent<Rigidbody>();
        body.useGravity = false;
        ball.AddComponent<Collider>();
        AudioSource sound = ball.AddComponent<AudioSource>();
        AddForceBall add = ball.AddComponent<AddForceBall>();
        add.speed = 500;
        // The wall sits at x 5, straight ahead of the ball, which faces +x at yaw 90.
        GameObject wall = new GameObject("Wall") { tag = "wall" };
        wall.AddComponent<Collider>();
        wall.transform.position = new Vector3(5, 0, 0);
        // The first two presses leave the ball still; the third launches it along +x at
        // value·500·deltaTime and starts the sound, which must stop once the ball reaches the
        // wall.
        Press(10);
        Press(30);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal(Mathf.PingPong(Time.time, 1), add.value);
        Press();
        Assert.Equal(add.value * 500 * Time.deltaTime, body.velocity.x, 3);
        Assert.Equal(0, body.velocity.z, 3);
        Assert.True(sound.isPlaying);
        Host.Step(100);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void BallControlSwaysSweepsLaunchesSpinsAndReloadsWhenItLeaves()
    {
        int builds = 0;
        BallControl control = null;
        Host.AddScene("Ball", () =>
        {
            builds++;
            GameObject ball = new GameObject("Ball");
            ball.AddComponent<Rigidbody>().useGravity = false;
            ball.AddComponent<AudioSource>();
            control = ball.AddComponent<BallControl>();
            control.speed = 1000;
        });
        // Each load runs the builder again, so builds counts reloads.
        Host.Load(0);
        Host.Step(100);
        // The yaw reaches 20 after 100 steps and returns to 0 after 200, a sway before any press.
        Assert.Equal(20, control.transform.eulerAngles.y, 0);
        Host.Step(100);
        Assert.Equal(0, control.transform.eulerAngles.y, 0);
        Rigidbody body = control.GetComponent<Rigidbody>();
        body.velocity = Vector3.up;
        // The first press freezes the yaw and clears the velocity; the second launches the ball
        // along z with sound and starts a pitch spin.
        Press(30);
        float yaw = control.transform.eulerAngles.y;
        Host.Step(20);
        Assert.Equal(yaw, control.transform.eulerAngles.y);
        Assert.Equal(Vector3.zero, body.velocity);
        Press(2);
        Assert.InRange(body.velocity.z, 1, 20);
        Assert.True(control.GetComponent<AudioSource>().isPlaying);
        float pitch = control.transform.eulerAngles.x;
        Host.Step();
        Assert.True(control.transform.eulerAngles.x > pitch);
        Host.Step(150);
        // Moving without gravity, the ball has left and the scene reloaded once; with gravity on,
        // the next reload comes between 35 and 45 steps.
        Assert.Equal(2, builds);
        control.GetComponent<Rigidbody>().useGravity = true;
        Host.Step(35);
        Assert.Equal(2, builds);
        Host.Step(10);
        Assert.Equal(3, builds);
    }

    [Fact]
    public void CoinsDropFromTheDropperAndTheTrayAndTheBonusTakeThem()
    {
        GameObject coin = Host.Prefab("Coin");
        coin.tag = "Coin";
        coin.AddComponent<Rigidbody>();
        coin.AddComponent<Collider>();
        CoinDrop drop = new GameObject("Dropper").AddComponent<CoinDrop>();
        drop.StartPos = new Vector3(-2, 10, 0);
        drop.EndPos = new Vector3(2, 10, 0);
        drop.time = 2;
        drop.Prefab = coin;
        GameObject tray = new GameObject("Tray");
        tray.AddComponent<Collider>().size = new Vector3(20, 1, 4);
        tray.AddComponent<CoinDropCount>();
        GameObject bonus = new GameObject("Bonus");
        bonus.transform.position = new Vector3(20, 0, 0);
        bonus.AddComponent<Collider>();
        bonus.AddComponent<CoinBonus>().prefab = coin.transform;
        // Once coins are dropped and taken, no bodies remain and each label shows a count of one.
        Host.Step(25);
        Press(100);
        Assert.Empty(Host.All<Rigidbody>());
        Assert.Equal(new[] { "コイン投入1枚", "獲得コイン1枚" }, GUI.labels);

        // A coin falling on the Bonus releases 3 to 7 coins at y 7 within the dropper span; 100
        // steps later the tray has added them to the second label.
        UnityEngine.Object.Instantiate(coin, new Vector3(20, 2, 0), Quaternion.identity).name = "Falling";
        for (int i = 0; i < 100 && GameObject.Find("Falling") != null; i++) Host.Step();
        Vector3[] dropped = Host.All<Rigidbody>().Select(c => c.transform.position).ToArray();
        Assert.InRange(dropped.Length, 3, 7);
        Assert.All(dropped, p => Assert.True(p.y == 7 && p.x >= -3 && p.x <= 3.5f));
        Host.Step(100);
        Assert.Equal(new[] { "コイン投入1枚", "獲得コイン" + (1 + dropped.Length) + "枚" }, GUI.labels);
    }

    [Fact]
    public void BodiesFallByTheGravitySetAndCheckFallDeleteReloadsBelowItsLine()
    {
        int builds = 0;
        Rigidbody body = null;
        Host.AddScene("Fall", () =>
        {
            builds++;
            new GameObject("Gravity").AddComponent<Gravity>();
            body = new GameObject("Body").AddComponent<Rigidbody>();
            body.gameObject.AddComponent<CheckFallDelete>();
        });
        // Physics.gravity is zeroed so any fall comes from the Gravity script; after 20 steps the
        // velocity is -9.81·20·deltaTime, and the body crosses the reload line between steps 35
        // and 45.
        Physics.gravity = Vector3.zero;
        Host.Load(0);
        Host.Step(20);
        Assert.Equal(-9.81f * 20 * Time.deltaTime, body.velocity.y, 3);
        Host.Step(15);
        Assert.Equal(1, builds);
        Host.Step(10);
        Assert.Equal(2, builds);
    }
}
