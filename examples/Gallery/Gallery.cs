using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

/// <summary>
/// Opens each part of InventList that nothing in the program hosts, with a little data to show its job.
/// </summary>
internal sealed class Gallery : Form
{
    private readonly Panel host = new Panel { Dock = DockStyle.Fill };

    private Gallery()
    {
        this.Text = "InventList parts";
        this.ClientSize = new Size(760, 480);
        ListBox parts = new ListBox { Dock = DockStyle.Left, Width = 200 };
        Dictionary<string, Func<Control>> controls = new Dictionary<string, Func<Control>>
        {
            ["Chart (right-click: preview)"] = Chart,
            ["List editor"] = () => { DataItemListControl c = new DataItemListControl(); c.SetDataTable(Items()); return c; },
            ["Icon list editor"] = () => { RecordListControl c = new RecordListControl(); c.SetDataSource(Items()); return c; },
            ["Icon tree editor"] = () => { DataTreeEditor c = new DataTreeEditor(); c.SetDataTable(Items()); return c; },
            ["Tree editor"] = () => { CategoryTreePanel c = new CategoryTreePanel(); c.SetDataTable(Items()); return c; },
            ["Date selector"] = () => new DateSelectorControl(),
            ["Date range"] = () => { DateRangePicker c = new DateRangePicker(); c.SetTitle("From - to"); return c; },
            ["Hour and minute"] = () => new NumberRangePicker(),
            ["Decimal box"] = () => { DecimalTextBox c = new DecimalTextBox(); c.SetDecimalPlaces(2); c.SetGroupDigits(true); return c; },
            ["Reading box"] = Reading,
            ["Side and day"] = () => new SplitSelectorControl(),
            ["Day of month"] = () => new PageCountComboBox(),
            ["Month"] = () => new CountComboBox(),
            ["Memo"] = () => new MemoEditor(),
            ["Labeled box"] = () => new LabeledTextBox(),
            ["Code parts"] = () => new SegmentedCodeInput(),
            ["File path"] = () => { FilePathBox c = new FilePathBox(); c.SetCaption("File"); return c; },
            ["Gradient panel"] = () => new GradientPanel(),
            ["Gradient panel 2"] = () => new GradientPanel2(),
            ["Gradient button"] = () => new GradationButton { Text = "Button" },
        };
        Dictionary<string, Action> dialogs = new Dictionary<string, Action>
        {
            ["Table print preview"] = TablePreview,
            ["Colour picker"] = ColourPicker,
            ["Side panel"] = SidePanel,
            ["Message"] = () => { MessageDialog d = new MessageDialog(); d.SetMessage("A message."); d.SetIcon(MessageBoxIcon.Information); d.ShowDialog(this); },
            ["Message with link"] = () => new MessageDialog2().ShowDialog(this),
            ["Question"] = () => { ButtonChoiceForm d = new ButtonChoiceForm(); d.SetMessageText("Go on?"); d.SetButtons(MessageBoxButtons.YesNo); d.ShowDialog(this); },
            ["Question, don't ask again"] = () => { CheckboxMessageForm d = new CheckboxMessageForm(); d.SetMessageText("Go on?"); d.ShowDialog(this); },
            ["Yes/No with icon"] = () => { CheckedIconForm d = new CheckedIconForm(); d.SetMessageText("Go on?"); d.ShowDialog(this); },
            ["Password prompt (secret)"] = () => { PasswordPromptForm d = new PasswordPromptForm(); d.SetPasswordRequired(true); d.SetExpectedPassword("secret"); d.ShowDialog(this); },
            ["Change password (old)"] = () => { PasswordForm d = new PasswordForm(); d.SetOriginal("old"); d.ShowDialog(this); },
            ["URL"] = () => new UrlInputDialog().ShowDialog(this),
            ["Preferences"] = () => new ConfigForm().Show(this),
            ["Licence code"] = () => { CodeEntryDialog d = new CodeEntryDialog(); d.SetSource(new LicenseManager()); d.ShowDialog(this); },
        };
        foreach (string name in controls.Keys) parts.Items.Add(name);
        foreach (string name in dialogs.Keys) parts.Items.Add(name);
        parts.DoubleClick += (s, e) =>
        {
            string name = (string)parts.SelectedItem;
            if (name == null) return;
            if (dialogs.ContainsKey(name)) { dialogs[name](); return; }
            this.host.Controls.Clear();
            Control part = controls[name]();
            // Mono: a part that sets its own size in OnResize, docked Fill, loops layout forever; it keeps its own size.
            part.Dock = part is DateSelectorControl || part is NumberRangePicker ? DockStyle.None : DockStyle.Fill;
            this.host.Controls.Add(part);
        };
        this.Controls.Add(this.host);
        this.Controls.Add(parts);
    }

