using System.Collections;

/// <summary>
/// The row definitions of a CellGrid: the twin of TimingOptionCollection for ViewSettings.
/// </summary>
internal sealed class ViewSettingsCollection : CollectionBase
{
    public ViewSettings GetRow(int index) => (ViewSettings)List[index];

    public ViewSettings Add(ViewSettings value)
    {
        List.Add(value);
        return value;
    }

    public ViewSettings AddRow(ViewSettings value) => Add(value);
}
