using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

/// <summary>
/// Reads a record kind back from the number written to a data file, and the HTML on the clipboard.
/// </summary>
internal static class NodeKindParser
{
    internal static NodeKind Parse(string text)
    {
        int value;
        if (int.TryParse(text, out value) && System.Enum.IsDefined(typeof(NodeKind), value))
        {
            return (NodeKind)value;
        }
        return NodeKind.None;
    }

    /// <summary>The HTML on the clipboard (CF_HTML, "HTML Format"), read for the given window.</summary>
    internal static string ReadClipboardHtml(IntPtr hwnd)
    {
        return Clipboard.GetText(TextDataFormat.Html);
    }

    /// <summary>The fragment of CF_HTML text: its bytes from StartFragment to EndFragment (UTF-8 offsets given in
    /// its header); HTML without that header as it is.</summary>
    internal static string ExtractFragment(string html)
    {
        html = html ?? string.Empty;
        Match start = Regex.Match(html, "^StartFragment:(\\d+)", RegexOptions.Multiline);
        Match end = Regex.Match(html, "^EndFragment:(\\d+)", RegexOptions.Multiline);
        byte[] bytes = Encoding.UTF8.GetBytes(html);
        int from = start.Success ? int.Parse(start.Groups[1].Value) : -1;
        int to = end.Success ? int.Parse(end.Groups[1].Value) : -1;
        if (from < 0 || to < from || to > bytes.Length)
        {
            return html;
        }
        return Encoding.UTF8.GetString(bytes, from, to - from);
    }
}
