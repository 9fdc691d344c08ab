/*
 * Control that lays out two drop-down lists side by side across one row, split by a splitter. The
 * left list is a SideComboBox and the right is a DayOfWeekComboBox. On resize the left list is
 * sized to half of the width left after the splitter, and the right list fills the rest. The index
 * accessors read and write each list's selected value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class SplitSelectorControl : UserControl
{
    public SplitSelectorControl()
    {
        InitializeComponent();
        Resize += new EventHandler(OnResize);
    }

    protected override void Dispose(bool disposing)
    {
        if(disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        pnlMain = new Panel();
        cbCategories = new DayOfWeekComboBox();
        spltMain = new Splitter();
        cbNodeTypes = new SideComboBox();
        pnlMain.SuspendLayout();
        SuspendLayout();
        // 
        // pnlMain
        // 
        pnlMain.Controls.Add(cbCategories);
        pnlMain.Controls.Add(spltMain);
        pnlMain.Controls.Add(cbNodeTypes);
        pnlMain.Dock = DockStyle.Top;
        pnlMain.Location = new System.Drawing.Point(0, 0);
        pnlMain.Name = "pnlMain";
        pnlMain.Size = new System.Drawing.Size(376, 20);
        pnlMain.TabIndex = 0;
        // 
        // cbCategories
        // 
        cbCategories.SetIncludeEmptyItem(false);
        cbCategories.DisplayMember = StringTable.GetString(23812675);
        cbCategories.Dock = DockStyle.Fill;
        cbCategories.DropDownStyle = ComboBoxStyle.DropDownList;
        cbCategories.FormattingEnabled = true;
        cbCategories.Location = new System.Drawing.Point(190, 0);
        cbCategories.Name = "cbCategories";
        cbCategories.Size = new System.Drawing.Size(186, 20);
        cbCategories.TabIndex = 2;
        cbCategories.ValueMember = StringTable.GetString(23839953);
        cbCategories.SelectDay(0);
        // 
        // spltMain
        // 
        spltMain.Location = new System.Drawing.Point(186, 0);
        spltMain.Name = "spltMain";
        spltMain.Size = new System.Drawing.Size(4, 20);
        spltMain.TabIndex = 1;
        spltMain.TabStop = false;
        // 
        // cbNodeTypes
        // 
        cbNodeTypes.SetIncludeEmptyItem(false);
        cbNodeTypes.DisplayMember = StringTable.GetString(23812675);
        cbNodeTypes.Dock = DockStyle.Left;
        cbNodeTypes.DropDownStyle = ComboBoxStyle.DropDownList;
        cbNodeTypes.FormattingEnabled = true;
        cbNodeTypes.Location = new System.Drawing.Point(0, 0);
        cbNodeTypes.Name = "cbNodeTypes";
        cbNodeTypes.Size = new System.Drawing.Size(186, 20);
        cbNodeTypes.TabIndex = 0;
        cbNodeTypes.ValueMember = StringTable.GetString(23839953);
        cbNodeTypes.SelectSide(1);
        // 
        // SplitSelectorControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(pnlMain);
        Name = "NodeTypesComboBox";
        Size = new System.Drawing.Size(376, 44);
        pnlMain.ResumeLayout(false);
        ResumeLayout(false);
    }

    private void OnResize(object sender, EventArgs e)
    {
        // Modify the sizes of the comboboxes to be equal in size
        Size ctrlSize = ClientSize;
        int splitterWidth = spltMain.Width;
        // At width 376 with a 4-pixel splitter, cbSize = 372 / 2 = 186. At width 377, cbSize is
        // 186 and cbRemain is 187, so the left list takes the odd pixel.
        int cbSize = (ctrlSize.Width - splitterWidth) / 2;
        int cbRemain = (ctrlSize.Width - splitterWidth) - cbSize;

        // Only the left list is sized here; the right list is docked Fill and takes whatever space
        // remains.
        cbNodeTypes.Width = cbRemain;
    }

    #region "Properties"
    private IContainer components;
    private Panel pnlMain;
    private Splitter spltMain;
    private DayOfWeekComboBox cbCategories;
    private SideComboBox cbNodeTypes;

    private int _leftIndex;
    private int _rightIndex;

    public int GetLeftIndex()
    {
        _leftIndex = cbNodeTypes.GetSelectedSideValue();
        return _leftIndex;
    }

    public void SetLeftIndex(int value)
    {
        _leftIndex = value;
        cbNodeTypes.SelectSide(_leftIndex);
    }

    public int GetRightIndex()
    {
        _rightIndex = cbCategories.GetSelectedDayValue();
        return _rightIndex;
    }

    public void SetRightIndex(int value)
    {
        _rightIndex = value;
        cbCategories.SelectDay(_rightIndex);
    }
    #endregion
}
