using System.Collections;
using System.Windows.Forms;

/// <summary>
/// Drop-down list of the four sides of a window (values as DockStyle: Top 1 ... Right 4), with an optional empty item (-1).
/// </summary>
internal sealed class SideComboBox : ComboBox
{
    private bool includeEmptyItem;
    private int selectedSide;

    public SideComboBox()
    {
        this.DropDownStyle = ComboBoxStyle.DropDownList;
        this.DisplayMember = "Text";
        this.ValueMember = "Value";
        this.selectedSide = (int)DockStyle.Top;
        this.includeEmptyItem = false;
        this.FillItems();
    }

    public void SetIncludeEmptyItem(bool include)
    {
        this.includeEmptyItem = include;
        this.FillItems();
    }

    public int GetSelectedSideValue()
    {
        SideItem item = (SideItem)this.SelectedItem;
        if (item == null)
            return -1;
        this.selectedSide = item.Value;
        return this.selectedSide;
    }

    public void SelectSide(int side)
    {
        this.selectedSide = side;
        for (int index = 0; index < this.Items.Count; index++)
        {
            if (((SideItem)this.Items[index]).Value == this.selectedSide)
            {
                this.SelectedIndex = index;
                return;
            }
        }
        if (this.Items.Count > 0)
            this.SelectedIndex = 0;
    }

    private void FillItems()
    {
        if (this.DesignMode)
            return;
        ArrayList list = new ArrayList();
        if (this.includeEmptyItem)
            list.Add(new SideItem(string.Empty, -1));
        for (DockStyle side = DockStyle.Top; side <= DockStyle.Right; side++)
            list.Add(new SideItem(side.ToString(), (int)side));
        this.DataSource = (SideItem[])list.ToArray(typeof(SideItem));
    }

    internal sealed class SideItem
    {
        internal SideItem(string text, int value)
        {
            this.Text = text;
            this.Value = value;
        }

        public string Text { get; private set; }

        public int Value { get; private set; }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
