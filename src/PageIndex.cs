/// <summary>
/// Direction of a wizard step.
/// </summary>
internal enum PageIndex
{
    Current = 0,
    Back,
    Next
}
