using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

/// <summary>
/// A rich text box that prints itself a page at a time, each paragraph in the font and colour it starts with.
/// </summary>
internal sealed class PrintableRichTextBox : RichTextBox
{
    /// <summary>
    /// Draws the text from <paramref name="charFrom"/> to <paramref name="charTo"/> into the page's margins
    /// and returns the index of the first character that did not fit; it always advances.
    /// </summary>
    internal int PrintRange(int charFrom, int charTo, PrintPageEventArgs e)
    {
        string text = this.Text;
        charTo = Math.Min(charTo, text.Length);
        RectangleF bounds = e.MarginBounds;
        float top = bounds.Top;
        int position = charFrom;
        StringFormat format = new StringFormat(StringFormatFlags.LineLimit | StringFormatFlags.NoClip);
        while (position < charTo)
        {
            int end = text.IndexOf('\n', position, charTo - position);
            int paragraphEnd = end < 0 ? charTo : end;
            string paragraph = text.Substring(position, paragraphEnd - position);
            this.Select(position, 1);
            Font font = this.SelectionFont ?? this.Font;
            SizeF room = new SizeF(bounds.Width, bounds.Bottom - top);
            int fitted;
            int lines;
            SizeF used = e.Graphics.MeasureString(paragraph.Length == 0 ? " " : paragraph, font, room, format, out fitted, out lines);
            if (lines == 0)
            {
                if (position == charFrom)
                {
                    position++;
                }
                break;
            }
            fitted = Math.Min(fitted, paragraph.Length);
            using (Brush brush = new SolidBrush(this.SelectionColor))
            {
                e.Graphics.DrawString(paragraph.Substring(0, fitted), font, brush, new RectangleF(bounds.Left, top, bounds.Width, used.Height), format);
            }
            top += used.Height;
            if (fitted < paragraph.Length)
            {
                position += Math.Max(fitted, 1);
                break;
            }
            position = end < 0 ? charTo : end + 1;
        }
        return position;
    }
}
