using System.Data;
using Xunit;

public class SettingsDataTests
{
    [Fact]
    public void DefaultsHoldOneLayoutRowAndOneOptionsRowAndAreValid()
    {
        DataSet defaults = SettingsData.CreateDefaultSettings();

        Assert.Equal(1, defaults.Tables[AppConstants.LayoutTableName].Rows.Count);
        DataRow options = defaults.Tables[AppConstants.OptionsTableName].Rows[0];
        Assert.True((bool)options[SettingsData.AutoHideEnabled]);
        Assert.Equal("2", options[SettingsData.ItemSpacing]);
        Assert.Equal(0, defaults.Tables[AppConstants.TargetAppsTableName].Rows.Count);
        Assert.True(SettingsData.IsSettingsValid(defaults));
    }

    [Fact]
    public void ValidationRefusesAMissingColumnAWrongTypeANullAndASecondRow()
    {
        DataSet missing = SettingsData.CreateDefaultSettings();
        missing.Tables[AppConstants.OptionsTableName].Columns.Remove(SettingsData.SpacingY);
        Assert.False(SettingsData.IsSettingsValid(missing));
        missing.Tables.Remove(AppConstants.OptionsTableName);
        Assert.False(SettingsData.IsSettingsValid(missing));

        DataSet retyped = SettingsData.CreateDefaultSettings();
        DataTable layout = retyped.Tables[AppConstants.LayoutTableName];
        layout.Columns.Remove("showSource");
        layout.Columns.Add("showSource", typeof(string));
        Assert.False(SettingsData.IsSettingsValid(retyped));

        DataSet nulled = SettingsData.CreateDefaultSettings();
        nulled.Tables[AppConstants.LayoutTableName].Rows[0]["leftNormal"] = System.DBNull.Value;
        Assert.False(SettingsData.IsSettingsValid(nulled));

        DataSet twoRows = SettingsData.CreateDefaultSettings();
        DataTable twoLayouts = twoRows.Tables[AppConstants.LayoutTableName];
        twoLayouts.ImportRow(twoLayouts.Rows[0]);
        Assert.False(SettingsData.IsSettingsValid(twoRows));
    }

    [Fact]
    public void MergeKeepsAnOldFilesValuesAndFillsWhatItLacksWithDefaults()
    {
        DataSet old = SettingsData.CreateDefaultSettings();
        DataTable options = old.Tables[AppConstants.OptionsTableName];
        options.Columns.Remove(SettingsData.SpacingY);
        options.Rows[0][SettingsData.StoragePath] = "/tmp/old.ivh";
        options.Rows[0][SettingsData.KeepOnTop] = System.DBNull.Value;
        old.Tables[AppConstants.LayoutTableName].Rows[0]["leftNormal"] = 1234;

        DataSet merged = SettingsData.MergeWithDefaults(old);

        DataRow row = merged.Tables[AppConstants.OptionsTableName].Rows[0];
        Assert.Equal("2", row[SettingsData.SpacingY]);
        Assert.True((bool)row[SettingsData.KeepOnTop]);
        Assert.Equal("/tmp/old.ivh", row[SettingsData.StoragePath]);
        Assert.Equal(1234, merged.Tables[AppConstants.LayoutTableName].Rows[0]["leftNormal"]);
        Assert.True(SettingsData.IsSettingsValid(merged));
    }

    [Fact]
    public void MergeGivesAnEmptyFileTheDefaultRows()
    {
        DataSet merged = SettingsData.MergeWithDefaults(new DataSet());

        Assert.True(SettingsData.IsSettingsValid(merged));
    }
}
