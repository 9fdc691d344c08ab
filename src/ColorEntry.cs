/*
 * Holds one grid cell's background colour, white by default, and a text that is set through
 * SetName and read through GetTip, empty by default.
 */
using System.Drawing;

/// <summary>
/// A Cell Item data
/// </summary>
[System.ComponentModel.DefaultProperty("Color")]
public sealed class ColorEntry
{
	private Color m_background;
	private string m_text;

	public ColorEntry() : base()
	{
		this.m_background = Color.White;
		this.m_text = string.Empty;
		return;
	}

	public Color GetColor()
	{
		return this.m_background;
	}

	public void SetColor(Color value)
	{
		// Color.Empty is rejected with AppException, so the stored colour is never Empty.
		// Transparent or black values are accepted.
		if (Color.Empty == value)
		{
			throw new AppException("NullObject");
		}

		this.m_background = value;
	}

	public string GetTip()
	{
		return this.m_text;
	}

	public void SetName(string value)
	{
		this.m_text = value;
	}
}
