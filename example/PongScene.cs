// The host's part of the engine for this game: builds the scene's objects and their wiring in code,
// as the scene would, runs one frame so every Start has run, then plays it from typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns one scene at a time. The constructor builds and wires it in the engine's static world, Do
/// plays a command, and Show renders the state as text. Engine.world is static, so building a
/// second PongScene clears the first one's objects out of the world, and frames no longer run their
/// scripts.
/// </summary>
public class PongScene
{
    // SwapPaddles' parts, in the fields' own names.
    static readonly string[] Parts = { "center", "left", "right", "top", "bottom", "topLeft", "bottomLeft", "topRight", "bottomRight", "cursedSphere" };

    public readonly GameObject Ball, Front, Back, Manager, Camera;
    public readonly GameObject[] Walls;
    /// <summary>
    /// These are plain text holders, not GameObjects, so no frame touches them.
    /// </summary>
    public readonly TMP_Text SpeedText = new TMP_Text(), ScoreText = new TMP_Text { text = "0 Points" };
    public readonly Slider MusicSlider = new Slider(), SFXSlider = new Slider();

    public PongScene()
    {
        // This must come first. Every GameObject constructor adds itself to Engine.world, and
        // without the clear the last scene's scripts would stay live and could be returned by
        // FindObjectOfType.
        Engine.NewScene();

        Ball = new GameObject("ball");
        // Order matters here. GetComponent returns the first component of a type, and both frames
        // and SendMessage call scripts in the order they were added.
        Ball.AddComponent<Rigidbody>();
        Ball.AddComponent<Collider>();
        var shrinkTime = Ball.AddComponent<ShrinkPaddleOverTime>();
        var reset = Ball.AddComponent<ResetPaddles>();
        var speedometer = Ball.AddComponent<Speedometer>();
        Ball.AddComponent<Launch>();
        Ball.AddComponent<ReverseX>();
        Ball.AddComponent<ReverseY>();
        Ball.AddComponent<ReverseZ>();
        Ball.AddComponent<ResetMods>();

        Front = Paddle("front paddle", 10);
        Back = Paddle("back paddle", -10);
        // There is one wall per tag, named for example "leftRight wall"; the tags are what touch
        // matches.
        Walls = new[] { "leftRight", "topBottom", "frontBack" }.Select(tag => Tagged(tag + " wall", tag)).ToArray();

        Manager = new GameObject("manager");
        var randomizer = Manager.AddComponent<ModifierRandomizer>();
        Manager.AddComponent<MultiTest>();
        Manager.AddComponent<SuperPong>();
        Manager.AddComponent<InvertControlsMod>();
        var volume = Manager.AddComponent<VolumeHandler>();
        Manager.AddComponent<UIManager>();

        Camera = new GameObject("camera");
        Camera.AddComponent<InvertCameraMod>();

        // Chained assignments hand each paddle to both scripts. These lines act as the inspector
        // links, so any field not set here stays null.
        shrinkTime.frontPaddle = reset.frontPaddle = Front;
        shrinkTime.backPaddle = reset.backPaddle = Back;
        reset.frontLaunch = Front.GetComponent<PaddleLaunch>();
        reset.backLaunch = Back.GetComponent<PaddleLaunch>();
        reset.frontSpin = randomizer.spin1 = Front.GetComponent<SpinPaddles>();
        reset.backSpin = randomizer.spin2 = Back.GetComponent<SpinPaddles>();
        reset.swapper1 = randomizer.swap1 = Front.GetComponent<SwapPaddles>();
        reset.swapper2 = randomizer.swap2 = Back.GetComponent<SwapPaddles>();
        reset.front = Front.GetComponent<Rigidbody>();
        reset.back = Back.GetComponent<Rigidbody>();
        randomizer.shrink1 = Front.GetComponent<ShrinkPaddle>();
        randomizer.shrink2 = Back.GetComponent<ShrinkPaddle>();
        randomizer.expand1 = Front.GetComponent<ExpandPaddle>();
        randomizer.expand2 = Back.GetComponent<ExpandPaddle>();
        speedometer.speedText = SpeedText;
        speedometer.scoreText = ScoreText;
        speedometer.ball = Ball;
        // The slider fields are set by reflection with their exact names; a misspelt name makes
        // GetField return null and the SetValue call then throws.
        Wire(volume, "backVolumeSlider", MusicSlider);
        Wire(volume, "SFXVolumeSlider", SFXSlider);

        // No keys are held during this frame. It also runs one FixedUpdate and Update and moves
        // bodies by one 0.02 s step, so the first screen already shows one frame's state.
        Engine.Frame();
    }

