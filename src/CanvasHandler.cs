/*
 * Runs one round of the repair puzzle. NewGame picks a random Problem, which gives the LED color
 * and the PIN, and a random Solution, which gives the return code and the faulty chip. It then
 * lights the LED. CommitCode gets typed codes from the keypad. DragAndDrop asks
 * GetFaultyChipNumber to judge where a chip was placed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs the LED color the player sees with the PIN that must be typed to reveal the return code.
/// </summary>
public class Problem
{
    public LedColor LedColor;
    // Also called the PIN code
    public string RequiredCode;

    public Problem(LedColor ledColor, string requiredCode)
    {
        LedColor = ledColor;
        RequiredCode = requiredCode;
    }
}

/// <summary>
/// Holds the return code shown after a correct PIN and the chip that must be replaced to win.
/// </summary>
public class Solution
{
    public string ReturnCode;
    public Chip FaultyChip;

    public Solution(string returnCode, Chip faultyChip)
    {
        ReturnCode = returnCode;
        FaultyChip = faultyChip;
    }
}
public class CanvasHandler : MonoBehaviour
{
    public Problem CurrentProblem;
    public Solution CurrentSolution;
    public Doggo Doggo;
    public Text DisplayText;
    public LedScript Led;
    public string[] LedColors;
    public string RequiredInput;

    /// <summary>
    /// The problem and the solution are drawn separately, so any LED color can come with any return
    /// code.
    /// </summary>
    private static Problem[] PossibleProblems = new []
    {
        new Problem(LedColor.BLUE, "4234"),
        new Problem(LedColor.RED, "1313"),
        new Problem(LedColor.YELLOW, "2314"),
        new Problem(LedColor.GREEN, "2434")
    };

    /// <summary>
    /// Several return codes can map to one chip; F22 and F23 both point to CHIP2, the IO chip.
    /// </summary>
    private static Solution[] PossibleSolutions = new[]
    {
        new Solution("F22", Chip.CHIP2),
        new Solution("F11", Chip.CHIP1),
        new Solution("F23", Chip.CHIP2),
        new Solution("E07", Chip.CHIP3)
    };

    // One generator for both picks: generators made close together can share a clock seed.
    private static System.Random _random = new System.Random();

    void Start()
    {
        NewGame();
    }

    public void NewGame()
    {
        // SetLedColor reads CurrentProblem, so it must run after SetProblem.
        SetProblem();
        SetSolution();
        SetLedColor();
    }

    private void SetProblem()
    {
        int index = _random.Next(PossibleProblems.Length);
        CurrentProblem = PossibleProblems[index];
    }

    private void SetSolution()
    {
        int index = _random.Next(PossibleSolutions.Length);
        CurrentSolution = PossibleSolutions[index];
    }

    public void SetLedColor()
    {
        Led.SetColor(CurrentProblem.LedColor);
    }
    
    /// <summary>
    /// A matching PIN writes the return code to DisplayText. The code "123" opens or closes the
    /// Doggo panel. Any other input does nothing more, and EnterButtonScript has already cleared
    /// the display.
    /// </summary>
    public void CommitCode(string code)
    {
        if(code == CurrentProblem.RequiredCode)
        {
            DisplayText.text = CurrentSolution.ReturnCode;
        }
        else if(code == "123")
        {
            if(Doggo.IsOpen())
                Doggo.ClosePanel();
            else
                Doggo.OpenPanel();
        }
        
    }

    /// <summary>
    /// Gives the socket number DragAndDrop compares against. For example, F22 maps to CHIP2 and
    /// returns 2. Any value not listed returns 0.
    /// </summary>
    public int GetFaultyChipNumber()
    {
        switch (CurrentSolution.FaultyChip)
        {
            case Chip.CHIP1:
                return 1;
            case Chip.CHIP2:
                return 2;
            case Chip.CHIP3:
                return 3;
            default:
                return 0;
        }
    }
    
}
