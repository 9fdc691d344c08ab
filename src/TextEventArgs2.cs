/*
 * Event argument that carries one string, null until SetText stores one.
 */
using System;
using System.Windows.Forms;

internal sealed class TextEventArgs2 : EventArgs
{
	private string m_value;

	internal TextEventArgs2() : base()
	{ }

	internal string GetText()
	{
		return this.m_value;
	}

	internal void SetText(string value)
	{
		this.m_value = value;
	}
}
