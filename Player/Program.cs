// The host's part, which the engine would do: builds the game's scenes in code, runs the frames in
// real time, maps the terminal's keys to input and prints each scene that loads and each Text when
// it changes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part for the game: it builds every scene from code and runs the real-time loop.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds the last text printed for each Text, so only changes print. Common clears it because
    /// each load destroys the previous scene's Texts.
    /// </summary>
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Main()
    {
        Console.WriteLine("Space/Enter: Fire1, arrows: meter speed, Escape: back or quit; on the title N, C, X: Normal, Challenge, Extreme, + and -: power");
        Register();
        // Index 0 is the title, the first scene Register adds.
        Host.Load(0);
        Stopwatch clock = Stopwatch.StartNew();
        // The loop ends once Application.Quit sets Host.quit, which Escape on the title does.
        for (long frame = 1; !Host.quit; frame++)
        {
            Host.Step();
            foreach (Text text in Host.All<Text>())
            {
                // A Text seen for the first time is always recorded. A null or empty text is
                // recorded but not printed, so it prints only once it gets content.
                if (shown.TryGetValue(text, out string old) && old == text.text) continue;
                shown[text] = text.text;
                if (!string.IsNullOrEmpty(text.text)) Console.WriteLine(text.name + ": " + text.text);
            }
            while (Console.KeyAvailable) Key(Console.ReadKey(true));
            // Each frame targets 20 ms of wall time, matching the stub's fixed 0.02 s step. At
            // frame 50 with 990 ms elapsed it sleeps 10 ms. When the loop is behind, wait is not
            // positive and frames run back to back until they catch up.
            long wait = frame * 20 - clock.ElapsedMilliseconds;
            if (wait > 0) Thread.Sleep((int)wait);
        }
    }

    /// <summary>The scenes in build order.</summary>
    public static void Register()
    {
        // The order fixes the indices: Title 0, Bowling 1, ExtremeBowling 2, Result 3. The tests
        // check loadedLevel against these.
        Host.AddScene("Title", Title);
        Host.AddScene("Bowling", () => Lane("Bowling"));
        Host.AddScene("ExtremeBowling", () => Lane("ExtremeBowling"));
        Host.AddScene("Result", Result);
    }

    /// <summary>The terminal's keys as the engine's input and the title's buttons.</summary>
    public static void Key(ConsoleKeyInfo key)
    {
        // Keys are read after Step, and Host.Press holds them until the end of the next Step, so
        // each key acts in the following frame.
        if (key.Key == ConsoleKey.Spacebar || key.Key == ConsoleKey.Enter) Host.Press("Fire1");
        if (key.Key == ConsoleKey.UpArrow) Host.Press(KeyCode.UpArrow);
        if (key.Key == ConsoleKey.DownArrow) Host.Press(KeyCode.DownArrow);
        if (key.Key == ConsoleKey.Escape) Host.Press(KeyCode.Escape);
        // The title's buttons take clicks from its first frame on.
        if (Application.loadedLevel != 0 || Time.timeSinceLevelLoad == 0) return;
        char c = char.ToUpperInvariant(key.KeyChar);
        // Any other letter looks up the empty name, which no object built here has, so nothing is
        // clicked.
        GameObject button = GameObject.Find(c == 'N' ? "NormalButton" : c == 'C' ? "ChallengeButton" : c == 'X' ? "ExtremeButton" : "");
        if (button != null)
        {
            // Both scripts on the button get the click: button1 with its scene and sound, and
            // titlescript with the mode flag and the game reset.
            button.GetComponent<button1>().OnClick();
            button.GetComponent<titlescript>().OnClick();
        }
        // The return above ensures this runs only on the title, where PowerButtons exists.
        if (c == '+') GameObject.Find("PowerButtons").GetComponent<PowerSliderBtn_Manager>().Pushed_UpBtn();
        if (c == '-') GameObject.Find("PowerButtons").GetComponent<PowerSliderBtn_Manager>().Pushed_DownBtn();
    }

    /// <summary>
    /// A new GameObject joins the scene at once with its Transform. Components added to it get
    /// Awake and Start in the next Step.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static T Add<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

    /// <summary>
    /// Runs for every scene. The music object comes from Host.Prefab already destroyed, so it gets
    /// no frame messages itself, and SceneChange receives it as BGMObj.
    /// </summary>
    static void Common(string scene)
    {
        Console.WriteLine("== " + scene + " ==");
        shown.Clear();
        GameObject bgm = Host.Prefab("BGMObject");
        bgm.AddComponent<AudioSource>();
        Add<SceneChange>("SceneChange").BGMObj = bgm;
    }

    static void Title()
    {
        Common("Title");
        // Normal and Challenge both load Bowling and differ only in challengeFlag. Extreme has its
        // own scene.
        Button("NormalButton", "Bowling", false);
        Button("ChallengeButton", "Bowling", true);
        Button("ExtremeButton", "ExtremeBowling", false);
        Add<MeterSpeedSliderManager>("MeterSpeedSlider");
        Add<Text>("MeterSpeedText").gameObject.AddComponent<MeterSpeedTextUpdate>();
        ScaleChange gauge = Add<ScaleChange>("PowerGauge");
        gauge.CHANGE_Y = true;
        // The power buttons drive the same gauge object built just above.
        Add<PowerSliderBtn_Manager>("PowerButtons").pingpongmove = gauge.gameObject;
        Add<Text>("PowerText").gameObject.AddComponent<PowerTextUpdate>();
    }

    static void Button(string name, string scene, bool challenge)
    {
        GameObject button = Make(name);
        button.AddComponent<AudioSource>();
        button1 click = button.AddComponent<button1>();
        click.scenename = scene;
        // Each button gets a clip of its own.
        click.audioClip1 = new AudioClip();
        button.AddComponent<titlescript>().challengeFlag = challenge;
    }

    /// <summary>A lane: the deck from z -1 to 24 with its top at 0, ten pins near its end, then the pit, the wall trigger and the wall.</summary>
    static void Lane(string scene)
    {
        Common(scene);
        Add<Camera>("Main Camera");
        Add<Camera>("subCamera");
        // The floor has no Rigidbody, so the physics pushes moving bodies back out of it.
        Make("Floor", 0, -0.5f, 11.5f).AddComponent<Collider>().size = new Vector3(8, 1, 25);
        // The trigger at z 26 only reports entry. The solid wall at 28 stops the ball.
        Wall("WallTrigger", 26).isTrigger = true;
        Wall("Wall", 28);

        // A default 1×1×1 box centred at y 0.5 rests on the deck's top at 0. AddForce divides by
        // the mass of 6.
        GameObject ball = Make("Ball", 0, 0.5f, 0);
        ball.AddComponent<Rigidbody>().mass = 6;
        ball.AddComponent<AudioSource>();
        ball.AddComponent<LineRenderer>();
        ball.AddComponent<Collider>();
        BowlingBall bowling = ball.AddComponent<BowlingBall>();
        bowling.scenelevel = scene;
        bowling.Log = true;
        bowling.KyuPinSE = new AudioClip();
        bowling.CircleParticle = Add<ParticleSystem>("CircleParticle");
        bowling.meterchange = Make("Needle");
        ScaleChange gauge = Add<ScaleChange>("PowerGauge");
        gauge.CHANGE_Y = true;
        bowling.pingpongmove = gauge.gameObject;
        bowling.ExplainPanel = Make("ExplainPanel");
        bowling.MeterSlider = Make("MeterSlider");
        // These are found only by name; the lane's wall trigger removes them.
        Make("blackGauge");
        Make("MeterObject");
        Make("PowerText");

        // Row r holds r + 1 pins, so 1 + 2 + 3 + 4 = 10. Row 2 sits at x -1.5, 0 and 1.5, with z
        // 21; the rows run from z 18 to 22.5.
        for (int row = 0; row < 4; row++)
            for (int i = 0; i <= row; i++)
            {
                GameObject pin = Make("Pin", (i - row / 2f) * 1.5f, 0.5f, 18 + row * 1.5f);
                pin.AddComponent<Rigidbody>();
                pin.AddComponent<Collider>();
                pin.AddComponent<PinSounds>();
                pin.AddComponent<PinJudge>().AudioClip = new AudioClip();
                // Only the front pin, in row 0, gets ChallengePinScript.
                if (row == 0) pin.AddComponent<ChallengePinScript>();
            }
        Add<Text>("ScoreText").gameObject.AddComponent<PinScore>();
    }

    /// <summary>
    /// A wall is a 20×20×1 box tagged "wall", with no Rigidbody.
    /// </summary>
    static Collider Wall(string name, float z)
    {
        GameObject wall = Make(name, 0, 0, z);
        wall.tag = "wall";
        Collider collider = wall.AddComponent<Collider>();
        collider.size = new Vector3(20, 20, 1);
        return collider;
    }

    static void Result()
    {
        Common("Result");
        Add<Text>("ResultText").gameObject.AddComponent<Endscore>();
    }
}
