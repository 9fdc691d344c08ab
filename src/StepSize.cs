/// <summary>
/// Step of the minute list, in minutes.
/// </summary>
public enum StepSize
{
    One = 1
}
