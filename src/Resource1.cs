/// <summary>
/// The link tree's resource strings (dialog titles, confirmation texts, default-name suffixes, two column names),
/// read from the program's string table.
/// </summary>
internal static class Resource1
{
    internal static string _116_00001 { get { return StringTable.GetString(23806782); } }
    internal static string _116_00002 { get { return StringTable.GetString(23806803); } }
    internal static string _291_00058 { get { return StringTable.GetString(23807296); } }
    internal static string _291_00060 { get { return StringTable.GetString(23807256); } }
    internal static string _291_00062 { get { return StringTable.GetString(23807264); } }
    internal static string _291_00064 { get { return StringTable.GetString(23807283); } }
    internal static string _291_00066 { get { return StringTable.GetString(23806626); } }
    internal static string _291_00068 { get { return StringTable.GetString(23807359); } }
    internal static string _291_00069 { get { return StringTable.GetString(23812761); } }
    internal static string _291_00070 { get { return StringTable.GetString(23812856); } }
    internal static string _292_00004 { get { return StringTable.GetString(23812608); } }
    internal static string _292_00059 { get { return StringTable.GetString(23812722); } }
}
