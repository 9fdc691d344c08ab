/*
 * A drop-down-list ComboBox bound to an array of DayItem objects. The items are built from seven
 * fixed label strings, each suffixed " TABLE" and given Index 0 to 6, with an optional leading
 * empty item whose Index is -1. FillItems rebuilds the DataSource, and it runs from the
 * constructor and again whenever the empty-item flag changes. SelectDay matches items by Index,
 * and GetSelectedDayValue reads the Index back.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

internal sealed class DayOfWeekComboBox : ComboBox
{
    private IContainer components;
    public DayOfWeekComboBox()
    {
        InitializeComponent();
        DropDownStyle = ComboBoxStyle.DropDownList;
        // These bind to DayItem.Text and DayItem.Value, so the list shows Text and reports Index
        // as its value.
        DisplayMember = "Text";
        ValueMember = "Value";
        selectedDay = 0;
        includeEmptyItem = false;
        FillItems();
    }

    /// <summary>
    /// FillItems reads positions 0 through 6, so this array needs at least seven entries.
    /// </summary>
    private static string[] itemNames = new string[] {
	 "Auto_OPTIMIZE_TABL-ES",
	"ANAL-YZE_TABLES",
	"CHE-CK_TABLES", "OPTIM-IZE_TABLES", "RE-PAIR_TABLES", "too-ls-menu-item-i-P", "FLUSH_TABLES" };
    bool includeEmptyItem;
    int selectedDay;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }

    public bool GetIncludeEmptyItem()
    {
        return includeEmptyItem;
    }

    public void SetIncludeEmptyItem(bool include)
    {
        includeEmptyItem = include;
        FillItems();
    }

    public int GetSelectedDayValue()
    {
        // With nothing selected this returns -1, which is the same value the empty item carries.
        DayItem item = (DayItem)SelectedItem;
        if (item == null)
            return -1;
        selectedDay = item.Index;
        return selectedDay;
    }

    public void SelectDay(int day)
    {
        selectedDay = day;
        bool found = false;
        for (int index = 0 ; index < Items.Count ; index++)
        {
            DayItem item = (DayItem)Items[index];
            if (item.Index == selectedDay)
            {
                SelectedIndex = index;
                found = true;
                break;
            }
        }
        // When no item matches, for example SelectDay(9), the first item is chosen instead, and
        // that is the empty item when one is included.
        if (!found && Items.Count > 0)
            SelectedIndex = 0;
    }

    private void FillItems()
    {
        // In the designer no items are generated.
        if (DesignMode)
            return;
        ArrayList list = new ArrayList();
        if (includeEmptyItem)
        {
            list.Add(new DayItem(string.Empty, -1));
        }
        // The range is inclusive, giving seven items with indexes 0 through 6.
        int first = 0, last = 6;
        for (int index = first ; index <= last ; index++)
        {
            list.Add(new DayItem(itemNames[index] + " TABLE", index));
        }
        DayItem[] items = (DayItem[])list.ToArray(typeof(DayItem));
        DataSource = items;
    }

    internal sealed class DayItem
    {
        internal DayItem()
        {
            Text = string.Empty;
        }

        internal DayItem(string text, int index)
        {
            Text = text;
            Index = index;
            // This is a plain cast, so 0 gives Sunday and 6 gives Saturday, while the empty item's
            // -1 gives an undefined DayOfWeek value.
            Weekday = (System.DayOfWeek)index;
        }

        public override string ToString()
        {
            return Text;
        }

        public string Text { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// Value mirrors Index so that ValueMember resolves to the same number.
        /// </summary>
        public int Value { get { return Index; } }
        public System.DayOfWeek Weekday;
    }
}
