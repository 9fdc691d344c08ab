using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The colours of the program's menus and tool strips: the main menu's white smoke with the panel's slate-grey edges.
/// </summary>
internal sealed class AppColorTable : ProfessionalColorTable
{
    public override Color MenuStripGradientBegin
    {
        get { return Color.WhiteSmoke; }
    }

    public override Color MenuStripGradientEnd
    {
        get { return Color.WhiteSmoke; }
    }

    public override Color MenuBorder
    {
        get { return Color.LightSlateGray; }
    }

    public override Color ToolStripBorder
    {
        get { return Color.LightSlateGray; }
    }
}
