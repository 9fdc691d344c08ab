/// <summary>
/// The schema of the content data set.
/// </summary>
internal static class ColumnNames
{
    internal static readonly string Id = StringTable.GetString(23806240);
}
