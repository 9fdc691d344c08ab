using System.Data;

/// <summary>
/// The schema of the content data set.
/// </summary>
internal static class ColumnNames
{
    internal static readonly string Id = StringTable.GetString(23806240);

    /// <summary>
    /// A data set holding the phrase tree's table (AppConstant34): one row per node, saved and loaded level by level.
    /// </summary>
    internal static DataSet CreateDataSet()
    {
        DataSet dataSet = new DataSet();
        DataTable table = dataSet.Tables.Add(AppConstants.AppConstant34);
        table.Columns.Add(StringTable.GetString(23806265), typeof(string));
        table.Columns.Add(StringTable.GetString(23812666), typeof(int));
        table.Columns.Add(StringTable.GetString(23806252), typeof(int));
        table.Columns.Add(StringTable.GetString(23806240), typeof(string));
        table.Columns.Add(StringTable.GetString(23807439), typeof(string));
        table.Columns.Add(StringTable.GetString(23819616), typeof(string));
        table.Columns.Add(StringTable.GetString(23812608), typeof(int));
        table.Columns.Add(StringTable.GetString(23812722), typeof(int));
        table.Columns.Add(StringTable.GetString(23812700), typeof(string));
        table.Columns.Add(StringTable.GetString(23812820), typeof(bool));
        table.Columns.Add(StringTable.GetString(23812684), typeof(string));
        return dataSet;
    }
}
