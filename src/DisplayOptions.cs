/*
 * A plain holder for display settings with get and set pairs: option and scale default to RawQuery
 * and DataTable, while caption starts null and the active flag starts false.
 */
using System.Windows.Forms;

public sealed class DisplayOptions
{
    private DisplayOption option;
    private DisplayScale scale;
    private string caption;
    private bool isActive;

    public DisplayOptions(OutputWriter writer)
    {
        option = DisplayOption.RawQuery;
        scale = DisplayScale.DataTable;
    }

    public DisplayOption GetOption() => option;

    public void SetOption(DisplayOption value) => option = value;

    public DisplayScale GetScale() => scale;

    public void SetScale(DisplayScale value) => scale = value;

    public string GetCaption() => caption;

    public void SetCaption(string value) => caption = value;

    public bool GetIsActive() => isActive;

    public void SetIsActive(bool value) => isActive = value;
}
