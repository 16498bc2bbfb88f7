using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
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
        for (var round = 0; round < 100 && codesSeen.Count < 4; round++)
        {
            scene.Run("enter"); // clears the last round's error code from the display
            var pin = Regex.Match(scene.ManualText.text, Colours[scene.Led.color.ToString()] + @" - (\d+)").Groups[1].Value;
            scene.Run("press " + pin);
            scene.Run("enter");
            codesSeen.Add(scene.Display.text);
            var chip = Regex.Match(scene.ManualText.text, scene.Display.text + @" - (\w+)").Groups[1].Value;
            var n = sockets[chip];
            if (Place("Chip" + n) == Place("Socket" + n))
                scene.Run($"drag Chip{n} Chip{n}b");
            scene.Run($"drag Chip{n}b Socket{n}");

            Assert.Equal("You fixed the pet!", scene.Status.text);
        }
        Assert.Equal(4, codesSeen.Count);
    }

    private static string Place(string name) => GameObject.Find(name).transform.position.ToString();
}