    // A named, ordered table as the list and tree editors bind it.
    private static DataTable Items()
    {
        DataTable table = new DataTable("items");
        table.Columns.Add(StringTable.GetString(23806240));
        table.Columns.Add(StringTable.GetString(23806265));
        table.Columns.Add(StringTable.GetString(23806252), typeof(int));
        table.Columns.Add(StringTable.GetString(23796278), typeof(int));
        string[] names = { "Apples", "Pears", "Plums" };
        for (int i = 0; i < names.Length; i++) table.Rows.Add(i.ToString(AppConstants.IdFormat), names[i], i, i);
        return table;
    }

    private static Control Chart()
    {
        EditableChart chart = new EditableChart();
        try { chart.ChartAreas.Add(new ChartArea()); } catch (NotImplementedException) { return chart; } // Mono's Chart holds no areas or series: hosted blank
        Series series = chart.Series.Add("sales");
        foreach (int value in new[] { 3, 5, 2, 7 }) series.Points.Add(value);
        return chart;
    }

    private static Control Reading()
    {
        Panel panel = new Panel();
        PhoneticTextBox box = new PhoneticTextBox { Dock = DockStyle.Top };
        Label reading = new Label { Dock = DockStyle.Top };
        box.AddPhoneticHandler((s, e) => reading.Text += e.text);
        panel.Controls.Add(reading);
        panel.Controls.Add(box);
        return panel;
    }

    private void TablePreview()
    {
        DataTable table = new DataTable();
        table.Columns.Add("item");
        table.Columns.Add("count");
        table.Rows.Add("Item", "Count");
        for (int i = 1; i <= 120; i++) table.Rows.Add("Item " + i, (i * 7).ToString());
        PrintPreviewForm2 preview = new PrintPreviewForm2();
        preview.DataSource(table);
        preview.PrintFont(new Font(FontFamily.GenericSansSerif, 10f));
        preview.HeaderFont(new Font(FontFamily.GenericSansSerif, 12f));
        preview.PageMargins(new System.Drawing.Printing.Margins(50, 50, 50, 50));
        preview.HeaderText("Stock");
        preview.RepeatHeaders(true);
        preview.ShowDialog(this);
    }

    private void ColourPicker()
    {
        ColorGrid grid = new ColorGrid();
        Color[] colors = { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Blue, Color.Purple, Color.Black, Color.White };
        for (int column = 0; column < 8; column++)
            for (int row = 0; row < 6; row++)
                grid.GetCell(column, row).SetColor(ControlPaint.Light(colors[column], row / 6f));
        ColorPickerForm picker = new ColorPickerForm();
        picker.SetPalette(grid);
        picker.SetButtonText("More...");
        picker.SetMoreButtonVisible(true);
        picker.AddColorSelectedHandler((s, e) => this.host.BackColor = e.color);
        picker.Location = this.PointToScreen(new Point(220, 20));
        picker.Show(this);
    }

    private void SidePanel()
    {
        TreeView tree = new TreeView();
        TreeNode folder = tree.Nodes.Add("root").Nodes.Add("Greetings");
        TextPair phrase = new TextPair();
        phrase.SetSecond("Hello, world");
        folder.Nodes.Add(new TreeNode("Hello") { ImageKey = DataTreeControl.TableImageKey, Tag = phrase });
        TreeSidePanel panel = new TreeSidePanel();
        panel.SetTreeView(tree);
        panel.RefreshTree();
        panel.Show(this);
    }

    [STAThread]
    private static void Main()
    {
        Application.Run(new Gallery());
    }
}
