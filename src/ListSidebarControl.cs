/*
 * Holds one list view, set after InitializeComponent to single selection, whole-row highlight and
 * no in-place label editing. Two TreeEditorControl references are kept for outside code, which
 * sets and reads them through the paired get and set methods. Nothing else in the class reads
 * those references.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

public sealed class ListSidebarControl : System.Windows.Forms.UserControl
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListView listGroup;

    private TreeEditorControl tabReference1;
    private TreeEditorControl tabReference2;

    public ListSidebarControl()
    {
        InitializeComponent();

        listGroup.LabelEdit   = false;
        listGroup.MultiSelect = false;
        listGroup.FullRowSelect = true;
    }

    protected override void Dispose(bool disposing)
    {
        // Releases the designer container only when disposing and only if one was created.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.listGroup = new System.Windows.Forms.ListView();
        this.SuspendLayout();
        this.listGroup.Location = new System.Drawing.Point(12, 8);
        this.listGroup.Name = "listGroup";
        this.listGroup.Size = new System.Drawing.Size(116, 124);
        this.listGroup.TabIndex = 0;
        this.listGroup.UseCompatibleStateImageBehavior = false;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.listGroup);
        this.Name = "ListSidebarControl";
        this.ResumeLayout(false);

    }

    internal TreeEditorControl GetFirstSource()
    {
        return tabReference1;
    }
    internal void SetFirstSource(TreeEditorControl value)
    {
        tabReference1 = value;
    }

    internal TreeEditorControl GetSecondSource()
    {
        return tabReference2;
    }
    internal void SetSecondSource(TreeEditorControl value)
    {
        tabReference2 = value;
    }
}
