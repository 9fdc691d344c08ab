using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

/// <summary>
/// Picks a font: a drop-down list of the installed font families beside one of the sizes it is given;
/// raises SelectedFontChanged with the new font whenever either changes.
/// </summary>
internal sealed class FontPicker : UserControl
{
    private ComboBox nameComboBox;
    private ComboBox sizeComboBox;
    private CompleteEventHandler selectedFontChanged;

    public FontPicker()
    {
        this.InitializeComponent();
        this.nameComboBox.SelectedIndexChanged += new EventHandler(this.OnSelectionChanged);
        this.sizeComboBox.SelectedIndexChanged += new EventHandler(this.OnSelectionChanged);
        this.nameComboBox.DrawItem += new DrawItemEventHandler(this.OnDrawNameItem);
    }

    public event CompleteEventHandler SelectedFontChanged
    {
        add { this.selectedFontChanged += value; }
        remove { this.selectedFontChanged -= value; }
    }

    /// <summary>How the family list draws its items: owner-drawn, each name in its own family.</summary>
    public DrawMode DrawMode
    {
        get { return this.nameComboBox.DrawMode; }
        set { this.nameComboBox.DrawMode = value; }
    }

    public string SelectedFontName
    {
        get { return Convert.ToString(this.nameComboBox.SelectedItem); }
        set { Select(this.nameComboBox, value); }
    }

    public float SelectedFontSize
    {
        get { return this.sizeComboBox.SelectedItem == null ? this.Font.Size : (float)this.sizeComboBox.SelectedItem; }
        set { Select(this.sizeComboBox, value); }
    }

    public Font SelectedFont
    {
        get { return new Font(this.SelectedFontName, this.SelectedFontSize); }
    }

    /// <summary>Lists the installed font families and the given sizes, keeping the selection.</summary>
    internal void EnumerateFonts(float[] sizes)
    {
        string name = this.SelectedFontName;
        float size = this.SelectedFontSize;
        this.nameComboBox.BeginUpdate();
        this.nameComboBox.Items.Clear();
        using (InstalledFontCollection fonts = new InstalledFontCollection())
        {
            foreach (FontFamily family in fonts.Families)
            {
                if (family.IsStyleAvailable(FontStyle.Regular))
                {
                    this.nameComboBox.Items.Add(family.Name);
                }
            }
        }
        this.nameComboBox.EndUpdate();
        this.sizeComboBox.Items.Clear();
        foreach (float s in sizes)
        {
            this.sizeComboBox.Items.Add(s);
        }
        Select(this.nameComboBox, name);
        Select(this.sizeComboBox, size);
    }

    // Selects the item equal to the value, adding it when the list lacks it.
    private static void Select(ComboBox box, object value)
    {
        if (value == null || string.Empty.Equals(value))
        {
            return;
        }
        int index = box.Items.IndexOf(value);
        if (index < 0)
        {
            index = box.Items.Add(value);
        }
        box.SelectedIndex = index;
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
        if (this.selectedFontChanged != null && this.nameComboBox.SelectedItem != null)
        {
            this.selectedFontChanged(this, new FontChangedEventArgs(this.SelectedFont));
        }
    }

    private void OnDrawNameItem(object sender, DrawItemEventArgs e)
    {
        e.DrawBackground();
        if (0 <= e.Index)
        {
            string name = this.nameComboBox.Items[e.Index].ToString();
            using (Font font = new Font(name, this.Font.Size))
            {
                TextRenderer.DrawText(e.Graphics, name, font, e.Bounds, this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
        e.DrawFocusRectangle();
    }

    private void InitializeComponent()
    {
        this.nameComboBox = new ComboBox();
        this.sizeComboBox = new ComboBox();
        this.SuspendLayout();
        this.nameComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.nameComboBox.DrawMode = DrawMode.OwnerDrawFixed;
        this.nameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.nameComboBox.Location = new Point(0, 0);
        this.nameComboBox.Name = "nameComboBox";
        this.nameComboBox.Size = new Size(396, 20);
        this.nameComboBox.TabIndex = 0;
        this.sizeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.sizeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.sizeComboBox.Location = new Point(404, 0);
        this.sizeComboBox.Name = "sizeComboBox";
        this.sizeComboBox.Size = new Size(72, 20);
        this.sizeComboBox.TabIndex = 1;
        this.Controls.Add(this.nameComboBox);
        this.Controls.Add(this.sizeComboBox);
        this.Name = "FontPicker";
        this.Size = new Size(476, 24);
        this.ResumeLayout(false);
    }
}
