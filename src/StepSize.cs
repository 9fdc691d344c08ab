/// <summary>
/// Step of the minute list, in minutes.
/// </summary>
public enum StepSize
{
    One = 1,
    Five = 5,
    Ten = 10,
    Fifteen = 15,
    Thirty = 30
}
