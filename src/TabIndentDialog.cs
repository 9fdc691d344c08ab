using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

// 查找/替换对话框
internal sealed class TabIndentDialog : Form
{
	public TabIndentDialog()
	{
		InitializeComponent();
		findNextButton.Click += HandleFindNextClick;
		replaceButton.Click += HandleReplaceClick;
		replaceAllButton.Click += HandleReplaceAllClick;
	}

	// 设置查找对象
	internal void SetTarget(UndoTextBox target)
	{
		m_target = target;
		if (0 < target.SelectionLength && target.SelectedText.IndexOf('\n') < 0)
			findTextBox.Text = target.SelectedText;
	}

	// 设置替换模式
	internal void SetReplaceMode(bool replaceMode)
	{
		replaceLabel.Visible = replaceMode;
		replaceTextBox.Visible = replaceMode;
		replaceButton.Visible = replaceMode;
		replaceAllButton.Visible = replaceMode;
		this.Text = replaceMode ? "置換" : "検索";
	}

	StringComparison Comparison()
	{
		return matchCaseCheckBox.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
	}

	bool FindNext()
	{
		string find = findTextBox.Text;
		if (find.Length == 0)
			return false;

		string text = m_target.Text;
		int index = text.IndexOf(find, Math.Min(m_target.SelectionStart + m_target.SelectionLength, text.Length), Comparison());
		if (index < 0)
			index = text.IndexOf(find, Comparison());
		if (index < 0) {
			statusLabel.Text = "「" + find + "」が見つかりません。";
			return false;
		}
		statusLabel.Text = string.Empty;
		m_target.Select(index, find.Length);
		m_target.ScrollToCaret();
		return true;
	}

	void HandleFindNextClick(object sender, EventArgs e)
	{
		FindNext();
	}

	void HandleReplaceClick(object sender, EventArgs e)
	{
		if (0 < findTextBox.Text.Length && string.Equals(m_target.SelectedText, findTextBox.Text, Comparison()))
			m_target.SelectedText = replaceTextBox.Text;
		FindNext();
	}

	void HandleReplaceAllClick(object sender, EventArgs e)
	{
		string find = findTextBox.Text;
		if (find.Length == 0)
			return;

		string text = m_target.Text;
		StringBuilder result = new StringBuilder();
		int count = 0;
		int start = 0;
		for (int index = text.IndexOf(find, Comparison()); 0 <= index; index = text.IndexOf(find, start, Comparison())) {
			result.Append(text, start, index - start).Append(replaceTextBox.Text);
			start = index + find.Length;
			count++;
		}
		if (0 < count)
			m_target.Text = result.Append(text, start, text.Length - start).ToString();
		statusLabel.Text = count + " 件置換しました。";
	}

	UndoTextBox m_target;

	#region Designer
	Label findLabel;
	TextBox findTextBox;
	Label replaceLabel;
	TextBox replaceTextBox;
	CheckBox matchCaseCheckBox;
	Label statusLabel;
	Button findNextButton;
	Button replaceButton;
	Button replaceAllButton;
	Button closeButton;

	private void InitializeComponent()
	{
		this.findLabel = new Label();
		this.findTextBox = new TextBox();
		this.replaceLabel = new Label();
		this.replaceTextBox = new TextBox();
		this.matchCaseCheckBox = new CheckBox();
		this.statusLabel = new Label();
		this.findNextButton = new Button();
		this.replaceButton = new Button();
		this.replaceAllButton = new Button();
		this.closeButton = new Button();
		this.SuspendLayout();
		// 
		// findLabel
		// 
		this.findLabel.Location = new Point(8, 12);
		this.findLabel.Name = "findLabel";
		this.findLabel.Size = new Size(100, 16);
		this.findLabel.Text = "検索する文字列(&N):";
		// 
		// findTextBox
		// 
		this.findTextBox.Location = new Point(112, 8);
		this.findTextBox.Name = "findTextBox";
		this.findTextBox.Size = new Size(180, 19);
		this.findTextBox.TabIndex = 0;
		// 
		// replaceLabel
		// 
		this.replaceLabel.Location = new Point(8, 40);
		this.replaceLabel.Name = "replaceLabel";
		this.replaceLabel.Size = new Size(100, 16);
		this.replaceLabel.Text = "置換後の文字列(&P):";
		// 
		// replaceTextBox
		// 
		this.replaceTextBox.Location = new Point(112, 36);
		this.replaceTextBox.Name = "replaceTextBox";
		this.replaceTextBox.Size = new Size(180, 19);
		this.replaceTextBox.TabIndex = 1;
		// 
		// matchCaseCheckBox
		// 
		this.matchCaseCheckBox.Location = new Point(8, 68);
		this.matchCaseCheckBox.Name = "matchCaseCheckBox";
		this.matchCaseCheckBox.Size = new Size(284, 20);
		this.matchCaseCheckBox.TabIndex = 2;
		this.matchCaseCheckBox.Text = "大文字と小文字を区別する(&C)";
		// 
		// statusLabel
		// 
		this.statusLabel.Location = new Point(8, 96);
		this.statusLabel.Name = "statusLabel";
		this.statusLabel.Size = new Size(284, 16);
		// 
		// findNextButton
		// 
		this.findNextButton.Location = new Point(300, 6);
		this.findNextButton.Name = "findNextButton";
		this.findNextButton.Size = new Size(100, 24);
		this.findNextButton.TabIndex = 3;
		this.findNextButton.Text = "次を検索(&F)";
		// 
		// replaceButton
		// 
		this.replaceButton.Location = new Point(300, 34);
		this.replaceButton.Name = "replaceButton";
		this.replaceButton.Size = new Size(100, 24);
		this.replaceButton.TabIndex = 4;
		this.replaceButton.Text = "置換(&R)";
		// 
		// replaceAllButton
		// 
		this.replaceAllButton.Location = new Point(300, 62);
		this.replaceAllButton.Name = "replaceAllButton";
		this.replaceAllButton.Size = new Size(100, 24);
		this.replaceAllButton.TabIndex = 5;
		this.replaceAllButton.Text = "すべて置換(&A)";
		// 
		// closeButton
		// 
		this.closeButton.DialogResult = DialogResult.Cancel;
		this.closeButton.Location = new Point(300, 90);
		this.closeButton.Name = "closeButton";
		this.closeButton.Size = new Size(100, 24);
		this.closeButton.TabIndex = 6;
		this.closeButton.Text = "閉じる";
		// 
		// TabIndentDialog
		// 
		this.AcceptButton = this.findNextButton;
		this.AutoScaleDimensions = new SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.CancelButton = this.closeButton;
		this.ClientSize = new Size(408, 122);
		this.Controls.Add(this.findLabel);
		this.Controls.Add(this.findTextBox);
		this.Controls.Add(this.replaceLabel);
		this.Controls.Add(this.replaceTextBox);
		this.Controls.Add(this.matchCaseCheckBox);
		this.Controls.Add(this.statusLabel);
		this.Controls.Add(this.findNextButton);
		this.Controls.Add(this.replaceButton);
		this.Controls.Add(this.replaceAllButton);
		this.Controls.Add(this.closeButton);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "TabIndentDialog";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion
}
