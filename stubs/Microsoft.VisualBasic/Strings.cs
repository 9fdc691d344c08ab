// Stand-in for Microsoft.VisualBasic.Strings.StrConv and VbStrConv (Debian's Mono has no Microsoft.VisualBasic.dll at run time).
using System.Text;

namespace Microsoft.VisualBasic
{
    public enum VbStrConv
    {
        None = 0,
        Wide = 4,
        Hiragana = 32
    }

    public static class Strings
    {
        // Wide: ASCII and half-width katakana to full width; Hiragana: full-width katakana to hiragana.
        public static string StrConv(string str, VbStrConv conversion, int localeID = 0)
        {
            if (str == null)
            {
                return null;
            }
            if ((conversion & VbStrConv.Wide) != 0)
            {
                str = str.Normalize(NormalizationForm.FormKC);
                StringBuilder wide = new StringBuilder(str.Length);
                foreach (char c in str)
                {
                    wide.Append(c == ' ' ? '\u3000' : c > ' ' && c <= '~' ? (char)(c + 0xFEE0) : c);
                }
                str = wide.ToString();
            }
            if ((conversion & VbStrConv.Hiragana) != 0)
            {
                StringBuilder kana = new StringBuilder(str.Length);
                foreach (char c in str)
                {
                    kana.Append(c >= '\u30A1' && c <= '\u30F6' ? (char)(c - 0x60) : c);
                }
                str = kana.ToString();
            }
            return str;
        }
    }
}
