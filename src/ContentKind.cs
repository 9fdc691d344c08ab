/// <summary>
/// What a print job holds: plain text or rich text.
/// </summary>
public enum ContentKind
{
    Text = 0,
    Rtf = 1, RichText = 1
}
