/*
 * Defines the settings DataSet and checks or repairs loaded data against it: a layout table and an
 * options table with one row each, plus a targets table with columns only. CreateDefaultSettings
 * builds the reference schema with default rows. IsSettingsValid compares a loaded DataSet against
 * it table by table and column by column. MergeWithDefaults syncs the schema, adds missing rows
 * and fills null cells from the defaults. Default values are worked out at call time from the
 * primary screen's working area and the documents folder, so they vary between machines.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

#region データ格納テーブル
/// <summary>
/// Has only static members: column-name constants and the schema helpers.
/// </summary>
internal sealed class SettingsData
{
    #region データ列ラベル
    /// <summary>
    /// Column names for the options table; the last three name the columns of the targets table
    /// instead. Renaming a value renames the column, so data saved earlier without that column
    /// fails IsSettingsValid.
    /// </summary>
    internal static readonly string AutoHideEnabled = "AutoHideEnabled";
    internal static readonly string ShowOnStartup = "ShowOnStartup";
    internal static readonly string KeepOnTop = "KeepOnTop";
    internal static readonly string ShowMarkers = "ShowMarkers";
    internal static readonly string StoragePath = "StoragePath";
    internal static readonly string DisplayFont = "DisplayFont";
    internal static readonly string HeaderFont = "HeaderFont";
    internal static readonly string BaseDirectory = "BaseDirectory";
    internal static readonly string UseDarkTheme = "UseDarkTheme";
    internal static readonly string Filter = "Filter";
    internal static readonly string ItemSpacing = "ItemSpacing";
    internal static readonly string LeftMargin = "LeftMargin";
    internal static readonly string RightMargin = "RightMargin";
    internal static readonly string TopMargin = "TopMargin";
    internal static readonly string BottomMargin = "BottomMargin";
    internal static readonly string ShowHidden = "ShowHidden";
    internal static readonly string ShowSystem = "ShowSystem";
    internal static readonly string SortDescending = "SortDescending";
    internal static readonly string GroupByProcess = "GroupByProcess";
    internal static readonly string ExcludedNames = "ExcludedNames";
    internal static readonly string SpacingX = "SpacingX";
    internal static readonly string SpacingY = "SpacingY";
    internal static readonly string SettingName = "modeCaptureSaveFile";
    internal static readonly string SettingValue = "modeCaptureSaveBase";
    internal static readonly string Opacity = "modeCaptureSaveIntervalSec";
    #endregion

    #region メソッド - STATIC
    /// <summary>
    /// Returns false at the first failed check, in this order: the layout table exists with exactly
    /// one row; the options table exists with exactly one row; every default table and column
    /// exists with the same DataType; no cell in the layout row is null. Extra tables or columns in
    /// the data are accepted. Example: an options table with zero rows fails even when its schema
    /// is right.
    /// </summary>
    static internal bool IsSettingsValid(DataSet data)
    {
        #region コレクション数の確認
        // テーブルの有無
        if (false == data.Tables.Contains(AppConstants.LayoutTableName))
        {
            return false;
        }
        DataTable dataTable = data.Tables[AppConstants.LayoutTableName];
        // 列数、行数
        if (1 != dataTable.Rows.Count)
        {
            return false;
        }
        // The string indexer returns null for a missing table name, which is why this check tests
        // for null instead of calling Contains.
        DataTable optionsTable = data.Tables[AppConstants.OptionsTableName];
        if (null == optionsTable || 1 != optionsTable.Rows.Count)
        {
            return false;
        }
        #endregion
        #region スキーマの確認
        // A fresh default DataSet is built for each check. It includes the targets table, so that
        // table must also exist in the data, even with no rows.
        DataSet dataDef = SettingsData.CreateDefaultSettings();
        for (int iTable = 0; iTable < dataDef.Tables.Count; ++iTable)
        {
            DataTable dataTableDef = dataDef.Tables[iTable];
            string floatTableName = dataTableDef.TableName;
            if (false == data.Tables.Contains(floatTableName))
            {
                return false;
            }
            DataTable floatTable = data.Tables[floatTableName];
            for (int iCol = 0; iCol < dataTableDef.Columns.Count; ++iCol)
            {
                DataColumn floatCol = dataTableDef.Columns[iCol];
                string floatColName = floatCol.ColumnName;
                if (false == floatTable.Columns.Contains(floatColName))
                {
                    return false;
                }
                DataColumn col = floatTable.Columns[floatColName];
                // Types must match exactly. A column that holds the same numbers typed as long
                // instead of int fails.
                if (col.DataType != floatCol.DataType)
                {
                    return false;
                }
            }
        }
        #endregion
        #region スキーマ基準値の確認
        // Nulls are checked in the layout row only; the options row's cells are not checked here.
        DataRow dataRow = dataTable.Rows[0];
        for (int iCol = 0; iCol < dataTable.Columns.Count; ++iCol)
        {
            string colName = dataTable.Columns[iCol].ColumnName;
            if (dataRow.IsNull(colName))
            {
                return false;
            }
        }
        #endregion
        return true;
    }
    /// <summary>
    /// Changes and returns the DataSet it is given, not a copy. Only null cells in the first row of
    /// each table are replaced, so values already present are kept and rows after the first are not
    /// touched.
    /// </summary>
    static internal DataSet MergeWithDefaults(DataSet data)
    {
        DataSet schema = SettingsData.CreateDefaultSettings();
        DataSet retData = data;
        AppUtilities.SyncDataSetSchema(schema, retData);
        #region データなし: スキーマによるデフォルト値追加
        DataTable floatTable = retData.Tables[AppConstants.LayoutTableName];
        DataTable optionsTable = retData.Tables[AppConstants.OptionsTableName];
        // A table with no rows first gets a complete default row. That gives the Rows[0] reads
        // below a row to work on, and that row then has no nulls left to fill.
        if (floatTable.Rows.Count == 0)
        {
            SettingsData.GenSettingRow(floatTable);
        }
        if (optionsTable.Rows.Count == 0)
        {
            SettingsData.GenOptionsRow(optionsTable);
        }
        #endregion
        #region スキーマ比較による基準値の不足部追加
        DataTable floatTableDef = schema.Tables[AppConstants.LayoutTableName];
        DataRow floatRow = floatTable.Rows[0];
        DataRow rowDef = floatTableDef.Rows[0];
        // Each null cell takes the value of the same-named column in the default row. Example: a
        // loaded null leftMin becomes 200, while a stored leftMin of 50 is kept.
        for (int iCol = 0; iCol < floatTable.Columns.Count; ++iCol)
        {
            string colName = floatTable.Columns[iCol].ColumnName;
            if (floatRow.IsNull(colName))
            {
                floatRow[colName] = rowDef[colName];
            }
        }
        DataTable optionsTableDef = schema.Tables[AppConstants.OptionsTableName];
        DataRow optionsRow = optionsTable.Rows[0];
        DataRow rowDefOptions = optionsTableDef.Rows[0];
        for (int iCol = 0; iCol < optionsTable.Columns.Count; ++iCol)
        {
            string colName = optionsTable.Columns[iCol].ColumnName;
            if (optionsRow.IsNull(colName))
            {
                optionsRow[colName] = rowDefOptions[colName];
            }
        }
        #endregion
        return retData;
    }
    /// <summary>
    /// Each call builds new tables with fresh defaults. The layout and options tables each get one
    /// row, and the targets table gets columns only.
    /// </summary>
    internal static DataSet CreateDefaultSettings()
    {
        DataSet data = new DataSet(AppConstants.AppName);
        DataTable dataTable = data.Tables.Add(AppConstants.LayoutTableName);
        DataTable optionsTable = data.Tables.Add(AppConstants.OptionsTableName);
        DataTable setTable = data.Tables.Add(AppConstants.TargetAppsTableName);
        SettingsData.GenSettingColumn(dataTable);
        SettingsData.GenOptionsColumn(optionsTable);
        SettingsData.GenSetColumn(setTable);
        return data;
    }
    #endregion
    /// <summary>
    /// Adds 25 int columns and one bool column, then the default row at once, so a new layout table
    /// always starts with exactly one row.
    /// </summary>
    private static void GenSettingColumn(DataTable tb)
    {
        #region float のスキーマ
        tb.Columns.Add("windowStateNormal", typeof(int));
        tb.Columns.Add("topNormal", typeof(int));
        tb.Columns.Add("leftNormal", typeof(int));
        tb.Columns.Add("bottomNormal", typeof(int));
        tb.Columns.Add("rightNormal", typeof(int));
        tb.Columns.Add("leftMin", typeof(int));
        tb.Columns.Add("topMin", typeof(int));
        tb.Columns.Add("bottomMin", typeof(int));
        tb.Columns.Add("rightMin", typeof(int));
        tb.Columns.Add("windowStateMin", typeof(int));
        tb.Columns.Add("leftMax", typeof(int));
        tb.Columns.Add("topMax", typeof(int));
        tb.Columns.Add("bottomMax", typeof(int));
        tb.Columns.Add("rightMax", typeof(int));
        tb.Columns.Add("windowStateMax", typeof(int));
        tb.Columns.Add("modeMessageMinimized", typeof(int));
        tb.Columns.Add("modeMessageMaximized", typeof(int));
        tb.Columns.Add("modeCapture", typeof(int));
        tb.Columns.Add("modeConverter", typeof(int));
        tb.Columns.Add("modeMessageNormal", typeof(int));
        tb.Columns.Add("modeAssembly", typeof(int));
        tb.Columns.Add("modeAssemblyWindowId", typeof(int));
        tb.Columns.Add("modeAssemblySetActive", typeof(int));
        tb.Columns.Add("showSource", typeof(bool));
        tb.Columns.Add("modeAssemblyZoomRate", typeof(int));
        tb.Columns.Add("modeAssemblyIntervalMs", typeof(int));
        #endregion
        GenSettingRow(tb);
    }
    private static void GenSettingRow(DataTable tb)
    {
        DataRow row = tb.NewRow();
        {
            row["topNormal"] = 0;
            row["windowStateNormal"] = 0;
            row["leftNormal"] = 800;
            row["bottomNormal"] = 600;
            // Convert.ToInt32 stores the enum's integer value, 0 for FormWindowState.Normal,
            // because the columns are int.
            row["rightNormal"] = System.Convert.ToInt32(FormWindowState.Normal);
            row["leftMin"] = 200;
            row["topMin"] = 200;
            row["bottomMin"] = 200;

            // Several defaults are measured from the primary screen's working area when this runs.
            // Example: with a 1920×1040 working area, rightMax = 1920 − 450 = 1470 and
            // windowStateMax = 1040 − 450 = 590.
            System.Drawing.Rectangle workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            int patternWidth = 450;
            int patternHeight = 450;
            // The point returned for a 450×450 size is stored in rightMin and windowStateMin.
            Point pos = AppUtilities.GetCenteredPoint(patternWidth, patternHeight);
            row["rightMin"] = pos.X;
            row["windowStateMin"] = pos.Y;
            row["leftMax"] = patternWidth;
            row["topMax"] = patternHeight;
            row["bottomMax"] = System.Convert.ToInt32(FormWindowState.Normal);
            row["rightMax"] = (int)(workingArea.Width - patternWidth);
            row["windowStateMax"] = (int)(workingArea.Height - patternHeight);
            row["modeMessageMinimized"] = patternWidth;
            row["modeMessageMaximized"] = patternHeight;
            row["modeCapture"] = System.Convert.ToInt32(FormWindowState.Normal);

            // A second size, 300×450, is used for the next group. With the 1920×1040 example,
            // modeConverter = 1620 and modeMessageNormal = 590.
            patternWidth = 300;
            patternHeight = 450;
            row["modeConverter"] = (int)(workingArea.Width - patternWidth);
            row["modeMessageNormal"] = (int)(workingArea.Height - patternHeight);
            row["modeAssembly"] = patternWidth;
            row["modeAssemblyWindowId"] = patternHeight;
            row["modeAssemblySetActive"] = System.Convert.ToInt32(FormWindowState.Normal);
            row["showSource"] = true;
            // These two cells take constants from FloatingFormBase rather than screen-derived
            // numbers.
            row["modeAssemblyZoomRate"] = FloatingFormBase.DefaultDockMode;
            row["modeAssemblyIntervalMs"] = FloatingFormBase.DefaultDockAlign;
        }
        tb.Rows.Add(row);
    }
    /// <summary>
    /// Adds 22 option columns: 9 bool and 13 string. The margin and spacing values are kept as
    /// strings, not numbers.
    /// </summary>
    private static void GenOptionsColumn(DataTable tb)
    {
        tb.Columns.Add(AutoHideEnabled, typeof(bool));
        tb.Columns.Add(ShowOnStartup, typeof(bool));
        tb.Columns.Add(KeepOnTop, typeof(bool));
        tb.Columns.Add(ShowMarkers, typeof(bool));
        tb.Columns.Add(StoragePath, typeof(string));
        tb.Columns.Add(DisplayFont, typeof(string));
        tb.Columns.Add(HeaderFont, typeof(string));
        tb.Columns.Add(BaseDirectory, typeof(string));
        tb.Columns.Add(UseDarkTheme, typeof(bool));
        tb.Columns.Add(Filter, typeof(string));
        tb.Columns.Add(LeftMargin, typeof(string));
        tb.Columns.Add(RightMargin, typeof(string));
        tb.Columns.Add(TopMargin, typeof(string));
        tb.Columns.Add(BottomMargin, typeof(string));
        tb.Columns.Add(ShowHidden, typeof(bool));
        tb.Columns.Add(ShowSystem, typeof(bool));
        tb.Columns.Add(SortDescending, typeof(bool));
        tb.Columns.Add(GroupByProcess, typeof(bool));
        tb.Columns.Add(ExcludedNames, typeof(string));
        tb.Columns.Add(SpacingX, typeof(string));
        tb.Columns.Add(SpacingY, typeof(string));
        tb.Columns.Add(ItemSpacing, typeof(string));
        GenOptionsRow(tb);
    }
    private static void GenOptionsRow(DataTable tb)
    {
        // Both default file paths are built under the user's documents folder, each from a file
        // name plus an extension constant.
        string docPath = AppUtilities.GetDocumentsFilePath();
        string baseDirectory = System.IO.Path.Combine(docPath, AppConstants.ContentFileName + AppConstants.ContentFileExtension);
        string storagePath = System.IO.Path.Combine(docPath, AppConstants.HistoryFileName + AppConstants.HistoryFileExtension);
        DataRow row = tb.NewRow();
        row[AutoHideEnabled] = true;
        row[ShowOnStartup] = true;
        row[KeepOnTop] = true;
        row[ShowMarkers] = true;
        row[StoragePath] = storagePath;
        // The font is stored as its FontConverter text so it fits a string column, and both font
        // settings start with the same value.
        Font font = new Font("MS UI Gothic", 9f);
        FontConverter fontConverter = new FontConverter();
        string fontText = fontConverter.ConvertToString(font);
        row[DisplayFont] = fontText;
        row[HeaderFont] = fontText;
        row[BaseDirectory] = baseDirectory;
        row[UseDarkTheme] = false;
        row[Filter] = string.Empty;
        // These string columns receive the integer 2, which the DataRow converts to the column's
        // string type.
        row[LeftMargin] = 2;
        row[RightMargin] = 2;
        row[TopMargin] = 2;
        row[BottomMargin] = 2;
        row[ShowHidden] = true;
        row[ShowSystem] = true;
        row[SortDescending] = false;
        row[GroupByProcess] = false;
        row[ExcludedNames] = string.Empty;
        row[SpacingX] = 2;
        row[SpacingY] = 2;
        row[ItemSpacing] = 2;
        tb.Rows.Add(row);
    }
    /// <summary>
    /// The targets table has two text columns and one decimal column, and no default row is added.
    /// </summary>
    private static void GenSetColumn(DataTable tb)
    {
        tb.Columns.Add(SettingName, typeof(string));
        tb.Columns.Add(SettingValue, typeof(string));
        tb.Columns.Add(Opacity, typeof(decimal));
    }
}
#endregion
