/// <summary>
/// Holds a height and a vertical alignment, starting at 15 and Standard, which callers read and
/// replace through paired get and set methods.
/// </summary>
internal sealed class ViewSettings
{
    private float height;
    private GridVerticalAlign verticalAlign;

    public ViewSettings()
    {
        height = 15f;
        verticalAlign = GridVerticalAlign.Standard;
    }

    public float GetHeight()
    {
        return height;
    }

    public void SetHeight(float value)
    {
        // Stores the value as given with no range check, so zero or negative heights are kept.
        height = value;
    }

    public GridVerticalAlign GetVerticalAlign()
    {
        return verticalAlign;
    }

    public void SetVerticalAlign(GridVerticalAlign value)
    {
        verticalAlign = value;
    }
}
