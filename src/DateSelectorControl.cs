/*
 * A user control that edits a date as three drop-down lists for year, month and day, plus a button
 * and a context menu that open a calendar popup or pick today. Each list is bound to a table whose
 * first row is a blank entry, and index 0 means "not set", so any part can be null. The combo
 * boxes hold the only real state: getters read them, and setters, the calendar and the today item
 * all write them through SelectValues. Validation rejects a complete but impossible date, such as
 * a day past the month's end, and shows an error icon that the next selection change clears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

internal sealed class DateSelectorControl :
  UserControl {

  /// <summary>
  /// Text for the error icon set in OnValidating; being static, it is fetched once for the type.
  /// </summary>
  private static readonly string InvalidDateMessage = StringTable.GetString(23817875);

  private System.ComponentModel.IContainer components;

  private ErrorProvider errorProvider;
  private Panel calendarButtonPanel;
  private ContextMenuStrip contextMenu;
  private ToolStripMenuItem showCalendarMenuItem;
  private ToolStripMenuItem todayMenuItem;
  private ToolTip toolTip;
  private ComboBox dayComboBox;
  private ComboBox monthComboBox;
  private ComboBox yearComboBox;
  private Label dayLabel;
  private Label monthLabel;
  private Label yearLabel;

  /// <summary>
  /// Set as a side effect of the Get/Set methods; nothing reads them back, since every getter goes
  /// to the combo boxes.
  /// </summary>
  private int? yearValue = null;
  private int? monthValue = null;
  private int? dayValue = null;
  /// <summary>
  /// Popup that hosts monthCalendar; it is built in the constructor rather than in
  /// InitializeComponent.
  /// </summary>
  private ToolStripDropDown calendarDropDown;
  private MonthCalendar monthCalendar;

  public DateSelectorControl() {
    InitializeComponent();

    this.Size = new Size(210, 20);
    this.calendarButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;
    this.ContextMenuStrip = this.contextMenu;
    this.yearComboBox.ContextMenuStrip = this.contextMenu;
    this.monthComboBox.ContextMenuStrip = this.contextMenu;
    this.dayComboBox.ContextMenuStrip = this.contextMenu;

    // DropDownList allows only listed entries, so every selection maps to a row of the bound table
    // and no free text is entered.
    this.yearComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    this.monthComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    this.dayComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

    this.toolTip.AutomaticDelay = 100;
    this.toolTip.InitialDelay = 100;
    this.toolTip.SetToolTip(calendarButtonPanel, StringTable.GetString(23817890));

    this.calendarDropDown = new ToolStripDropDown();
    this.calendarDropDown.Margin = Padding.Empty;
    this.calendarDropDown.Padding = Padding.Empty;
    this.monthCalendar = new MonthCalendar();
    // Zero margins and padding on the host and the drop-down make the popup just the size of the
    // calendar.
    ToolStripControlHost ctlHost = new ToolStripControlHost(this.monthCalendar);
    ctlHost.Margin = Padding.Empty;
    ctlHost.Padding = Padding.Empty;
    this.calendarDropDown.Items.Add(ctlHost);
    // With a single-day selection, DateSelected reports one day in e.Start.
    this.monthCalendar.MaxSelectionCount = 1;

    if (!this.DesignMode) {
      this.showCalendarMenuItem.Click += OnShowCalendarMenuItemClick;
      this.todayMenuItem.Click += OnTodayMenuItemClick;

      this.yearComboBox.SelectedValueChanged += OnComboBoxSelectedValueChanged;
      this.monthComboBox.SelectedValueChanged += OnComboBoxSelectedValueChanged;
      this.dayComboBox.SelectedValueChanged += OnComboBoxSelectedValueChanged;

      this.calendarButtonPanel.MouseDown += OnCalendarButtonMouseDown;

      this.monthCalendar.DateSelected += OnMonthCalendarDateSelected;
    }

    // AdjustSize replaces the 210x20 set above with the height of the year box and the summed
    // width of the parts.
    AdjustSize();
    PopulateComboBoxes();
    return;
  }

  protected override void Dispose(bool disposing) {
    if(disposing && components != null) {
      components.Dispose();
    }
    base.Dispose(disposing);
    return;
  }

  private void InitializeComponent() {
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateSelectorControl));
    this.errorProvider = new ErrorProvider(this.components);
    this.contextMenu = new ContextMenuStrip(this.components);
    this.showCalendarMenuItem = new ToolStripMenuItem();
    this.todayMenuItem = new ToolStripMenuItem();
    this.toolTip = new ToolTip(this.components);
    this.yearLabel = new Label();
    this.monthLabel = new Label();
    this.dayLabel = new Label();
    this.yearComboBox = new ComboBox();
    this.dayComboBox = new ComboBox();
    this.monthComboBox = new ComboBox();
    this.calendarButtonPanel = new Panel();
    ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
    this.contextMenu.SuspendLayout();
    this.SuspendLayout();
    //
    // errorProvider
    //
    this.errorProvider.ContainerControl = this;
    //
    // contextMenu
    //
    this.contextMenu.Items.AddRange(new ToolStripItem[] {
          this.showCalendarMenuItem,
          this.todayMenuItem});
    this.contextMenu.Name = StringTable.GetString(23817970);
    this.contextMenu.Size = new System.Drawing.Size(139, 48);
    //
    // showCalendarMenuItem
    //
    this.showCalendarMenuItem.Name = StringTable.GetString(23817945);
    this.showCalendarMenuItem.Size = new System.Drawing.Size(138, 22);
    this.showCalendarMenuItem.Text = StringTable.GetString(23817924);
    //
    // todayMenuItem
    //
    this.todayMenuItem.Name = StringTable.GetString(23817771);
    this.todayMenuItem.Size = new System.Drawing.Size(138, 22);
    this.todayMenuItem.Text = StringTable.GetString(23817755);
    //
    // yearLabel
    //
    this.yearLabel.Location = new System.Drawing.Point(56, 0);
    this.yearLabel.Name = StringTable.GetString(23808268);
    this.yearLabel.Size = new System.Drawing.Size(24, 20);
    this.yearLabel.TabIndex = 1;
    this.yearLabel.Text = StringTable.GetString(23817734);
    this.yearLabel.TextAlign = ContentAlignment.MiddleCenter;
    //
    // monthLabel
    //
    this.monthLabel.Location = new System.Drawing.Point(124, 0);
    this.monthLabel.Name = StringTable.GetString(23817855);
    this.monthLabel.Size = new System.Drawing.Size(24, 20);
    this.monthLabel.TabIndex = 3;
    this.monthLabel.Text = StringTable.GetString(23817836);
    this.monthLabel.TextAlign = ContentAlignment.MiddleCenter;
    //
    // dayLabel
    //
    this.dayLabel.Location = new System.Drawing.Point(192, 0);
    this.dayLabel.Name = StringTable.GetString(23817829);
    this.dayLabel.Size = new System.Drawing.Size(24, 20);
    this.dayLabel.TabIndex = 5;
    this.dayLabel.Text = StringTable.GetString(23817818);
    this.dayLabel.TextAlign = ContentAlignment.MiddleCenter;
    //
    // yearComboBox
    //
    this.yearComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    this.yearComboBox.FormattingEnabled = true;
    this.yearComboBox.Location = new System.Drawing.Point(0, 0);
    this.yearComboBox.Name = StringTable.GetString(23817811);
    this.yearComboBox.Size = new System.Drawing.Size(56, 20);
    this.yearComboBox.TabIndex = 0;
    //
    // dayComboBox
    //
    this.dayComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    this.dayComboBox.FormattingEnabled = true;
    this.dayComboBox.Location = new System.Drawing.Point(148, 0);
    this.dayComboBox.Name = StringTable.GetString(23817793);
    this.dayComboBox.Size = new System.Drawing.Size(44, 20);
    this.dayComboBox.TabIndex = 4;
    //
    // monthComboBox
    //
    this.monthComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    this.monthComboBox.FormattingEnabled = true;
    this.monthComboBox.Location = new System.Drawing.Point(80, 0);
    this.monthComboBox.Name = StringTable.GetString(23818166);
    this.monthComboBox.Size = new System.Drawing.Size(44, 20);
    this.monthComboBox.TabIndex = 2;
    //
    // calendarButtonPanel
    //
    this.calendarButtonPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23818149))));
    this.calendarButtonPanel.Location = new System.Drawing.Point(216, 1);
    this.calendarButtonPanel.Name = StringTable.GetString(23808535);
    this.calendarButtonPanel.Size = new System.Drawing.Size(19, 19);
    this.calendarButtonPanel.TabIndex = 6;
    //
    // DateSelectorControl
    //
    this.Controls.Add(this.dayLabel);
    this.Controls.Add(this.monthLabel);
    this.Controls.Add(this.yearLabel);
    this.Controls.Add(this.yearComboBox);
    this.Controls.Add(this.dayComboBox);
    this.Controls.Add(this.monthComboBox);
    this.Controls.Add(this.calendarButtonPanel);
    this.Name = StringTable.GetString(23818121);
    this.Size = new System.Drawing.Size(259, 28);
    ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
    this.contextMenu.ResumeLayout(false);
    this.ResumeLayout(false);
    return;
  }

  public int? GetYear() {
    yearValue = GetSelectedYear();
    return yearValue;
  }
  public void SetYear(int? year) {
    // Replaces only the year while keeping the current month and day selections; passing null
    // resets the year to the blank entry.
    SelectValues(yearValue = year, GetSelectedMonth(), GetSelectedDay());
    return;
  }

  public int? GetMonth() {
    monthValue = GetSelectedMonth();
    return monthValue;
  }
  public void SetMonth(int? month) {
    SelectValues(GetSelectedYear(), monthValue = month, GetSelectedDay());
    return;
  }

  public int? GetDay() {
    dayValue = GetSelectedDay();
    return dayValue;
  }
  public void SetDay(int? day) {
    SelectValues(GetSelectedYear(), GetSelectedMonth(), dayValue = day);
    return;
  }
  internal void SetDate(int? year, int? month, int? day) {
    SelectValues(year, month, day);
    return;
  }

  /// <summary>
  /// Every resize reapplies AdjustSize, so the control snaps back to its computed size whatever
  /// size a layout asks for.
  /// </summary>
  protected override void OnResize(EventArgs e) {
    try {
      base.OnResize(e);
      AdjustSize();
    } catch(Exception ex) {
      string s = ex.Message;
    }
    return;
  }

  /// <summary>
  /// A date with any blank part passes. Cancelling keeps focus in the control until the user picks
  /// a valid combination.
  /// </summary>
  protected override void OnValidating(System.ComponentModel.CancelEventArgs e) {
    base.OnValidating(e);
    bool flg = IsValidDate();
    if(!flg) {
      e.Cancel = true;
      this.errorProvider.SetError(this, InvalidDateMessage);
    }
    return;
  }

  private void OnComboBoxSelectedValueChanged(object sender, EventArgs e) {
    // Any pick clears the icon, even if the date is still invalid; the next validation sets it
    // again.
    this.errorProvider.SetError(this, string.Empty);
    return;
  }
  private void OnCalendarButtonMouseDown(object sender, MouseEventArgs e) {
    try {
      // Focus moves to the year box for every mouse button. Only the left button toggles the
      // popup, hiding it if it is visible and showing it otherwise.
      this.yearComboBox.Focus();

      if(MouseButtons.Left != e.Button) {
        return;
      }
      if(this.calendarDropDown.Visible) {
        this.calendarDropDown.Hide();
        return;
      }
      ShowCalendar();
    } catch(Exception ex) {
      string s = ex.Message;
    }
    return;
  }
  private void OnMonthCalendarDateSelected(object sender, DateRangeEventArgs e) {
    try {
      // The picked day is written into all three lists before the popup closes.
      SelectValues(e.Start.Year, e.Start.Month, e.Start.Day);
      this.calendarDropDown.Close();
    } catch(Exception ex) {
      string s = ex.Message;
    }
    return;
  }

  private void OnShowCalendarMenuItemClick(object sender, EventArgs e) {
    try {
      ShowCalendar();
    } catch(Exception ex) {
      string s = ex.Message;
    }
    return;
  }
  private void OnTodayMenuItemClick(object sender, EventArgs e) {
    try {
      var dt = DateTime.Today;
      SelectValues(dt.Year, dt.Month, dt.Day);
    } catch(Exception ex) {
      string s = ex.Message;
    }
    return;
  }

  /// <summary>
  /// An empty string counts as success with a null date; otherwise it delegates to the overload
  /// below. s must not be null, because Length is read first.
  /// </summary>
  private bool TryParseDate(string s, out DateTime? dtOut) {
    dtOut = null;
    if(0 == s.Length) {
      return true;
    }

    DateTime dt;
    if(TryParseDate(s, out dt)) {
      dtOut = dt;
      return true;
    }
    return false;
  }
  /// <summary>
  /// Tries a general DateTime.TryParse first, then compact digit forms chosen by length: 4 means
  /// MMDD, 6 means YYMMDD and 8 means YYYYMMDD. On failure dtOut is DateTime.Now for empty input,
  /// otherwise the value left by the last failed TryParse.
  /// </summary>
  private bool TryParseDate(string s, out DateTime dtOut) {
    var dtNow = DateTime.Now;
    dtOut = dtNow;

    var slen = s.Length;
    var dtTday = DateTime.Today;
    var yearNum = dtTday.Year;
    var yr = yearNum.ToString();

    if(0 < slen) {
      if(DateTime.TryParse(s, out dtOut)) {
        return true;
      }

      switch(slen) {

      case 4:
        var m4 = s.Substring(0, 2);
        var d4 = s.Substring(2, 2);
        // The current year is prepended, so "0314" is parsed as the current year, month 03, day
        // 14.
        var ymd4 = yr + StringTable.GetString(23818229) + m4 + StringTable.GetString(23818229) + d4;
        if(DateTime.TryParse(ymd4, out dtOut)) {
          return true;
        }
        break;

      case 6:
        var y6 = s.Substring(0, 2);
        var m6 = s.Substring(2, 2);
        var d6 = s.Substring(4, 2);
        // The century comes from the current year: in 2025, "990101" becomes year 2099, not 1999.
        var ym6 = yr.Substring(0, 2) + y6;
        var ymd6 = ym6 + StringTable.GetString(23818229) + m6 + StringTable.GetString(23818229) + d6;
        if(DateTime.TryParse(ymd6, out dtOut)) {
          return true;
        }
        break;

      case 8:
        var y8 = s.Substring(0, 4);
        var m8 = s.Substring(4, 2);
        var d8 = s.Substring(6, 2);
        var ymd8 = y8 + StringTable.GetString(23818229) + m8 + StringTable.GetString(23818229) + d8;
        if(DateTime.TryParse(ymd8, out dtOut)) {
          return true;
        }
        break;

      }
    }
    return false;
  }

  /// <summary>
  /// Height follows the year box, and width is the sum of all parts: with the designer sizes,
  /// 56+24+44+24+44+24+19 = 235, which is also the button's right edge (216+19).
  /// </summary>
  private void AdjustSize() {
    var h = this.yearComboBox.Height;
    this.Height = h;

    var w_year = this.yearComboBox.Width;
    var w_yearLabel = this.yearLabel.Width;
    var w_month = this.monthComboBox.Width;
    var w_monthLabel = this.monthLabel.Width;
    var w_day = this.dayComboBox.Width;
    var w_dayLabel = this.dayLabel.Width;
    var w_button = this.calendarButtonPanel.Width;
    var w = w_year + w_yearLabel + w_month + w_monthLabel + w_day + w_dayLabel + w_button;
    this.Width = w;
    return;
  }

  private void ShowCalendar() {
    // The popup opens at the control's bottom-left corner in screen coordinates.
    var rect = this.RectangleToScreen(this.ClientRectangle);
    int? x = rect.Left;
    int? y = rect.Top;
    y += this.Height;

    // The calendar is moved to the current selection only when all three parts form a valid date;
    // otherwise it keeps its previous date.
    var dt = GetSelectedDate();
    if(dt.HasValue) {
      var val = dt.Value;
      this.monthCalendar.SetDate(val);
    }

    this.calendarDropDown.Show(new Point(x.Value, y.Value));
    return;
  }

  /// <summary>
  /// Builds one table per list with an int value column and a text display column. Years run from
  /// 1753 to the current year + 100; in 2025 that is 373 years plus the blank row. Days are always
  /// 1 to 31 whatever the month, so impossible dates are caught later by IsValidDate.
  /// </summary>
  private void PopulateComboBoxes() {
    var years = DateTime.Now.Year;
    var yMin = 1753;
    var yMax = (years + 100);
    int mMin = 1;
    int mMax = 12;
    int dMin = 1;
    int dMax = 31;

    this.yearComboBox.MaxDropDownItems = 20;
    this.monthComboBox.MaxDropDownItems = 13;
    this.dayComboBox.MaxDropDownItems = 32;

    // Detaching the old source before rebinding replaces the lists rather than mixing old and new
    // tables.
    this.yearComboBox.DataSource = null;
    this.monthComboBox.DataSource = null;
    this.dayComboBox.DataSource = null;

    var dtYears = new DataTable();
    var dtMon = new DataTable();
    var dtDays = new DataTable();

    dtYears.Columns.Add(StringTable.GetString(23818221), typeof(int));
    dtYears.Columns.Add(StringTable.GetString(23818209));
    dtMon.Columns.Add(StringTable.GetString(23818221), typeof(int));
    dtMon.Columns.Add(StringTable.GetString(23818209));
    dtDays.Columns.Add(StringTable.GetString(23818221), typeof(int));
    dtDays.Columns.Add(StringTable.GetString(23818209));

    // A row with value 0 and empty text at index 0 is the "not set" entry that every getter maps
    // to null.
    var rowYed = dtYears.NewRow();
    rowYed[StringTable.GetString(23818221)] = 0;
    rowYed[StringTable.GetString(23818209)] = string.Empty;
    dtYears.Rows.Add(rowYed);

    var rowMed = dtMon.NewRow();
    rowMed[StringTable.GetString(23818221)] = 0;
    rowMed[StringTable.GetString(23818209)] = string.Empty;
    dtMon.Rows.Add(rowMed);

    var rowDus = dtDays.NewRow();
    rowDus[StringTable.GetString(23818221)] = 0;
    rowDus[StringTable.GetString(23818209)] = string.Empty;
    dtDays.Rows.Add(rowDus);

    for(var year = yMin; year <= yMax; ++year) {
      var rowYsub = dtYears.NewRow();
      rowYsub[StringTable.GetString(23818221)] = year;
      rowYsub[StringTable.GetString(23818209)] = year.ToString(StringTable.GetString(23818199));
      dtYears.Rows.Add(rowYsub);
    }
    for(var mon = mMin; mon <= mMax; ++mon) {
      var rowMsub = dtMon.NewRow();
      rowMsub[StringTable.GetString(23818221)] = mon;
      rowMsub[StringTable.GetString(23818209)] = mon.ToString(StringTable.GetString(23818186));
      dtMon.Rows.Add(rowMsub);
    }
    for(var day = dMin; day <= dMax; ++day) {
      var rowDsub = dtDays.NewRow();
      rowDsub[StringTable.GetString(23818221)] = day;
      rowDsub[StringTable.GetString(23818209)] = day.ToString(StringTable.GetString(23818186));
      dtDays.Rows.Add(rowDsub);
    }
    this.yearComboBox.DataSource = dtYears;
    this.yearComboBox.ValueMember = StringTable.GetString(23818221);
    this.yearComboBox.DisplayMember = StringTable.GetString(23818209);

    this.monthComboBox.DataSource = dtMon;
    this.monthComboBox.ValueMember = StringTable.GetString(23818221);
    this.monthComboBox.DisplayMember = StringTable.GetString(23818209);

    this.dayComboBox.DataSource = dtDays;
    this.dayComboBox.ValueMember = StringTable.GetString(23818221);
    this.dayComboBox.DisplayMember = StringTable.GetString(23818209);
    return;
  }

  /// <summary>
  /// Each part is set independently, and null selects the blank row. Each change raises
  /// SelectedValueChanged, which clears the error icon.
  /// </summary>
  private void SelectValues(int? year, int? month, int? day) {
    if(year.HasValue) {
      this.yearComboBox.SelectedValue = year.Value;
    }
    else {
      this.yearComboBox.SelectedIndex = 0;
    }

    if(month.HasValue) {
      this.monthComboBox.SelectedValue = month.Value;
    }
    else {
      this.monthComboBox.SelectedIndex = 0;
    }

    if(day.HasValue) {
      this.dayComboBox.SelectedValue = day.Value;
    }
    else {
      this.dayComboBox.SelectedIndex = 0;
    }
    return;
  }

  /// <summary>
  /// An index that is 0 (blank) or -1 (nothing selected) yields null; otherwise the row's int value
  /// is converted.
  /// </summary>
  private int? GetSelectedYear() {
    int? year = null;
    int siy = this.yearComboBox.SelectedIndex;

    if(0 < siy) {
      year = Convert.ToInt32(this.yearComboBox.SelectedValue);
    }
    return year;
  }
  private int? GetSelectedMonth() {
    int? month = null;
    int sim = this.monthComboBox.SelectedIndex;

    if(0 < sim) {
      month = Convert.ToInt32(this.monthComboBox.SelectedValue);
    }
    return month;
  }
  private int? GetSelectedDay() {
    int? day = null;
    int sid = this.dayComboBox.SelectedIndex;

    if(0 < sid) {
      day = Convert.ToInt32(this.dayComboBox.SelectedValue);
    }
    return day;
  }
  private void GetSelectedValues(out int? year, out int? month, out int? day) {
    year = GetSelectedYear();
    month = GetSelectedMonth();
    day = GetSelectedDay();
    return;
  }
  /// <summary>
  /// Returns null when any part is blank or when the composed string fails to parse, for example
  /// year 2023, month 2, day 30.
  /// </summary>
  private DateTime? GetSelectedDate() {
    var iSiy = this.yearComboBox.SelectedIndex;
    var iSim = this.monthComboBox.SelectedIndex;
    var iSid = this.dayComboBox.SelectedIndex;
    if(0 == iSiy || 0 == iSim || 0 == iSid) {
      return null;
    }

    int? year = null;
    int? month = null;
    int? day = null;
    GetSelectedValues(out year, out month, out day);

    var s = year.ToString() + StringTable.GetString(23818229) + month.ToString() + StringTable.GetString(23818229) + day.ToString();
    DateTime dt;
    if(DateTime.TryParse(s, out dt)) {
      return dt;
    }
    return null;
  }
  /// <summary>
  /// Returns false only when all three parts are set and the combination does not parse, such as
  /// day 31 in a 30-day month; any blank part counts as valid.
  /// </summary>
  private bool IsValidDate() {
    var iSiy = this.yearComboBox.SelectedIndex;
    var iSim = this.monthComboBox.SelectedIndex;
    var iSid = this.dayComboBox.SelectedIndex;
    if(0 < iSiy && 0 < iSim && 0 < iSid) {
      int? year = null;
      int? month = null;
      int? day = null;
      GetSelectedValues(out year, out month, out day);

      var s = year.ToString() + StringTable.GetString(23818229) + month.ToString() + StringTable.GetString(23818229) + day.ToString();
      DateTime dt;
      if(DateTime.TryParse(s, out dt)) {
        return true;
      }
      return false;
    }
    return true;
  }
}
