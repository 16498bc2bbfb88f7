using System.Collections.Generic;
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
}
