/*
 * Lets the user build a list of applications by name and executable path, backed by a DataTable.
 * SetTable stores the caller's table and fills the list view from a copy of it. While the capture
 * toggle is on, a timer adds each newly seen foreground program from another process to that copy
 * and to the list. CanConfirm swaps the copy in, so GetTable returns the edited rows only after
 * confirming. Each list item's Tag holds its DataRow.
 */
#pragma warning disable 612, 618
public sealed class ActiveWindowForm : OkCancelDialog {

	private System.Data.DataTable workingTable;
	private System.IntPtr lastWindowHandle;
	private System.Data.DataTable table;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label instructionLabel;
	private System.Windows.Forms.CheckBox captureCheckBox;
	private System.Windows.Forms.Label listLabel;
	private CheckableListView applicationListView;
	private System.Windows.Forms.Button checkAllButton;
	private System.Windows.Forms.Button uncheckAllButton;
	private System.Windows.Forms.Button removeButton;
	private DelayedToolTip toolTip;
	private System.Windows.Forms.ImageList imageList;
	private System.Windows.Forms.ColumnHeader nameColumn;
	private System.Windows.Forms.ColumnHeader pathColumn;
	private System.Windows.Forms.Label hintLabel;
	private System.Windows.Forms.Timer pollTimer;

	public ActiveWindowForm() {
		InitializeComponent();
		// Keeps the dialog above the other windows the user switches to while capturing.
		this.TopMost = true;
		this.Text = StringTable.GetString(23801341);
		this.captureCheckBox.Image = this.imageList.Images[StringTable.GetString(23801316)];
		this.checkAllButton.Image = this.imageList.Images[StringTable.GetString(23806491)];
		this.uncheckAllButton.Image = this.imageList.Images[StringTable.GetString(23806476)];
		this.removeButton.Image = this.imageList.Images[StringTable.GetString(23806502)];
		this.toolTip.SetToolTip(this.captureCheckBox, StringTable.GetString(23801310));
		this.toolTip.SetToolTip(this.checkAllButton, StringTable.GetString(23805995));
		this.toolTip.SetToolTip(this.uncheckAllButton, StringTable.GetString(23806070));
		this.toolTip.SetToolTip(this.removeButton, StringTable.GetString(23806198));
		captureCheckBox.CheckedChanged += new System.EventHandler(this.OnCaptureCheckedChanged);
		checkAllButton.Click += new System.EventHandler(this.OnCheckAllClick);
		uncheckAllButton.Click += new System.EventHandler(this.OnUncheckAllClick);
		removeButton.Click += new System.EventHandler(this.OnRemoveClick);
		pollTimer.Tick += new System.EventHandler(this.OnPollTimerTick);
		this.applicationListView.SelectedIndexChanged += new System.EventHandler(this.OnListSelectionChanged);
		this.removeButton.Enabled = false;
	}

	private void OnListSelectionChanged(object sender, System.EventArgs e) {
		if (this.applicationListView.SelectedItems.Count == 0) {
			this.removeButton.Enabled = false;
			return;
		}
		this.removeButton.Enabled = true;
	}

