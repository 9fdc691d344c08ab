/*
 * Options dialog that fills its tabs from the first row of a settings table when it loads, and
 * writes the control values back through SetSetting when the user confirms. The Load handler first
 * copies the settings table into originalSettings and then runs LoadSettings. On confirm,
 * CanConfirm runs SaveSettings and then replaces table with the working window table before
 * deferring to the base dialog. A separate DataTable handed in through SetTable is copied into
 * activeWindowTable, edited only through ActiveWindowForm, and returned by GetTable. The Load,
 * browse, window-list and font handlers report exceptions through AppUtilities.ShowError so that
 * they do not escape the dialog.
 */
#pragma warning disable 0168
#pragma warning disable 1591
#pragma warning disable 0219
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;


/// <summary>
/// Dialog built on OkCancelDialog, so confirmation goes through the CanConfirm override below.
/// GetSettingsTable and SetSetting are called on this instance.
/// </summary>
internal sealed class OptionsForm : OkCancelDialog {
  
  /// <summary>
  /// Nine string-table keys, kept in declaration order.
  /// </summary>
  private static readonly string[] columnKeys = new string[] {
    StringTable.Get(23822138),
    StringTable.Get(23822131),
    StringTable.Get(23822116),
    StringTable.Get(23822096),
    StringTable.Get(23822203),
    StringTable.Get(23822188),
    StringTable.Get(23822181),
    StringTable.Get(23822174),
    StringTable.Get(23811924)
  };
  
  /// <summary>
  /// The same string-table entries, in the same order, that InitializeComponent assigns as key
  /// names to images 0 to 8 of iconImageList, so iconKeys[i] names image i.
  /// </summary>
  private static readonly string[] iconKeys = new string[] {
    StringTable.Get(23811703),
    StringTable.Get(23792855),
    StringTable.Get(23811597),
    StringTable.Get(23811634),
    StringTable.Get(23811793),
    StringTable.Get(23811835),
    StringTable.Get(23792836),
    StringTable.Get(23811677),
    StringTable.Get(23792703)
  };
  
  
  /// <summary>
  /// The table that GetTable returns; it is replaced by activeWindowTable only when the dialog is
  /// confirmed.
  /// </summary>
  private System.Data.DataTable table;
  
  /// <summary>
  /// Copy of the settings table taken in the Load handler before any control is filled, so it holds
  /// the values as they were when the dialog opened.
  /// </summary>
  private System.Data.DataTable originalSettings;
  
  /// <summary>
  /// Working copy of the table passed to SetTable; ActiveWindowForm edits this copy so table stays
  /// untouched until confirmation.
  /// </summary>
  private System.Data.DataTable activeWindowTable;
  
  
  public OptionsForm() {
    InitializeComponent();
    this.Text = StringTable.Get(23794060);
    // Thirteen point sizes, 8 through 20 in steps of 1, passed to both font pickers.
    float[] fontSizes = new float[]{8f,9f,10f,11f,12f,13f,14f,15f,16f,17f,18f,19f,20f};
    // Each combo holds four entries, and the settings store the selected index rather than the
    // text, so reordering these items changes the meaning of values already saved.
    itemSpacingComboBox.Items.AddRange(new object[]{StringTable.Get(23794173),StringTable.Get(23794152),StringTable.Get(23794137),StringTable.Get(23794122)});
    // The margin and spacing combos share one four-item list, which gives them valid indices 0 to
    // 3.
    leftMarginComboBox.Items.AddRange(new object[]{StringTable.Get(23794122),StringTable.Get(23793979),StringTable.Get(23793962),StringTable.Get(23793945)});
    rightMarginComboBox.Items.AddRange(new object[]{StringTable.Get(23794122),StringTable.Get(23793979),StringTable.Get(23793962),StringTable.Get(23793945)});
    topMarginComboBox.Items.AddRange(new object[]{StringTable.Get(23794122),StringTable.Get(23793979),StringTable.Get(23793962),StringTable.Get(23793945)});
    bottomMarginComboBox.Items.AddRange(new object[]{StringTable.Get(23794122),StringTable.Get(23793979),StringTable.Get(23793962),StringTable.Get(23793945)});
    spacingXComboBox.Items.AddRange(new object[]{StringTable.Get(23794122),StringTable.Get(23793979),StringTable.Get(23793962),StringTable.Get(23793945)});
    spacingYComboBox.Items.AddRange(new object[]{StringTable.Get(23794122),StringTable.Get(23793979),StringTable.Get(23793962),StringTable.Get(23793945)});
    // The pickers get their size list here, before LoadSettings assigns a saved font name and size
    // to them.
    displayFontPicker.EnumerateFonts(fontSizes);
    displayFontPreview.SampleText = StringTable.Get(23793928);
    headerFontPicker.EnumerateFonts(fontSizes);
    headerFontPreview.SampleText = StringTable.Get(23793928);
    // The two path boxes complete against files, while the folder box below completes against
    // directories only.
    storagePathTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
    storagePathTextBox.AutoCompleteSource = AutoCompleteSource.FileSystem;
    fileTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
    fileTextBox.AutoCompleteSource = AutoCompleteSource.FileSystem;
    folderTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
    folderTextBox.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
    // Image keys must match the key names that InitializeComponent gives buttonImageList; both
    // browse-file buttons use image 0 and the folder button uses image 1.
    browseStorageButton.Image = buttonImageList.Images[StringTable.Get(23792648)];
    toolTip.SetToolTip(browseStorageButton,StringTable.Get(23797738));
    browseFileButton.Image = buttonImageList.Images[StringTable.Get(23792648)];
    toolTip.SetToolTip(browseFileButton,StringTable.Get(23797738));
    browseFolderButton.Image = buttonImageList.Images[StringTable.Get(23792643)];
    toolTip.SetToolTip(browseFolderButton,StringTable.Get(23797719));
    // Settings are read at Load rather than in the constructor, and the handler does nothing in
    // the designer, where the settings source is not wanted.
    Load += delegate (object sender, System.EventArgs e) {
                                                           if (this.DesignMode) {
                                                             return;
                                                           }
                                                           try {
                                                             // The snapshot is taken before LoadSettings so it is
                                                             // not affected by anything that LoadSettings sets.
                                                             originalSettings = GetSettingsTable().Copy();
                                                             LoadSettings();
                                                           }
                                                           catch (Exception ex) {
                                                             // A failure here, such as a malformed font string,
                                                             // stops LoadSettings partway, and the controls it
                                                             // had not reached keep their designer values.
                                                             AppUtilities.ShowError(this,ex);
                                                           };
                                                         };
    // Both pickers share one handler, which tells them apart by sender.
    displayFontPicker.SelectedFontChanged += new CompleteEventHandler(OnSelectedFontChanged);
    headerFontPicker.SelectedFontChanged += new CompleteEventHandler(OnSelectedFontChanged);
    // Opens a save dialog for the storage path and writes the chosen file name back only if the
    // user does not cancel.
    browseStorageButton.Click += delegate (object sender, System.EventArgs e) {
                                                                try {
                                                                  this.Cursor = Cursors.WaitCursor;
                                                                  using (var sfd = new SaveFileDialog()) {
                                                                    sfd.Title = AppConstants.SaveDialogTitle;
                                                                    sfd.Filter = AppConstants.HistoryFileFilter;
                                                                    var dir = storagePathTextBox.Text;
                                                                    // The current text is used only to seed the starting
                                                                    // folder; for example, an empty or malformed path
                                                                    // makes FileInfo throw, the error is swallowed, and
                                                                    // the dialog opens at its default location.
                                                                    try {
                                                                      var f = new FileInfo(dir);
                                                                      var d = f.DirectoryName;
                                                                      sfd.InitialDirectory = d;
                                                                    }
                                                                    catch {
                                                                    };
                                                                    // Returning from inside the try still runs the
                                                                    // finally below, so the cursor is restored on cancel
                                                                    // too.
                                                                    if (DialogResult.Cancel == sfd.ShowDialog(this)) {
                                                                      return;
                                                                    }
                                                                    storagePathTextBox.Text = sfd.FileName;
                                                                  };
                                                                }
                                                                catch (Exception ex) {
                                                                  AppUtilities.ShowError(this,ex);
                                                                }
                                                                finally {
                                                                  this.Cursor = Cursors.Default;
                                                                };
                                                              };
    // Same flow as the storage browse, but with the content-file filter and fileTextBox, whose
    // value is saved to the BaseDirectory setting.
    browseFileButton.Click += delegate (object sender, System.EventArgs e) {
                                                                try {
                                                                  this.Cursor = Cursors.WaitCursor;
                                                                  using (var sfd = new SaveFileDialog()) {
                                                                    sfd.Title = AppConstants.SaveDialogTitle;
                                                                    sfd.Filter = AppConstants.ContentFileFilter;
                                                                    var dir = fileTextBox.Text;
                                                                    try {
                                                                      var f = new FileInfo(dir);
                                                                      var d = f.DirectoryName;
                                                                      sfd.InitialDirectory = d;
                                                                    }
                                                                    catch {
                                                                    };
                                                                    if (DialogResult.Cancel == sfd.ShowDialog(this)) {
                                                                      return;
                                                                    }
                                                                    fileTextBox.Text = sfd.FileName;
                                                                  };
                                                                }
                                                                catch (Exception ex) {
                                                                  AppUtilities.ShowError(this,ex);
                                                                }
                                                                finally {
                                                                  this.Cursor = Cursors.Default;
                                                                };
                                                              };
    // Folder variant: it seeds SelectedPath from the text box, ignores any error while doing so,
    // and copies the chosen path back on OK.
    browseFolderButton.Click += delegate (object sender, System.EventArgs e) {
                                                                try {
                                                                  this.Cursor = Cursors.WaitCursor;
                                                                  using (var fbd = new FolderBrowserDialog()) {
                                                                    fbd.Description = StringTable.Get(23794039);
                                                                    var dir = folderTextBox.Text;
                                                                    try {
                                                                      fbd.SelectedPath = dir;
                                                                    }
                                                                    catch {};
                                                                    if (DialogResult.Cancel == fbd.ShowDialog(this)) {
                                                                      return;
                                                                    }
                                                                    folderTextBox.Text = fbd.SelectedPath;
                                                                  };
                                                                }
                                                                catch (Exception ex) {
                                                                  AppUtilities.ShowError(this,ex);
                                                                }
                                                                finally {
                                                                  this.Cursor = Cursors.Default;
                                                                };
                                                              };
    displayFontPicker.DrawMode = DrawMode.Normal;
    headerFontPicker.DrawMode = DrawMode.Normal;
    // Edits activeWindowTable in a child dialog; on OK the field is replaced by the table the
    // child returns, and on Cancel the previous working copy is kept.
    activeWindowsButton.Click += delegate (object sender, System.EventArgs e) {
                                                                  try {
                                                                    this.Cursor = Cursors.WaitCursor;
                                                                    using (var ep = new ActiveWindowForm()) {
                                                                      ep.StartPosition = FormStartPosition.CenterParent;
                                                                      ep.SetTable(activeWindowTable);
                                                                      if (DialogResult.Cancel == ep.ShowDialog(this)) {
                                                                        return;
                                                                      };
                                                                      activeWindowTable = ep.GetTable();
                                                                    };
                                                                  }
                                                                  catch (Exception ex) {
                                                                    AppUtilities.ShowError(this,ex);
                                                                  }
                                                                  finally {
                                                                    this.Cursor = Cursors.Default;
                                                                  };
                                                                };
    // The four preview panels act as larger click targets for the matching layout radio buttons.
    layoutPanel1.Click += OnLayoutPanelClick;
    layoutPanel2.Click += OnLayoutPanelClick;
    layoutPanel3.Click += OnLayoutPanelClick;
    layoutPanel4.Click += OnLayoutPanelClick;
  }
  
