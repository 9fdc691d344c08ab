/// <summary>
/// Face of a gradient button.
/// </summary>
internal enum GradientState
{
    Normal = 0,
    Pressed,
    MouseOver,
    MouseDown
}
