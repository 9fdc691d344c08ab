/*
 * Wraps a text editor control and a formatting toolbar into one control that can print its text.
 * Text set through EditorText has its line breaks rewritten and also becomes the editor's undo
 * baseline. A print request from the editor converts the current text and font to RTF, fills a
 * PrintSettings object and shows its preview dialog.
 */
using System;
using System.Windows.Forms;

public sealed class PrintableEditor : UserControl
{
	private string filePath;

	private string editorText;

	private UndoTextBox editor;

	private PrintSettings printSettings;

	private System.ComponentModel.IContainer components;

	private FormattingToolbar formattingToolbar;

	private TextEditorControl textEditorControl;

	public PrintableEditor()
	{
		InitializeComponent();
		textEditorControl.Dock = DockStyle.Fill;
		editor = textEditorControl.GetEditor();
		textEditorControl.SetToolbar(formattingToolbar);
		printSettings = new PrintSettings();
		// Print requests raised by the editor are routed to OnPrintRequested.
		editor.AddPrintRequested(new EventHandler(OnPrintRequested));
	}

	internal string FilePath
	{
		get
		{
			return filePath;
		}
		set
		{
			filePath = value;
		}
	}

	internal string EditorText
	{
		get
		{
			// Reads the editor's live text on every get and caches it in editorText.
			editorText = textEditorControl.GetEditor().Text;
			return editorText;
		}
		set
		{
			editorText = value;
			// The first table string is swapped to the second before carriage returns become line
			// feeds, and swapped back afterwards.
			editorText = editorText.Replace(StringTable.Get(23812856), StringTable.Get(23820103)).Replace('\r', '\n').Replace(StringTable.Get(23820103), StringTable.Get(23812856));
			textEditorControl.GetEditor().Text = editorText;
			// Sets the undo baseline to the loaded text, so undo stops at the loaded content.
			textEditorControl.GetEditor().StartUndoRedoText = editorText;
		}
	}

	internal UndoTextBox GetEditor()
	{
		return textEditorControl.GetEditor();
	}

	private void OnPrintRequested(object sender, EventArgs e)
	{
		try
		{
			try
			{
				// Any exception while preparing or previewing is shown to the user instead of
				// propagating. The finally block restores the cursor either way.
				Cursor = Cursors.WaitCursor;
				PreparePrintSettings(filePath, editor.Text, editor.Font);
				printSettings.ShowPreviewDialog(this);
			}
			catch (Exception ex)
			{
				AppUtilities.ShowError(this, ex);
			}
		}
		finally
		{
			Cursor = Cursors.Default;
		}
	}

	private void PreparePrintSettings(string path, string text, System.Drawing.Font font)
	{
		if (printSettings == null)
		{
			printSettings = new PrintSettings();
		}
		string rtf = string.Empty;
		// A temporary RichTextBox turns the plain text into RTF, with the given font applied to
		// the whole selection. It is disposed once Rtf has been read.
		using (RichTextBox richTextBox = new RichTextBox())
		{
			richTextBox.Text = text;
			richTextBox.SelectAll();
			richTextBox.SelectionFont = font;
			rtf = richTextBox.Rtf;
		}
		printSettings.PrintMode(ContentKind.RichText);
		printSettings.Font(font);
		printSettings.RtfContent(rtf);
		// The file path is passed as the top text of each printed page.
		printSettings.TopText(path);
		printSettings.HeaderFormat(StringTable.Get(23799685));
		printSettings.HeaderFooterAlign(HeaderFooterAlignment.BottomLeft);
		printSettings.BottomMargin(AppConstants.PrintMargin);
		printSettings.TopMargin(AppConstants.PrintMargin);
		printSettings.RightMargin(AppConstants.PrintMargin);
		printSettings.LeftMargin(AppConstants.PrintMargin);
		printSettings.HeaderHeight(AppConstants.PrintMargin);
		printSettings.Margins(new System.Drawing.Printing.Margins(AppConstants.PageMargin, AppConstants.PageMargin, AppConstants.PageMargin, AppConstants.PageMargin));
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
		formattingToolbar = new FormattingToolbar();
		textEditorControl = new TextEditorControl();
		SuspendLayout();
		formattingToolbar.ApplyFont(new System.Drawing.Font(StringTable.Get(23808642), 9f));
		formattingToolbar.GripStyle = ToolStripGripStyle.Hidden;
		formattingToolbar.Location = new System.Drawing.Point(0, 0);
		formattingToolbar.Name = StringTable.Get(23799803);
		formattingToolbar.AttachEditor(null);
		formattingToolbar.Size = new System.Drawing.Size(224, 25);
		formattingToolbar.SetState(ToolbarState.Minimal);
		formattingToolbar.TabIndex = 0;
		formattingToolbar.Text = StringTable.Get(23799783);
		textEditorControl.BackColor = System.Drawing.Color.White;
		textEditorControl.SetBottomBorderColor(System.Drawing.Color.SlateGray);
		textEditorControl.SetFilePath(StringTable.Get(23810874));
		textEditorControl.SetLeftBorderColor(System.Drawing.Color.SlateGray);
		textEditorControl.Location = new System.Drawing.Point(4, 28);
		textEditorControl.Name = StringTable.Get(23842349);
		textEditorControl.Padding = new Padding(2);
		textEditorControl.SetReadOnly(false);
		textEditorControl.SetRightBorderColor(System.Drawing.Color.SlateGray);
		textEditorControl.SetBordersVisible(true);
		textEditorControl.Size = new System.Drawing.Size(150, 150);
		textEditorControl.TabIndex = 1;
		textEditorControl.SetTopBorderColor(System.Drawing.Color.SlateGray);
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(textEditorControl);
		Controls.Add(formattingToolbar);
		Name = StringTable.Get(23842334);
		Size = new System.Drawing.Size(224, 196);
		ResumeLayout(false);
		PerformLayout();
	}
}
