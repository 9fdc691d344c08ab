/*
 * A modal dialog for picking a date and a date format string, with a live preview of the date
 * rendered in that format. The caller seeds it with SetDate and SetFormat, shows it, then reads
 * GetDate, GetFormat and GetPreviewText, and those getters read the controls directly. On load the
 * dialog fills the format list and applies any stored format. Every change to the picker or to the
 * format text re-renders the preview through UpdatePreview, which also disables OK while the
 * format cannot be applied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class DateFormatDialog :
  OkCancelDialog {

  private System.ComponentModel.IContainer components;

  private Label formatLabel;
  private ComboBox formatComboBox;
  private GroupBox previewGroupBox;
  private Panel previewPanel;
  private Label previewLabel;
  private DateTimePicker dateTimePicker;
  private Label dateLabel;

  private DateTime date;
  private string format;
  private string previewText;

  public DateFormatDialog() {
    InitializeComponent();

    this.TopMost = true;
    // The label fills the panel, and the panel's 1-pixel padding lets its LightSlateGray
    // background show as a thin frame around the white label; this overrides the designer's
    // location and size for the label.
    this.previewLabel.Dock = DockStyle.Fill;

    this.Load += OnFormLoad;
    this.formatComboBox.SelectedIndexChanged += OnFormatComboBoxSelectedIndexChanged;
    // TextChanged is handled as well as SelectedIndexChanged, so a format typed by hand is
    // previewed on each edit, not only when an entry is picked from the list.
    this.formatComboBox.TextChanged += OnFormatComboBoxTextChanged;
    this.dateTimePicker.ValueChanged += OnDateTimePickerValueChanged;
    this.previewPanel.BackColor = Color.LightSlateGray;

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
    this.formatLabel = new Label();
    this.formatComboBox = new ComboBox();
    this.previewGroupBox = new GroupBox();
    this.previewPanel = new Panel();
    this.previewLabel = new Label();
    this.dateTimePicker = new DateTimePicker();
    this.dateLabel = new Label();
    this.previewGroupBox.SuspendLayout();
    this.previewPanel.SuspendLayout();
    this.SuspendLayout();
    //
    // cancelButton
    //
    this.cancelButton.Location = new System.Drawing.Point(204, 196);
    this.cancelButton.TabIndex = 7;
    //
    // okButton
    //
    this.okButton.Location = new System.Drawing.Point(8, 196);
    this.okButton.TabIndex = 6;
    //
    // buttonSeparator
    //
    this.buttonSeparator.Location = new System.Drawing.Point(4, 188);
    this.buttonSeparator.TabIndex = 5;
    //
    // formatLabel
    //
    this.formatLabel.Location = new System.Drawing.Point(8, 48);
    this.formatLabel.Name = StringTable.GetString(23818179);
    this.formatLabel.Size = new System.Drawing.Size(108, 20);
    this.formatLabel.TabIndex = 2;
    this.formatLabel.Text = StringTable.GetString(23818035);
    this.formatLabel.TextAlign = ContentAlignment.MiddleLeft;
    //
    // formatComboBox
    //
    this.formatComboBox.FormattingEnabled = true;
    this.formatComboBox.Location = new System.Drawing.Point(8, 68);
    this.formatComboBox.Name = StringTable.GetString(23818008);
    this.formatComboBox.Size = new System.Drawing.Size(272, 20);
    this.formatComboBox.TabIndex = 3;
    //
    // previewGroupBox
    //
    this.previewGroupBox.Controls.Add(this.previewPanel);
    this.previewGroupBox.Location = new System.Drawing.Point(12, 100);
    this.previewGroupBox.Name = StringTable.GetString(23817992);
    this.previewGroupBox.Size = new System.Drawing.Size(264, 80);
    this.previewGroupBox.TabIndex = 4;
    this.previewGroupBox.TabStop = false;
    this.previewGroupBox.Text = StringTable.GetString(23818104);
    //
    // previewPanel
    //
    this.previewPanel.BackColor = System.Drawing.Color.LightSlateGray;
    this.previewPanel.Controls.Add(this.previewLabel);
    this.previewPanel.Location = new System.Drawing.Point(12, 24);
    this.previewPanel.Name = StringTable.GetString(23818095);
    this.previewPanel.Padding = new System.Windows.Forms.Padding(1);
    this.previewPanel.Size = new System.Drawing.Size(240, 44);
    this.previewPanel.TabIndex = 0;
    //
    // previewLabel
    //
    this.previewLabel.BackColor = System.Drawing.Color.White;
    this.previewLabel.Location = new System.Drawing.Point(12, 8);
    this.previewLabel.Name = StringTable.GetString(23818079);
    this.previewLabel.Size = new System.Drawing.Size(116, 30);
    this.previewLabel.TabIndex = 0;
    this.previewLabel.TextAlign = ContentAlignment.MiddleCenter;
    //
    // dateTimePicker
    //
    this.dateTimePicker.CustomFormat = StringTable.GetString(23818063);
    this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
    this.dateTimePicker.Location = new System.Drawing.Point(8, 24);
    this.dateTimePicker.Name = StringTable.GetString(23817393);
    this.dateTimePicker.Size = new System.Drawing.Size(272, 19);
    this.dateTimePicker.TabIndex = 1;
    //
    // dateLabel
    //
    this.dateLabel.Location = new System.Drawing.Point(8, 4);
    this.dateLabel.Name = StringTable.GetString(23817374);
    this.dateLabel.Size = new System.Drawing.Size(108, 20);
    this.dateLabel.TabIndex = 0;
    this.dateLabel.Text = StringTable.GetString(23817357);
    this.dateLabel.TextAlign = ContentAlignment.MiddleLeft;
    //
    // DateFormatDialog
    //
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(292, 232);
    this.Controls.Add(this.dateTimePicker);
    this.Controls.Add(this.dateLabel);
    this.Controls.Add(this.previewGroupBox);
    this.Controls.Add(this.formatComboBox);
    this.Controls.Add(this.formatLabel);
    this.Name = StringTable.GetString(23817466);
    this.Text = StringTable.GetString(23817441);
    this.Controls.SetChildIndex(this.okButton, 0);
    this.Controls.SetChildIndex(this.cancelButton, 0);
    this.Controls.SetChildIndex(this.buttonSeparator, 0);
    this.Controls.SetChildIndex(this.formatLabel, 0);
    this.Controls.SetChildIndex(this.formatComboBox, 0);
    this.Controls.SetChildIndex(this.previewGroupBox, 0);
    this.Controls.SetChildIndex(this.dateLabel, 0);
    this.Controls.SetChildIndex(this.dateTimePicker, 0);
    this.previewGroupBox.ResumeLayout(false);
    this.previewPanel.ResumeLayout(false);
    this.ResumeLayout(false);
    return;
  }

  internal DateTime GetDate() {
    date = this.dateTimePicker.Value;
    return date;
  }
  internal void SetDate(DateTime value) {
    date = value;
    this.dateTimePicker.Value = date;
    return;
  }

  internal string GetFormat() {
    // Reads the combo box text, so this returns whatever the user typed or picked, not necessarily
    // the value passed to SetFormat.
    format = this.formatComboBox.Text;
    return format;
  }
  /// <summary>
  /// Only stores the value; OnFormLoad copies it into the combo box, so it must be called before
  /// the dialog loads to have any visible effect.
  /// </summary>
  internal void SetFormat(string value) {
    format = value;
    return;
  }

  /// <summary>
  /// Returns the label text, which keeps the last successful preview after a later format fails,
  /// because UpdatePreview does not touch the label on error.
  /// </summary>
  internal string GetPreviewText() {
    previewText = this.previewLabel.Text;
    return previewText;
  }

  private void OnFormLoad(object sender, EventArgs e) {
    if(this.DesignMode) {
      return;
    }

    this.formatComboBox.Items.Clear();
    this.formatComboBox.Items.Add(StringTable.GetString(23817426));
    this.formatComboBox.Items.Add(StringTable.GetString(23817251));
    this.formatComboBox.Items.Add(StringTable.GetString(23817316));
    this.formatComboBox.Items.Add(StringTable.GetString(23817653));
    this.formatComboBox.Items.Add(StringTable.GetString(23817726));
    this.formatComboBox.Items.Add(StringTable.GetString(23817689));
    this.formatComboBox.Items.Add(StringTable.GetString(23817522));
    this.formatComboBox.Items.Add(StringTable.GetString(23817485));
    this.formatComboBox.Items.Add(StringTable.GetString(23817574));
    this.formatComboBox.Items.Add(StringTable.GetString(23818063));
    this.formatComboBox.Items.Add(StringTable.GetString(23817549));
    this.formatComboBox.Items.Add(StringTable.GetString(23814836));
    this.formatComboBox.Items.Add(StringTable.GetString(23814814));
    this.formatComboBox.Items.Add(StringTable.GetString(23814798));
    this.formatComboBox.Items.Add(StringTable.GetString(23814904));
    this.formatComboBox.Items.Add(StringTable.GetString(23814888));
    this.formatComboBox.Items.Add(StringTable.GetString(23814874));
    this.formatComboBox.Items.Add(StringTable.GetString(23817905));
    this.formatComboBox.Items.Add(StringTable.GetString(23814715));
    this.formatComboBox.Items.Add(StringTable.GetString(23814690));
    this.formatComboBox.Items.Add(StringTable.GetString(23814678));
    this.formatComboBox.Items.Add(StringTable.GetString(23814659));
    this.formatComboBox.Items.Add(StringTable.GetString(23814752));
    this.formatComboBox.Items.Add(StringTable.GetString(23814737));
    this.formatComboBox.Items.Add(StringTable.GetString(23815096));
    this.formatComboBox.Items.Add(StringTable.GetString(23815077));
    this.formatComboBox.Items.Add(StringTable.GetString(23815050));
    this.formatComboBox.Items.Add(StringTable.GetString(23815163));
    this.formatComboBox.Items.Add(StringTable.GetString(23815138));
    this.formatComboBox.Items.Add(StringTable.GetString(23815126));
    this.formatComboBox.Items.Add(StringTable.GetString(23815109));
    this.formatComboBox.Items.Add(StringTable.GetString(23814975));
    this.formatComboBox.Items.Add(StringTable.GetString(23814963));
    this.formatComboBox.Items.Add(StringTable.GetString(23814951));
    this.formatComboBox.Items.Add(StringTable.GetString(23814934));
    this.formatComboBox.Items.Add(StringTable.GetString(23814920));

    // Selecting the first entry already triggers a preview; a non-empty stored format then
    // replaces the text, so the caller's format takes precedence over the default entry.
    this.formatComboBox.SelectedIndex = 0;
    if(!string.IsNullOrEmpty(format)) {
      this.formatComboBox.Text = format;
    }

    UpdatePreview();
    return;
  }
  private void OnDateTimePickerValueChanged(Object sender, EventArgs e) {
    UpdatePreview();
    return;
  }
  private void OnFormatComboBoxSelectedIndexChanged(Object sender, EventArgs e) {
    UpdatePreview();
    return;
  }
  private void OnFormatComboBoxTextChanged(Object sender, EventArgs e) {
    UpdatePreview();
    return;
  }

  /// <summary>
  /// Formats the picker value with the combo text through DateTime.ToString. A format it rejects
  /// throws, which shows a warning and leaves OK disabled until a later edit formats cleanly.
  /// </summary>
  private void UpdatePreview() {
    try {
      string sFormat = this.formatComboBox.Text;
      string s = this.dateTimePicker.Value.ToString(sFormat);
      this.previewLabel.Text = s;
      this.okButton.Enabled = true;
    } catch {
      AppUtilities.ShowWarning(this, StringTable.GetString(23815036));
      this.okButton.Enabled = false;
    }
    return;
  }
}
