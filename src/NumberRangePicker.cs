/*
 * Provides a two-part picker whose left combo box lists whole numbers from a lower to an upper
 * limit and whose right combo box lists 0 to 59 in fixed steps, shown as "HH:MM". SetComboBoxValue
 * rebuilds both lists and their bound tables whenever a limit or the step changes. It puts a blank
 * row with value -1 at the top of each list. After the user types into a box, the Validated
 * handlers snap the text to a listed value or to blank. CheckComboBoxValue then keeps both boxes
 * set together or both blank.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

public sealed class NumberRangePicker : UserControl
{
    private IContainer components;
    private Label label;
    private ComboBox minuteComboBox;
    private ComboBox hourComboBox;
    private ArrayList hour;
    private ArrayList minute;
    /// <summary>
    /// -1 means no selection. It matches the value of the blank row that SetComboBoxValue inserts.
    /// </summary>
    private Int32 m_SelectedHour = -1;
    private Int32 m_SelectedMinute = -1;
    private int HourUpperLimit;
    private int HourLowerLimit;
    private StepSize MinuteInterval;
    
    public NumberRangePicker()
        : base()
    {
        this.InitializeComponent();
        this.m_SelectedHour = -1;
        this.m_SelectedMinute = -1;
        MinuteInterval = StepSize.One;
        HourUpperLimit = 23;
        HourLowerLimit = 0;
        this.hour = new ArrayList();
        this.minute = new ArrayList();
        this.ArrangeControls();
        this.SetComboBoxValue();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    private void InitializeComponent()
    {
        this.label = new Label();
        this.minuteComboBox = new ComboBox();
        this.hourComboBox = new ComboBox();
        this.SuspendLayout();

        //
        // label
        //
        this.label.Location = new System.Drawing.Point(44, 0);
        this.label.Name = "label";
        this.label.Size = new System.Drawing.Size(12, 20);
        this.label.TabIndex = 1;
        this.label.Text = ":";
        this.label.TextAlign = ContentAlignment.MiddleCenter;
        
        //
        // minuteComboBox
        //
        this.minuteComboBox.FormattingEnabled = true;
        this.minuteComboBox.Location = new System.Drawing.Point(56, 0);
        this.minuteComboBox.Name = "secondComboBox";
        this.minuteComboBox.Size = new System.Drawing.Size(40, 20);
        this.minuteComboBox.TabIndex = 2;
        this.minuteComboBox.Validated += new EventHandler(this.MinuteValidated);
        
        //
        // hourComboBox
        //
        this.hourComboBox.FormattingEnabled = true;
        this.hourComboBox.Location = new System.Drawing.Point(0, 0);
        this.hourComboBox.Name = "hourComboBox";
        this.hourComboBox.Size = new System.Drawing.Size(40, 20);
        this.hourComboBox.TabIndex = 0;
        this.hourComboBox.Validated += new EventHandler(this.HourValidated);

        //
        // UserControl
        //
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.label);
        this.Controls.Add(this.minuteComboBox);
        this.Controls.Add(this.hourComboBox);
        this.Name = "TimeControl";
        this.ResumeLayout(false);
    }
    /// <summary>
    /// The blank row's value is -1, so its string is "-1", not empty. A blank hour therefore
    /// returns -1 through the Convert path. The cached field is overwritten on every call.
    /// </summary>
    public int GetStartValue()
    {
        this.m_SelectedHour = -1;
        string str = this.hourComboBox.SelectedValue.ToString();
        if (!str.Equals(string.Empty))
        {
            this.m_SelectedHour = System.Convert.ToInt32(str);
        }
        return this.m_SelectedHour;
    }

    /// <summary>
    /// Only values in the current hour list are accepted, and anything else is silently ignored. -1
    /// is never in that list, so ResetSelections is the way to clear the box.
    /// </summary>
    public void SetStartValue(int i)
    {
        if (this.hour.Contains(i))
        {
            this.m_SelectedHour = i;
            this.hourComboBox.SelectedValue = i;
        }
    }
    public int GetEndValue()
    {
        this.m_SelectedMinute = -1;
        string str = this.minuteComboBox.SelectedValue.ToString();
        if (!str.Equals(string.Empty))
        {
            this.m_SelectedMinute = System.Convert.ToInt32(str);
        }
        return this.m_SelectedMinute;
    }

    public void SetEndValue(int i)
    {
        if (this.minute.Contains(i))
        {
            this.m_SelectedMinute = i;
            this.minuteComboBox.SelectedValue = i;
        }
    }
    public int GetMaxValue()
    {
        return HourUpperLimit;
    }

    /// <summary>
    /// Rebuilds both lists at once. If the upper limit falls below the lower limit, the hour list
    /// ends up holding only the blank row.
    /// </summary>
    public void SetMaxValue(int i)
    {
        HourUpperLimit = i;
        this.SetComboBoxValue();
    }
    
    public int GetMinValue()
    {
        return HourLowerLimit;
    }

    public void SetMinValue(int i)
    {
        HourLowerLimit = i;
        this.SetComboBoxValue();
    }
    
    public StepSize GetStep()
    {
        return MinuteInterval;
    }

    public void SetStep(StepSize i)
    {
        MinuteInterval = i;
        this.SetComboBoxValue();
    }
    
    /// <summary>
    /// Lays the three controls side by side and sizes the control to fit them exactly. Because
    /// OnResize calls this, any outside resize is undone.
    /// </summary>
    private void ArrangeControls()
    {
        this.hourComboBox.Top = 0;
        this.hourComboBox.Left = 0;

        this.label.Top = 0;
        this.label.Left = this.hourComboBox.Width;

        this.minuteComboBox.Top = 0;
        this.minuteComboBox.Left = this.label.Left + this.label.Width;
        
        int h = this.hourComboBox.Height;
        int w = this.hourComboBox.Width + this.label.Width + this.minuteComboBox.Width;
        this.Height = h;
        this.Width = w;
    }
    
    private void SetComboBoxValue()
    {
        // The ArrayLists hold only real values (never the -1 blank), and the setters and Validated
        // handlers check membership against them.
        hour.Clear();
        minute.Clear();

        DataTable dt = new DataTable();
        dt.Columns.Add("FIELD1", typeof(int));
        dt.Columns.Add("FIELD2", typeof(string));

        DataTable dtMinute = new DataTable();
        dtMinute.Columns.Add("SECOND", typeof(int));
        dtMinute.Columns.Add("FIELD2", typeof(string));

        for (int i = HourLowerLimit; i <= HourUpperLimit; i++)
        {
            hour.Add(i);
            string s = i.ToString("00");
            DataRow d = dt.NewRow();
            d["FIELD1"] = i;
            d["FIELD2"] = s;
            dt.Rows.Add(d);
        }

        // The step comes from the enum's integer value, and Math.Max keeps a zero or negative step
        // from looping forever. With a step of 15, the list is 0, 15, 30, 45.
        int j = 0;
        while (j < 60)
        {
            minute.Add(j);
            string js = j.ToString("00");
            DataRow f = dtMinute.NewRow();
            f["SECOND"] = j;
            f["FIELD2"] = js;
            dtMinute.Rows.Add(f);

            j += Math.Max(1, (int) MinuteInterval);
        }

        // The blank rows are inserted after the loops, so they sit at index 0 of each table but
        // are never added to the hour or minute lists.
        DataRow dBlank = dt.NewRow();
        dBlank["FIELD1"] = -1;
        dBlank["FIELD2"] = string.Empty;
        dt.Rows.InsertAt(dBlank, 0);

        DataRow dBlankMinute = dtMinute.NewRow();
        dBlankMinute["SECOND"] = -1;
        dBlankMinute["FIELD2"] = string.Empty;
        dtMinute.Rows.InsertAt(dBlankMinute, 0);

        // The value and display members are set before DataSource, so binding uses them straight
        // away.
        this.hourComboBox.ValueMember = "FIELD1";
        this.hourComboBox.DisplayMember = "FIELD2";
        this.hourComboBox.DataSource = dt;

        this.minuteComboBox.ValueMember = "SECOND";
        this.minuteComboBox.DisplayMember = "FIELD2";
        this.minuteComboBox.DataSource = dtMinute;
    }

    protected override void OnResize(System.EventArgs e)
    {
        base.OnResize(e);
        this.ArrangeControls();
    }

    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);

        this.hourComboBox.MaxLength = 2;
        this.minuteComboBox.MaxLength = 2;

        this.hourComboBox.ImeMode = ImeMode.Disable;
        this.minuteComboBox.ImeMode = ImeMode.Disable;

        this.hourComboBox.ContextMenuStrip = new ContextMenuStrip();
        this.minuteComboBox.ContextMenuStrip = new ContextMenuStrip();
    }

    private void HourValidated(object sender, EventArgs e)
    {
        // Typed text is parsed and matched against the list. "7" selects the row shown as "07",
        // while "24" with the default limits, or "abc", clears the box. The finally block runs the
        // pairing check even after an early return.
        try
        {
            int i = -1;
            string s = this.hourComboBox.Text;

            if (!int.TryParse(s, out i))
            {
                this.hourComboBox.SelectedValue = -1;
                this.hourComboBox.Text = string.Empty;
                return;
            }

            if (!this.hour.Contains(i))
            {
                this.hourComboBox.SelectedValue = -1;
                this.hourComboBox.Text = string.Empty;
                return;
            }

            this.hourComboBox.SelectedValue = i;
        }
        finally
        {
            this.CheckComboBoxValue();
        }
    }

    private void MinuteValidated(object sender, EventArgs e)
    {
        try
        {
            int i = -1;
            string s = this.minuteComboBox.Text;

            if (!int.TryParse(s, out i))
            {
                this.minuteComboBox.SelectedValue = -1;
                this.minuteComboBox.Text = string.Empty;
                return;
            }

            if (!this.minute.Contains(i))
            {
                this.minuteComboBox.SelectedValue = -1;
                this.minuteComboBox.Text = string.Empty;
                return;
            }

            this.minuteComboBox.SelectedValue = i;
        }
        finally
        {
            this.CheckComboBoxValue();
        }
    }

    private void CheckComboBoxValue()
    {
        // The check is skipped while a box has no bound value, for example before a data source is
        // attached.
        if (this.hourComboBox.SelectedValue == null)
        {
            return;
        }

        if (this.minuteComboBox.SelectedValue == null)
        {
            return;
        }

        string hourString = this.hourComboBox.SelectedValue.ToString();
        string minuteString = this.minuteComboBox.SelectedValue.ToString();
        if (hourString .Equals("-1") && minuteString .Equals("-1"))
        {
            return;
        }

        // An hour with no minute gets minute 0, so hour 9 becomes 09:00. A minute with no hour is
        // cleared, which leaves the pair either fully set or fully blank.
        if (!hourString .Equals("-1") && minuteString .Equals("-1"))
        {
            this.minuteComboBox.SelectedValue = 0;
        }

        if (hourString .Equals("-1") && !minuteString .Equals("-1"))
        {
            this.minuteComboBox.SelectedValue = -1;
        }
    }

    internal void ResetSelections()
    {
        this.hourComboBox.SelectedValue = -1;
        this.minuteComboBox.SelectedValue = -1;
    }
}
