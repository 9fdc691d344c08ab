/*
 * Defines a one-table DataSet template with a key column, a value column and six color columns,
 * all strings. It checks other DataSets against that template and merges them into it, giving
 * blank keys a number. ConfigForm is a borderless dialog that puts a ContentView inside a
 * BorderPanel. Its setters store each value and pass it on to the view. Font and page index are
 * read back from the view, and a close by the user only hides the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

internal sealed class DataSetSchema
{
	internal static readonly String KeyColumn = "FONTNAME";
	internal static readonly String ValueColumn = "FONTVALUE";
	internal static readonly String LabelColumn = "FONTSIZE";


	///<summary>Checks whether a DataSet contains every table and column of this schema with matching column types</summary>
	internal static bool IsSchemaCompatible(System.Data.DataSet ds)
	{
		// A new template is built on each call. The check goes one way only: extra tables or
		// columns in ds are allowed, and only what the template defines is checked.
		DataSet thisDs = CreateSchema();

		// Loop through each table in my special tables;
		for(int ix = 0; ix < thisDs.Tables.Count; ix++)
		{
			DataTable myTable = thisDs.Tables[ix];
			string tableName = myTable.TableName;

			// If the foreign table doesn't contain this table, then return false
			if(!ds.Tables.Contains(tableName))
			{
				return false;
			}
			else
			{
				DataTable thatTable = ds.Tables[tableName];
				// Loop through each column in this particular table
				for(int ix2 = 0; ix2 < myTable.Columns.Count; ix2++)
				{
					DataColumn myColumn = (DataColumn) myTable.Columns[ix2];
					string columnName = myColumn.ColumnName;

					// If the foreign table's don't contain this column, then return false
					if(!thatTable.Columns.Contains(columnName))
					{
						return false;
					}
					else
					{
						DataColumn thatColumn = (DataColumn) thatTable.Columns[columnName];
						// A column with the right name but another type fails the check, such as
						// Int32 where the template has String.
						if(myColumn.DataType != thatColumn.DataType)
						{
							return false;
						}
					}
				}
			}
		}
		return true;
	}

	/// <summary>Brings the given DataSet in line with this schema and fills empty keys</summary>
	internal static DataSet MergeIntoSchema(System.Data.DataSet ds)
	{
		DataSet templateDs = CreateSchema();
		DataSet guestDs = ds;

		// Merge the input dataset into the one that I have defined where
		//missing fields are copied as is
		AppUtilities.SyncDataSetSchema(templateDs, guestDs);

		// FillEmptyKeys looks up the history table and key column by name, so both must be present
		// in guestDs at this point.
		FillEmptyKeys(guestDs);

		// The caller's DataSet object is changed in place and then returned; no separate copy is
		// made.
		return guestDs;
	}

	internal static DataSet CreateSchema()
	{

		//Define a table
		DataSet ds = new DataSet();

		DataTable dt = ds.Tables.Add(AppConstants.HistoryTableName);
	
		// Define some column names
		dt.Columns.Add(DataSetSchema.KeyColumn, typeof(System.String));
		dt.Columns.Add(DataSetSchema.ValueColumn, typeof(System.String));
		dt.Columns.Add("FG_SELECTION_COLOR", typeof(System.String));
		dt.Columns.Add("FG_UNSELECTED_FG_COLOR", typeof(System.String));
		dt.Columns.Add("FG_UNSELECTED_BG_COLOR", typeof(System.String));
		dt.Columns.Add("FG_TITLE_FG_COLOR", typeof(System.String));
		dt.Columns.Add("FG_TITLE_BG_COLOR", typeof(System.String));
		dt.Columns.Add("FG_GRID_COLOR", typeof(System.String));
		return ds;
	}

	private static void FillEmptyKeys(System.Data.DataSet myReturnDs)
	{
		DataTable chgTab = myReturnDs.Tables[AppConstants.HistoryTableName];
		// Loop through all the rows, using keynames
		if(0 < chgTab.Rows.Count )
		{
			for(int ix = 0; ix < chgTab.Rows.Count; ix ++)
			{
				
				DataRow thisRow = chgTab.Rows[ix];
				// ToString on a DBNull value gives an empty string, so both null keys and empty
				// keys are filled.
				if(thisRow[DataSetSchema.KeyColumn].ToString().Length == 0)
				{
					// The key comes from the row's position. For example, the third row gets 2
					// written in IdFormat. Keys that are already set stay as they are, so a new
					// key can match one that already exists.
					thisRow[DataSetSchema.KeyColumn] = ix.ToString(AppConstants.IdFormat);
				}
			}
		}

	}
}

public sealed class ConfigForm : BorderlessForm
{
	private System.Drawing.Font font;
    private int pageIndex;
    private System.Windows.Forms.Form owner;
    private bool isLocked;
    private bool isExpanded;
    private System.ComponentModel.IContainer components;
    private BorderPanel borderPanel;
    private ContentView contentView;

	public ConfigForm()
	{
		InitializeComponent();

		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.borderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.contentView.Dock = System.Windows.Forms.DockStyle.Fill;
		this.borderPanel.BackColor = System.Drawing.Color.WhiteSmoke;
		// The handler is attached after InitializeComponent, once the child controls exist.
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigForm_FormClosing);
	}

	private void ConfigForm_FormClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e)
	{
		if(e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
		{
			// Cancelling the close and hiding the form keeps it and its settings alive so it can
			// be shown again. Closes for any other reason go ahead as normal.
			e.Cancel = true;
			this.Hide();
		}
	}


	internal System.Drawing.Font GetFont()
	{
		// The cached field is refreshed from the view, so the view holds the current value. Owner,
		// locked and expanded come only from the cached fields.
		this.font = this.contentView.GetFont();
		return this.font;
	}
	
	internal void SetFont(System.Drawing.Font value)
	{
		this.font = value;
		this.contentView.SetFont(this.font);
	}
	
	internal int GetPageIndex()
	{
		this.pageIndex = this.contentView.GetPageIndex();
		return this.pageIndex;
	}
	
	internal void SetPageIndex(int value)
	{
		this.pageIndex = value;
		this.contentView.SetPageIndex(this.pageIndex);
	}
	
	internal System.Windows.Forms.Form GetOwner()
	{
		return this.owner;
	}
	
	internal void SetOwner(System.Windows.Forms.Form value)
	{
		this.owner = value;
		this.contentView.SetOwner(this.owner);
	}
	
	internal bool GetIsLocked()
	{
		return this.isLocked;
	}
	
	internal void SetIsLocked(bool value)
	{
		this.isLocked = value;
		this.contentView.SetIsLocked(this.isLocked);
	}
	
	internal bool GetIsExpanded()
	{
		return this.isExpanded;
	}
	
	internal void SetIsExpanded(bool value)
	{
		this.isExpanded = value;
		this.contentView.SetIsExpanded(this.isExpanded);
	}

	protected override void Dispose(bool disposing)
	{
		if(disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Nests the view in the panel and the panel in the form. Layout stays suspended until all
	/// properties are set.
	/// </summary>
	private void InitializeComponent()
	{
    this.borderPanel = new BorderPanel();
    this.contentView = new ContentView();
    this.borderPanel.SuspendLayout();
    this.SuspendLayout();
    // 
    // dlg_Nav_Search
    // 
    this.borderPanel.SetBorderColor(System.Drawing.Color.LightSlateGray);
    this.borderPanel.Controls.Add(this.contentView);
    this.borderPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
    this.borderPanel.ForeColor = System.Drawing.Color.White;
    this.borderPanel.Location = new System.Drawing.Point(4, 36);
    this.borderPanel.Name = "dlg_Nav_Search";
    this.borderPanel.Size = new System.Drawing.Size(432, 372);
    this.borderPanel.TabIndex = 0;
    // 
    // GuideViewPreferencesControl
    // 
    this.contentView.Location = new System.Drawing.Point(4, 4);
    this.contentView.Margin = new System.Windows.Forms.Padding(0);
    this.contentView.Name = "GuideViewPreferencesControl";
    this.contentView.Size = new System.Drawing.Size(424, 348);
    this.contentView.TabIndex = 4;
    // 
    // GuideViewPreferencesDialog
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.BackColor = System.Drawing.Color.LightSlateGray;
    this.ClientSize = new System.Drawing.Size(442, 416);
    this.Controls.Add(this.borderPanel);
    this.SetTitleBarBorderColor(System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(177)))), ((int)(((byte)(188))))));
    HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
    this.SetTitleBarGradientEnd(System.Drawing.Color.White);
    this.Name = "GuideViewPreferencesDialog";
    this.SetTitleBarGradientStart(System.Drawing.Color.SlateGray);
    HelpProvider.SetShowHelp(this, true);
    this.SetTitleBarColor(System.Drawing.Color.SlateGray);
    this.Text = "Guide View Preferences";
    this.SetTitleText("Guide View Preferences");
    this.SetTitleBarForeColor(System.Drawing.Color.White);
    this.Controls.SetChildIndex(this.borderPanel, 0);
    this.borderPanel.ResumeLayout(false);
    this.ResumeLayout(false);
	}
}
