/// <summary>
/// Direction of a gradient fill.
/// </summary>
public enum GradientFillStyle
{
    TopToBottom = 0,
    LeftToRight,
    ForwardDiagonalFill,
    BackwardDiagonalFill
}
