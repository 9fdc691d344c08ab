/*
 * Dialog that asks for a new type's name and a node class, chosen from an icon drop-down with one
 * entry per known name. The constructor builds the controls, fills the drop-down and hooks Load,
 * which selects the first class if nothing is selected yet. The Get methods read the live control
 * values and cache them in fields. The Set methods push values into the controls. CanConfirm keeps
 * the dialog open while the name is empty.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

public sealed class NewItemDialog : OkCancelDialog
{
    private ImageList ilNodeTypesImages;
    private DataTable dtNodeTypesTable;
    private string defaultName;
    private int defaultClassIndex;
    private ImageList ilInputNodeImages;
    private IContainer components;
    private Panel pnlParameters;
    private LabeledTextBox txtName;
    private Label lblNodeClass;
    private ImageComboBox cbNodeClass;

    public NewItemDialog()
        : base()
    {
        //This call is required by the designer.
        InitializeComponent();
        FillNodeClasses();
        Load += new EventHandler(NewItemDialog_Load);
    }

    internal ImageList GetIconList()
    {
        return ilNodeTypesImages;
    }

    internal void SetIconList(ImageList value)
    {
        ilNodeTypesImages = value;
    }

    internal DataTable GetDataTable()
    {
        return dtNodeTypesTable;
    }

    internal void SetDataTable(DataTable value)
    {
        dtNodeTypesTable = value;
    }

    /// <summary>
    /// Reads the text box on every call, so the cached name always reflects the latest edit.
    /// </summary>
    public string GetInputText()
    {
        defaultName = txtName.Text;
        return defaultName;
    }

    public void SetInputText(string value)
    {
        defaultName = value;
        txtName.Text = defaultName;
    }

    public int GetSelectedIndex()
    {
        defaultClassIndex = cbNodeClass.SelectedIndex;
        return defaultClassIndex;
    }

    /// <summary>
    /// An index the combo rejects falls back to item 0, but the field keeps the requested value.
    /// With three items, SetSelectedIndex(5) shows item 0 until GetSelectedIndex refreshes the
    /// field.
    /// </summary>
    public void SetSelectedIndex(int value)
    {
        defaultClassIndex = value;
        try
        {
            cbNodeClass.SelectedIndex = defaultClassIndex;
        }
        catch
        {
            cbNodeClass.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Item i carries image index i, so the icon list has to hold images in the same order as the
    /// known names.
    /// </summary>
    private void FillNodeClasses()
    {
        IconLibrary ilDataTemp = new IconLibrary();
        ilInputNodeImages = ilDataTemp.ListIcons;
        cbNodeClass.SetImageList(ilInputNodeImages);
        cbNodeClass.Items.Clear();

        string[] names = AppConstants.GetKnownNames();
        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i];
            var img = ilInputNodeImages.Images[i];
            ImageComboItem nodeClassItem = new ImageComboItem(name, i);
            cbNodeClass.Items.Add(nodeClassItem);
        }
    }

    /// <summary>
    /// Skipped in the designer so design-time hosting does not touch the combo selection.
    /// </summary>
    private void NewItemDialog_Load(object sender, EventArgs e)
    {
        if (DesignMode)
        {
            return;
        }
        if (cbNodeClass.SelectedIndex < 0)
        {
            cbNodeClass.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Only the exact empty string is rejected; a name of spaces passes.
    /// </summary>
    protected override bool CanConfirm()
    {
        string name = txtName.Text;
        if (name == string.Empty)
        {
            AppUtilities.ShowInfo(this, StringTable.GetString(23806451));
            txtName.Focus();
            return false;
        }
        return true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        pnlParameters = new Panel();
        cbNodeClass = new ImageComboBox();
        lblNodeClass = new System.Windows.Forms.Label();
        txtName = new LabeledTextBox();
        pnlParameters.SuspendLayout();
        SuspendLayout();
        // 
        //cancelButton
        // 
        cancelButton.Location = new System.Drawing.Point(204, 116);
        cancelButton.TabIndex = 3;
        // 
        //okButton
        // 
        okButton.Location = new System.Drawing.Point(8, 116);
        okButton.TabIndex = 2;
        // 
        //buttonSeparator
        // 
        buttonSeparator.Location = new System.Drawing.Point(4, 108);
        buttonSeparator.TabIndex = 1;
        // 
        // pnlParameters
        // 
        pnlParameters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        pnlParameters.Controls.Add(cbNodeClass);
        pnlParameters.Controls.Add(lblNodeClass);
        pnlParameters.Controls.Add(txtName);
        pnlParameters.Location = new System.Drawing.Point(8, 8);
        pnlParameters.Name = "pnlParameters";
        pnlParameters.Size = new System.Drawing.Size(276, 94);
        pnlParameters.TabIndex = 0;
        // 
        // cbNodeClass
        // 
        cbNodeClass.Dock = DockStyle.Top;
        cbNodeClass.DrawMode = DrawMode.OwnerDrawFixed;
        cbNodeClass.DropDownStyle = ComboBoxStyle.DropDownList;
        cbNodeClass.FormattingEnabled = true;
        cbNodeClass.ItemHeight = 18;
        cbNodeClass.Location = new System.Drawing.Point(0, 67);
        cbNodeClass.Name = "cbNodeClass";
        cbNodeClass.Size = new System.Drawing.Size(276, 24);
        cbNodeClass.TabIndex = 2;
        // 
        // lblNodeClass
        // 
        lblNodeClass.Dock = DockStyle.Top;
        lblNodeClass.Location = new System.Drawing.Point(0, 43);
        lblNodeClass.Name = "lblNodeClass";
        lblNodeClass.Size = new System.Drawing.Size(276, 24);
        lblNodeClass.TabIndex = 1;
        lblNodeClass.Text = "Select a node class for the new type:";
        lblNodeClass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // txtName
        // 
        txtName.SetTitle("Type Name");
        txtName.Dock = DockStyle.Top;
        txtName.Location = new System.Drawing.Point(0, 0);
        txtName.Name = "txtName";
        txtName.Size = new System.Drawing.Size(276, 43);
        txtName.TabIndex = 0;
        // 
        //NewItemDialog
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(292, 152);
        Controls.Add(pnlParameters);
        Name = "cu";
        Text = "New Node Type";
        Controls.SetChildIndex(pnlParameters, 0);
        Controls.SetChildIndex(okButton, 0);
        Controls.SetChildIndex(cancelButton, 0);
        Controls.SetChildIndex(buttonSeparator, 0);
        pnlParameters.ResumeLayout(false);
        ResumeLayout(false);
    }
}
