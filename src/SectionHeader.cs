/*
 * Draws a fixed-height title strip: a label filling an inner panel, framed by optional one-pixel
 * left and right bars and a bottom separator. Each Set method stores its flag and sets the
 * matching part's Visible, and the constructor starts with all three hidden.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SectionHeader : UserControl
{
    public SectionHeader()
    {
        this.InitializeComponent();

        this.Height = preferredHeight;

        // Docking to fill makes the inner panel follow the control's size instead of its designer
        // position.
        this.splitContainer.Dock = DockStyle.Fill;
        this.BackColor = Color.SlateGray;
        this.ForeColor = Color.White;

        this.SetShowLeftBar(false);
        this.SetShowRightBar(false);
        this.SetShowBottomBar(false);
        this.TabStop = false;
    }

    private static readonly int preferredHeight = 24;

    private string _Text;
    private bool _ShowLeftBar;
    private bool _ShowRightBar;
    private bool _ShowBottomBar;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel splitContainer;
    private System.Windows.Forms.Panel panelLeftBar;
    private SeparatorLine panelBottomBar;
    private System.Windows.Forms.Label labelText;
    private System.Windows.Forms.Panel panelRightBar;

    public string GetTitle()
    {
        return _Text;
    }
    
    /// <summary>
    /// Keeps the stored title and the label text in step.
    /// </summary>
    public void SetTitle(string s)
    {
        _Text = s;
        this.labelText.Text = _Text;
    }
    
    public bool GetShowLeftBar()
    {
        return _ShowLeftBar;
    }
    
    public void SetShowLeftBar(bool b)
    {
        _ShowLeftBar = b;
        this.panelLeftBar.Visible = _ShowLeftBar;
    }
    
    public bool GetShowRightBar()
    {
        return _ShowRightBar;
    }

    public void SetShowRightBar(bool b)
    {
        _ShowRightBar = b;
        this.panelRightBar.Visible = _ShowRightBar;
    }
    
    public bool GetShowBottomBar()
    {
        return _ShowBottomBar;
    }
    
    public void SetShowBottomBar(bool b)
    {
        _ShowBottomBar = b;
        this.panelBottomBar.Visible = _ShowBottomBar;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    private void InitializeComponent()
    {
        this.splitContainer = new System.Windows.Forms.Panel();
        this.panelLeftBar = new System.Windows.Forms.Panel();
        this.panelBottomBar = new SeparatorLine();
        this.panelRightBar = new System.Windows.Forms.Panel();
        this.labelText = new System.Windows.Forms.Label();
        this.splitContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // splitContainer
        // 
        this.splitContainer.Controls.Add(this.labelText);
        this.splitContainer.Controls.Add(this.panelRightBar);
        this.splitContainer.Controls.Add(this.panelLeftBar);
        this.splitContainer.Controls.Add(this.panelBottomBar);
        this.splitContainer.Location = new System.Drawing.Point(4, 12);
        this.splitContainer.Name = "splitContainer";
        this.splitContainer.Size = new System.Drawing.Size(132, 24);
        this.splitContainer.TabIndex = 0;
        // 
        // panelLeftBar
        // 
        this.panelLeftBar.BackColor = System.Drawing.Color.DarkGray;
        this.panelLeftBar.Dock = System.Windows.Forms.DockStyle.Left;
        this.panelLeftBar.Location = new System.Drawing.Point(0, 0);
        this.panelLeftBar.Name = "panelLast";
        this.panelLeftBar.Size = new System.Drawing.Size(1, 22);
        this.panelLeftBar.TabIndex = 0;
        // 
        // panelBottomBar
        // 
        this.panelBottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelBottomBar.Location = new System.Drawing.Point(0, 22);
        this.panelBottomBar.Name = "panelRequird";
        this.panelBottomBar.Size = new System.Drawing.Size(132, 2);
        this.panelBottomBar.TabIndex = 3;
        this.panelBottomBar.TabStop = false;
        // 
        // panelRightBar
        // 
        this.panelRightBar.BackColor = System.Drawing.Color.DarkGray;
        this.panelRightBar.Dock = System.Windows.Forms.DockStyle.Right;
        this.panelRightBar.Location = new System.Drawing.Point(131, 0);
        this.panelRightBar.Name = "panelColon";
        this.panelRightBar.Size = new System.Drawing.Size(1, 22);
        this.panelRightBar.TabIndex = 2;
        // 
        // labelText
        // 
        this.labelText.Dock = System.Windows.Forms.DockStyle.Fill;
        this.labelText.Location = new System.Drawing.Point(1, 0);
        this.labelText.Name = "labelText";
        this.labelText.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelText.Size = new System.Drawing.Size(130, 22);
        this.labelText.TabIndex = 1;
        this.labelText.Text = "共同見出し";
        this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // Header
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.splitContainer);
        this.Name = "Header";
        this.splitContainer.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
