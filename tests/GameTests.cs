/*
 * Plays the game through Scene as a player would, passing command strings to Run and then checking
 * the scripts, texts and printed screen. Every test builds a new Scene, whose constructor clears
 * the engine's static objects, input and time. Static state is also why the assembly attribute
 * below turns off parallel runs. Colours turns the LED's printed colour into the name the manual
 * uses, and Printed captures what a command writes to the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so one test runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // The LED's colours as the screen shows them, by the names the manual gives them.
    private static readonly Dictionary<string, string> Colours = new Dictionary<string, string>
    {
        ["RGBA(0.200, 0.300, 1.000, 1.000)"] = "Blue",
        ["RGBA(1.000, 0.000, 0.000, 1.000)"] = "Red",
        ["RGBA(1.000, 1.000, 0.000, 1.000)"] = "Yellow",
        ["RGBA(0.318, 1.000, 0.396, 1.000)"] = "Green"
    };

    [Fact]
    public void TheRoundsPinShowsItsErrorCode()
    {
        var scene = new Scene();
        // Colours throws for an LED colour it does not list. The upper-cased name, such as BLUE,
        // must equal the printed LedColor.
        Assert.Equal(scene.Canvas.CurrentProblem.LedColor.ToString(), Colours[scene.Led.color.ToString()].ToUpper());

        scene.Run("press " + scene.Canvas.CurrentProblem.RequiredCode);
        scene.Run("enter");

        Assert.Equal(scene.Canvas.CurrentSolution.ReturnCode, scene.Display.text);
    }

    [Fact]
    public void ARoundPlayedByTheManualFixesThePet()
    {
        var scene = new Scene();
        var sockets = new Dictionary<string, int> { ["Memory"] = 1, ["IO"] = 2, ["CPU"] = 3 };
        var codesSeen = new HashSet<string>();
        // Stops once four different error codes are seen, or after 100 rounds; each round must end
        // with the pet fixed.
        for (var round = 0; round < 100 && codesSeen.Count < 4; round++)
        {
            scene.Run("enter"); // clears the last round's error code from the display
            // The pin is the number after the LED's colour name, so Blue - 4234 gives 4234.
            var pin = Regex.Match(scene.ManualText.text, Colours[scene.Led.color.ToString()] + @" - (\d+)").Groups[1].Value;
            scene.Run("press " + pin);
            scene.Run("enter");
            codesSeen.Add(scene.Display.text);
            // The code shown names a chip, such as F11 - Memory, and sockets maps that chip to its
            // number.
            var chip = Regex.Match(scene.ManualText.text, scene.Display.text + @" - (\w+)").Groups[1].Value;
            var n = sockets[chip];
            // Positions compare as two-decimal strings. If chip n still sits on its socket, it is
            // moved onto its replacement's spot first, then the replacement goes into the socket.
            if (Place("Chip" + n) == Place("Socket" + n))
                scene.Run($"drag Chip{n} Chip{n}b");
            scene.Run($"drag Chip{n}b Socket{n}");

            Assert.Equal("You fixed the pet!", scene.Status.text);
        }
        Assert.Equal(4, codesSeen.Count);
    }

    [Fact]
    public void NewGameStartsARoundAndLightsItsColour()
    {
        var scene = new Scene();
        // Cleared so that only the new command can set them again.
        scene.Canvas.CurrentProblem = null;
        scene.Led.color = new Color(0, 0, 0, 0);

        scene.Run("new");

        Assert.Equal(scene.Canvas.CurrentProblem.LedColor.ToString(), Colours[scene.Led.color.ToString()].ToUpper());
    }

    [Fact]
    public void KeysAddTheirCharactersShowThemPressedAndTellALongTap()
    {
        var scene = new Scene();
        scene.Run("press 42");
        Assert.Equal("42", scene.Display.text);

        var key = GameObject.Find("Key7");
        var handler = key.GetComponent<ToolButonHandler>();
        // Called with null event data, which the handler must not read.
        handler.OnPointerDown(null);
        Assert.Same(handler.ButtonDownSprite, key.GetComponent<Image>().sprite);
        handler.OnPointerUp(null);
        Assert.Same(handler.ButtonUpSprite, key.GetComponent<Image>().sprite);
        Assert.Equal("427", scene.Display.text);

        // 3 s is 180 frames with Key7 down, and the long tap must be printed exactly once.
        Assert.Single(Regex.Matches(Printed(() => scene.Run("hold 7 3")), "Handle Long Tap"));
    }

    [Fact]
    public void Code123TogglesThePanelAndOtherCodesShowNothing()
    {
        var scene = new Scene();
        Play(scene, "press 123", "enter", "wait 1");
        Assert.Equal("", scene.Display.text);
        // The angle is exactly 160 after 60 frames, and a second 123 brings it back to exactly 0.
        Assert.Equal(160, scene.Panel.eulerAngles.x);
        Play(scene, "press 123", "enter", "wait 1");
        Assert.Equal(0, scene.Panel.eulerAngles.x);

        Play(scene, "press 999", "enter");
        Assert.Equal("", scene.Display.text);
        // An enter with an empty display changes neither the display nor the panel.
        Play(scene, "enter", "wait 1");
        Assert.Equal("", scene.Display.text);
        Assert.Equal(0, scene.Panel.eulerAngles.x);
    }

    [Fact]
    public void ArrowKeysSwingThePanelAndTheTailSways()
    {
        var scene = new Scene();
        // 6 frames of up, then 18 idle frames, leave the panel between 100 and 159; 9 more frames
        // reach exactly 160.
        Play(scene, "key up 0.1", "wait 0.3");
        Assert.InRange(scene.Panel.eulerAngles.x, 100, 159);
        Play(scene, "wait 0.15");
        Assert.Equal(160, scene.Panel.eulerAngles.x);
        Play(scene, "key down 0.6");
        Assert.Equal(0, scene.Panel.eulerAngles.x);

        var tail = GameObject.Find("tail").transform;
        var angles = new List<float>();
        for (var i = 0; i < 5; i++)
        {
            scene.Run("wait 0.1");
            angles.Add(tail.eulerAngles.z);
        }
        // Five samples taken 6 frames apart must all differ and stay within 4 degrees either way.
        Assert.Equal(5, angles.Distinct().Count());
        Assert.All(angles, angle => Assert.InRange(angle, -4, 4));
    }

    [Fact]
    public void TheManualListsTheCodesAndSlidesInAndOut()
    {
        var scene = new Scene();
        foreach (var line in new[] { "Blue - 4234", "Red - 1313", "Yellow - 2314", "Green - 2434", "F22 - IO", "F11 - Memory", "F23 - IO", "E07 - CPU" })
            Assert.Contains(line + "\n", scene.ManualText.text);

        // The stub's AudioSource prints this for the object named Manual.
        Assert.Contains("Manual's sound plays", Printed(() => scene.Run("manual")));
        scene.Run("wait 0.5");
        // After 30 frames the manual rests at (544, 267), tilted 7 degrees.
        Assert.Contains("manual (544.00, 267.00, 0.00) at 7\n", scene.Screen());
        Play(scene, "manual", "wait 0.5");
        Assert.Contains("manual (1923.00, 386.00, 0.00) at -10\n", scene.Screen());

        Play(scene, "manual", "wait 0.2");
        var reached = scene.Manual.transform.position.x;
        Play(scene, "manual", "wait 0.02");
        // Opened again mid-slide, one frame later the manual sits no further left and at most 50
        // to the right of where it was, so it turns back from there.
        Assert.InRange(scene.Manual.transform.position.x, reached, reached + 50);

        Play(scene, "key left 0.6");
        Assert.Contains("manual (544.00, 267.00, 0.00) at 7\n", scene.Screen());
        Play(scene, "key right 0.6");
        Assert.Contains("manual (1923.00, 386.00, 0.00) at -10\n", scene.Screen());
    }

    [Fact]
    public void TheWrongChipLosesAndAFullSocketTakesNothing()
    {
        var scene = new Scene();
        // m is the next chip round, with 3 wrapping to 1, so it is never n.
        var n = scene.Canvas.GetFaultyChipNumber();
        var m = n % 3 + 1;
        scene.Run($"drag Chip{n} Chip{m}b");
        // Dropping a chip onto a replacement's spot changes no status.
        Assert.Equal("", scene.Status.text);

        scene.Canvas.CurrentProblem = null;
        scene.Run($"drag Chip{m}b Socket{n}");
        Assert.Equal("You lose!", scene.Status.text);
        // Losing sets a new problem, since it was cleared just before.
        Assert.NotNull(scene.Canvas.CurrentProblem);

        scene.Status.text = "";
        scene.Run($"drag Chip{n}b Socket{m}");
        // Socket m still holds its chip, so nothing happens.
        Assert.Equal("", scene.Status.text);
    }

    [Fact]
    public void ExitQuitsAndEndsThePlayer()
    {
        var scene = new Scene();
        var quit = false;
        // The handler stays on the static event after the test ends.
        Application.quitting += () => quit = true;

        scene.Loop(new StringReader("exit\nmanual\nwait 1\n"));

        Assert.True(quit);
        // The manual never moved, so the manual and wait lines after exit were not run.
        Assert.Contains("manual (1923.00, 386.00, 0.00) at -10\n", scene.Screen());
    }

    private static void Play(Scene scene, params string[] commands)
    {
        foreach (var command in commands)
            scene.Run(command);
    }

    private static string Printed(Action action)
    {
        // Console output goes to a buffer and is put back after the action.
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        action();
        Console.SetOut(console);
        return printed.ToString();
    }

    /// <summary>
    /// F2 rounding makes two positions equal when they agree to two decimals.
    /// </summary>
    private static string Place(string name) => GameObject.Find(name).transform.position.ToString();
}
