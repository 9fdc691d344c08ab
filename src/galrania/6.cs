internal sealed class ViewSettings
{
    private float zoomLevel;
    private DisplayMode displayMode;

    public ViewSettings()
    {
        zoomLevel = 15f;
        displayMode = DisplayMode.Standard;
    }

    public float GetZoomLevel()
    {
        return zoomLevel;
    }

    public void SetZoomLevel(float value)
    {
        zoomLevel = value;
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
