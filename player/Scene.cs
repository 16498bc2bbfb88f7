/*
 * Builds the game's objects with their scripts and wired fields, then drives them from text
 * commands and prints what a player would see after each one. The constructor first resets the
 * engine's static state with PlayerLoop.Load, then makes every object, and calls PlayerLoop.Start
 * last. Run turns a command into calls on scripts found by object name, or into held keys and
 * mouse state while Wait advances frames. Loop alternates Run and Screen until the input ends or
 * the game quits.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static System.FormattableString;

/// <summary>
/// The game's scene as the editor would hold it: the scripts on their objects, with their fields
/// wired. It runs the player loop on the commands that the README lists.
/// </summary>
public class Scene
{
    /// <summary>
    /// Every frame advances time by this much, so Wait(1) runs 60 frames.
    /// </summary>
    private const float FrameTime = 1f / 60f;

    /// <summary>
    /// Sockets first, then the chips that start in them, then the replacements. The constructor
    /// places each one by its index, and OnBoard accepts only these names for drag.
    /// </summary>
    private static readonly string[] Board =
    {
        "Socket1", "Socket2", "Socket3", "Chip1", "Chip2", "Chip3", "Chip1b", "Chip2b", "Chip3b"
    };

    public readonly CanvasHandler Canvas;
    public readonly Image Led;
    public readonly Text Display;
    public readonly Text Status;
    public readonly Transform Panel;
    public readonly Manual Manual;
    public readonly Text ManualText;
    /// <summary>
    /// Set by Application.quitting; Loop tests it before reading each line.
    /// </summary>
    private bool _quit;

    public Scene()
    {
        // Must come first: it empties GameObject.All. Without it, objects from an earlier Scene
        // would stay, and GameObject.Find, which returns the first match made, would give the old
        // ones.
        PlayerLoop.Load();

        var doggo = new GameObject("Doggo");
        var body = Child("body", doggo);
        Panel = Child("panel", body).transform;
        Child("ear", Child("head", body));
        Child("front_leg", body);
        Child("hind_leg", body);
        Child("tail", body);
        var doggoScript = doggo.AddComponent<Doggo>();

        Led = Make<Image>("Led");
        var led = Led.gameObject.AddComponent<LedScript>();

        Make<ToolScript>("Tool");
        Display = Make<Text>("Display");
        // One up sprite and one down sprite are shared by all ten keys.
        Sprite up = new Sprite(), down = new Sprite();
        for (var digit = 0; digit <= 9; digit++)
        {
            // Named Key0 to Key9 so that Run can find each key by its digit.
            var key = Make<Image>("Key" + digit).gameObject.AddComponent<ToolButonHandler>();
            key.Character = digit.ToString();
            key.ButtonUpSprite = up;
            key.ButtonDownSprite = down;
            key.DisplayText = Display;
        }

        Canvas = Make<CanvasHandler>("GameCanvas");
        Canvas.Doggo = doggoScript;
        Canvas.DisplayText = Display;
        Canvas.Led = led;
        var enter = Make<EnterButtonScript>("Enter");
        enter.DisplayText = Display;
        enter.CanvasHandler = Canvas;
        Status = Make<Text>("Status");
        var newGame = Make<ButtonHandler>("NewGame");
        newGame.GameStatusText = Status;
        newGame.CanvasHandler = Canvas;
        Make<ExitGameButton>("Exit");

        var manual = new GameObject("Manual");
        ManualText = Child("Text", Child("Canvas", manual)).AddComponent<Text>();
        manual.AddComponent<AudioSource>();
        Manual = manual.AddComponent<Manual>();
        // At x 1923 the manual starts beyond the 1920 limit that Screen checks, so its text is not
        // printed yet.
        manual.transform.position = new Vector3(1923, 386, 0);
        manual.transform.eulerAngles = new Vector3(0, 0, -10);
        Make<ManualButtonScript>("ManualButton").Manual = Manual;

        // The sockets in a row, each with its chip, and the replacements in a row below.
        for (var i = 0; i < Board.Length; i++)
        {
            var box = Make<BoxCollider2D>(Board[i]).transform;
            // i % 3 gives columns at x -3, 0 and 3. The first six share row y 1, so Socket1 and
            // Chip1 (i 0 and 3) start on the same spot. The replacements sit at y -2; for example,
            // Chip2b (i 7) is at (0, -2).
            box.position = new Vector3(i % 3 * 3 - 3, i < 6 ? 1 : -2, 0);
        }
        // Drag converts through Camera.main, which here is this camera: world (0, 1) maps to
        // screen (960, 640).
        Make<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
        var dragAndDrop = Make<DragAndDrop>("DragAndDrop");
        dragAndDrop.StatusText = Status;
        dragAndDrop.CanvasHandler = Canvas;

        Application.quitting += () => _quit = true;
        // Runs last so that Awake and Start reach every script after all its fields are set.
        PlayerLoop.Start();
    }

    private static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    private static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Throws on a name that no object has; Run passes only names the constructor made.
    /// </summary>
    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Guards drag so that GameObject.Find never returns null there; the same name given twice
    /// passes.
    /// </summary>
    private static bool OnBoard(params string[] names) => names.All(Board.Contains);

    /// <summary>
    /// Uses the invariant culture so that 0.5 parses on any locale. Negative values and NaN fail
    /// the &gt;= 0 test, which sends the command to the default case.
    /// </summary>
    private static bool Seconds(string word, out float seconds) =>
        float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;

    private void Wait(float seconds)
    {
        // Rounds to whole frames: 0.5 s gives 30, 0.02 s gives 1.2 and so 1, and 0 gives none.
        for (var frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
        {
            PlayerLoop.Frame(FrameTime);
        }
    }

    public void Run(string line)
    {
        // Runs of spaces give no empty words, so the patterns still match; tabs are not
        // separators.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words)
        {
            case ["press", var digits] when digits.All(char.IsAsciiDigit):
                foreach (var digit in digits)
                {
                    // Keys are tapped in the order typed, so press 42 taps Key4 and then Key2.
                    Tap(Find<ToolButonHandler>("Key" + digit), 0);
                }
                break;
            case ["hold", var digit, var time] when digit.Length == 1 && char.IsAsciiDigit(digit[0]) && Seconds(time, out var held):
                Tap(Find<ToolButonHandler>("Key" + digit), held);
                break;
            case ["enter"]:
                Find<EnterButtonScript>("Enter").OnClick();
                break;
            case ["new"]:
                Find<ButtonHandler>("NewGame").OnClick();
                break;
            case ["manual"]:
                Find<ManualButtonScript>("ManualButton").OpenManual();
                break;
            case ["exit"]:
                Find<ExitGameButton>("Exit").ExitGame();
                break;
            // words[1] is the name that Input.GetKey looks for. The key is held for the rounded
            // frame count and let go before the next command.
            case ["key", "up" or "down" or "left" or "right", var time] when Seconds(time, out var held):
                Input.HeldKeys.Add(words[1]);
                Wait(held);
                Input.HeldKeys.Remove(words[1]);
                break;
            case ["drag", var chip, var target] when OnBoard(chip, target):
                Drag(GameObject.Find(chip).transform, GameObject.Find(target).transform);
                break;
            case ["wait", var time] when Seconds(time, out var waited):
                Wait(waited);
                break;
            // Also reached when a guard fails, as with wait -1, press 4a or hold 12 1.
            default:
                Console.WriteLine($"Nothing done: \"{line}\" is no command here, or names what the scene does not hold.");
                break;
        }
    }

    private void Tap(ToolButonHandler key, float held)
    {
        // A held time of 0 runs no frame, so no Update sees the key down.
        key.OnPointerDown(new PointerEventData());
        Wait(held);
        key.OnPointerUp(new PointerEventData());
    }

    // The mouse goes down on the chip, moves onto the target and is released, a frame each.
    private static void Drag(Transform chip, Transform target)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(chip.position);
        Input.MouseHeld = true;
        PlayerLoop.Frame(FrameTime);
        Input.mousePosition = Camera.main.WorldToScreenPoint(target.position);
        PlayerLoop.Frame(FrameTime);
        // Released before the third frame, so that frame's Update sees the button up.
        Input.MouseHeld = false;
        PlayerLoop.Frame(FrameTime);
    }

    public string Screen()
    {
        var manual = Manual.transform;
        // Invariant keeps dots as decimal marks, and 0.# prints 160 as 160. Casting to Vector2
        // drops z, giving for example Socket1 (-3.00, 1.00).
        var screen = Invariant($"LED {Led.color} | display \"{Display.text}\" | status \"{Status.text}\" | panel {Panel.eulerAngles.x:0.#}\n")
            + Invariant($"manual {manual.position} at {manual.eulerAngles.z:0.#}\n")
            + string.Join(" | ", Board.Select(name => $"{name} {(Vector2) GameObject.Find(name).transform.position}"));
        // The manual's text is appended only while its x is below 1920.
        return manual.position.x < 1920 ? screen + "\n" + ManualText.text : screen;
    }

    /// <summary>
    /// Runs each line read as a command and shows the screen after it, until the game quits or
    /// the input ends.
    /// </summary>
    public void Loop(TextReader input)
    {
        // The first screen is printed before any input is read.
        Console.WriteLine(Screen());
        string line;
        // _quit is tested before ReadLine, so no line after exit is read, even if one is waiting.
        while (!_quit && (line = input.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Screen());
        }
    }
}
