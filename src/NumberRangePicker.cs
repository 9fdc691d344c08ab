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
    private ComboBox secondComboBox;
    private ComboBox hourComboBox;
    private ArrayList hour;
    private ArrayList second;
    private Int32 m_SelectedHour = -1;
    private Int32 m_SelectedSecond = -1;
    private int HourUpperLimit;
    private int HourLowerLimit;
    private StepSize SecondInterval;
    
    public NumberRangePicker()
        : base()
    {
        this.InitializeComponent();
        this.m_SelectedHour = -1;
        this.m_SelectedSecond = -1;
        SecondInterval = StepSize.One;
        HourUpperLimit = 23;
        HourLowerLimit = 0;
        this.hour = new ArrayList();
        this.second = new ArrayList();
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
        this.secondComboBox = new ComboBox();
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
        // secondComboBox
        //
        this.secondComboBox.FormattingEnabled = true;
        this.secondComboBox.Location = new System.Drawing.Point(56, 0);
        this.secondComboBox.Name = "secondComboBox";
        this.secondComboBox.Size = new System.Drawing.Size(40, 20);
        this.secondComboBox.TabIndex = 2;
        this.secondComboBox.Validated += new EventHandler(this.SecondValidated);
        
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
        this.Controls.Add(this.secondComboBox);
        this.Controls.Add(this.hourComboBox);
        this.Name = "TimeControl";
        this.ResumeLayout(false);
    }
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
        this.m_SelectedSecond = -1;
        string str = this.secondComboBox.SelectedValue.ToString();
        if (!str.Equals(string.Empty))
        {
            this.m_SelectedSecond = System.Convert.ToInt32(str);
        }
        return this.m_SelectedSecond;
    }

    public void SetEndValue(int i)
    {
        if (this.second.Contains(i))
        {
            this.m_SelectedSecond = i;
            this.secondComboBox.SelectedValue = i;
        }
    }
    public int GetMaxValue()
    {
        return HourUpperLimit;
    }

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
        return SecondInterval;
    }

    public void SetStep(StepSize i)
    {
        SecondInterval = i;
        this.SetComboBoxValue();
    }
    
    private void ArrangeControls()
    {
        this.hourComboBox.Top = 0;
        this.hourComboBox.Left = 0;

        this.label.Top = 0;
        this.label.Left = this.hourComboBox.Width;

        this.secondComboBox.Top = 0;
        this.secondComboBox.Left = this.label.Left + this.label.Width;
        
        int h = this.hourComboBox.Height;
        int w = this.hourComboBox.Width + this.label.Width + this.secondComboBox.Width;
        this.Height = h;
        this.Width = w;
    }
    
    private void SetComboBoxValue()
    {
        hour.Clear();
        second.Clear();

        DataTable dt = new DataTable();
        dt.Columns.Add("FIELD1", typeof(int));
        dt.Columns.Add("FIELD2", typeof(string));

        DataTable dtSecond = new DataTable();
        dtSecond.Columns.Add("SECOND", typeof(int));
        dtSecond.Columns.Add("FIELD2", typeof(string));

        for (int i = HourLowerLimit; i <= HourUpperLimit; i++)
        {
            hour.Add(i);
            string s = i.ToString("00");
            DataRow d = dt.NewRow();
            d["FIELD1"] = i;
            d["FIELD2"] = s;
            dt.Rows.Add(d);
        }

        int j = 0;
        while (j < 60)
        {
            second.Add(j);
            string js = j.ToString("00");
            DataRow f = dtSecond.NewRow();
            f["SECOND"] = j;
            f["FIELD2"] = js;
            dtSecond.Rows.Add(f);

            j += Math.Max(1, (int) SecondInterval);
        }

        DataRow dBlank = dt.NewRow();
        dBlank["FIELD1"] = -1;
        dBlank["FIELD2"] = string.Empty;
        dt.Rows.InsertAt(dBlank, 0);

        DataRow dBlankSecond = dtSecond.NewRow();
        dBlankSecond["SECOND"] = -1;
        dBlankSecond["FIELD2"] = string.Empty;
        dtSecond.Rows.InsertAt(dBlankSecond, 0);

        this.hourComboBox.ValueMember = "FIELD1";
        this.hourComboBox.DisplayMember = "FIELD2";
        this.hourComboBox.DataSource = dt;

        this.secondComboBox.ValueMember = "SECOND";
        this.secondComboBox.DisplayMember = "FIELD2";
        this.secondComboBox.DataSource = dtSecond;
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
        this.secondComboBox.MaxLength = 2;

        this.hourComboBox.ImeMode = ImeMode.Disable;
        this.secondComboBox.ImeMode = ImeMode.Disable;

        this.hourComboBox.ContextMenuStrip = new ContextMenuStrip();
        this.secondComboBox.ContextMenuStrip = new ContextMenuStrip();
    }

    private void HourValidated(object sender, EventArgs e)
    {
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

    private void SecondValidated(object sender, EventArgs e)
    {
        try
        {
            int i = -1;
            string s = this.secondComboBox.Text;

            if (!int.TryParse(s, out i))
            {
                this.secondComboBox.SelectedValue = -1;
                this.secondComboBox.Text = string.Empty;
                return;
            }

            if (!this.second.Contains(i))
            {
                this.secondComboBox.SelectedValue = -1;
                this.secondComboBox.Text = string.Empty;
                return;
            }

            this.secondComboBox.SelectedValue = i;
        }
        finally
        {
            this.CheckComboBoxValue();
        }
    }

    private void CheckComboBoxValue()
    {
        if (this.hourComboBox.SelectedValue == null)
        {
            return;
        }

        if (this.secondComboBox.SelectedValue == null)
        {
            return;
        }

        string hourString = this.hourComboBox.SelectedValue.ToString();
        string secondString = this.secondComboBox.SelectedValue.ToString();
        if (hourString .Equals("-1") && secondString .Equals("-1"))
        {
            return;
        }

        if (!hourString .Equals("-1") && secondString .Equals("-1"))
        {
            this.secondComboBox.SelectedValue = 0;
        }

        if (hourString .Equals("-1") && !secondString .Equals("-1"))
        {
            this.secondComboBox.SelectedValue = -1;
        }
    }

    internal void ResetSelections()
    {
        this.hourComboBox.SelectedValue = -1;
        this.secondComboBox.SelectedValue = -1;
    }
}