  /// <summary>
  /// Maps a clicked panel to its radio button, checks it and moves focus there; a sender that is
  /// not one of the four panels changes nothing.
  /// </summary>
  private void OnLayoutPanelClick(object sender, System.EventArgs e) {
    RadioButton radioButton = null;
    if (sender == layoutPanel1) {
      radioButton = layoutRadioButton1;
    }
    if (sender == layoutPanel2) {
      radioButton = layoutRadioButton2;
    }
    if (sender == layoutPanel3) {
      radioButton = layoutRadioButton3;
    }
    if (sender == layoutPanel4) {
      radioButton = layoutRadioButton4;
    }
    if (radioButton != null) {
      radioButton.Checked = true;
      radioButton.Focus();
    }
  }
  
  /// <summary>
  /// Updates only the preview that belongs to the picker that raised the event, by comparing sender
  /// references.
  /// </summary>
  private void OnSelectedFontChanged(object sender, FontChangedEventArgs e) {
    try {
      this.Cursor = Cursors.WaitCursor;
      if (sender == (object)displayFontPicker) {
        displayFontPreview.Font = e.Font;
      }
      if (sender == (object)headerFontPicker) {
        headerFontPreview.Font = e.Font;
      }
    }
    catch (Exception ex) {
      AppUtilities.ShowError(this,ex);
    }
    finally {
      this.Cursor = Cursors.Default;
    };
  }
  
  
  /// <summary>
  /// Returns the caller's original table until the dialog is confirmed, and the edited working copy
  /// afterwards.
  /// </summary>
  internal System.Data.DataTable GetTable() {
    return table;
  }
  
  /// <summary>
  /// Must be called before the window-list button is used, because the copy made here is what
  /// ActiveWindowForm edits; passing null throws at Copy.
  /// </summary>
  internal void SetTable(System.Data.DataTable value) {
    table = value;
    activeWindowTable = table.Copy();
  }
  
  /// <summary>
  /// Reads row 0, so the settings table must have at least one row. Every value is parsed first and
  /// the controls are set afterwards, so a parse failure, such as a DBNull value in a boolean
  /// column throwing InvalidCastException, leaves every control unchanged.
  /// </summary>
  private void LoadSettings() {
    var row = GetSettingsTable().Rows[0];
    bool autoHide = System.Convert.ToBoolean(row[SettingsData.AutoHideEnabled]);
    bool showOnStartup = System.Convert.ToBoolean(row[SettingsData.ShowOnStartup]);
    bool keepOnTop = System.Convert.ToBoolean(row[SettingsData.KeepOnTop]);
    bool showMarkers = System.Convert.ToBoolean(row[SettingsData.ShowMarkers]);
    string storagePath = System.Convert.ToString(row[SettingsData.StoragePath]);
    string displayFontText = System.Convert.ToString(row[SettingsData.DisplayFont]);
    string headerFontText = System.Convert.ToString(row[SettingsData.HeaderFont]);
    string fileText = System.Convert.ToString(row[SettingsData.BaseDirectory]);
    bool folderChecked = System.Convert.ToBoolean(row[SettingsData.UseDarkTheme]);
    string folderText = System.Convert.ToString(row[SettingsData.Filter]);
    // int.TryParse writes 0 to its out value on failure, so a stored value that is not a number
    // selects index 0 and does not keep the initial 2.
    var temp = row[SettingsData.ItemSpacing].ToString();
    int itemSpacing = 2;
    int.TryParse(temp, out itemSpacing);
    temp = row[SettingsData.LeftMargin].ToString();
    int leftMargin = 2;
    int.TryParse(temp, out leftMargin);
    temp = row[SettingsData.RightMargin].ToString();
    int rightMargin = 2;
    int.TryParse(temp, out rightMargin);
    temp = row[SettingsData.TopMargin].ToString();
    int topMargin = 2;
    int.TryParse(temp, out topMargin);
    temp = row[SettingsData.BottomMargin].ToString();
    int bottomMargin = 2;
    int.TryParse(temp, out bottomMargin);
    bool showHidden = System.Convert.ToBoolean(row[SettingsData.ShowHidden]);
    bool showSystem = System.Convert.ToBoolean(row[SettingsData.ShowSystem]);
    bool sortDescending = System.Convert.ToBoolean(row[SettingsData.SortDescending]);
    bool groupByProcess = System.Convert.ToBoolean(row[SettingsData.GroupByProcess]);
    string layout = System.Convert.ToString(row[SettingsData.ExcludedNames]);
    temp = row[SettingsData.SpacingX].ToString();
    int spacingX = 2;
    int.TryParse(temp, out spacingX);
    temp = row[SettingsData.SpacingY].ToString();
    int spacingY = 2;
    int.TryParse(temp, out spacingY);
    var fc = new FontConverter();
    // FontConverter turns the stored text back into a Font, which is the reverse of
    // ConvertToString in SaveSettings; malformed text throws here, before any control is set.
    Font displayFont = (Font)fc.ConvertFromString(displayFontText);
    Font headerFont = (Font)fc.ConvertFromString(headerFontText);
    autoHideCheckBox.Checked = autoHide;
    // Exactly one of the two startup radio buttons is checked, chosen by the boolean.
    if (showOnStartup) {
      showOnStartupRadioButton.Checked = true;
    }else {
      hideOnStartupRadioButton.Checked = true;
    }
    keepOnTopCheckBox.Checked = keepOnTop;
    showMarkersCheckBox.Checked = showMarkers;
    storagePathTextBox.Text = storagePath;
    fileTextBox.Text = fileText;
    folderCheckBox.Checked = folderChecked;
    folderTextBox.Text = folderText;
    displayFontPicker.SelectedFontName = displayFont.Name;
    displayFontPicker.SelectedFontSize = displayFont.Size;
    displayFontPreview.Font = displayFont;
    headerFontPicker.SelectedFontName = headerFont.Name;
    headerFontPicker.SelectedFontSize = headerFont.Size;
    headerFontPreview.Font = headerFont;
    // The default index is set first, and an out-of-range stored index throws and falls back to
    // it; for example, a stored 7 against four items leaves itemSpacing at 2 and the other combos
    // at 0.
    itemSpacingComboBox.SelectedIndex = 2;
    try {
      itemSpacingComboBox.SelectedIndex = itemSpacing;
    }catch { 
      itemSpacingComboBox.SelectedIndex = 2;
    };
    leftMarginComboBox.SelectedIndex = 0;
    try {
      leftMarginComboBox.SelectedIndex = leftMargin;
    }catch { 
      leftMarginComboBox.SelectedIndex = 0;
    };
    rightMarginComboBox.SelectedIndex = 0;
    try {
      rightMarginComboBox.SelectedIndex = rightMargin;
    }catch { 
      rightMarginComboBox.SelectedIndex = 0;
    };
    topMarginComboBox.SelectedIndex = 0;
    try {
      topMarginComboBox.SelectedIndex = topMargin;
    }catch { 
      topMarginComboBox.SelectedIndex = 0;
    };
    bottomMarginComboBox.SelectedIndex = 0;
    try {
      bottomMarginComboBox.SelectedIndex = bottomMargin;
    }catch { 
      bottomMarginComboBox.SelectedIndex = 0;
    };
    showHiddenCheckBox.Checked = showHidden;
    showSystemCheckBox.Checked = showSystem;
    sortDescendingCheckBox.Checked = sortDescending;
    groupByProcessCheckBox.Checked = groupByProcess;
    // The stored layout string is matched against the same four string-table entries that
    // SaveSettings writes, and any other value selects the first layout.
    if (layout == StringTable.Get(23812488)) {
      layoutRadioButton1.Checked = true;
    }
    else if (layout == StringTable.Get(23810808)) {
      layoutRadioButton2.Checked = true;
    }
    else if (layout == StringTable.Get(23810800)) {
      layoutRadioButton3.Checked = true;
    }
    else if (layout == StringTable.Get(23793996)) {
      layoutRadioButton4.Checked = true;
    }else {
      layoutRadioButton1.Checked = true;
    };
    spacingXComboBox.SelectedIndex = 0;
    try {
      spacingXComboBox.SelectedIndex = spacingX;
    }catch { 
      spacingXComboBox.SelectedIndex = 0;
    };
    spacingYComboBox.SelectedIndex = 0;
    try {
      spacingYComboBox.SelectedIndex = spacingY;
    }catch { 
      spacingYComboBox.SelectedIndex = 0;
    };
  }
  
