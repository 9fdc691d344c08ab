using System.Drawing;

/// <summary>
/// What the clipboard held at one change: its kind, and its image, text, RTF and HTML.
/// </summary>
internal sealed class ClipboardData
{
    private NodeKind kind;
    private Image image;
    private string text;
    private string rtf;
    private string html;

    internal NodeKind GetKind()
    {
        return this.kind;
    }

    internal Image GetImage()
    {
        return this.image;
    }

    internal string GetText()
    {
        return this.text;
    }

    internal string GetRtf()
    {
        return this.rtf;
    }

    internal string GetHtml()
    {
        return this.html;
    }

    internal void SetKind(NodeKind kind)
    {
        this.kind = kind;
    }

    internal void SetImage(Image image)
    {
        this.image = image;
    }

    internal void SetText(string text)
    {
        this.text = text;
    }

    internal void SetRtf(string rtf)
    {
        this.rtf = rtf;
    }

    internal void SetHtml(string html)
    {
        this.html = html;
    }
}