    static GameObject Tagged(string name, string tag)
    {
        // Every wall and paddle gets a Collider, which touch hands to the ball's OnTriggerEnter.
        var thing = new GameObject(name) { tag = tag };
        thing.AddComponent<Collider>();
        return thing;
    }

    static GameObject Paddle(string name, float z)
    {
        var paddle = Tagged(name, "paddle");
        // The front paddle sits at z 10 and the back one at z -10.
        paddle.transform.position = new Vector3(0, 0, z);
        paddle.AddComponent<Rigidbody>();
        paddle.AddComponent<PaddleLaunch>();
        paddle.AddComponent<SpinPaddles>();
        var swap = paddle.AddComponent<SwapPaddles>();
        foreach (var part in Parts)
        {
            // The parts are separate, active GameObjects in the world, not children of the paddle,
            // so moving or scaling the paddle leaves them where they are.
            Wire(swap, part, new GameObject(part));
        }
        paddle.AddComponent<ShrinkPaddle>().paddle = paddle;
        paddle.AddComponent<ExpandPaddle>().paddle = paddle;
        return paddle;
    }

    // Sets a field as the scene's inspector would, private serialized ones included.
    static void Wire(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);

    // The paddle's parts that are shown, by name.
    public static string Shape(GameObject paddle)
    {
        var swap = paddle.GetComponent<SwapPaddles>();
        // GetField without binding flags finds public fields only, unlike Wire.
        var parts = Parts.Select(part => (GameObject)typeof(SwapPaddles).GetField(part).GetValue(swap));
        // This gives an empty string when no part is active.
        return string.Join(" ", parts.Where(part => part.activeSelf).Select(part => part.name));
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on any machine. NumberStyles.Float also accepts
    /// a sign and an exponent, so "-20" and "1e1" are numbers.
    /// </summary>
    static bool Number(string text, out float value) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    // Plays one typed command and returns what the screen shows after it.
    public string Do(string command)
    {
        // Runs of spaces count as one separator. An empty command has no words and gets an empty
        // verb.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var verb = words.FirstOrDefault() ?? "";
        var value = 0f;
        // This is true only when there are at least two words and the last one parses. Otherwise
        // value stays 0, which is why every branch that uses it also checks numbered.
        var numbered = words.Length > 1 && Number(words[^1], out value);
        var volume = Manager.GetComponent<VolumeHandler>();

        // This matches the whole command, so it is Play's trimming that lets "quit " with trailing
        // spaces count.
        if (command == "quit")
        {
            Manager.GetComponent<UIManager>().QuitGame();
        }
        else if (verb == "wait" && words.Length == 2 && numbered)
        {
            // Plays 50 frames per second, rounded half to even: "wait 1.5" plays 75 frames, while
            // "wait 0.01" gives 0.5 and rounds to 0. Like every branch that runs frames, it
            // releases all keys.
            Frames((int)Math.Round(value * 50));
        }
        else if (verb == "touch" && words.Length == 2 && Walls.Append(Front).FirstOrDefault(o => o.tag == words[1]) is GameObject other)
        {
            // Back is not in the list, so "touch paddle" always means the front paddle. No frame
            // runs here; every script on the ball gets OnTriggerEnter in add order. An unknown tag
            // falls through to the key branch and comes back as unknown.
            Ball.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        }
        else if (command.StartsWith("slider music ") && words.Length == 3 && numbered)
        {
            // The value is clamped to -80..10 before the handler reads the slider, so "slider
            // music -100" sets -80.
            MusicSlider.value = Math.Clamp(value, -80, 10);
            volume.ChangeBackgroundVolume();
        }
        else if (command.StartsWith("slider sfx ") && words.Length == 3 && numbered)
        {
            SFXSlider.value = Math.Clamp(value, -80, 10);
            volume.ChangeSFXVolume();
        }
        else
        {
            // "W+A" gives both keys. Each name must start with a letter because Enum.TryParse also
            // accepts numbers such as "5". Parsing is case sensitive, so "w" gives null and the
            // command is unknown.
            var keys = verb.Split('+').Select(name => name.Length > 0 && char.IsLetter(name[0]) && Enum.TryParse(name, out KeyCode key) ? key : (KeyCode?)null).ToArray();
            // One word plays one frame and a second word is the frame count. Anything else gives
            // 0, which is rejected below.
            var frames = words.Length == 2 && int.TryParse(words[1], out var count) ? count : words.Length == 1 ? 1 : 0;
            if (frames < 1 || keys.Contains(null))
            {
                return "unknown command: " + command;
            }
            Frames(frames, keys.Select(key => key.Value).ToArray());
        }
        return Show();
    }

    /// <summary>
    /// Keys are pressed before the loop, so they count as down in the first frame only and as held
    /// in all of them; they are released after. Keys therefore never stay held across commands, and
    /// repeating "A" gives a fresh key-down each time.
    /// </summary>
    void Frames(int count, params KeyCode[] keys)
    {
        Input.Press(keys);
        for (var i = 0; i < count; i++)
        {
            Engine.Frame();
        }
        Input.Press();
    }

    public string Show()
    {
        var ball = Ball.GetComponent<Rigidbody>();
        var controls = Ball.GetComponent<Launch>().Inverted ? "inverted" : "normal";
        var music = RuntimeManager.GetVCA("vca:/Background Music").getVolume();
        var sfx = RuntimeManager.GetVCA("vca:/SFX").getVolume();
        // Newlines in the score text become " | " so the screen keeps a fixed shape: speed and
        // score, the ball, one line per paddle, then camera, time and volumes.
        return $"{SpeedText.text} | {ScoreText.text.Replace("\n", " | ")}\n"
            + $"ball at {ball.position} moving {ball.velocity}, controls {controls}\n"
            + Describe(Front) + Describe(Back)
            + $"camera roll {Camera.transform.eulerAngles.z:0.#} | time scale {Time.timeScale:0.##} | music {music:0.####} | sfx {sfx:0.####}";
    }

    /// <summary>
    /// This ends with a newline so the two paddle lines stack before Show's last line.
    /// </summary>
    static string Describe(GameObject paddle) =>
        $"{paddle.name} at {paddle.transform.position} scale {paddle.transform.localScale} roll {paddle.transform.eulerAngles.z:0.#}: {Shape(paddle)}\n";

    public static void Main() => Play(Console.In, Console.Out);

    // Shows the scene, then plays a command a line until the Quit button quits or the input ends.
    public static void Play(TextReader input, TextWriter output)
    {
        var quit = false;
        Action stop = () => quit = true;
        // The handler is subscribed before the scene is built and removed at the end using the
        // same delegate. The event is static, so a handler left behind would outlive this call.
        Application.quitting += stop;
        var scene = new PongScene();
        output.WriteLine(scene.Show());
        // The flag is checked before each read, so no line after the quitting one is read.
        for (string line; !quit && (line = input.ReadLine()) != null;)
        {
            // Trimming lets a command with stray surrounding spaces still match the whole-command
            // checks in Do.
            output.WriteLine(scene.Do(line.Trim()));
        }
        Application.quitting -= stop;
    }
}