  /// <summary>
  /// Reads every control and writes it back under the same SettingsData keys that LoadSettings
  /// reads, with combos stored as SelectedIndex and fonts as FontConverter strings.
  /// </summary>
  private void SaveSettings() {
    bool autoHide = autoHideCheckBox.Checked;
    bool showOnStartup = showOnStartupRadioButton.Checked;
    bool keepOnTop = keepOnTopCheckBox.Checked;
    bool showMarkers = showMarkersCheckBox.Checked;
    string storagePath = storagePathTextBox.Text;
    Font displayFont = displayFontPicker.SelectedFont;
    Font headerFont = headerFontPicker.SelectedFont;
    FontConverter fc = new FontConverter();
    var displayFontText = fc.ConvertToString(displayFont);
    var headerFontText = fc.ConvertToString(headerFont);
    string fileText = fileTextBox.Text;
    bool folderChecked = folderCheckBox.Checked;
    string folderText = folderTextBox.Text;
    int itemSpacing = itemSpacingComboBox.SelectedIndex;
    int leftMargin = leftMarginComboBox.SelectedIndex;
    int rightMargin = rightMarginComboBox.SelectedIndex;
    int topMargin = topMarginComboBox.SelectedIndex;
    int bottomMargin = bottomMarginComboBox.SelectedIndex;
    bool showHidden = showHiddenCheckBox.Checked;
    bool showSystem = showSystemCheckBox.Checked;
    bool sortDescending = sortDescendingCheckBox.Checked;
    bool groupByProcess = groupByProcessCheckBox.Checked;
    // Starts from the first layout's value, and any later checked button overrides it; the radio
    // buttons share one group box, so at most one is checked.
    var layout = StringTable.Get(23812488);
    if (layoutRadioButton2.Checked) {
      layout = StringTable.Get(23810808);
    }
    if (layoutRadioButton3.Checked) {
      layout = StringTable.Get(23810800);
    }
    if (layoutRadioButton4.Checked) {
      layout = StringTable.Get(23793996);
    }
    int spacingX = spacingXComboBox.SelectedIndex;
    int spacingY = spacingYComboBox.SelectedIndex;
    this.SetSetting(SettingsData.AutoHideEnabled,autoHide);
    this.SetSetting(SettingsData.ShowOnStartup,showOnStartup);
    this.SetSetting(SettingsData.KeepOnTop,keepOnTop);
    this.SetSetting(SettingsData.ShowMarkers,showMarkers);
    this.SetSetting(SettingsData.StoragePath,storagePath);
    this.SetSetting(SettingsData.DisplayFont,displayFontText);
    this.SetSetting(SettingsData.HeaderFont,headerFontText);
    this.SetSetting(SettingsData.BaseDirectory,fileText);
    this.SetSetting(SettingsData.UseDarkTheme,folderChecked);
    this.SetSetting(SettingsData.Filter,folderText);
    this.SetSetting(SettingsData.ItemSpacing,itemSpacing);
    this.SetSetting(SettingsData.LeftMargin,leftMargin);
    this.SetSetting(SettingsData.RightMargin,rightMargin);
    this.SetSetting(SettingsData.TopMargin,topMargin);
    this.SetSetting(SettingsData.BottomMargin,bottomMargin);
    this.SetSetting(SettingsData.ShowHidden,showHidden);
    this.SetSetting(SettingsData.ShowSystem,showSystem);
    this.SetSetting(SettingsData.SortDescending,sortDescending);
    this.SetSetting(SettingsData.GroupByProcess,groupByProcess);
    this.SetSetting(SettingsData.ExcludedNames,layout);
    this.SetSetting(SettingsData.SpacingX,spacingX);
    this.SetSetting(SettingsData.SpacingY,spacingY);
  }
  
  /// <summary>
  /// Settings are written and the window table is swapped in before the base check runs, whatever
  /// that check then returns.
  /// </summary>
  protected override bool CanConfirm() {
    SaveSettings();
    table = activeWindowTable;
    return base.CanConfirm();
  }
  
  /// <summary>
  /// Disposes the designer container, which owns the two image lists created with it.
  /// </summary>
  protected override void Dispose(bool disposing) {
    if (disposing && components != null) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }
  private System.ComponentModel.IContainer components;
  
  private System.Windows.Forms.GroupBox headerFontGroupBox;
  
  private System.Windows.Forms.ImageList iconImageList;
  
  private System.Windows.Forms.ImageList buttonImageList;
  
  private System.Windows.Forms.Label displayFontLabel;
  private FontPicker displayFontPicker;
  private ColorPreview displayFontPreview;
  private DelayedToolTip toolTip;
  
  private System.Windows.Forms.GroupBox folderGroupBox;
  private System.Windows.Forms.CheckBox folderCheckBox;
  private System.Windows.Forms.Button browseFolderButton;
  private System.Windows.Forms.TextBox folderTextBox;
  
  private System.Windows.Forms.Label folderLabel;
  
  private System.Windows.Forms.GroupBox fileGroupBox;
  private System.Windows.Forms.Button browseFileButton;
  private System.Windows.Forms.TextBox fileTextBox;
  
  private System.Windows.Forms.Label fileLabel;
  private System.Windows.Forms.TabPage generalTabPage;
  private System.Windows.Forms.GroupBox startupGroupBox;
  private System.Windows.Forms.GroupBox startupModeGroupBox;
  private System.Windows.Forms.RadioButton hideOnStartupRadioButton;
  private System.Windows.Forms.RadioButton showOnStartupRadioButton;
  private System.Windows.Forms.CheckBox autoHideCheckBox;
  private System.Windows.Forms.GroupBox storageGroupBox;
  private System.Windows.Forms.CheckBox showMarkersCheckBox;
  private System.Windows.Forms.Button browseStorageButton;
  private System.Windows.Forms.TextBox storagePathTextBox;
  
  private System.Windows.Forms.Label storagePathLabel;
  
  private System.Windows.Forms.CheckBox keepOnTopCheckBox;
  private System.Windows.Forms.TabControl tabControl;
  private FontPicker headerFontPicker;
  private ColorPreview headerFontPreview;
  
  private System.Windows.Forms.Label headerFontLabel;
  private System.Windows.Forms.TabPage fontTabPage;
  
  private System.Windows.Forms.GroupBox displayFontGroupBox;
  
  private System.Windows.Forms.TabPage listTabPage;
  private System.Windows.Forms.GroupBox listOptionsGroupBox;
  private System.Windows.Forms.CheckBox showHiddenCheckBox;
  private System.Windows.Forms.GroupBox groupingGroupBox;
  private System.Windows.Forms.GroupBox layoutGroupBox;
  private System.Windows.Forms.RadioButton layoutRadioButton1;
  private System.Windows.Forms.RadioButton layoutRadioButton2;
  private System.Windows.Forms.Button activeWindowsButton;
  private System.Windows.Forms.Panel layoutPanel4;
  private System.Windows.Forms.Panel layoutPanel2;
  private System.Windows.Forms.Panel layoutPanel3;
  private System.Windows.Forms.Panel layoutPanel1;
  
