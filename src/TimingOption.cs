/// <summary>
/// Holds one column's width, 60 by default, and a ColumnStyle left at its default value until
/// SetStyle is called. SetWidth stores any value without checking.
/// </summary>
internal sealed class TimingOption
{
	private float m_width;
	private ColumnStyle m_style;

	public TimingOption() : base()
	{
		this.m_width = 60f;
		this.m_style = default(ColumnStyle);
		return;
	}

	public float GetWidth()
	{
		return this.m_width;
	}

	public void SetWidth(float value)
	{
		this.m_width = value;
	}

	public ColumnStyle GetStyle()
	{
		return this.m_style;
	}

	public void SetStyle(ColumnStyle value)
	{
		this.m_style = value;
	}
}
