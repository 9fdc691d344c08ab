/// <summary>
/// A mutable pair of two strings, both starting empty rather than null, with plain getters and
/// setters.
/// </summary>
internal sealed class TextPair
{
    private string first;
    private string second;

    internal TextPair()
    {
        first = string.Empty;
        second = string.Empty;
    }

    public string GetFirst() => first;

    public void SetFirst(string value) => first = value;

    public string GetSecond() => second;

    public void SetSecond(string value) => second = value;
}
