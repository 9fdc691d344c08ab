/*
 * Provides a resizable tool window that hosts a tree editor control, passes on three of the
 * editor's events to its own subscribers, and exposes the editor's state through properties.
 * Subscribers register through Add/Remove method pairs that update the delegate fields without
 * locks. The property getters read the current value from the editor and cache it in a field, and
 * the setters cache the value and push it to the editor. When the user closes the window it only
 * hides, so the same instance and its state can be shown again.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;

public sealed class TreeToolWindow : FormBase
{
	System.ComponentModel.IContainer components;
	private TreeEditorControl2 treeEditor;
	private EventHandler selectedHandler;
	private EventHandler refreshedHandler;
	private EventHandler committedHandler;
	private Form ownerForm;
	private DataTable data;
	private string caption;
	private bool autoExpand;
	private string searchText;
	public TreeToolWindow()
	{
		InitializeComponent();
		Text = StringTable.GetString(23802043);
		// With a manual start position, the caller is responsible for setting Location.
		StartPosition = FormStartPosition.Manual;
		ShowInTaskbar = false;
		ShowIcon = false;
		FormBorderStyle = FormBorderStyle.SizableToolWindow;
		treeEditor.Dock = DockStyle.Fill;
		// The editor's starting, finished and changed events map to the selected, refreshed and
		// committed handlers respectively.
		treeEditor.AddStarting(OnEditorStarting);
		treeEditor.AddFinished(OnEditorFinished);
		treeEditor.AddChanged(OnEditorChanged);
		FormClosing += HandleFormClosing;
		Shown += HandleShown;
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && components is object) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent()
	{
		treeEditor = new TreeEditorControl2();
		SuspendLayout();
		this.treeEditor.Location = new System.Drawing.Point(8, 12);
		this.treeEditor.Name = StringTable.GetString(23841716);
		this.treeEditor.Size = new System.Drawing.Size(240, 208);
		this.treeEditor.TabIndex = 5;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(292, 266);
		this.Controls.Add(this.treeEditor);
		this.Name = StringTable.GetString(23841694);
		this.Text = StringTable.GetString(23841664);
		this.Controls.SetChildIndex(this.treeEditor, 0);
		this.ResumeLayout(false);
		PerformLayout();
	}
	/// <summary>
	/// Subscribers receive the window as sender, not the editor; with no subscribers nothing
	/// happens.
	/// </summary>
	private void OnEditorStarting(object sender, System.EventArgs e)
	{
		if (selectedHandler is object) {
			selectedHandler(this, e);
		}
	}
	private void OnEditorFinished(object sender, System.EventArgs e)
	{
		if (refreshedHandler is object) {
			refreshedHandler(this, e);
		}
	}
	private void OnEditorChanged(object sender, System.EventArgs e)
	{
		if (committedHandler is object) {
			committedHandler(this, e);
		}
	}
	/// <summary>
	/// Builds the combined delegate and swaps it in only if the field still holds the value it
	/// started from; if another thread changed the field in between, CompareExchange returns that
	/// newer value and the loop retries with it. The other five Add/Remove methods use the same
	/// pattern.
	/// </summary>
	internal void AddSelectedHandler(EventHandler handler)
	{
		EventHandler current = selectedHandler;
		EventHandler previous;
		do {
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref selectedHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}
	/// <summary>
	/// If the handler is not subscribed, Delegate.Remove returns the same delegate, so the swap
	/// succeeds and the field is unchanged.
	/// </summary>
	internal void RemoveSelectedHandler(EventHandler handler)
	{
		EventHandler current = selectedHandler;
		EventHandler previous;
		do {
			previous = current;
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref selectedHandler, remaining, previous);
		} while (!ReferenceEquals(current, previous));
	}
	internal void AddRefreshedHandler(EventHandler handler)
	{
		EventHandler current = refreshedHandler;
		EventHandler previous;
		do {
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref refreshedHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}
	internal void RemoveRefreshedHandler(EventHandler handler)
	{
		EventHandler current = refreshedHandler;
		EventHandler previous;
		do {
			previous = current;
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref refreshedHandler, remaining, previous);
		} while (!ReferenceEquals(current, previous));
	}
	internal void AddCommittedHandler(EventHandler handler)
	{
		EventHandler current = committedHandler;
		EventHandler previous;
		do {
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref committedHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}
	internal void RemoveCommittedHandler(EventHandler handler)
	{
		EventHandler current = committedHandler;
		EventHandler previous;
		do {
			previous = current;
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref committedHandler, remaining, previous);
		} while (!ReferenceEquals(current, previous));
	}
	internal Form OwnerForm
	{
		get { return ownerForm; }
		set { ownerForm = value; }
	}
	internal DataTable Data
	{
		get
		{
			// Each read takes the editor's current table, so the result reflects edits made in the
			// window.
			data = treeEditor.GetDataTable();
			return data;
		}
		set
		{
			data = value;
			treeEditor.SetDataTable(data);
		}
	}
	internal string Caption
	{
		get
		{
			// Returns the currently selected path, which may differ from the last value set.
			caption = treeEditor.GetSelectedPath();
			return caption;
		}
		set
		{
			caption = value;
			treeEditor.SelectPath(caption);
		}
	}
	internal bool AutoExpand
	{
		get
		{
			// Reflects whether the editor's root is expanded at this moment.
			autoExpand = treeEditor.IsRootExpanded();
			return autoExpand;
		}
		set
		{
			autoExpand = value;
			treeEditor.SetRootExpanded(autoExpand);
		}
	}
	internal string SearchText
	{
		get
		{
			// Reads and writes the text of the editor's root.
			searchText = treeEditor.GetRootText();
			return searchText;
		}
		set
		{
			searchText = value;
			treeEditor.SetRootText(searchText);
		}
	}
	internal TreeView NodeTree
	{
		get { return treeEditor.GetTreeView(); }
	}
	private void HandleShown(object sender, System.EventArgs e)
	{
		// Applies the cached caption again when the form is first displayed.
		treeEditor.SelectPath(caption);
	}
	private void HandleFormClosing(object sender, FormClosingEventArgs e)
	{
		// Only user closes are turned into hides; closes for other reasons, such as application
		// exit, still close the form.
		if (e.CloseReason == CloseReason.UserClosing) {
			e.Cancel = true;
			Hide();
		}
	}
}
