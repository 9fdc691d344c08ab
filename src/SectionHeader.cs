using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SectionHeader : UserControl
{
    public SectionHeader()
    {
        this.InitializeComponent();

        this.Height = preferredHeight;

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
    private bool _AutoColon;
    private bool _CloonVisible;
    private bool _RequirdMarkVisible;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel splitContainer;
    private System.Windows.Forms.Panel panelLast;
    private SeparatorLine panelRequird;
    private System.Windows.Forms.Label labelText;
    private System.Windows.Forms.Panel panelColon;

    public string GetTitle()
    {
        return _Text;
    }
    
    public void SetTitle(string s)
    {
        _Text = s;
        this.labelText.Text = _Text;
    }
    
    public bool GetShowLeftBar()
    {
        return _AutoColon;
    }
    
    public void SetShowLeftBar(bool b)
    {
        _AutoColon = b;
        this.panelLast.Visible = _AutoColon;
    }
    
    public bool GetShowRightBar()
    {
        return _CloonVisible;
    }

    public void SetShowRightBar(bool b)
    {
        _CloonVisible = b;
        this.panelColon.Visible = _CloonVisible;
    }
    
    public bool GetShowBottomBar()
    {
        return _RequirdMarkVisible;
    }
    
    public void SetShowBottomBar(bool b)
    {
        _RequirdMarkVisible = b;
        this.panelRequird.Visible = _RequirdMarkVisible;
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
        this.panelLast = new System.Windows.Forms.Panel();
        this.panelRequird = new SeparatorLine();
        this.panelColon = new System.Windows.Forms.Panel();
        this.labelText = new System.Windows.Forms.Label();
        this.splitContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // splitContainer
        // 
        this.splitContainer.Controls.Add(this.labelText);
        this.splitContainer.Controls.Add(this.panelColon);
        this.splitContainer.Controls.Add(this.panelLast);
        this.splitContainer.Controls.Add(this.panelRequird);
        this.splitContainer.Location = new System.Drawing.Point(4, 12);
        this.splitContainer.Name = "splitContainer";
        this.splitContainer.Size = new System.Drawing.Size(132, 24);
        this.splitContainer.TabIndex = 0;
        // 
        // panelLast
        // 
        this.panelLast.BackColor = System.Drawing.Color.DarkGray;
        this.panelLast.Dock = System.Windows.Forms.DockStyle.Left;
        this.panelLast.Location = new System.Drawing.Point(0, 0);
        this.panelLast.Name = "panelLast";
        this.panelLast.Size = new System.Drawing.Size(1, 22);
        this.panelLast.TabIndex = 0;
        // 
        // panelRequird
        // 
        this.panelRequird.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelRequird.Location = new System.Drawing.Point(0, 22);
        this.panelRequird.Name = "panelRequird";
        this.panelRequird.Size = new System.Drawing.Size(132, 2);
        this.panelRequird.TabIndex = 3;
        this.panelRequird.TabStop = false;
        // 
        // panelColon
        // 
        this.panelColon.BackColor = System.Drawing.Color.DarkGray;
        this.panelColon.Dock = System.Windows.Forms.DockStyle.Right;
        this.panelColon.Location = new System.Drawing.Point(131, 0);
        this.panelColon.Name = "panelColon";
        this.panelColon.Size = new System.Drawing.Size(1, 22);
        this.panelColon.TabIndex = 2;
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
