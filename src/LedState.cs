/// <summary>
/// Three LED modes: on, off, or blinking.
/// </summary>
public enum LedState
{
    ON,
    OFF,
    BLINKING
}
