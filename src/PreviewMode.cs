/// <summary>
/// Which bar a print preview shows: the tool strip or the button panel.
/// </summary>
public enum PreviewMode
{
    ToolStrip = 0, ToolBar = 0, Form1 = 0, Normal = 0,
    Panel = 1, ButtonPanel = 1, Form2 = 1
}
