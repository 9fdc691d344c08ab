/*
 * A ToolTip with preset timings in milliseconds: it appears after 500, hides after 5000, and
 * reshows after 100 between controls.
 */
using System.Windows.Forms;
using System.ComponentModel;

public sealed class DelayedToolTip : ToolTip
{
    private IContainer components;
    public DelayedToolTip()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        AutoPopDelay = 0x1388;
        InitialDelay = 0x1f4;
        ReshowDelay = 0x64;
    }
}
