using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The main window the user sees: the hidden MainForm hands it its menu, status strip and panel. While it is the
/// program's boot window (the start-up option, on by default) closing it asks MainForm to close the program;
/// otherwise closing only hides it, and the tray's Show brings it back.
/// </summary>
internal sealed class ActionWindow : Form
{
    private EventHandler closeRequested;
    private bool showOnStartup;

    public ActionWindow()
    {
        this.InitializeComponent();
        this.showOnStartup = true;
        this.FormClosing += new FormClosingEventHandler(this.ActionWindow_FormClosing);
    }

    internal void AddCloseRequestedHandler(EventHandler handler)
    {
        this.closeRequested += handler;
    }

    internal void SetShowOnStartup(bool value)
    {
        this.showOnStartup = value;
    }

    /// <summary>Whether closing this window closes the program.</summary>
    internal bool DoesBoot()
    {
        return this.showOnStartup;
    }

    private void ActionWindow_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.CloseReason != CloseReason.UserClosing)
        {
            return;
        }
        e.Cancel = true;
        if (!this.DoesBoot())
        {
            this.Hide();
            return;
        }
        if (this.closeRequested != null)
        {
            this.closeRequested(this, EventArgs.Empty);
        }
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(792, 566);
        this.Name = "ActionWindow";
        this.StartPosition = FormStartPosition.Manual;
        this.ResumeLayout(false);
    }
}
