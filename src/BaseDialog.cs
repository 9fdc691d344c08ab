using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Base of the program's forms: the help file and the settings table the owner hands in.
/// </summary>
public class BaseDialog : Form
{
    protected HelpProvider HelpProvider;

    private DataTable settingsTable;

    public BaseDialog()
    {
        this.HelpProvider = new HelpProvider();
        this.HelpProvider.HelpNamespace = Path.Combine(Application.StartupPath, AppConstants.AppConstant01 + ".html");
        this.settingsTable = null;
    }

    internal void ShowHelp()
    {
        AppUtilities.TryOpenFile(this.HelpProvider.HelpNamespace);
    }

    internal DataTable GetSettingsTable()
    {
        return this.settingsTable;
    }

    internal void SetSettingsTable(DataTable value)
    {
        this.settingsTable = value;
    }

    internal T GetSetting<T>(string name, T defaultValue)
    {
        object value = this.settingsTable.Rows[0][name];
        if (value == null || value is DBNull)
        {
            return defaultValue;
        }
        return (T)Convert.ChangeType(value, typeof(T));
    }

    internal void SetSetting(string name, object value)
    {
        this.settingsTable.Rows[0][name] = value;
    }
}
