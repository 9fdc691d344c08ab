internal sealed class ViewSettings
{
    private float height;
    private DisplayMode displayMode;

    public ViewSettings()
    {
        height = 15f;
        displayMode = DisplayMode.Standard;
    }

    public float GetHeight()
    {
        return height;
    }

    public void SetHeight(float value)
    {
        height = value;
    }

    public DisplayMode GetDisplayMode()
    {
        return displayMode;
    }

    public void SetDisplayMode(DisplayMode value)
    {
        displayMode = value;
    }
}
