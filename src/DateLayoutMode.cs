/// <summary>
/// Layout of the date range picker.
/// </summary>
internal enum DateLayoutMode
{
    Left
}