	/// <summary>
	/// Skips the tick when the foreground window is this dialog, no window, or another window of
	/// this same process, or when its executable path is already in the working table. Otherwise it
	/// adds a row and a checked list item tagged with that row. For example, switching to an editor
	/// adds one row, and switching back to it later adds nothing.
	/// </summary>
	private void OnPollTimerTick(object sender, System.EventArgs e) {
		if (this.DesignMode) {
			return;
		}
		try {
			System.IntPtr foregroundHandle = NativeWindows.GetForegroundWindowHandle();
			if (foregroundHandle == this.Handle) {
				return;
			}
			if (foregroundHandle == System.IntPtr.Zero) {
				return;
			}
			System.Diagnostics.Process foregroundProcess = NativeWindows.GetWindowOwnerProcess(foregroundHandle);
			System.Diagnostics.Process ownProcess = NativeWindows.GetWindowOwnerProcess(this.Handle);
			int foregroundId = foregroundProcess.Id;
			int ownId = ownProcess.Id;
			if (foregroundId == ownId) {
				return;
			}
			this.lastWindowHandle = foregroundHandle;
			string processName = foregroundProcess.ProcessName;
			_ = ownProcess.ProcessName;
			string fileName = foregroundProcess.MainModule.FileName;
			_ = ownProcess.MainModule.FileName;
			foregroundProcess.Dispose();
			ownProcess.Dispose();
			// Doubling single quotes escapes them inside the quoted literal of the DataTable
			// filter, so a path containing an apostrophe still forms a valid expression.
			System.Data.DataRow[] matches = this.workingTable.Select(SettingsData.SettingValue + StringTable.GetString(23801297) + fileName.Replace("'", "''") + StringTable.GetString(23812828));
			if (0 < matches.Length) {
				return;
			}
			System.Data.DataRow row = this.workingTable.NewRow();
			row[SettingsData.SettingName] = processName;
			row[SettingsData.SettingValue] = fileName;
			this.workingTable.Rows.Add(row);
			this.applicationListView.AddItem(true, processName, fileName).Tag = row;
			this.applicationListView.AutoResizeColumns(System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
		} catch (System.Exception ex) {
			_ = ex.Message;
		}
	}

	internal System.Data.DataTable GetTable() {
		return this.table;
	}

	/// <summary>
	/// value must not be null, since Copy is called on it. The list shows the copy, so edits stay
	/// out of the caller's table until CanConfirm.
	/// </summary>
	internal void SetTable(System.Data.DataTable value) {
		this.table = value;
		this.workingTable = this.table.Copy();
		this.FillList();
	}

	private void OnCaptureCheckedChanged(object sender, System.EventArgs e) {
		// The toggle starts and stops polling and swaps its image and tooltip. Unchecking restores
		// the ones set in the constructor.
		if (this.captureCheckBox.Checked) {
			this.lastWindowHandle = System.IntPtr.Zero;
			this.pollTimer.Start();
			this.captureCheckBox.Image = this.imageList.Images[StringTable.GetString(23797155)];
			this.toolTip.SetToolTip(this.captureCheckBox, StringTable.GetString(23801290));
			return;
		}
		this.pollTimer.Stop();
		this.captureCheckBox.Image = this.imageList.Images[StringTable.GetString(23801316)];
		this.toolTip.SetToolTip(this.captureCheckBox, StringTable.GetString(23801310));
	}

	private void OnCheckAllClick(object sender, System.EventArgs e) {
		this.applicationListView.CheckAll();
	}

	private void OnUncheckAllClick(object sender, System.EventArgs e) {
		this.applicationListView.UncheckAll();
	}

	private void OnRemoveClick(object sender, System.EventArgs e) {
		if (this.applicationListView.SelectedItems.Count == 0) {
			return;
		}
		// MultiSelect is false, so the first selected item is the only one.
		System.Windows.Forms.ListViewItem item = this.applicationListView.SelectedItems[0];
		this.applicationListView.RemoveItem(item, true);
	}

	/// <summary>
	/// Replaces the stored table with the working copy so the caller sees the edits, and it never
	/// refuses.
	/// </summary>
	protected override bool CanConfirm() {
		this.table = this.workingTable;
		return true;
	}

	private void FillList() {
		try {
			// EndUpdate is in finally so redrawing resumes even if reading a row throws. Clearing
			// first keeps a second SetTable call from duplicating items.
			this.applicationListView.BeginUpdate();
			this.applicationListView.Items.Clear();
			for (int i = 0; i < this.workingTable.Rows.Count; i++) {
				System.Data.DataRow row = this.workingTable.Rows[i];
				string name = row[SettingsData.SettingName].ToString();
				string path = row[SettingsData.SettingValue].ToString();
				System.Windows.Forms.ListViewItem item = this.applicationListView.AddItem(false, name, path);
				item.Tag = row;
			}
			this.applicationListView.AutoResizeColumns(System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
		} finally {
			this.applicationListView.EndUpdate();
		}
	}

	protected override void Dispose(bool disposing) {
		if (disposing && this.components != null) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The image keys assigned by position here are the names the constructor and capture handler
	/// look up.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveWindowForm));
		this.instructionLabel = new System.Windows.Forms.Label();
		this.captureCheckBox = new System.Windows.Forms.CheckBox();
		this.listLabel = new System.Windows.Forms.Label();
		this.applicationListView = new CheckableListView();
		this.nameColumn = new System.Windows.Forms.ColumnHeader();
		this.pathColumn = new System.Windows.Forms.ColumnHeader();
		this.checkAllButton = new System.Windows.Forms.Button();
		this.uncheckAllButton = new System.Windows.Forms.Button();
		this.removeButton = new System.Windows.Forms.Button();
		this.toolTip = new DelayedToolTip();
		this.imageList = new System.Windows.Forms.ImageList(this.components);
		this.hintLabel = new System.Windows.Forms.Label();
		this.pollTimer = new System.Windows.Forms.Timer(this.components);
		this.SuspendLayout();
		this.cancelButton.Location = new System.Drawing.Point(467, 444);
		this.cancelButton.TabIndex = 10;
		this.okButton.Location = new System.Drawing.Point(8, 444);
		this.okButton.TabIndex = 9;
		this.buttonSeparator.Location = new System.Drawing.Point(4, 436);
		this.buttonSeparator.Size = new System.Drawing.Size(547, 2);
		this.buttonSeparator.TabIndex = 8;
		this.instructionLabel.Location = new System.Drawing.Point(48, 8);
		this.instructionLabel.Name = StringTable.GetString(23808268);
		this.instructionLabel.Size = new System.Drawing.Size(500, 16);
		this.instructionLabel.TabIndex = 1;
		this.instructionLabel.Text = StringTable.GetString(23801149);
		this.instructionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.captureCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
		this.captureCheckBox.Location = new System.Drawing.Point(12, 12);
		this.captureCheckBox.Name = StringTable.GetString(23801174);
		this.captureCheckBox.Size = new System.Drawing.Size(28, 28);
		this.captureCheckBox.TabIndex = 0;
		this.captureCheckBox.UseVisualStyleBackColor = true;
		this.listLabel.Location = new System.Drawing.Point(8, 56);
		this.listLabel.Name = StringTable.GetString(23817855);
		this.listLabel.Size = new System.Drawing.Size(396, 20);
		this.listLabel.TabIndex = 3;
		this.listLabel.Text = StringTable.GetString(23801158);
		this.listLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.applicationListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.nameColumn,
			this.pathColumn});
		this.applicationListView.FullRowSelect = true;
		this.applicationListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.applicationListView.HideSelection = false;
		this.applicationListView.Location = new System.Drawing.Point(8, 76);
		this.applicationListView.SetMinimumColumnWidth(70);
		this.applicationListView.MultiSelect = false;
		this.applicationListView.Name = StringTable.GetString(23810326);
		this.applicationListView.Size = new System.Drawing.Size(508, 352);
		this.applicationListView.TabIndex = 4;
		this.applicationListView.UseCompatibleStateImageBehavior = false;
		this.applicationListView.View = System.Windows.Forms.View.Details;
		this.nameColumn.Text = StringTable.GetString(23806995);
		this.pathColumn.Text = StringTable.GetString(23798437);
		this.checkAllButton.Location = new System.Drawing.Point(520, 212);
		this.checkAllButton.Name = StringTable.GetString(23796706);
		this.checkAllButton.Size = new System.Drawing.Size(28, 28);
		this.checkAllButton.TabIndex = 5;
		this.checkAllButton.UseVisualStyleBackColor = true;
		this.uncheckAllButton.Location = new System.Drawing.Point(520, 268);
		this.uncheckAllButton.Name = StringTable.GetString(23796716);
		this.uncheckAllButton.Size = new System.Drawing.Size(28, 28);
		this.uncheckAllButton.TabIndex = 6;
		this.uncheckAllButton.UseVisualStyleBackColor = true;
		this.removeButton.Location = new System.Drawing.Point(520, 400);
		this.removeButton.Name = StringTable.GetString(23798424);
		this.removeButton.Size = new System.Drawing.Size(28, 28);
		this.removeButton.TabIndex = 7;
		this.removeButton.UseVisualStyleBackColor = true;
		this.toolTip.AutoPopDelay = 5000;
		this.toolTip.InitialDelay = 500;
		this.toolTip.ReshowDelay = 100;
		this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.GetString(23809775))));
		this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList.Images.SetKeyName(0, StringTable.GetString(23806502));
		this.imageList.Images.SetKeyName(1, StringTable.GetString(23798408));
		this.imageList.Images.SetKeyName(2, StringTable.GetString(23806476));
		this.imageList.Images.SetKeyName(3, StringTable.GetString(23798525));
		this.imageList.Images.SetKeyName(4, StringTable.GetString(23806491));
		this.imageList.Images.SetKeyName(5, StringTable.GetString(23801316));
		this.imageList.Images.SetKeyName(6, StringTable.GetString(23797155));
		this.hintLabel.Location = new System.Drawing.Point(48, 28);
		this.hintLabel.Name = StringTable.GetString(23817829);
		this.hintLabel.Size = new System.Drawing.Size(500, 16);
		this.hintLabel.TabIndex = 2;
		this.hintLabel.Text = StringTable.GetString(23798519);
		this.hintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(555, 480);
		this.Controls.Add(this.hintLabel);
		this.Controls.Add(this.removeButton);
		this.Controls.Add(this.uncheckAllButton);
		this.Controls.Add(this.checkAllButton);
		this.Controls.Add(this.applicationListView);
		this.Controls.Add(this.listLabel);
		this.Controls.Add(this.instructionLabel);
		this.Controls.Add(this.captureCheckBox);
		HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
		this.Name = StringTable.GetString(23798318);
		HelpProvider.SetShowHelp(this, true);
		this.Text = StringTable.GetString(23798318);
		this.Controls.SetChildIndex(this.captureCheckBox, 0);
		this.Controls.SetChildIndex(this.instructionLabel, 0);
		this.Controls.SetChildIndex(this.okButton, 0);
		this.Controls.SetChildIndex(this.cancelButton, 0);
		this.Controls.SetChildIndex(this.buttonSeparator, 0);
		this.Controls.SetChildIndex(this.listLabel, 0);
		this.Controls.SetChildIndex(this.applicationListView, 0);
		this.Controls.SetChildIndex(this.checkAllButton, 0);
		this.Controls.SetChildIndex(this.uncheckAllButton, 0);
		this.Controls.SetChildIndex(this.removeButton, 0);
		this.Controls.SetChildIndex(this.hintLabel, 0);
		this.ResumeLayout(false);

	}

}
#pragma warning restore 612, 618
