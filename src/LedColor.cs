/// <summary>
/// The four LED colors; each Problem in CanvasHandler uses one of them.
/// </summary>
public enum LedColor
{
    RED,
    YELLOW,
    GREEN,
    BLUE
}
