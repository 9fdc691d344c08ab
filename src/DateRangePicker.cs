/*
 * A title label over two date pickers joined by a "-" label, for picking a start and an end date.
 * When checkable, each picker shows a check box and an unchecked picker reads back as null. In
 * Left layout, Adjust splits the width between the two pickers on every resize or layout change;
 * in the other layout only the begin picker is widened, to the full width. The last dates set or
 * read are cached in two nullable fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class DateRangePicker : UserControl {
    #region --------  Fields   --------
    private System.ComponentModel.IContainer components;
   
    private CustomDatePicker dptBegin;
    private CustomDatePicker dptEnd;
    private System.Windows.Forms.Label labelDate;
    private System.Windows.Forms.Label labelSplit;

    private bool _hasCheckBox;
    private string _Text;
    private DateLayoutMode _Position;

    /// <summary>
    /// Hold the last value passed in or read out; the getters read the pickers again each time.
    /// </summary>
    private DateTime? _beginDate;
    private DateTime? _endDate;
    #endregion

    #region --------  Constructor & Destructor  --------
    /// <summary>
    /// Starts without check boxes, in Left layout and with both pickers unchecked.
    /// </summary>
    public DateRangePicker() {
        this.InitializeComponent();
        this.SetTitle("时间段");
        this.SetCheckable(false);

        _Position = DateLayoutMode.Left;

        dptBegin.Checked = false;
        dptEnd.Checked = false;
        this.Resize += new EventHandler(this.UserCtrl_Resize);
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion

    #region --------  Component Designer generated code  --------
    private void InitializeComponent() {
        this.dptBegin = new CustomDatePicker();
        this.dptEnd = new CustomDatePicker();
        this.labelDate = new System.Windows.Forms.Label();
        this.labelSplit = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // dptBegin
        // 
        this.dptBegin.Location = new System.Drawing.Point(0, 24);
        this.dptBegin.Name = "dptBegin";
        this.dptBegin.ShowCheckBox = true;
        this.dptBegin.Size = new System.Drawing.Size(188, 19);
        this.dptBegin.TabIndex = 1;
        // 
        // dptEnd
        // 
        this.dptEnd.Location = new System.Drawing.Point(212, 24);
        this.dptEnd.Name = "dptEnd";
        this.dptEnd.ShowCheckBox = true;
        this.dptEnd.Size = new System.Drawing.Size(188, 19);
        this.dptEnd.TabIndex = 3;
        // 
        // labelDate
        // 
        this.labelDate.Dock = System.Windows.Forms.DockStyle.Top;
        this.labelDate.Location = new System.Drawing.Point(0, 0);
        this.labelDate.Name = "labelDate";
        this.labelDate.Size = new System.Drawing.Size(400, 24);
        this.labelDate.TabIndex = 0;
        this.labelDate.Text = "时间段";
        this.labelDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // labelSplit
        // 
        this.labelSplit.Location = new System.Drawing.Point(188, 24);
        this.labelSplit.Name = "labelSplit";
        this.labelSplit.Size = new System.Drawing.Size(24, 19);
        this.labelSplit.TabIndex = 2;
        this.labelSplit.Text = "-";
        this.labelSplit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // DateRangePicker
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.dptBegin);
        this.Controls.Add(this.dptEnd);
        this.Controls.Add(this.labelSplit);
        this.Controls.Add(this.labelDate);
        this.Name = "DateRangePicker";
        this.Size = new System.Drawing.Size(400, 44);
        this.ResumeLayout(false);

    }
    #endregion

    #region --------  Methods   --------
    public bool IsCheckable() {
        return _hasCheckBox;
    }

    /// <summary>
    /// Also switches both pickers between the checkable and plain custom formats from AppConstants.
    /// </summary>
    public void SetCheckable(bool value) {
        _hasCheckBox = value;
        dptBegin.ShowCheckBox = _hasCheckBox;
        dptEnd.ShowCheckBox = _hasCheckBox;

        if (_hasCheckBox) {
            dptBegin.CustomFormat = AppConstants.CheckableDateFormat;
            dptEnd.CustomFormat = AppConstants.CheckableDateFormat;
        } else {
            dptBegin.CustomFormat = AppConstants.DateFormat;
            dptEnd.CustomFormat = AppConstants.DateFormat;
        }
    }

    public string GetTitle() {
        return _Text;
    }

    public void SetTitle(string value) {
        _Text = value;
        labelDate.Text = _Text;
    }

    public DateLayoutMode GetLayout() {
        return _Position;
    }

    public void SetLayout(DateLayoutMode value) {
        _Position = value;
        this.Adjust();
    }

    /// <summary>
    /// Without check boxes, the picker's value is always returned, even when unchecked.
    /// </summary>
    internal DateTime? GetStartValue() {
        if (_hasCheckBox) {
            if (!dptBegin.Checked) {
                return null;
            }
        }

        _beginDate = dptBegin.Value;
        return _beginDate;
    }

    /// <summary>
    /// A null value hides the date only when check boxes are on; without them the picker keeps
    /// showing its previous date.
    /// </summary>
    internal void SetStartValue(DateTime? value) {
        _beginDate = value;

        if (null != _beginDate) {
            dptBegin.Value = _beginDate.Value;
            dptBegin.Checked = true;
        } else if (_hasCheckBox) {
            dptBegin.Checked = false;
        }
    }

    internal DateTime? GetEndValue() {
        if (_hasCheckBox) {
            if (!dptEnd.Checked) {
                return null;
            }
        }

        // In the non-Left layout the value is read from the begin picker, though the check test
        // above uses the end picker.
        if (DateLayoutMode.Left == _Position) {
            _endDate = dptEnd.Value;
        } else {
            _endDate = dptBegin.Value;
        }

        return _endDate;
    }

    internal void SetEndValue(DateTime? value) {
        _endDate = value;

        if (null != _endDate) {
            dptEnd.Value = _endDate.Value;
            dptEnd.Checked = true;
        } else if (_hasCheckBox) {
            dptEnd.Checked = false;
        }
    }

    private void UserCtrl_Resize(object sender, EventArgs e) {
        try {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            this.Adjust();
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// For example, with a width of 400 and a 24-pixel split: 376 remains and each picker gets 188.
    /// With 401: 377 remains, beginWidth is 188 and endWidth 189, so the begin picker gets the
    /// larger share and the end picker starts at 213.
    /// </summary>
    private void Adjust() {
        Size size = this.ClientSize;
        int width = size.Width;
        if (DateLayoutMode.Left == _Position) {
            int splitWidth = this.labelSplit.Width;

            width -= splitWidth;
            int beginWidth = width / 2;
            int endWidth = width - beginWidth;

            dptBegin.Width = endWidth;
            this.labelSplit.Left = endWidth;
            this.dptEnd.Left = endWidth + splitWidth;
            this.dptEnd.Width = beginWidth;
        } else {
            dptBegin.Width = width;
        }
    }
    #endregion
}
