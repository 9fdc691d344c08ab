/// <summary>
/// How the reading of typed text is reported.
/// </summary>
public enum PhoneticMode
{
    None,
    Hiragana,
    Katakana
}
