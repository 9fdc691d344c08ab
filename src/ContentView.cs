using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The guide view's preferences page that ConfigForm hosts: the font it shows text in, the page shown,
/// the form it serves, and whether it is locked (no changes) and expanded.
/// </summary>
internal sealed class ContentView : UserControl
{
    // Image keys of a record by its kind (none, text, RTF, HTML, image, unknown): the link tree's keys.
    internal static readonly string NoneKindImageKey = StringTable.GetString(23809631);
    internal static readonly string TextKindImageKey = StringTable.GetString(23809589);
    internal static readonly string RtfKindImageKey = StringTable.GetString(23809576);
    internal static readonly string HtmlKindImageKey = StringTable.GetString(23809570);
    internal static readonly string ImageKindImageKey = StringTable.GetString(23809654);
    internal static readonly string UnknownKindImageKey = StringTable.GetString(23809612);

    private int pageIndex;
    private Form owner;
    private bool isLocked;
    private bool isExpanded;

    public ContentView()
    {
        this.InitializeComponent();
    }

    internal Font GetFont()
    {
        return this.Font;
    }

    internal void SetFont(Font value)
    {
        this.Font = value;
    }

    internal int GetPageIndex()
    {
        return this.pageIndex;
    }

    internal void SetPageIndex(int value)
    {
        this.pageIndex = value;
    }

    internal void SetOwner(Form value)
    {
        this.owner = value;
    }

    internal void SetIsLocked(bool value)
    {
        this.isLocked = value;
        this.Enabled = !this.isLocked;
    }

    internal void SetIsExpanded(bool value)
    {
        this.isExpanded = value;
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.WhiteSmoke;
        this.Name = "ContentView";
        this.Size = new Size(424, 348);
        this.ResumeLayout(false);
    }
}
