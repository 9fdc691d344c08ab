using System.Data;
using System.IO;
using Xunit;

public class AppUtilitiesTests
{
    [Fact]
    public void DataFileIsGzippedXmlWithSchemaThatReadsBack()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "data.ivl");
        DataSet written = SettingsData.CreateDefaultSettings();
        written.Tables[AppConstants.TargetAppsTableName].Rows.Add("xclock", "/usr/bin/xclock", 1.5m);

        Assert.True(AppUtilities.WriteDataSetToFile(path, written));
        byte[] head = new byte[2];
        using (FileStream stream = File.OpenRead(path))
        {
            stream.Read(head, 0, 2);
        }
        DataSet read = AppUtilities.ReadDataSetFromFile(path);

        Assert.Equal(new byte[] { 0x1f, 0x8b }, head);
        Assert.Single(Directory.GetFiles(Path.GetDirectoryName(path)));
        DataRow app = read.Tables[AppConstants.TargetAppsTableName].Rows[0];
        Assert.Equal("/usr/bin/xclock", app[SettingsData.SettingValue]);
        Assert.Equal(1.5m, app[SettingsData.Opacity]);
        Assert.Equal(typeof(bool), read.Tables[AppConstants.LayoutTableName].Columns["showSource"].DataType);
        Assert.True(SettingsData.IsSettingsValid(read));
    }

    [Fact]
    public void ReadingAMissingFileGivesAnEmptyDataSet()
    {
        DataSet read = AppUtilities.ReadDataSetFromFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

        Assert.Empty(read.Tables);
    }
}
