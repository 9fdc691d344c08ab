using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Imports phrases from a CSV file into the phrase editor: one phrase per line, its label and content taken from the chosen columns.
/// </summary>
internal sealed class ImportDialog : OkCancelDialog
{
    private TreeEditorControl2 editor;
    private DataTable csvTable;
    private DataTable importedTable;
    private Label fileLabel;
    private TextBox fileTextBox;
    private Button browseButton;
    private Label titleLabel;
    private ComboBox titleComboBox;
    private Label contentLabel;
    private ComboBox contentComboBox;
    private ProgressBar progressBar;

    public ImportDialog()
    {
        this.InitializeComponent();
        this.Text = StringTable.GetString(23791457);
        this.fileTextBox.TextChanged += new EventHandler(this.FileTextBox_TextChanged);
        this.browseButton.Click += new EventHandler(this.BrowseButton_Click);
        this.okButton.Enabled = false;
    }

    internal void SetEditor(TreeEditorControl2 value)
    {
        this.editor = value;
    }

    internal DataTable GetImportedTable()
    {
        return this.importedTable;
    }

    private void BrowseButton_Click(object sender, EventArgs e)
    {
        string fileName = AppUtilities.ShowOpenDialog("CSV (*.csv)|*.csv|*.*|*.*", this);
        if (fileName.Length != 0)
        {
            this.fileTextBox.Text = fileName;
        }
    }

    private void FileTextBox_TextChanged(object sender, EventArgs e)
    {
        this.csvTable = null;
        this.titleComboBox.Items.Clear();
        this.contentComboBox.Items.Clear();
        if (File.Exists(this.fileTextBox.Text))
        {
            try
            {
                this.csvTable = CsvReader.ReadCsv(this.fileTextBox.Text, false, null, Encoding.Default);
            }
            catch (Exception ex)
            {
                AppUtilities.ShowError(this, ex);
            }
        }
        if (this.csvTable != null)
        {
            foreach (DataColumn column in this.csvTable.Columns)
            {
                this.titleComboBox.Items.Add(column.ColumnName);
                this.contentComboBox.Items.Add(column.ColumnName);
            }
        }
        this.okButton.Enabled = this.titleComboBox.Items.Count != 0;
        if (this.okButton.Enabled)
        {
            this.titleComboBox.SelectedIndex = 0;
            this.contentComboBox.SelectedIndex = Math.Min(1, this.contentComboBox.Items.Count - 1);
        }
    }

    protected override bool CanConfirm()
    {
        if (this.csvTable == null || this.titleComboBox.SelectedIndex < 0 || this.contentComboBox.SelectedIndex < 0)
        {
            return false;
        }
        DataTable table = new DataTable();
        table.Columns.Add(StringTable.GetString(23806265), typeof(string));
        table.Columns.Add(AppConstants.PhraseTableName, typeof(string));
        foreach (DataRow row in this.csvTable.Rows)
        {
            table.Rows.Add(row[this.titleComboBox.SelectedIndex], row[this.contentComboBox.SelectedIndex]);
        }
        this.progressBar.Value = 0;
        this.progressBar.Maximum = table.Rows.Count;
        this.editor.SetProgressBar(this.progressBar);
        try
        {
            this.editor.OnTableUpdated(table);
        }
        finally
        {
            this.editor.SetProgressBar(null);
        }
        this.importedTable = table;
        return true;
    }

    private void InitializeComponent()
    {
        this.fileLabel = new Label();
        this.fileTextBox = new TextBox();
        this.browseButton = new Button();
        this.titleLabel = new Label();
        this.titleComboBox = new ComboBox();
        this.contentLabel = new Label();
        this.contentComboBox = new ComboBox();
        this.progressBar = new ProgressBar();
        this.SuspendLayout();
        this.cancelButton.Location = new Point(304, 167);
        this.cancelButton.TabIndex = 8;
        this.okButton.Location = new Point(8, 167);
        this.okButton.TabIndex = 7;
        this.buttonSeparator.Location = new Point(4, 159);
        this.buttonSeparator.Size = new Size(384, 2);
        this.buttonSeparator.TabIndex = 9;
        this.fileLabel.AutoSize = true;
        this.fileLabel.Location = new Point(8, 12);
        this.fileLabel.Name = "fileLabel";
        this.fileLabel.TabIndex = 0;
        this.fileLabel.Text = "CSV file:";
        this.fileTextBox.Location = new Point(8, 30);
        this.fileTextBox.Name = "fileTextBox";
        this.fileTextBox.Size = new Size(340, 19);
        this.fileTextBox.TabIndex = 1;
        this.browseButton.Location = new Point(352, 28);
        this.browseButton.Name = "browseButton";
        this.browseButton.Size = new Size(32, 23);
        this.browseButton.TabIndex = 2;
        this.browseButton.Text = "...";
        this.titleLabel.AutoSize = true;
        this.titleLabel.Location = new Point(8, 64);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.TabIndex = 3;
        this.titleLabel.Text = "Label column:";
        this.titleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.titleComboBox.Location = new Point(8, 82);
        this.titleComboBox.Name = "titleComboBox";
        this.titleComboBox.Size = new Size(180, 20);
        this.titleComboBox.TabIndex = 4;
        this.contentLabel.AutoSize = true;
        this.contentLabel.Location = new Point(204, 64);
        this.contentLabel.Name = "contentLabel";
        this.contentLabel.TabIndex = 5;
        this.contentLabel.Text = "Content column:";
        this.contentComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.contentComboBox.Location = new Point(204, 82);
        this.contentComboBox.Name = "contentComboBox";
        this.contentComboBox.Size = new Size(180, 20);
        this.contentComboBox.TabIndex = 6;
        this.progressBar.Location = new Point(8, 120);
        this.progressBar.Name = "progressBar";
        this.progressBar.Size = new Size(376, 20);
        this.progressBar.TabIndex = 10;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(392, 203);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.contentComboBox);
        this.Controls.Add(this.contentLabel);
        this.Controls.Add(this.titleComboBox);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.browseButton);
        this.Controls.Add(this.fileTextBox);
        this.Controls.Add(this.fileLabel);
        this.Name = "ImportDialog";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
