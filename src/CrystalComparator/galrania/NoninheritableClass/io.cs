internal sealed class TimingOption
{
	private float m_depth;
	private ColumnStyle m_key;

	public TimingOption() : base()
	{
		this.m_depth = 60f;
		this.m_key = default(ColumnStyle);
		return;
	}

	public float GetInterval()
	{
		return this.m_depth;
	}

	public void SetInterval(float value)
	{
		this.m_depth = value;
	}

	public ColumnStyle GetUnit()
	{
		return this.m_key;
	}

	public void SetUnit(ColumnStyle value)
	{
		this.m_key = value;
	}
}
