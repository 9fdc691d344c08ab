using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The window shown while MainForm starts: the program's name in the middle of the screen.
/// </summary>
internal sealed class SplashForm : Form
{
    private Label nameLabel;

    public SplashForm()
    {
        this.InitializeComponent();
        this.nameLabel.Text = AppConstants.AppName;
    }

    private void InitializeComponent()
    {
        this.nameLabel = new Label();
        this.SuspendLayout();
        this.nameLabel.Dock = DockStyle.Fill;
        this.nameLabel.Font = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Bold);
        this.nameLabel.Name = "nameLabel";
        this.nameLabel.TabIndex = 0;
        this.nameLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.WhiteSmoke;
        this.ClientSize = new Size(320, 120);
        this.Controls.Add(this.nameLabel);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.ControlBox = false;
        this.Name = "SplashForm";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.TopMost = true;
        this.ResumeLayout(false);
    }
}