  private System.Windows.Forms.CheckBox groupByProcessCheckBox;
  private System.Windows.Forms.CheckBox showSystemCheckBox;
  private System.Windows.Forms.GroupBox spacingXGroupBox;
  private System.Windows.Forms.Label spacingXLabel;
  private System.Windows.Forms.ComboBox spacingXComboBox;
  private System.Windows.Forms.CheckBox sortDescendingCheckBox;
  private System.Windows.Forms.RadioButton layoutRadioButton3;
  private System.Windows.Forms.RadioButton layoutRadioButton4;
  private System.Windows.Forms.TabPage spacingTabPage;
  private System.Windows.Forms.GroupBox verticalMarginGroupBox;
  private System.Windows.Forms.ComboBox bottomMarginComboBox;
  private System.Windows.Forms.ComboBox topMarginComboBox;
  private System.Windows.Forms.Label bottomMarginLabel;
  private System.Windows.Forms.Label topMarginLabel;
  private System.Windows.Forms.GroupBox horizontalMarginGroupBox;
  private System.Windows.Forms.ComboBox rightMarginComboBox;
  private System.Windows.Forms.ComboBox leftMarginComboBox;
  private System.Windows.Forms.Label rightMarginLabel;
  private System.Windows.Forms.Label leftMarginLabel;
  private System.Windows.Forms.GroupBox spacingYGroupBox;
  private System.Windows.Forms.ComboBox spacingYComboBox;
  private System.Windows.Forms.Label spacingYLabel;
  private System.Windows.Forms.GroupBox itemSpacingGroupBox;
  private System.Windows.Forms.ComboBox itemSpacingComboBox;
  private System.Windows.Forms.Label itemSpacingLabel;
  
  
  /// <summary>
  /// Builds the four tab pages and their group boxes, places the OK, Cancel and separator controls,
  /// and loads both image lists from resources, naming their images with the keys that the
  /// constructor and iconKeys use. Layout is suspended during construction and resumed at the end,
  /// and SetChildIndex puts the tab control first in the form's child order.
  /// </summary>
  private void InitializeComponent() {
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
    this.headerFontGroupBox = new System.Windows.Forms.GroupBox();
    this.headerFontPreview = new ColorPreview();
    this.headerFontPicker = new FontPicker();
    this.headerFontLabel = new System.Windows.Forms.Label();
    this.displayFontPreview = new ColorPreview();
    this.displayFontPicker = new FontPicker();
    this.displayFontLabel = new System.Windows.Forms.Label();
    this.toolTip = new DelayedToolTip();
    this.iconImageList = new System.Windows.Forms.ImageList(this.components);
    this.buttonImageList = new System.Windows.Forms.ImageList(this.components);
    this.tabControl = new System.Windows.Forms.TabControl();
    this.generalTabPage = new System.Windows.Forms.TabPage();
    this.startupGroupBox = new System.Windows.Forms.GroupBox();
    this.startupModeGroupBox = new System.Windows.Forms.GroupBox();
    this.hideOnStartupRadioButton = new System.Windows.Forms.RadioButton();
    this.showOnStartupRadioButton = new System.Windows.Forms.RadioButton();
    this.autoHideCheckBox = new System.Windows.Forms.CheckBox();
    this.storageGroupBox = new System.Windows.Forms.GroupBox();
    this.showMarkersCheckBox = new System.Windows.Forms.CheckBox();
    this.browseStorageButton = new System.Windows.Forms.Button();
    this.storagePathTextBox = new System.Windows.Forms.TextBox();
    this.storagePathLabel = new System.Windows.Forms.Label();
    this.keepOnTopCheckBox = new System.Windows.Forms.CheckBox();
    this.folderGroupBox = new System.Windows.Forms.GroupBox();
    this.folderCheckBox = new System.Windows.Forms.CheckBox();
    this.browseFolderButton = new System.Windows.Forms.Button();
    this.folderTextBox = new System.Windows.Forms.TextBox();
    this.folderLabel = new System.Windows.Forms.Label();
    this.fileGroupBox = new System.Windows.Forms.GroupBox();
    this.browseFileButton = new System.Windows.Forms.Button();
    this.fileTextBox = new System.Windows.Forms.TextBox();
    this.fileLabel = new System.Windows.Forms.Label();
    this.listTabPage = new System.Windows.Forms.TabPage();
    this.groupingGroupBox = new System.Windows.Forms.GroupBox();
    this.activeWindowsButton = new System.Windows.Forms.Button();
    this.layoutGroupBox = new System.Windows.Forms.GroupBox();
    this.layoutPanel4 = new System.Windows.Forms.Panel();
    this.layoutPanel2 = new System.Windows.Forms.Panel();
    this.layoutPanel3 = new System.Windows.Forms.Panel();
    this.layoutPanel1 = new System.Windows.Forms.Panel();
    this.layoutRadioButton3 = new System.Windows.Forms.RadioButton();
    this.layoutRadioButton4 = new System.Windows.Forms.RadioButton();
    this.layoutRadioButton1 = new System.Windows.Forms.RadioButton();
    this.layoutRadioButton2 = new System.Windows.Forms.RadioButton();
    this.groupByProcessCheckBox = new System.Windows.Forms.CheckBox();
    this.listOptionsGroupBox = new System.Windows.Forms.GroupBox();
    this.sortDescendingCheckBox = new System.Windows.Forms.CheckBox();
    this.showSystemCheckBox = new System.Windows.Forms.CheckBox();
    this.showHiddenCheckBox = new System.Windows.Forms.CheckBox();
    this.spacingTabPage = new System.Windows.Forms.TabPage();
    this.spacingYGroupBox = new System.Windows.Forms.GroupBox();
    this.spacingYComboBox = new System.Windows.Forms.ComboBox();
    this.spacingYLabel = new System.Windows.Forms.Label();
    this.spacingXGroupBox = new System.Windows.Forms.GroupBox();
    this.spacingXComboBox = new System.Windows.Forms.ComboBox();
    this.spacingXLabel = new System.Windows.Forms.Label();
    this.horizontalMarginGroupBox = new System.Windows.Forms.GroupBox();
    this.rightMarginComboBox = new System.Windows.Forms.ComboBox();
    this.leftMarginComboBox = new System.Windows.Forms.ComboBox();
    this.rightMarginLabel = new System.Windows.Forms.Label();
    this.leftMarginLabel = new System.Windows.Forms.Label();
    this.verticalMarginGroupBox = new System.Windows.Forms.GroupBox();
    this.bottomMarginComboBox = new System.Windows.Forms.ComboBox();
    this.topMarginComboBox = new System.Windows.Forms.ComboBox();
    this.bottomMarginLabel = new System.Windows.Forms.Label();
    this.topMarginLabel = new System.Windows.Forms.Label();
    this.fontTabPage = new System.Windows.Forms.TabPage();
    this.displayFontGroupBox = new System.Windows.Forms.GroupBox();
    this.itemSpacingGroupBox = new System.Windows.Forms.GroupBox();
    this.itemSpacingComboBox = new System.Windows.Forms.ComboBox();
    this.itemSpacingLabel = new System.Windows.Forms.Label();
    this.headerFontGroupBox.SuspendLayout();
    this.tabControl.SuspendLayout();
    this.generalTabPage.SuspendLayout();
    this.startupGroupBox.SuspendLayout();
    this.startupModeGroupBox.SuspendLayout();
    this.storageGroupBox.SuspendLayout();
    this.folderGroupBox.SuspendLayout();
    this.fileGroupBox.SuspendLayout();
    this.listTabPage.SuspendLayout();
    this.groupingGroupBox.SuspendLayout();
    this.layoutGroupBox.SuspendLayout();
    this.listOptionsGroupBox.SuspendLayout();
    this.spacingTabPage.SuspendLayout();
    this.spacingYGroupBox.SuspendLayout();
    this.spacingXGroupBox.SuspendLayout();
    this.horizontalMarginGroupBox.SuspendLayout();
    this.verticalMarginGroupBox.SuspendLayout();
    this.fontTabPage.SuspendLayout();
    this.displayFontGroupBox.SuspendLayout();
    this.itemSpacingGroupBox.SuspendLayout();
    this.SuspendLayout();
    // cancelButton
    this.cancelButton.Location = new System.Drawing.Point(433, 430);
    this.cancelButton.TabIndex = 3;
    // okButton
    this.okButton.Location = new System.Drawing.Point(8, 430);
    this.okButton.TabIndex = 2;
    // buttonSeparator
    this.buttonSeparator.Location = new System.Drawing.Point(4, 422);
    this.buttonSeparator.Size = new System.Drawing.Size(513, 2);
    this.buttonSeparator.TabIndex = 1;
    // headerFontGroupBox
    this.headerFontGroupBox.Controls.Add(this.headerFontPreview);
    this.headerFontGroupBox.Controls.Add(this.headerFontPicker);
    this.headerFontGroupBox.Controls.Add(this.headerFontLabel);
    this.headerFontGroupBox.Location = new System.Drawing.Point(4, 4);
    this.headerFontGroupBox.Name = StringTable.Get(23793988);
    this.headerFontGroupBox.Size = new System.Drawing.Size(492, 148);
    this.headerFontGroupBox.TabIndex = 2;
    this.headerFontGroupBox.TabStop = false;
    this.headerFontGroupBox.Text = StringTable.Get(23795381);
    // headerFontPreview
    this.headerFontPreview.BorderColor = System.Drawing.Color.Silver;
    this.headerFontPreview.FillColor = System.Drawing.SystemColors.Window;
    this.headerFontPreview.GridColor = System.Drawing.Color.Silver;
    this.headerFontPreview.Location = new System.Drawing.Point(8, 64);
    this.headerFontPreview.Name = StringTable.Get(23795356);
    this.headerFontPreview.OutlineColor = System.Drawing.Color.Silver;
    this.headerFontPreview.ShowOutline = true;
    this.headerFontPreview.Size = new System.Drawing.Size(476, 76);
    this.headerFontPreview.SurfaceColor = System.Drawing.SystemColors.Window;
    this.headerFontPreview.TabIndex = 2;
    this.headerFontPreview.SampleText = StringTable.Get(23818104);
    this.headerFontPreview.ShadowColor = System.Drawing.Color.Silver;
    // headerFontPicker
    this.headerFontPicker.ForeColor = System.Drawing.SystemColors.WindowText;
    this.headerFontPicker.Location = new System.Drawing.Point(8, 36);
    this.headerFontPicker.Name = StringTable.Get(23795336);
    this.headerFontPicker.SelectedFontName = StringTable.Get(23808642);
    this.headerFontPicker.SelectedFontSize = 9f;
    this.headerFontPicker.Size = new System.Drawing.Size(476, 24);
    this.headerFontPicker.TabIndex = 1;
    // headerFontLabel
    this.headerFontLabel.Location = new System.Drawing.Point(8, 16);
    this.headerFontLabel.Name = StringTable.Get(23817829);
    this.headerFontLabel.Size = new System.Drawing.Size(116, 20);
    this.headerFontLabel.TabIndex = 0;
    this.headerFontLabel.Text = StringTable.Get(23795438);
    this.headerFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // displayFontPreview
    this.displayFontPreview.BorderColor = System.Drawing.Color.Silver;
    this.displayFontPreview.FillColor = System.Drawing.SystemColors.Window;
    this.displayFontPreview.GridColor = System.Drawing.Color.Silver;
    this.displayFontPreview.Location = new System.Drawing.Point(8, 64);
    this.displayFontPreview.Name = StringTable.Get(23818079);
    this.displayFontPreview.OutlineColor = System.Drawing.Color.Silver;
    this.displayFontPreview.ShowOutline = true;
    this.displayFontPreview.Size = new System.Drawing.Size(476, 76);
    this.displayFontPreview.SurfaceColor = System.Drawing.SystemColors.Window;
    this.displayFontPreview.TabIndex = 5;
    this.displayFontPreview.SampleText = StringTable.Get(23818104);
    this.displayFontPreview.ShadowColor = System.Drawing.Color.Silver;
    // displayFontPicker
    this.displayFontPicker.ForeColor = System.Drawing.SystemColors.WindowText;
    this.displayFontPicker.Location = new System.Drawing.Point(8, 36);
    this.displayFontPicker.Name = StringTable.Get(23795415);
    this.displayFontPicker.SelectedFontName = StringTable.Get(23808642);
    this.displayFontPicker.SelectedFontSize = 9f;
    this.displayFontPicker.Size = new System.Drawing.Size(476, 24);
    this.displayFontPicker.TabIndex = 4;
    // displayFontLabel
    this.displayFontLabel.Location = new System.Drawing.Point(8, 16);
    this.displayFontLabel.Name = StringTable.Get(23808268);
    this.displayFontLabel.Size = new System.Drawing.Size(116, 20);
    this.displayFontLabel.TabIndex = 3;
    this.displayFontLabel.Text = StringTable.Get(23795257);
    this.displayFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // toolTip
    this.toolTip.AutoPopDelay = 5000;
    this.toolTip.InitialDelay = 500;
    this.toolTip.ReshowDelay = 100;
    // iconImageList
    this.iconImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.Get(23809775))));
    this.iconImageList.TransparentColor = System.Drawing.Color.Transparent;
    this.iconImageList.Images.SetKeyName(0, StringTable.Get(23811703));
    this.iconImageList.Images.SetKeyName(1, StringTable.Get(23792855));
    this.iconImageList.Images.SetKeyName(2, StringTable.Get(23811597));
    this.iconImageList.Images.SetKeyName(3, StringTable.Get(23811634));
    this.iconImageList.Images.SetKeyName(4, StringTable.Get(23811793));
    this.iconImageList.Images.SetKeyName(5, StringTable.Get(23811835));
    this.iconImageList.Images.SetKeyName(6, StringTable.Get(23792836));
    this.iconImageList.Images.SetKeyName(7, StringTable.Get(23811677));
    this.iconImageList.Images.SetKeyName(8, StringTable.Get(23792703));
    // buttonImageList
    this.buttonImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.Get(23795234))));
    this.buttonImageList.TransparentColor = System.Drawing.Color.Transparent;
    this.buttonImageList.Images.SetKeyName(0, StringTable.Get(23792648));
    this.buttonImageList.Images.SetKeyName(1, StringTable.Get(23792643));
    // tabControl
    this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)  
          | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.tabControl.Controls.Add(this.generalTabPage);
    this.tabControl.Controls.Add(this.listTabPage);
    this.tabControl.Controls.Add(this.spacingTabPage);
    this.tabControl.Controls.Add(this.fontTabPage);
    this.tabControl.ItemSize = new System.Drawing.Size(42, 24);
    this.tabControl.Location = new System.Drawing.Point(4, 4);
    this.tabControl.Name = StringTable.Get(23795202);
    this.tabControl.SelectedIndex = 0;
    this.tabControl.Size = new System.Drawing.Size(512, 414);
    this.tabControl.TabIndex = 0;
    // generalTabPage
    this.generalTabPage.Controls.Add(this.startupGroupBox);
    this.generalTabPage.Controls.Add(this.storageGroupBox);
    this.generalTabPage.Controls.Add(this.folderGroupBox);
    this.generalTabPage.Controls.Add(this.fileGroupBox);
    this.generalTabPage.Location = new System.Drawing.Point(4, 28);
    this.generalTabPage.Name = StringTable.Get(23795308);
    this.generalTabPage.Size = new System.Drawing.Size(504, 382);
    this.generalTabPage.TabIndex = 0;
    this.generalTabPage.Text = StringTable.Get(23795294);
    this.generalTabPage.UseVisualStyleBackColor = true;
    // startupGroupBox
    this.startupGroupBox.Controls.Add(this.startupModeGroupBox);
    this.startupGroupBox.Controls.Add(this.autoHideCheckBox);
    this.startupGroupBox.Location = new System.Drawing.Point(4, 4);
    this.startupGroupBox.Name = StringTable.Get(23795277);
    this.startupGroupBox.Size = new System.Drawing.Size(492, 100);
    this.startupGroupBox.TabIndex = 0;
    this.startupGroupBox.TabStop = false;
    this.startupGroupBox.Text = StringTable.Get(23795645);
    // startupModeGroupBox
    this.startupModeGroupBox.Controls.Add(this.hideOnStartupRadioButton);
    this.startupModeGroupBox.Controls.Add(this.showOnStartupRadioButton);
    this.startupModeGroupBox.Location = new System.Drawing.Point(12, 44);
    this.startupModeGroupBox.Name = StringTable.Get(23795620);
    this.startupModeGroupBox.Size = new System.Drawing.Size(472, 44);
    this.startupModeGroupBox.TabIndex = 1;
    this.startupModeGroupBox.TabStop = false;
    this.startupModeGroupBox.Text = StringTable.Get(23795604);
    // hideOnStartupRadioButton
    this.hideOnStartupRadioButton.Location = new System.Drawing.Point(12, 16);
    this.hideOnStartupRadioButton.Name = StringTable.Get(23795701);
    this.hideOnStartupRadioButton.Size = new System.Drawing.Size(216, 20);
    this.hideOnStartupRadioButton.TabIndex = 0;
    this.hideOnStartupRadioButton.TabStop = true;
    this.hideOnStartupRadioButton.Text = StringTable.Get(23795691);
    this.hideOnStartupRadioButton.UseVisualStyleBackColor = true;
    // showOnStartupRadioButton
    this.showOnStartupRadioButton.Location = new System.Drawing.Point(244, 16);
    this.showOnStartupRadioButton.Name = StringTable.Get(23795518);
    this.showOnStartupRadioButton.Size = new System.Drawing.Size(216, 20);
    this.showOnStartupRadioButton.TabIndex = 1;
    this.showOnStartupRadioButton.TabStop = true;
    this.showOnStartupRadioButton.Text = StringTable.Get(23795500);
    this.showOnStartupRadioButton.UseVisualStyleBackColor = true;
    // autoHideCheckBox
    this.autoHideCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.autoHideCheckBox.Location = new System.Drawing.Point(12, 16);
    this.autoHideCheckBox.Name = StringTable.Get(23795461);
    this.autoHideCheckBox.Size = new System.Drawing.Size(472, 20);
    this.autoHideCheckBox.TabIndex = 0;
    this.autoHideCheckBox.Text = StringTable.Get(23795575);
    this.autoHideCheckBox.UseVisualStyleBackColor = true;
    // storageGroupBox
    this.storageGroupBox.Controls.Add(this.showMarkersCheckBox);
    this.storageGroupBox.Controls.Add(this.browseStorageButton);
    this.storageGroupBox.Controls.Add(this.storagePathTextBox);
    this.storageGroupBox.Controls.Add(this.storagePathLabel);
    this.storageGroupBox.Controls.Add(this.keepOnTopCheckBox);
    this.storageGroupBox.Location = new System.Drawing.Point(4, 108);
    this.storageGroupBox.Name = StringTable.Get(23791056);
    this.storageGroupBox.Size = new System.Drawing.Size(492, 108);
    this.storageGroupBox.TabIndex = 1;
    this.storageGroupBox.TabStop = false;
    this.storageGroupBox.Text = StringTable.Get(23807283);
    // showMarkersCheckBox
    this.showMarkersCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.showMarkersCheckBox.Location = new System.Drawing.Point(12, 40);
    this.showMarkersCheckBox.Name = StringTable.Get(23795530);
    this.showMarkersCheckBox.Size = new System.Drawing.Size(472, 20);
    this.showMarkersCheckBox.TabIndex = 1;
    this.showMarkersCheckBox.Text = StringTable.Get(23794871);
    this.showMarkersCheckBox.UseVisualStyleBackColor = true;
    // browseStorageButton
    this.browseStorageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.browseStorageButton.Location = new System.Drawing.Point(456, 72);
    this.browseStorageButton.Name = StringTable.Get(23794820);
    this.browseStorageButton.Size = new System.Drawing.Size(28, 28);
    this.browseStorageButton.TabIndex = 4;
    this.browseStorageButton.UseVisualStyleBackColor = true;
    // storagePathTextBox
    this.storagePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.storagePathTextBox.Location = new System.Drawing.Point(8, 80);
    this.storagePathTextBox.Name = StringTable.Get(23820036);
    this.storagePathTextBox.Size = new System.Drawing.Size(448, 19);
    this.storagePathTextBox.TabIndex = 3;
    // storagePathLabel
    this.storagePathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.storagePathLabel.Location = new System.Drawing.Point(8, 60);
    this.storagePathLabel.Name = StringTable.Get(23794475);
    this.storagePathLabel.Size = new System.Drawing.Size(444, 20);
    this.storagePathLabel.TabIndex = 2;
    this.storagePathLabel.Text = StringTable.Get(23794933);
    this.storagePathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // keepOnTopCheckBox
    this.keepOnTopCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.keepOnTopCheckBox.Location = new System.Drawing.Point(12, 16);
    this.keepOnTopCheckBox.Name = StringTable.Get(23794910);
    this.keepOnTopCheckBox.Size = new System.Drawing.Size(472, 20);
    this.keepOnTopCheckBox.TabIndex = 0;
    this.keepOnTopCheckBox.Text = StringTable.Get(23794892);
    this.keepOnTopCheckBox.UseVisualStyleBackColor = true;
    // folderGroupBox
    this.folderGroupBox.Controls.Add(this.folderCheckBox);
    this.folderGroupBox.Controls.Add(this.browseFolderButton);
    this.folderGroupBox.Controls.Add(this.folderTextBox);
    this.folderGroupBox.Controls.Add(this.folderLabel);
    this.folderGroupBox.Location = new System.Drawing.Point(4, 288);
    this.folderGroupBox.Name = StringTable.Get(23819816);
    this.folderGroupBox.Size = new System.Drawing.Size(492, 84);
    this.folderGroupBox.TabIndex = 4;
    this.folderGroupBox.TabStop = false;
    this.folderGroupBox.Text = StringTable.Get(23794725);
    // folderCheckBox
    this.folderCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.folderCheckBox.Location = new System.Drawing.Point(12, 16);
    this.folderCheckBox.Name = StringTable.Get(23794688);
    this.folderCheckBox.Size = new System.Drawing.Size(472, 20);
    this.folderCheckBox.TabIndex = 0;
    this.folderCheckBox.Text = StringTable.Get(23794800);
    this.folderCheckBox.UseVisualStyleBackColor = true;
    // browseFolderButton
    this.browseFolderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.browseFolderButton.Location = new System.Drawing.Point(456, 48);
    this.browseFolderButton.Name = StringTable.Get(23794757);
    this.browseFolderButton.Size = new System.Drawing.Size(28, 28);
    this.browseFolderButton.TabIndex = 3;
    this.browseFolderButton.UseVisualStyleBackColor = true;
    // folderTextBox
    this.folderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.folderTextBox.Location = new System.Drawing.Point(8, 56);
    this.folderTextBox.Name = StringTable.Get(23795123);
    this.folderTextBox.Size = new System.Drawing.Size(448, 19);
    this.folderTextBox.TabIndex = 2;
    // folderLabel
    this.folderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.folderLabel.Location = new System.Drawing.Point(8, 36);
    this.folderLabel.Name = StringTable.Get(23817855);
    this.folderLabel.Size = new System.Drawing.Size(444, 20);
    this.folderLabel.TabIndex = 1;
    this.folderLabel.Text = StringTable.Get(23795103);
    this.folderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // fileGroupBox
    this.fileGroupBox.Controls.Add(this.browseFileButton);
    this.fileGroupBox.Controls.Add(this.fileTextBox);
    this.fileGroupBox.Controls.Add(this.fileLabel);
    this.fileGroupBox.Location = new System.Drawing.Point(4, 220);
    this.fileGroupBox.Name = StringTable.Get(23795072);
    this.fileGroupBox.Size = new System.Drawing.Size(492, 64);
    this.fileGroupBox.TabIndex = 3;
    this.fileGroupBox.TabStop = false;
    this.fileGroupBox.Text = StringTable.Get(23795184);
    // browseFileButton
    this.browseFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
    this.browseFileButton.Location = new System.Drawing.Point(456, 28);
    this.browseFileButton.Name = StringTable.Get(23795165);
    this.browseFileButton.Size = new System.Drawing.Size(28, 28);
    this.browseFileButton.TabIndex = 2;
    this.browseFileButton.UseVisualStyleBackColor = true;
    // fileTextBox
    this.fileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.fileTextBox.Location = new System.Drawing.Point(8, 36);
    this.fileTextBox.Name = StringTable.Get(23795151);
    this.fileTextBox.Size = new System.Drawing.Size(448, 19);
    this.fileTextBox.TabIndex = 1;
    // fileLabel
    this.fileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.fileLabel.Location = new System.Drawing.Point(8, 16);
    this.fileLabel.Name = StringTable.Get(23795005);
    this.fileLabel.Size = new System.Drawing.Size(444, 20);
    this.fileLabel.TabIndex = 0;
    this.fileLabel.Text = StringTable.Get(23794995);
    this.fileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // listTabPage
    this.listTabPage.Controls.Add(this.groupingGroupBox);
    this.listTabPage.Controls.Add(this.listOptionsGroupBox);
    this.listTabPage.Location = new System.Drawing.Point(4, 28);
    this.listTabPage.Name = StringTable.Get(23794964);
    this.listTabPage.Padding = new System.Windows.Forms.Padding(3);
    this.listTabPage.Size = new System.Drawing.Size(504, 382);
    this.listTabPage.TabIndex = 2;
    this.listTabPage.Text = StringTable.Get(23795068);
    this.listTabPage.UseVisualStyleBackColor = true;
    // groupingGroupBox
    this.groupingGroupBox.Controls.Add(this.activeWindowsButton);
    this.groupingGroupBox.Controls.Add(this.layoutGroupBox);
    this.groupingGroupBox.Controls.Add(this.groupByProcessCheckBox);
    this.groupingGroupBox.Location = new System.Drawing.Point(4, 100);
    this.groupingGroupBox.Name = StringTable.Get(23795059);
    this.groupingGroupBox.Size = new System.Drawing.Size(492, 204);
    this.groupingGroupBox.TabIndex = 1;
    this.groupingGroupBox.TabStop = false;
    this.groupingGroupBox.Text = StringTable.Get(23795043);
    // activeWindowsButton
    this.activeWindowsButton.Location = new System.Drawing.Point(364, 16);
    this.activeWindowsButton.Name = StringTable.Get(23795016);
    this.activeWindowsButton.Size = new System.Drawing.Size(120, 23);
    this.activeWindowsButton.TabIndex = 1;
    this.activeWindowsButton.Text = StringTable.Get(23800497);
    this.activeWindowsButton.UseVisualStyleBackColor = true;
    // layoutGroupBox
    this.layoutGroupBox.Controls.Add(this.layoutPanel4);
    this.layoutGroupBox.Controls.Add(this.layoutPanel2);
    this.layoutGroupBox.Controls.Add(this.layoutPanel3);
    this.layoutGroupBox.Controls.Add(this.layoutPanel1);
    this.layoutGroupBox.Controls.Add(this.layoutRadioButton3);
    this.layoutGroupBox.Controls.Add(this.layoutRadioButton4);
    this.layoutGroupBox.Controls.Add(this.layoutRadioButton1);
    this.layoutGroupBox.Controls.Add(this.layoutRadioButton2);
    this.layoutGroupBox.Location = new System.Drawing.Point(12, 40);
    this.layoutGroupBox.Name = StringTable.Get(23800464);
    this.layoutGroupBox.Size = new System.Drawing.Size(472, 152);
    this.layoutGroupBox.TabIndex = 2;
    this.layoutGroupBox.TabStop = false;
    this.layoutGroupBox.Text = StringTable.Get(23800449);
    // layoutPanel4
    this.layoutPanel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(23800560))));
    this.layoutPanel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
    this.layoutPanel4.Location = new System.Drawing.Point(240, 84);
    this.layoutPanel4.Name = StringTable.Get(23800522);
    this.layoutPanel4.Size = new System.Drawing.Size(92, 60);
    this.layoutPanel4.TabIndex = 6;
    // layoutPanel2
    this.layoutPanel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(23800364))));
    this.layoutPanel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
    this.layoutPanel2.Location = new System.Drawing.Point(240, 16);
    this.layoutPanel2.Name = StringTable.Get(23800326);
    this.layoutPanel2.Size = new System.Drawing.Size(92, 60);
    this.layoutPanel2.TabIndex = 2;
    // layoutPanel3
    this.layoutPanel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(23800424))));
    this.layoutPanel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
    this.layoutPanel3.Location = new System.Drawing.Point(12, 84);
    this.layoutPanel3.Name = StringTable.Get(23800385);
    this.layoutPanel3.Size = new System.Drawing.Size(92, 60);
    this.layoutPanel3.TabIndex = 4;
    // layoutPanel1
    this.layoutPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(23800746))));
    this.layoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
    this.layoutPanel1.Location = new System.Drawing.Point(12, 16);
    this.layoutPanel1.Name = StringTable.Get(23800705);
    this.layoutPanel1.Size = new System.Drawing.Size(92, 60);
    this.layoutPanel1.TabIndex = 0;
    // layoutRadioButton3
    this.layoutRadioButton3.Location = new System.Drawing.Point(112, 84);
    this.layoutRadioButton3.Name = StringTable.Get(23800808);
    this.layoutRadioButton3.Size = new System.Drawing.Size(100, 60);
    this.layoutRadioButton3.TabIndex = 5;
    this.layoutRadioButton3.TabStop = true;
    this.layoutRadioButton3.Text = StringTable.Get(23800785);
    this.layoutRadioButton3.UseVisualStyleBackColor = true;
    // layoutRadioButton4
    this.layoutRadioButton4.Location = new System.Drawing.Point(344, 84);
    this.layoutRadioButton4.Name = StringTable.Get(23800632);
    this.layoutRadioButton4.Size = new System.Drawing.Size(100, 60);
    this.layoutRadioButton4.TabIndex = 7;
    this.layoutRadioButton4.TabStop = true;
    this.layoutRadioButton4.Text = StringTable.Get(23800610);
    this.layoutRadioButton4.UseVisualStyleBackColor = true;
    // layoutRadioButton1
    this.layoutRadioButton1.Location = new System.Drawing.Point(112, 16);
    this.layoutRadioButton1.Name = StringTable.Get(23800591);
    this.layoutRadioButton1.Size = new System.Drawing.Size(100, 60);
    this.layoutRadioButton1.TabIndex = 1;
    this.layoutRadioButton1.TabStop = true;
    this.layoutRadioButton1.Text = StringTable.Get(23800694);
    this.layoutRadioButton1.UseVisualStyleBackColor = true;
    // layoutRadioButton2
    this.layoutRadioButton2.Location = new System.Drawing.Point(344, 16);
    this.layoutRadioButton2.Name = StringTable.Get(23800669);
    this.layoutRadioButton2.Size = new System.Drawing.Size(100, 60);
    this.layoutRadioButton2.TabIndex = 3;
    this.layoutRadioButton2.TabStop = true;
    this.layoutRadioButton2.Text = StringTable.Get(23800647);
    this.layoutRadioButton2.UseVisualStyleBackColor = true;
    // groupByProcessCheckBox
    this.groupByProcessCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.groupByProcessCheckBox.Location = new System.Drawing.Point(12, 16);
    this.groupByProcessCheckBox.Name = StringTable.Get(23799982);
    this.groupByProcessCheckBox.Size = new System.Drawing.Size(344, 20);
    this.groupByProcessCheckBox.TabIndex = 0;
    this.groupByProcessCheckBox.Text = StringTable.Get(23799960);
    this.groupByProcessCheckBox.UseVisualStyleBackColor = true;
    // listOptionsGroupBox
    this.listOptionsGroupBox.Controls.Add(this.sortDescendingCheckBox);
    this.listOptionsGroupBox.Controls.Add(this.showSystemCheckBox);
    this.listOptionsGroupBox.Controls.Add(this.showHiddenCheckBox);
    this.listOptionsGroupBox.Location = new System.Drawing.Point(4, 4);
    this.listOptionsGroupBox.Name = StringTable.Get(23800043);
    this.listOptionsGroupBox.Size = new System.Drawing.Size(492, 92);
    this.listOptionsGroupBox.TabIndex = 0;
    this.listOptionsGroupBox.TabStop = false;
    this.listOptionsGroupBox.Text = StringTable.Get(23800027);
    // sortDescendingCheckBox
    this.sortDescendingCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.sortDescendingCheckBox.Location = new System.Drawing.Point(12, 64);
    this.sortDescendingCheckBox.Name = StringTable.Get(23799870);
    this.sortDescendingCheckBox.Size = new System.Drawing.Size(472, 20);
    this.sortDescendingCheckBox.TabIndex = 2;
    this.sortDescendingCheckBox.Text = StringTable.Get(23799851);
    this.sortDescendingCheckBox.UseVisualStyleBackColor = true;
    // showSystemCheckBox
    this.showSystemCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.showSystemCheckBox.Location = new System.Drawing.Point(12, 40);
    this.showSystemCheckBox.Name = StringTable.Get(23799814);
    this.showSystemCheckBox.Size = new System.Drawing.Size(472, 20);
    this.showSystemCheckBox.TabIndex = 1;
    this.showSystemCheckBox.Text = StringTable.Get(23799919);
    this.showSystemCheckBox.UseVisualStyleBackColor = true;
    // showHiddenCheckBox
    this.showHiddenCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.showHiddenCheckBox.Location = new System.Drawing.Point(12, 16);
    this.showHiddenCheckBox.Name = StringTable.Get(23799874);
    this.showHiddenCheckBox.Size = new System.Drawing.Size(472, 20);
    this.showHiddenCheckBox.TabIndex = 0;
    this.showHiddenCheckBox.Text = StringTable.Get(23800232);
    this.showHiddenCheckBox.UseVisualStyleBackColor = true;
    // spacingTabPage
    this.spacingTabPage.Controls.Add(this.itemSpacingGroupBox);
    this.spacingTabPage.Controls.Add(this.spacingYGroupBox);
    this.spacingTabPage.Controls.Add(this.spacingXGroupBox);
    this.spacingTabPage.Controls.Add(this.horizontalMarginGroupBox);
    this.spacingTabPage.Controls.Add(this.verticalMarginGroupBox);
    this.spacingTabPage.Location = new System.Drawing.Point(4, 28);
    this.spacingTabPage.Name = StringTable.Get(23800197);
    this.spacingTabPage.Padding = new System.Windows.Forms.Padding(3);
    this.spacingTabPage.Size = new System.Drawing.Size(504, 382);
    this.spacingTabPage.TabIndex = 3;
    this.spacingTabPage.Text = StringTable.Get(23800307);
    this.spacingTabPage.UseVisualStyleBackColor = true;
    // spacingYGroupBox
    this.spacingYGroupBox.Controls.Add(this.spacingYComboBox);
    this.spacingYGroupBox.Controls.Add(this.spacingYLabel);
    this.spacingYGroupBox.Location = new System.Drawing.Point(254, 184);
    this.spacingYGroupBox.Name = StringTable.Get(23800294);
    this.spacingYGroupBox.Size = new System.Drawing.Size(242, 64);
    this.spacingYGroupBox.TabIndex = 4;
    this.spacingYGroupBox.TabStop = false;
    this.spacingYGroupBox.Text = StringTable.Get(23800279);
    // spacingYComboBox
    this.spacingYComboBox.FormattingEnabled = true;
    this.spacingYComboBox.Location = new System.Drawing.Point(8, 36);
    this.spacingYComboBox.Name = StringTable.Get(23800120);
    this.spacingYComboBox.Size = new System.Drawing.Size(72, 20);
    this.spacingYComboBox.TabIndex = 1;
    // spacingYLabel
    this.spacingYLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.spacingYLabel.Location = new System.Drawing.Point(8, 16);
    this.spacingYLabel.Name = StringTable.Get(23800088);
    this.spacingYLabel.Size = new System.Drawing.Size(226, 20);
    this.spacingYLabel.TabIndex = 0;
    this.spacingYLabel.Text = StringTable.Get(23800078);
    this.spacingYLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // spacingXGroupBox
    this.spacingXGroupBox.Controls.Add(this.spacingXComboBox);
    this.spacingXGroupBox.Controls.Add(this.spacingXLabel);
    this.spacingXGroupBox.Location = new System.Drawing.Point(4, 184);
    this.spacingXGroupBox.Name = StringTable.Get(23800165);
    this.spacingXGroupBox.Size = new System.Drawing.Size(242, 64);
    this.spacingXGroupBox.TabIndex = 3;
    this.spacingXGroupBox.TabStop = false;
    this.spacingXGroupBox.Text = StringTable.Get(23800149);
    // spacingXComboBox
    this.spacingXComboBox.FormattingEnabled = true;
    this.spacingXComboBox.Location = new System.Drawing.Point(8, 36);
    this.spacingXComboBox.Name = StringTable.Get(23800136);
    this.spacingXComboBox.Size = new System.Drawing.Size(72, 20);
    this.spacingXComboBox.TabIndex = 1;
    // spacingXLabel
    this.spacingXLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.spacingXLabel.Location = new System.Drawing.Point(8, 16);
    this.spacingXLabel.Name = StringTable.Get(23801522);
    this.spacingXLabel.Size = new System.Drawing.Size(226, 20);
    this.spacingXLabel.TabIndex = 0;
    this.spacingXLabel.Text = StringTable.Get(23801511);
    this.spacingXLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // horizontalMarginGroupBox
    this.horizontalMarginGroupBox.Controls.Add(this.rightMarginComboBox);
    this.horizontalMarginGroupBox.Controls.Add(this.leftMarginComboBox);
    this.horizontalMarginGroupBox.Controls.Add(this.rightMarginLabel);
    this.horizontalMarginGroupBox.Controls.Add(this.leftMarginLabel);
    this.horizontalMarginGroupBox.Location = new System.Drawing.Point(4, 72);
    this.horizontalMarginGroupBox.Name = StringTable.Get(23801598);
    this.horizontalMarginGroupBox.Size = new System.Drawing.Size(242, 108);
    this.horizontalMarginGroupBox.TabIndex = 1;
    this.horizontalMarginGroupBox.TabStop = false;
    this.horizontalMarginGroupBox.Text = StringTable.Get(23801583);
    // rightMarginComboBox
    this.rightMarginComboBox.FormattingEnabled = true;
    this.rightMarginComboBox.Location = new System.Drawing.Point(8, 80);
    this.rightMarginComboBox.Name = StringTable.Get(23801556);
    this.rightMarginComboBox.Size = new System.Drawing.Size(72, 20);
    this.rightMarginComboBox.TabIndex = 3;
    // leftMarginComboBox
    this.leftMarginComboBox.FormattingEnabled = true;
    this.leftMarginComboBox.Location = new System.Drawing.Point(8, 36);
    this.leftMarginComboBox.Name = StringTable.Get(23801402);
    this.leftMarginComboBox.Size = new System.Drawing.Size(72, 20);
    this.leftMarginComboBox.TabIndex = 1;
    // rightMarginLabel
    this.rightMarginLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.rightMarginLabel.Location = new System.Drawing.Point(8, 60);
    this.rightMarginLabel.Name = StringTable.Get(23795990);
    this.rightMarginLabel.Size = new System.Drawing.Size(226, 20);
    this.rightMarginLabel.TabIndex = 2;
    this.rightMarginLabel.Text = StringTable.Get(23801375);
    this.rightMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // leftMarginLabel
    this.leftMarginLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.leftMarginLabel.Location = new System.Drawing.Point(8, 16);
    this.leftMarginLabel.Name = StringTable.Get(23801462);
    this.leftMarginLabel.Size = new System.Drawing.Size(226, 20);
    this.leftMarginLabel.TabIndex = 0;
    this.leftMarginLabel.Text = StringTable.Get(23801451);
    this.leftMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // verticalMarginGroupBox
    this.verticalMarginGroupBox.Controls.Add(this.bottomMarginComboBox);
    this.verticalMarginGroupBox.Controls.Add(this.topMarginComboBox);
    this.verticalMarginGroupBox.Controls.Add(this.bottomMarginLabel);
    this.verticalMarginGroupBox.Controls.Add(this.topMarginLabel);
    this.verticalMarginGroupBox.Location = new System.Drawing.Point(254, 72);
    this.verticalMarginGroupBox.Name = StringTable.Get(23801410);
    this.verticalMarginGroupBox.Size = new System.Drawing.Size(242, 108);
    this.verticalMarginGroupBox.TabIndex = 2;
    this.verticalMarginGroupBox.TabStop = false;
    this.verticalMarginGroupBox.Text = StringTable.Get(23801779);
    // bottomMarginComboBox
    this.bottomMarginComboBox.FormattingEnabled = true;
    this.bottomMarginComboBox.Location = new System.Drawing.Point(8, 80);
    this.bottomMarginComboBox.Name = StringTable.Get(23801752);
    this.bottomMarginComboBox.Size = new System.Drawing.Size(72, 20);
    this.bottomMarginComboBox.TabIndex = 3;
    // topMarginComboBox
    this.topMarginComboBox.FormattingEnabled = true;
    this.topMarginComboBox.Location = new System.Drawing.Point(8, 36);
    this.topMarginComboBox.Name = StringTable.Get(23801855);
    this.topMarginComboBox.Size = new System.Drawing.Size(72, 20);
    this.topMarginComboBox.TabIndex = 1;
    // bottomMarginLabel
    this.bottomMarginLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.bottomMarginLabel.Location = new System.Drawing.Point(8, 60);
    this.bottomMarginLabel.Name = StringTable.Get(23801821);
    this.bottomMarginLabel.Size = new System.Drawing.Size(226, 20);
    this.bottomMarginLabel.TabIndex = 2;
    this.bottomMarginLabel.Text = StringTable.Get(23801810);
    this.bottomMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // topMarginLabel
    this.topMarginLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.topMarginLabel.Location = new System.Drawing.Point(8, 16);
    this.topMarginLabel.Name = StringTable.Get(23801641);
    this.topMarginLabel.Size = new System.Drawing.Size(226, 20);
    this.topMarginLabel.TabIndex = 0;
    this.topMarginLabel.Text = StringTable.Get(23801630);
    this.topMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // fontTabPage
    this.fontTabPage.Controls.Add(this.displayFontGroupBox);
    this.fontTabPage.Controls.Add(this.headerFontGroupBox);
    this.fontTabPage.Location = new System.Drawing.Point(4, 28);
    this.fontTabPage.Name = StringTable.Get(23801717);
    this.fontTabPage.Padding = new System.Windows.Forms.Padding(3);
    this.fontTabPage.Size = new System.Drawing.Size(504, 382);
    this.fontTabPage.TabIndex = 1;
    this.fontTabPage.Text = StringTable.Get(23801703);
    this.fontTabPage.UseVisualStyleBackColor = true;
    // displayFontGroupBox
    this.displayFontGroupBox.Controls.Add(this.displayFontLabel);
    this.displayFontGroupBox.Controls.Add(this.displayFontPicker);
    this.displayFontGroupBox.Controls.Add(this.displayFontPreview);
    this.displayFontGroupBox.Location = new System.Drawing.Point(4, 156);
    this.displayFontGroupBox.Name = StringTable.Get(23801682);
    this.displayFontGroupBox.Size = new System.Drawing.Size(492, 148);
    this.displayFontGroupBox.TabIndex = 3;
    this.displayFontGroupBox.TabStop = false;
    this.displayFontGroupBox.Text = StringTable.Get(23809314);
    // itemSpacingGroupBox
    this.itemSpacingGroupBox.Controls.Add(this.itemSpacingComboBox);
    this.itemSpacingGroupBox.Controls.Add(this.itemSpacingLabel);
    this.itemSpacingGroupBox.Location = new System.Drawing.Point(4, 4);
    this.itemSpacingGroupBox.Name = StringTable.Get(23801666);
    this.itemSpacingGroupBox.Size = new System.Drawing.Size(492, 64);
    this.itemSpacingGroupBox.TabIndex = 0;
    this.itemSpacingGroupBox.TabStop = false;
    this.itemSpacingGroupBox.Text = StringTable.Get(23801011);
    // itemSpacingComboBox
    this.itemSpacingComboBox.FormattingEnabled = true;
    this.itemSpacingComboBox.Location = new System.Drawing.Point(8, 36);
    this.itemSpacingComboBox.Name = StringTable.Get(23800980);
    this.itemSpacingComboBox.Size = new System.Drawing.Size(72, 20);
    this.itemSpacingComboBox.TabIndex = 1;
    // itemSpacingLabel
    this.itemSpacingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)  
          | System.Windows.Forms.AnchorStyles.Right)));
    this.itemSpacingLabel.Location = new System.Drawing.Point(8, 16);
    this.itemSpacingLabel.Name = StringTable.Get(23800962);
    this.itemSpacingLabel.Size = new System.Drawing.Size(476, 20);
    this.itemSpacingLabel.TabIndex = 0;
    this.itemSpacingLabel.Text = StringTable.Get(23801072);
    this.itemSpacingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // OptionsForm
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(521, 466);
    this.Controls.Add(this.tabControl);
    HelpProvider.SetHelpNavigator(this,System.Windows.Forms.HelpNavigator.TableOfContents);
    this.Name = StringTable.Get(23801033);
    HelpProvider.SetShowHelp(this,true);
    this.Text = StringTable.Get(23801033);
    this.Controls.SetChildIndex(this.okButton, 0);
    this.Controls.SetChildIndex(this.cancelButton, 0);
    this.Controls.SetChildIndex(this.buttonSeparator, 0);
    this.Controls.SetChildIndex(this.tabControl, 0);
    this.headerFontGroupBox.ResumeLayout(false);
    this.tabControl.ResumeLayout(false);
    this.generalTabPage.ResumeLayout(false);
    this.startupGroupBox.ResumeLayout(false);
    this.startupModeGroupBox.ResumeLayout(false);
    this.storageGroupBox.ResumeLayout(false);
    this.storageGroupBox.PerformLayout();
    this.folderGroupBox.ResumeLayout(false);
    this.folderGroupBox.PerformLayout();
    this.fileGroupBox.ResumeLayout(false);
    this.fileGroupBox.PerformLayout();
    this.listTabPage.ResumeLayout(false);
    this.groupingGroupBox.ResumeLayout(false);
    this.layoutGroupBox.ResumeLayout(false);
    this.listOptionsGroupBox.ResumeLayout(false);
    this.spacingTabPage.ResumeLayout(false);
    this.spacingYGroupBox.ResumeLayout(false);
    this.spacingXGroupBox.ResumeLayout(false);
    this.horizontalMarginGroupBox.ResumeLayout(false);
    this.verticalMarginGroupBox.ResumeLayout(false);
    this.fontTabPage.ResumeLayout(false);
    this.displayFontGroupBox.ResumeLayout(false);
    this.itemSpacingGroupBox.ResumeLayout(false);
    this.ResumeLayout(false);
}
}
#pragma warning restore 1591
