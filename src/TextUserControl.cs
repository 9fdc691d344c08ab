/*
 * An empty user control that only stores a string through GetText and SetText; the value is kept
 * in a field and never drawn or passed to any child control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

public class TextUserControl : UserControl
{
	public TextUserControl()
	{
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

#region Designer

	IContainer components;

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.AutoScaleMode = AutoScaleMode.Font;
	}

	string m_filterText;

	internal string GetText()
	{
		return this.m_filterText;
	}

	internal void SetText(string value)
	{
		this.m_filterText = value;
	}
#endregion
}
