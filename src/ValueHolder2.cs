/// <summary>
/// Holds one PageIndex value that callers read and replace through GetCurrent and SetCurrent.
/// </summary>
internal sealed class ValueHolder2
{
    PageIndex m_current;

    internal ValueHolder2()
    {
    }

    internal PageIndex GetCurrent()
    {
        return m_current;
    }

    internal void SetCurrent(PageIndex value)
    {
        m_current = value;
    }
}
