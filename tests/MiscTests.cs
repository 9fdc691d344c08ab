using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>Reaches the controls of a form the way a user would, and closes the message boxes a dialog shows.</summary>
internal static class MiscUi
{
    internal static IEnumerable<T> All<T>(Control root) where T : Control
    {
        foreach (Control child in root.Controls)
        {
            if (child is T found) yield return found;
            foreach (T inner in All<T>(child)) yield return inner;
        }
    }

    /// <summary>Calls a control's protected On... method, as the window system would when the user acts.</summary>
    internal static object Raise(Control control, string method, params object[] args)
    {
        MethodInfo info = control.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .First(m => m.Name == method && m.GetParameters().Length == args.Length);
        return info.Invoke(control, args);
    }

    /// <summary>Runs the action while every message box it shows is closed at once; returns their texts.</summary>
    internal static List<string> Answering(Action action)
    {
        List<string> texts = new List<string>();
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            action();
        }
        return texts;
    }

    /// <summary>Runs the action while the user answers the dialog titled so, once it shows.</summary>
    internal static void Answering(string title, Action<Form> user, Action action)
    {
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title);
                if (dialog == null) return;
                timer.Stop();
                user(dialog);
            };
            timer.Start();
            action();
        }
    }

    internal static MouseEventArgs Left()
    {
        return new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
    }
}

public class MiscTests
{
    private static ColorGrid Palette()
    {
        ColorGrid grid = new ColorGrid();
        grid.GetCell(2, 3).SetColor(Color.Red);
        grid.GetCell(2, 1).SetColor(Color.Navy);
        grid.GetCell(2, 1).SetName("Navy blue");
        return grid;
    }

    private static BorderedPictureBox Cell(ColorPickerForm form, int column, int row)
    {
        List<BorderedPictureBox> cells = MiscUi.All<BorderedPictureBox>(form).ToList();
        int left = cells.Select(c => c.Left).Distinct().OrderBy(x => x).ElementAt(column);
        int top = cells.Select(c => c.Top).Distinct().OrderBy(y => y).ElementAt(row);
        return cells.Single(c => c.Left == left && c.Top == top);
    }

