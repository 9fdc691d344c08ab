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
        this.HelpProvider.HelpNamespace = Path.Combine(Application.StartupPath, AppConstants.AppName + ".html");
        this.settingsTable = null;
    }

    /// <summary>Opens the help page; where the shell opens no document (Mono), the desktop's opener does.</summary>
    internal void ShowHelp()
    {
        if (!AppUtilities.TryOpenFile(this.HelpProvider.HelpNamespace))
        {
            AppUtilities.TryOpenFileWithArgs("xdg-open", "\"" + this.HelpProvider.HelpNamespace + "\"");
        }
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
