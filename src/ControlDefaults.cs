/// <summary>
/// Holds no state or behavior; its only constructor takes no arguments and does nothing.
/// </summary>
internal sealed class ControlDefaults
{
    public ControlDefaults()
    {
    }
}