    [Fact]
    public void PaletteCellClickedReportsItsColourAndCloses()
    {
        ColorPickerForm form = new ColorPickerForm();
        form.SetTipFormat(TipFormat.Rgb);
        form.SetPalette(Palette());
        List<Color> picked = new List<Color>();
        form.AddColorSelectedHandler((s, e) => picked.Add(e.color));
        ToolTip tips = (ToolTip)typeof(ColorPickerForm).GetField("toolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        Assert.Equal("Navy blue", tips.GetToolTip(Cell(form, 2, 1)));
        Assert.Equal("R:255 G:0 B:0", tips.GetToolTip(Cell(form, 2, 3)));
        MiscUi.Raise(Cell(form, 2, 3), "OnMouseClick", MiscUi.Left());

        Assert.Equal(new[] { Color.Red }, picked);
        Assert.Equal(Color.Red, form.GetSelectedColor());
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void ArrowKeysMoveOverThePaletteAndEnterPicksTheCell()
    {
        ColorPickerForm form = new ColorPickerForm();
        form.SetPalette(Palette());
        Color picked = Color.Empty;
        form.AddColorSelectedHandler((s, e) => picked = e.color);
        form.Show();
        Application.DoEvents();

        foreach (Keys key in new[] { Keys.Right, Keys.Right, Keys.Down, Keys.Left, Keys.Left, Keys.Left, Keys.Right })
        {
            Assert.True((bool)MiscUi.Raise(form, "ProcessDialogKey", key));
        }
        MiscUi.Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Return));

        Assert.Equal(Color.White, picked);
        form = new ColorPickerForm();
        form.SetPalette(Palette());
        form.AddColorSelectedHandler((s, e) => picked = e.color);
        form.Show();
        Application.DoEvents();
        MiscUi.Raise(form, "ProcessDialogKey", Keys.Right);
        MiscUi.Raise(form, "ProcessDialogKey", Keys.Right);
        MiscUi.Raise(form, "ProcessDialogKey", Keys.Down);
        MiscUi.Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Return));
        Assert.Equal(Color.Navy, picked);
    }

    [Fact]
    public void NamedAndSystemColourListsPickByDoubleClickAndLeavingWithoutAPickDismisses()
    {
        ColorPickerForm form = new ColorPickerForm();
        form.Show();
        Application.DoEvents();
        ListBox named = MiscUi.All<ListBox>(form).First();
        ListBox system = MiscUi.All<ListBox>(form).Last();
        Color picked = Color.Empty;
        form.AddColorSelectedHandler((s, e) => picked = e.color);

        Assert.Contains("Red", named.Items.Cast<string>());
        Assert.DoesNotContain("Control", named.Items.Cast<string>());
        Assert.Contains("Control", system.Items.Cast<string>());
        Assert.DoesNotContain("Red", system.Items.Cast<string>());
        named.SelectedItem = "Red";
        MiscUi.Raise(named, "OnMouseDoubleClick", MiscUi.Left());
        Assert.Equal(Color.Red, picked);

        form = new ColorPickerForm();
        bool dismissed = false;
        form.AddDismissedHandler((s, e) => dismissed = true);
        form.Show();
        Application.DoEvents();
        MiscUi.Raise(form, "OnDeactivate", EventArgs.Empty);
        Assert.True(dismissed);
    }

    [Fact]
    public void MoreButtonPicksFromTheColourDialogAndOpeningItDirectlyThenCancellingDismisses()
    {
        ColorPickerForm form = new ColorPickerForm();
        Color picked = Color.Empty;
        form.AddColorSelectedHandler((s, e) => picked = e.color);
        form.Show();
        Application.DoEvents();
        MiscUi.Answering("Color", d => MiscUi.All<Button>(d).Single(b => b.Text == "OK").PerformClick(), MiscUi.All<Button>(form).Single().PerformClick);
        Assert.Equal(Color.Black, picked);
        Assert.True(form.IsDisposed);

        form = new ColorPickerForm();
        form.SetOpenDialogDirectly(true);
        bool dismissed = false;
        form.AddDismissedHandler((s, e) => dismissed = true);
        MiscUi.Answering("Color", d => MiscUi.All<Button>(d).Single(b => b.Text == "Cancel").PerformClick(), form.Show);
        Assert.True(dismissed);
    }

    [Fact]
    public void AColourEntryRefusesAnEmptyColour()
    {
        Assert.Throws<AppException>(() => new ColorEntry().SetColor(Color.Empty));
    }

    [Fact]
    public void DateSelectorSetsReadsAndChecksAYearMonthDay()
    {
        DateSelectorControl control = new DateSelectorControl();
        new Form().Controls.Add(control);
        control.SetDate(2024, 2, 29);
        Assert.Equal(new int?[] { 2024, 2, 29 }, new[] { control.GetYear(), control.GetMonth(), control.GetDay() });
        Assert.Equal("2024", MiscUi.All<ComboBox>(control).Single(c => c.TabIndex == 0).Text);

        control.SetYear(2023);
        control.SetDay(null);
        Assert.Equal(new int?[] { 2023, 2, null }, new[] { control.GetYear(), control.GetMonth(), control.GetDay() });
        control.SetMonth(12);
        Assert.Equal(12, control.GetMonth());

        CancelEventArgs check = new CancelEventArgs();
        control.SetDate(2023, 2, 29);
        MiscUi.Raise(control, "OnValidating", check);
        Assert.True(check.Cancel);
        check = new CancelEventArgs();
        control.SetDate(2023, 2, null);
        MiscUi.Raise(control, "OnValidating", check);
        Assert.False(check.Cancel);
    }

    [Fact]
    public void DateSelectorTakesTodayFromItsMenuAndADateFromItsCalendar()
    {
        DateSelectorControl control = new DateSelectorControl();
        new Form().Controls.Add(control);
        control.ContextMenuStrip.Items[1].PerformClick();
        Assert.Equal(new int?[] { DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day },
            new[] { control.GetYear(), control.GetMonth(), control.GetDay() });

        MonthCalendar calendar = (MonthCalendar)typeof(DateSelectorControl).GetField("monthCalendar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
        MiscUi.Raise(calendar, "OnDateSelected", new DateRangeEventArgs(new DateTime(1999, 12, 31), new DateTime(1999, 12, 31)));
        Assert.Equal(new int?[] { 1999, 12, 31 }, new[] { control.GetYear(), control.GetMonth(), control.GetDay() });
    }

    [Fact]
    public void DateRangePickerGivesItsTwoDatesOrNoneWhenUnticked()
    {
        DateRangePicker picker = new DateRangePicker();
        picker.SetStartValue(new DateTime(2024, 4, 1));
        picker.SetEndValue(new DateTime(2024, 4, 30));
        Assert.Equal(new DateTime(2024, 4, 1), picker.GetStartValue());
        Assert.Equal(new DateTime(2024, 4, 30), picker.GetEndValue());

        picker = new DateRangePicker();
        picker.SetCheckable(true);
        picker.SetEndValue(new DateTime(2024, 4, 30));
        Assert.Null(picker.GetStartValue());
        Assert.Equal(new DateTime(2024, 4, 30), picker.GetEndValue());
        Assert.Equal("yyyy/MM/dd(ddd)", MiscUi.All<CustomDatePicker>(picker).First().CustomFormat);
    }

    [Fact]
    public void TimePickerTakesAnHourAndAMinuteAndBlanksWhatIsNotOnItsLists()
    {
        NumberRangePicker picker = new NumberRangePicker();
        picker.SetMinValue(8);
        picker.SetMaxValue(18);
        picker.SetStartValue(9);
        picker.SetEndValue(45);
        Assert.Equal(9, picker.GetStartValue());
        Assert.Equal(45, picker.GetEndValue());
        picker.SetStartValue(7);
        Assert.Equal(9, picker.GetStartValue());

        ComboBox hours = MiscUi.All<ComboBox>(picker).Single(c => c.TabIndex == 0);
        hours.Text = "25";
        MiscUi.Raise(hours, "OnValidated", EventArgs.Empty);
        Assert.Equal(-1, picker.GetStartValue());
        Assert.Equal(-1, picker.GetEndValue());
        hours.Text = "10";
        MiscUi.Raise(hours, "OnValidated", EventArgs.Empty);
        Assert.Equal(10, picker.GetStartValue());
        Assert.Equal(0, picker.GetEndValue());
    }

    [Fact]
    public void TimePickerWithAZeroStepStillListsEveryMinute()
    {
        NumberRangePicker picker = new NumberRangePicker();
        ComboBox minutes = MiscUi.All<ComboBox>(picker).Single(c => c.TabIndex == 2);
        picker.SetStep((StepSize)0);
        Assert.Equal(61, minutes.Items.Count);
    }

    [Fact]
    public void DecimalBoxFormatsClampsAndReportsItsValue()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            DecimalTextBox box = new DecimalTextBox();
            int changes = 0;
            box.AddValueChanged((s, e) => changes++);
            box.SetMaximum(100000m);
            box.SetGroupDigits(true);
            box.SetDecimalPlaces(2);
            box.SetFixedDecimals(true);
            box.SetShowSign(true);
            box.SetValue(1234.5m);
            Assert.Equal("1,234.50", box.Text);
            Assert.Equal(1, changes);

            MiscUi.Raise(box, "OnEnter", EventArgs.Empty);
            Assert.Equal("1234.50", box.Text);
            box.Text = "250000";
            MiscUi.Raise(box, "OnValidating", new CancelEventArgs());
            Assert.Equal("100,000.00", box.Text);
            Assert.Equal(100000m, box.GetValue());

            box = new DecimalTextBox();
            box.SetDecimalPlaces(2);
            box.Text = "0.5";
            MiscUi.Raise(box, "OnValidating", new CancelEventArgs());
            Assert.Equal("0.5", box.Text);
            box.Text = "x";
            MiscUi.Raise(box, "OnValidating", new CancelEventArgs());
            Assert.Equal(string.Empty, box.Text);
            Assert.Null(box.GetValue());
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void PhoneticBoxReportsTheReadingOfTypedTextInTheChosenKanaAndWhenItIsCleared()
    {
        PhoneticTextBox box = new PhoneticTextBox();
        List<string> readings = new List<string>();
        int cleared = 0;
        box.AddPhoneticHandler((s, e) => readings.Add(e.text));
        box.AddTextClearedHandler((s, e) => cleared++);
        foreach (PhoneticMode mode in new[] { PhoneticMode.Hiragana, PhoneticMode.Katakana, PhoneticMode.None })
        {
            box.PhoneticMode(mode);
            foreach (char typed in "ｶカa")
            {
                Message key = Message.Create(box.Handle, 0x0102, (IntPtr)typed, IntPtr.Zero);
                MiscUi.Raise(box, "WndProc", key);
            }
        }
        Assert.Equal(new[] { "か", "か", "ａ", "カ", "カ", "ａ", "ｶ", "カ", "a" }, readings);
        box.Text = "かな";
        box.Text = string.Empty;
        Assert.Equal(1, cleared);
    }

    [Fact]
    public void SplitSelectorSetsAndReadsItsSideAndItsDay()
    {
        SplitSelectorControl control = new SplitSelectorControl();
        Form host = new Form();
        host.Controls.Add(control);
        host.Show();
        Assert.Equal((int)DockStyle.Top, control.GetLeftIndex());
        control.SetLeftIndex((int)DockStyle.Right);
        control.SetRightIndex(4);
        Assert.Equal((int)DockStyle.Right, control.GetLeftIndex());
        Assert.Equal(4, control.GetRightIndex());
        ComboBox days = MiscUi.All<ComboBox>(control).Single(c => c.TabIndex == 2);
        Assert.Equal(4, days.SelectedValue);
        host.Dispose();
    }

    [Fact]
    public void DayAndMonthListsSelectByValueWithAnOptionalBlank()
    {
        PageCountComboBox days = new PageCountComboBox();
        CountComboBox months = new CountComboBox();
        Form host = new Form();
        host.Controls.Add(days);
        host.Controls.Add(months);
        days.ShowEmptyItem(true);
        months.SetIncludeEmpty(true);
        Assert.Equal(-1, days.SelectedValue());
        Assert.Equal(-1, months.GetSelectedValue());

        days.SelectedValue(31);
        months.SetSelectedValue(12);
        Assert.Equal(31, days.SelectedValue());
        Assert.Equal("31일", days.Text);
        Assert.Equal(12, months.GetSelectedValue());
        Assert.Equal("12月", months.Text);
        days.SelectedValue(32);
        Assert.Equal(-1, days.SelectedValue());
        host.Dispose();
    }

    [Fact]
    public void GradientPanelAndButtonPaintTheirGradients()
    {
        GradientPanel panel = new GradientPanel { Size = new Size(40, 100) };
        panel.SetStartColor(Color.Red);
        panel.SetEndColor(Color.Blue);
        panel.SetText("Title");
        Bitmap shot = new Bitmap(40, 100);
        panel.DrawToBitmap(shot, new Rectangle(0, 0, 40, 100));
        Assert.True(shot.GetPixel(30, 3).R > 200 && shot.GetPixel(30, 3).B < 50);
        Assert.True(shot.GetPixel(30, 96).B > 200 && shot.GetPixel(30, 96).R < 50);

        GradientPanel2 panel2 = new GradientPanel2 { Size = new Size(100, 40), GradientStartColor = Color.Lime, GradientEndColor = Color.Black, GradientStyle = GradientFillStyle.LeftToRight };
        shot = new Bitmap(100, 40);
        panel2.DrawToBitmap(shot, new Rectangle(0, 0, 100, 40));
        Assert.True(shot.GetPixel(3, 20).G > 200);
        Assert.True(shot.GetPixel(96, 20).G < 50);

        GradationButton button = new GradationButton { Size = new Size(30, 60) };
        button.SetLightColor(Color.White);
        button.SetDarkColor(Color.Black);
        Bitmap face = (Bitmap)button.Image;
        Assert.True(face.GetPixel(15, 1).R > 200 && face.GetPixel(15, 58).R < 50);
        MiscUi.Raise(button, "OnMouseDown", MiscUi.Left());
        face = (Bitmap)button.Image;
        Assert.True(face.GetPixel(15, 1).R < 50 && face.GetPixel(15, 58).R > 200);
    }

    [Fact]
    public void PathBoxBrowsesForAFileAndShowsItsButtonImages()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
        File.WriteAllBytes(file, new byte[0]);
        FilePathBox box = new FilePathBox();
        Form host = new Form();
        host.Controls.Add(box);
        host.Show();
        Application.DoEvents();
        Assert.All(MiscUi.All<Button>(box), b => Assert.NotNull(b.Image));

        MiscUi.Answering(AppConstants.OpenDialogTitle, dialog =>
        {
            MiscUi.All<ComboBox>(dialog).First(c => c.Text.Length == 0).Text = file;
            MiscUi.All<Button>(dialog).Single(b => b.Text == "Open").PerformClick();
        }, MiscUi.All<Button>(box).OrderBy(b => b.Left).First().PerformClick);
        Assert.Equal(file, box.GetPath());
        host.Dispose();
    }

    [Fact]
    public void TreeSidePanelListsTheTreesPhrasesAndTogglesItsWidth()
    {
        TreeView tree = new TreeView();
        TreeNode folder = tree.Nodes.Add("root").Nodes.Add("Greetings");
        TextPair phrase = new TextPair();
        phrase.SetSecond("Hello, world");
        folder.Nodes.Add(new TreeNode("Hello") { ImageKey = DataTreeControl.TableImageKey, Tag = phrase });
        TreeSidePanel panel = new TreeSidePanel();
        panel.SetTreeView(tree);
        panel.RefreshTree();
        ListView list = MiscUi.All<ListView>(panel).Single();
        Assert.Equal(new[] { "Greetings", "Hello" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
        Assert.Equal("Hello, world", list.Items[1].Tag);

        Label toggle = MiscUi.All<Label>(panel).Single(l => l.Cursor == Cursors.Hand);
        MiscUi.Raise(toggle, "OnClick", EventArgs.Empty);
        Assert.Equal(new Size(340, 340), panel.Size);
        MiscUi.Raise(toggle, "OnClick", EventArgs.Empty);
        Assert.Equal(new Size(170, 340), panel.Size);
        panel.Dispose();
    }
}
