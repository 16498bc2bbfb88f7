/// <summary>
/// The three replaceable chips; a Solution's FaultyChip names one of them.
/// </summary>
public enum Chip
{
    CHIP1,
    CHIP2,
    CHIP3
}
