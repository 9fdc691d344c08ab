/// <summary>
/// Mutable holder for one string, null until SetValue stores one.
/// </summary>
internal sealed class ValueHolder
{
	private string m_value;

	internal ValueHolder() : base()
	{
		return;
	}

	internal string GetValue()
	{
		return this.m_value;
	}

	internal void SetValue(string value)
	{
		this.m_value = value;
	}
}
