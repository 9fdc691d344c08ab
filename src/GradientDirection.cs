/// <summary>
/// Direction of a gradient fill.
/// </summary>
public enum GradientDirection
{
    Vertical = 0,
    Horizontal,
    ForwardDiagonal,
    BackwardDiagonal
}
