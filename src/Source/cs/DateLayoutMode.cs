/// <summary>
/// Layout of the date range picker: the two dates side by side, or one date filling the width (a single date).
/// </summary>
internal enum DateLayoutMode
{
    Left,
    Fill
}
