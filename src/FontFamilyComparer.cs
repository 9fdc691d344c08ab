using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// フォント ファミリを名前の順に並べる比較子。
/// </summary>
internal sealed class FontFamilyComparer : IComparer<FontFamily>
{
    public int Compare(FontFamily x, FontFamily y)
    {
        return string.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
    }
}
