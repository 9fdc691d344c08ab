using System.Data;

/// <summary>
/// The schema of the content data set.
/// </summary>
internal static class ColumnNames
{
    internal static readonly string Id = StringTable.GetString(23806240);

    /// <summary>
    /// A data set holding the phrase tree's table (PhraseTableName): one row per node, saved and loaded level by level.
    /// </summary>
    internal static DataSet CreateDataSet()
    {
        DataSet dataSet = new DataSet();
        DataTable table = dataSet.Tables.Add(AppConstants.PhraseTableName);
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

    /// <summary>
    /// The content data set as a first start has it: the link library's record table (LinkTableName: the tree's
    /// columns with the record's fields in place of the phrase), the phrase tree's table (PhraseTableName), both empty,
    /// and the caption table (CaptionTableName) with its one row.
    /// </summary>
    internal static DataSet CreateDefaultData()
    {
        DataSet data = ColumnNames.CreateDataSet();
        DataTable contentTable = data.Tables[AppConstants.PhraseTableName].Clone();
        contentTable.TableName = AppConstants.LinkTableName;
        contentTable.Columns.Remove(StringTable.GetString(23819616));
        foreach (int id in new int[] { 23812675, 23813046, 23813032, 23813027, 23813015 })
        {
            contentTable.Columns.Add(StringTable.GetString(id), typeof(string));
        }
        data.Tables.Add(contentTable);
        DataTable captionTable = data.Tables.Add(AppConstants.CaptionTableName);
        captionTable.Columns.Add(StringTable.GetString(23839014), typeof(string));
        captionTable.Columns.Add(StringTable.GetString(23838998), typeof(string));
        captionTable.Columns.Add(StringTable.GetString(23839100), typeof(bool));
        captionTable.Columns.Add(StringTable.GetString(23839215), typeof(string));
        captionTable.Columns.Add(StringTable.GetString(23839195), typeof(string));
        captionTable.Columns.Add(StringTable.GetString(23839037), typeof(bool));
        captionTable.Rows.Add(string.Empty, string.Empty, true, string.Empty, string.Empty, true);
        return data;
    }

    /// <summary>
    /// Whether a content data set read from the file has every table and column of the defaults, with their types,
    /// and one caption row without nulls.
    /// </summary>
    internal static bool IsDataValid(DataSet data)
    {
        DataSet defaults = ColumnNames.CreateDefaultData();
        foreach (DataTable tableDef in defaults.Tables)
        {
            if (!data.Tables.Contains(tableDef.TableName))
            {
                return false;
            }
            DataTable table = data.Tables[tableDef.TableName];
            foreach (DataColumn columnDef in tableDef.Columns)
            {
                if (!table.Columns.Contains(columnDef.ColumnName) || table.Columns[columnDef.ColumnName].DataType != columnDef.DataType)
                {
                    return false;
                }
            }
        }
        DataTable captionTable = data.Tables[AppConstants.CaptionTableName];
        if (1 != captionTable.Rows.Count)
        {
            return false;
        }
        foreach (DataColumn column in captionTable.Columns)
        {
            if (captionTable.Rows[0].IsNull(column))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Gives a content data set the defaults' missing tables and columns, a caption row if it has none, and the
    /// default values where the caption row holds nulls.
    /// </summary>
    internal static DataSet MergeWithDefaults(DataSet data)
    {
        DataSet defaults = ColumnNames.CreateDefaultData();
        AppUtilities.SyncDataSetSchema(defaults, data);
        DataTable captionTable = data.Tables[AppConstants.CaptionTableName];
        DataRow rowDef = defaults.Tables[AppConstants.CaptionTableName].Rows[0];
        if (captionTable.Rows.Count == 0)
        {
            captionTable.ImportRow(rowDef);
        }
        DataRow row = captionTable.Rows[0];
        foreach (DataColumn column in captionTable.Columns)
        {
            if (row.IsNull(column))
            {
                row[column] = rowDef[column.ColumnName];
            }
        }
        return data;
    }
}
