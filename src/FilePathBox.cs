/*
 * A user control that pairs a caption label and a path text box with buttons to pick a file, pick
 * a folder or open a help file. Each browse button seeds its dialog from the current text when
 * that text names an existing file or folder. It writes the chosen path back to the text box
 * unless the dialog is cancelled. The caption and path accessors read and write the label and text
 * box directly, so the backing fields only mirror the controls. The control's height is kept equal
 * to the inner panel's height at construction and on every resize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class FilePathBox : UserControl
{
    private IContainer components;
    private Panel panel;
    private Label captionLabel;
    private Button browseFileButton;
    private TextBox pathTextBox;
    private Button browseFolderButton;
    private Button helpButton;
    private ToolTip toolTip;
    private ImageList imageList;
    private string caption;
    private string path;

    public FilePathBox()
    {
        InitializeComponent();
        panel.Dock = DockStyle.Top;
        pathTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        pathTextBox.AutoCompleteSource = AutoCompleteSource.AllSystemSources;
        // Takes the three buttons out of the tab order, leaving the text box as the only tab stop
        // inside the panel.
        browseFileButton.TabStop = false;
        browseFolderButton.TabStop = false;
        helpButton.TabStop = false;
        browseFileButton.Click += new EventHandler(BrowseFileButton_Click);
        browseFolderButton.Click += new EventHandler(BrowseFolderButton_Click);
        helpButton.Click += new EventHandler(HelpButton_Click);
        base.Resize += new EventHandler(HandleResize);
        base.Load += new EventHandler(HandleLoad);
        AdjustHeight();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FilePathBox));
        panel = new Panel();
        captionLabel = new Label();
        browseFileButton = new Button();
        pathTextBox = new TextBox();
        browseFolderButton = new Button();
        helpButton = new Button();
        toolTip = new ToolTip(components);
        imageList = new ImageList(components);
        panel.SuspendLayout();
        base.SuspendLayout();
        panel.Controls.Add(captionLabel);
        panel.Controls.Add(browseFileButton);
        panel.Controls.Add(pathTextBox);
        panel.Controls.Add(browseFolderButton);
        panel.Controls.Add(helpButton);
        panel.Location = new Point(4, 4);
        panel.Name = StringTable.GetString(23797348);
        panel.Size = new Size(402, 40);
        panel.TabIndex = 11;
        captionLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        captionLabel.Location = new Point(0, 0);
        captionLabel.Name = StringTable.GetString(23797338);
        captionLabel.Size = new Size(312, 20);
        captionLabel.TabIndex = 0;
        captionLabel.Text = StringTable.GetString(23797320);
        captionLabel.TextAlign = ContentAlignment.MiddleLeft;
        browseFileButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        browseFileButton.Location = new Point(318, 11);
        browseFileButton.Name = StringTable.GetString(23797687);
        browseFileButton.Size = new Size(28, 28);
        browseFileButton.TabIndex = 2;
        browseFileButton.UseVisualStyleBackColor = true;
        pathTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        pathTextBox.Location = new Point(0, 20);
        pathTextBox.Name = StringTable.GetString(23797669);
        pathTextBox.Size = new Size(318, 19);
        pathTextBox.TabIndex = 1;
        browseFolderButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        browseFolderButton.Location = new Point(346, 11);
        browseFolderButton.Name = StringTable.GetString(23797659);
        browseFolderButton.Size = new Size(28, 28);
        browseFolderButton.TabIndex = 3;
        browseFolderButton.UseVisualStyleBackColor = true;
        helpButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        helpButton.Location = new Point(374, 11);
        helpButton.Name = StringTable.GetString(23797643);
        helpButton.Size = new Size(28, 28);
        helpButton.TabIndex = 4;
        helpButton.UseVisualStyleBackColor = true;
        imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(StringTable.GetString(23809775));
        imageList.TransparentColor = Color.Transparent;
        imageList.Images.SetKeyName(0, StringTable.GetString(23792648));
        imageList.Images.SetKeyName(1, StringTable.GetString(23792643));
        base.AutoScaleDimensions = new SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(panel);
        base.Name = StringTable.GetString(23797752);
        base.Size = new Size(411, 61);
        panel.ResumeLayout(false);
        panel.PerformLayout();
        base.ResumeLayout(false);
    }

    public string GetCaption()
    {
        // Reads back from the label so that text changed through GetCaptionLabel is also returned.
        caption = captionLabel.Text;
        return caption;
    }

    public void SetCaption(string value)
    {
        caption = value;
        captionLabel.Text = caption;
    }

    public string GetPath()
    {
        // Reads the text box on every call, so typed edits are seen without any change event.
        path = pathTextBox.Text;
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
        pathTextBox.Text = path;
    }

    public Label GetCaptionLabel() => captionLabel;

    public TextBox GetPathTextBox() => pathTextBox;

    private void HandleLoad(object sender, EventArgs e)
    {
        if (DesignMode)
        {
            return;
        }
        try
        {
            // Tooltips and images are set here rather than in the constructor, and the DesignMode
            // return above skips them in the designer.
            toolTip.InitialDelay = 100;
            toolTip.SetToolTip(browseFileButton, StringTable.GetString(23797738));
            toolTip.SetToolTip(browseFolderButton, StringTable.GetString(23797719));
            toolTip.SetToolTip(helpButton, StringTable.GetString(23797566));
            // The images are looked up by the key names given to the image list in
            // InitializeComponent.
            browseFileButton.Image = imageList.Images[StringTable.GetString(23792648)];
            browseFolderButton.Image = imageList.Images[StringTable.GetString(23792643)];
            helpButton.Image = ImageListHost.LoadBitmapFromName(StringTable.GetString(23797519));
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }

    private void HandleResize(object sender, EventArgs e)
    {
        try
        {
            AdjustHeight();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }

    private void BrowseFileButton_Click(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            string text = pathTextBox.Text;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = AppConstants.OpenDialogTitle;
            openFileDialog.Filter = AppConstants.ImageFileFilter;
            // An existing file opens the dialog in its folder with its name preselected; failures
            // here are ignored so the dialog still opens with its defaults.
            if (System.IO.File.Exists(text))
            {
                try
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(text);
                    openFileDialog.InitialDirectory = fileInfo.DirectoryName;
                    openFileDialog.FileName = fileInfo.Name;
                }
                catch
                {
                }
            }
            // A folder path sets only the starting directory; a path cannot be both a file and a
            // folder, so at most one of these two blocks runs.
            if (System.IO.Directory.Exists(text))
            {
                try
                {
                    openFileDialog.InitialDirectory = text;
                }
                catch
                {
                }
            }
            // Only Cancel aborts; any other result copies the selected file name into the text
            // box.
            if (DialogResult.Cancel == openFileDialog.ShowDialog(this))
            {
                return;
            }
            pathTextBox.Text = openFileDialog.FileName;
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private void BrowseFolderButton_Click(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            string text = pathTextBox.Text;
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = StringTable.GetString(23797622);
            if (System.IO.Directory.Exists(text))
            {
                try
                {
                    folderBrowserDialog.SelectedPath = text;
                }
                catch
                {
                }
            }
            if (DialogResult.Cancel == folderBrowserDialog.ShowDialog(this))
            {
                return;
            }
            pathTextBox.Text = folderBrowserDialog.SelectedPath;
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private void HelpButton_Click(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            // The inner catch discards failures from opening the help file; when TryOpenFile
            // returns false, an information message is shown instead.
            try
            {
                if (!AppUtilities.TryOpenFile(AppConstants.AppConstant82))
                {
                    AppUtilities.ShowInfo(this, StringTable.GetString(23797573));
                }
            }
            catch
            {
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Sets the control height to the panel's height, which the designer sets to 40 against the
    /// control's 61, so the space below the panel is cut off.
    /// </summary>
    private void AdjustHeight()
    {
        int height = panel.Size.Height;
        Height = height;
    }
}
