/*
 * Defines a narrow docked side panel that toggles between a collapsed strip and an expanded entry
 * browser with a detail box. The toggle label flips the width, re-docks the form horizontally,
 * enables the browser and raises the expanded or collapsed handlers. Two grip labels share one
 * drag state to move the form vertically only. The magenta top and bottom strips match
 * TransparencyKey, so they are drawn see-through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class FloatingPanelForm : FloatingFormBase
{
	private System.ComponentModel.IContainer components;

	private GradientPanel2 gradientPanel;

	private Panel bottomPanel;

	private Panel topPanel;

	private Label toggleLabel;

	private EntryBrowserControl entryBrowser;

	private Label secondHintLabel;

	private Label firstHintLabel;

	private Label titleLabel;

	private Label detailLabel;

	private TextBox detailTextBox;

	private SeparatorLine separatorLine;

	private DelayedToolTip toolTip;

	private Label lowerGrip;

	private Label upperGrip;

	private ImageList imageList;

	/// <summary>
	/// Multicast handlers raised by OnToggleClick after the state flip, and changed only through
	/// the Add and Remove methods below.
	/// </summary>
	private EventHandler expandedHandler;

	private EventHandler collapsedHandler;

	private bool pinned;

	/// <summary>
	/// Shared by both grips. A press on either grip starts a drag that either grip's move handler
	/// will continue.
	/// </summary>
	private bool dragging;

	private Point dragStart;

	private TreeView treeView;

	private bool autoShow;

	private int treeIndex;

	public FloatingPanelForm()
	{
		InitializeComponent();
		// The form starts collapsed. Width must be set before GetDockLocation, because the dock
		// position depends on it. Only Left is taken from the result, since Top keeps DefaultTop.
		Top = FloatingFormBase.DefaultTop;
		Height = FloatingFormBase.DefaultHeight;
		Width = FloatingFormBase.CollapsedWidth;
		topPanel.BackColor = System.Drawing.Color.Magenta;
		bottomPanel.BackColor = System.Drawing.Color.Magenta;
		TransparencyKey = System.Drawing.Color.Magenta;
		System.Drawing.Point location = FloatingFormBase.GetDockLocation(Width, Height, FloatingFormBase.DockOffsetX, FloatingFormBase.DockOffsetY);
		Left = location.X;
		toggleLabel.Cursor = Cursors.Hand;
		toggleLabel.Click += OnToggleClick;
		detailTextBox.Multiline = true;
		detailTextBox.WordWrap = false;
		detailTextBox.ReadOnly = true;
		detailTextBox.ScrollBars = ScrollBars.Both;
		toolTip.SetToolTip(toggleLabel, StringTable.Get(23842426));
		toolTip.SetToolTip(upperGrip, StringTable.Get(23841632));
		toolTip.SetToolTip(lowerGrip, StringTable.Get(23841632));
		toolTip.SetToolTip(entryBrowser.ItemList(), StringTable.Get(23797195));
		toolTip.SetToolTip(firstHintLabel, StringTable.Get(23797195));
		toolTip.SetToolTip(secondHintLabel, StringTable.Get(23797195));
		entryBrowser.Enabled = false;
		detailTextBox.Enabled = false;
		entryBrowser.DetailBox(detailTextBox);
		pinned = false;
		autoShow = false;
		entryBrowser.AddCopyRequested(new EventHandler(OnCopyRequested));
		toggleLabel.Image = imageList.Images[StringTable.Get(23821386)];
		upperGrip.MouseDown += OnUpperGripMouseDown;
		upperGrip.MouseMove += OnUpperGripMouseMove;
		upperGrip.MouseUp += OnUpperGripMouseUp;
		lowerGrip.MouseDown += OnLowerGripMouseDown;
		lowerGrip.MouseMove += OnLowerGripMouseMove;
		lowerGrip.MouseUp += OnLowerGripMouseUp;
		topPanel.MouseMove += OnPanelMouseMove;
		bottomPanel.MouseMove += OnPanelMouseMove;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and lays out the child controls. The constructor runs afterwards and overrides some
	/// of these settings, e.g. detailTextBox.ScrollBars becomes Both and WordWrap is turned off.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloatingPanelForm));
		gradientPanel = new GradientPanel2();
		lowerGrip = new System.Windows.Forms.Label();
		upperGrip = new System.Windows.Forms.Label();
		separatorLine = new SeparatorLine();
		detailLabel = new System.Windows.Forms.Label();
		detailTextBox = new System.Windows.Forms.TextBox();
		secondHintLabel = new System.Windows.Forms.Label();
		firstHintLabel = new System.Windows.Forms.Label();
		titleLabel = new System.Windows.Forms.Label();
		entryBrowser = new EntryBrowserControl();
		toggleLabel = new System.Windows.Forms.Label();
		bottomPanel = new System.Windows.Forms.Panel();
		topPanel = new System.Windows.Forms.Panel();
		toolTip = new DelayedToolTip();
		imageList = new System.Windows.Forms.ImageList(components);
		gradientPanel.SuspendLayout();
		SuspendLayout();
		gradientPanel.Controls.Add(lowerGrip);
		gradientPanel.Controls.Add(upperGrip);
		gradientPanel.Controls.Add(separatorLine);
		gradientPanel.Controls.Add(detailLabel);
		gradientPanel.Controls.Add(detailTextBox);
		gradientPanel.Controls.Add(secondHintLabel);
		gradientPanel.Controls.Add(firstHintLabel);
		gradientPanel.Controls.Add(titleLabel);
		gradientPanel.Controls.Add(entryBrowser);
		gradientPanel.Controls.Add(toggleLabel);
		gradientPanel.Controls.Add(bottomPanel);
		gradientPanel.Controls.Add(topPanel);
		gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		gradientPanel.GradientEndColor = System.Drawing.Color.FromArgb(234, 255, 246);
		gradientPanel.Location = new System.Drawing.Point(0, 0);
		gradientPanel.Name = StringTable.Get(23841021);
		gradientPanel.ShowInnerBorder = false;
		gradientPanel.ShowOuterBorder = false;
		gradientPanel.Size = new System.Drawing.Size(240, 480);
		gradientPanel.GradientStartColor = System.Drawing.Color.FromArgb(173, 255, 221);
		gradientPanel.TabIndex = 0;
		lowerGrip.BackColor = System.Drawing.Color.Transparent;
		lowerGrip.Cursor = System.Windows.Forms.Cursors.HSplit;
		lowerGrip.Font = new System.Drawing.Font(StringTable.Get(23808642), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)128);
		lowerGrip.Location = new System.Drawing.Point(0, 116);
		lowerGrip.Name = StringTable.Get(23841006);
		lowerGrip.Size = new System.Drawing.Size(16, 8);
		lowerGrip.TabIndex = 11;
		lowerGrip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		upperGrip.BackColor = System.Drawing.Color.Transparent;
		upperGrip.Cursor = System.Windows.Forms.Cursors.HSplit;
		upperGrip.Font = new System.Drawing.Font(StringTable.Get(23808642), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)128);
		upperGrip.Location = new System.Drawing.Point(0, 52);
		upperGrip.Name = StringTable.Get(23840990);
		upperGrip.Size = new System.Drawing.Size(16, 8);
		upperGrip.TabIndex = 10;
		upperGrip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		separatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		separatorLine.Location = new System.Drawing.Point(24, 336);
		separatorLine.Name = StringTable.Get(23807066);
		separatorLine.Size = new System.Drawing.Size(209, 2);
		separatorLine.TabIndex = 5;
		separatorLine.TabStop = false;
		detailLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		detailLabel.BackColor = System.Drawing.Color.Transparent;
		detailLabel.Location = new System.Drawing.Point(24, 344);
		detailLabel.Name = StringTable.Get(23817829);
		detailLabel.Size = new System.Drawing.Size(209, 16);
		detailLabel.TabIndex = 6;
		detailLabel.Text = StringTable.Get(23842387);
		detailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		detailTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		detailTextBox.Location = new System.Drawing.Point(24, 360);
		detailTextBox.Multiline = true;
		detailTextBox.Name = StringTable.Get(23795904);
		detailTextBox.ReadOnly = true;
		detailTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		detailTextBox.Size = new System.Drawing.Size(209, 112);
		detailTextBox.TabIndex = 7;
		secondHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		secondHintLabel.BackColor = System.Drawing.Color.Transparent;
		secondHintLabel.Location = new System.Drawing.Point(24, 314);
		secondHintLabel.Name = StringTable.Get(23817855);
		secondHintLabel.Size = new System.Drawing.Size(207, 16);
		secondHintLabel.TabIndex = 4;
		secondHintLabel.Text = StringTable.Get(23840831);
		secondHintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		firstHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		firstHintLabel.BackColor = System.Drawing.Color.Transparent;
		firstHintLabel.Location = new System.Drawing.Point(24, 296);
		firstHintLabel.Name = StringTable.Get(23808268);
		firstHintLabel.Size = new System.Drawing.Size(207, 16);
		firstHintLabel.TabIndex = 3;
		firstHintLabel.Text = StringTable.Get(23842740);
		firstHintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		titleLabel.BackColor = System.Drawing.Color.Transparent;
		titleLabel.Location = new System.Drawing.Point(24, 6);
		titleLabel.Name = StringTable.Get(23816351);
		titleLabel.Size = new System.Drawing.Size(120, 16);
		titleLabel.TabIndex = 1;
		titleLabel.Text = StringTable.Get(23842705);
		titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		entryBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		entryBrowser.Location = new System.Drawing.Point(24, 28);
		entryBrowser.Name = StringTable.Get(23794330);
		entryBrowser.Size = new System.Drawing.Size(209, 264);
		entryBrowser.TabIndex = 2;
		toggleLabel.BackColor = System.Drawing.Color.Transparent;
		toggleLabel.Font = new System.Drawing.Font(StringTable.Get(23808642), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)128);
		toggleLabel.Location = new System.Drawing.Point(0, 60);
		toggleLabel.Name = StringTable.Get(23840852);
		toggleLabel.Size = new System.Drawing.Size(16, 56);
		toggleLabel.TabIndex = 0;
		toggleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		bottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left))));
		bottomPanel.Location = new System.Drawing.Point(0, 124);
		bottomPanel.Name = StringTable.Get(23808523);
		bottomPanel.Size = new System.Drawing.Size(16, 356);
		bottomPanel.TabIndex = 5;
		topPanel.Location = new System.Drawing.Point(0, 0);
		topPanel.Name = StringTable.Get(23808614);
		topPanel.Size = new System.Drawing.Size(16, 52);
		topPanel.TabIndex = 4;
		toolTip.AutoPopDelay = 5000;
		toolTip.InitialDelay = 500;
		toolTip.ReshowDelay = 100;
		imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.Get(23809775)));
		imageList.TransparentColor = System.Drawing.Color.Transparent;
		imageList.Images.SetKeyName(0, StringTable.Get(23806476));
		imageList.Images.SetKeyName(1, StringTable.Get(23821386));
		imageList.Images.SetKeyName(2, StringTable.Get(23821757));
		imageList.Images.SetKeyName(3, StringTable.Get(23806491));
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		ClientSize = new System.Drawing.Size(240, 480);
		Controls.Add(gradientPanel);
		HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
		Name = StringTable.Get(23842804);
		HelpProvider.SetShowHelp(this, true);
		gradientPanel.ResumeLayout(false);
		gradientPanel.PerformLayout();
		ResumeLayout(false);
	}

	private void OnPanelMouseMove(object sender, MouseEventArgs e)
	{
		// Repaints the whole form while the mouse moves over either see-through strip.
		Refresh();
	}

	private void ResetToolTips(object sender, EventArgs e)
	{
		toolTip.RemoveAll();
		toolTip.SetToolTip(toggleLabel, StringTable.Get(23842426));
		toolTip.SetToolTip(upperGrip, StringTable.Get(23841632));
		toolTip.SetToolTip(lowerGrip, StringTable.Get(23841632));
		toolTip.SetToolTip(entryBrowser.ItemList(), StringTable.Get(23797195));
		toolTip.SetToolTip(firstHintLabel, StringTable.Get(23797195));
		toolTip.SetToolTip(secondHintLabel, StringTable.Get(23797195));
	}

	/// <summary>
	/// Lock-free add. The combined delegate is stored only if the field still holds the value that
	/// was read. Otherwise the loop retries with the newer value, so concurrent adds or removes are
	/// not lost. The three methods below use the same loop.
	/// </summary>
	internal void AddExpandedHandler(EventHandler handler)
	{
		EventHandler eventHandler = expandedHandler;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)System.Delegate.Combine(eventHandler2, handler);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref expandedHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	internal void RemoveExpandedHandler(EventHandler handler)
	{
		EventHandler eventHandler = expandedHandler;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)System.Delegate.Remove(eventHandler2, handler);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref expandedHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	internal void AddCollapsedHandler(EventHandler handler)
	{
		EventHandler eventHandler = collapsedHandler;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)System.Delegate.Combine(eventHandler2, handler);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref collapsedHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	internal void RemoveCollapsedHandler(EventHandler handler)
	{
		EventHandler eventHandler = collapsedHandler;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)System.Delegate.Remove(eventHandler2, handler);
			eventHandler = System.Threading.Interlocked.CompareExchange(ref collapsedHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	protected internal bool IsPinned()
	{
		return pinned;
	}

	protected internal void SetPinned(bool value)
	{
		pinned = value;
	}

	private void OnUpperGripMouseDown(object sender, MouseEventArgs e)
	{
		if (MouseButtons.Left == e.Button)
		{
			// The press point is converted to screen coordinates, because the form itself moves
			// during the drag and client coordinates would shift with it.
			dragStart = new Point(e.X, e.Y);
			dragStart = PointToScreen(dragStart);
			dragging = true;
		}
	}

	private void OnUpperGripMouseMove(object sender, MouseEventArgs e)
	{
		if (MouseButtons.Left != e.Button)
		{
			return;
		}
		if (dragging)
		{
			Point current = new Point(e.X, e.Y);
			current = PointToScreen(current);
			if (dragStart != current)
			{
				// Moves the form by the vertical delta since the last event only. E.g. start Y 300
				// and current Y 310 raise Top by 10, then the start becomes 310, so the next event
				// measures from there.
				Top = Location.Y + current.Y - dragStart.Y;
				dragStart = current;
			}
		}
	}

	private void OnUpperGripMouseUp(object sender, MouseEventArgs e)
	{
		if (MouseButtons.Left == e.Button)
		{
			dragging = false;
		}
	}

	private void OnLowerGripMouseDown(object sender, MouseEventArgs e)
	{
		if (MouseButtons.Left == e.Button)
		{
			dragStart = new Point(e.X, e.Y);
			dragStart = PointToScreen(dragStart);
			dragging = true;
		}
	}

	private void OnLowerGripMouseMove(object sender, MouseEventArgs e)
	{
		if (MouseButtons.Left != e.Button)
		{
			return;
		}
		if (dragging)
		{
			Point current = new Point(e.X, e.Y);
			current = PointToScreen(current);
			if (dragStart != current)
			{
				Top = Location.Y + current.Y - dragStart.Y;
				dragStart = current;
			}
		}
	}

	private void OnLowerGripMouseUp(object sender, MouseEventArgs e)
	{
		if (MouseButtons.Left == e.Button)
		{
			dragging = false;
		}
	}

	private void OnToggleClick(object sender, EventArgs e)
	{
		// IsExpanded is read before SetExpanded flips it. An expanded form therefore gets the
		// collapsed width and image, and a collapsed one gets the expanded width and a rebuilt
		// list.
		TopMost = true;
		if (IsExpanded())
		{
			toggleLabel.Image = imageList.Images[StringTable.Get(23821386)];
			toolTip.SetToolTip(toggleLabel, StringTable.Get(23842778));
			Width = FloatingFormBase.CollapsedWidth;
		}
		else
		{
			toggleLabel.Image = imageList.Images[StringTable.Get(23821757)];
			toolTip.SetToolTip(toggleLabel, StringTable.Get(23842605));
			Width = FloatingFormBase.ExpandedWidth;
			ResetList();
			entryBrowser.ResizeColumns();
		}
		// Recomputed after the width change. When pinned, the pinned dock location is used
		// instead.
		Point location = FloatingFormBase.GetDockLocation(Width, Height, FloatingFormBase.DockOffsetX, FloatingFormBase.DockOffsetY);
		if (pinned)
		{
			location = FloatingFormBase.GetPinnedDockLocation(Width, Height, FloatingFormBase.DockOffsetX, FloatingFormBase.DockOffsetY);
		}
		Left = location.X;
		// The flip comes after the resize, so the enable, focus and event steps below all see the
		// new state.
		this.SetExpanded(!IsExpanded());
		entryBrowser.Enabled = IsExpanded();
		detailTextBox.Enabled = IsExpanded();
		if (entryBrowser.Enabled)
		{
			entryBrowser.Focus();
		}
		Refresh();
		// Expanded or collapsed handlers are raised only after the repaint.
		if (IsExpanded())
		{
			if (expandedHandler != null)
			{
				expandedHandler(this, e);
			}
		}
		else
		{
			if (collapsedHandler != null)
			{
				collapsedHandler(this, e);
			}
		}
	}

	internal TreeView GetTreeView()
	{
		return treeView;
	}

	internal void SetTreeView(TreeView value)
	{
		// Also hands the tree to the entry browser.
		treeView = value;
		entryBrowser.Tree(treeView);
	}

	internal bool IsAutoShow()
	{
		return autoShow;
	}

	internal void SetAutoShow(bool value)
	{
		autoShow = value;
	}

	internal int GetTreeIndex()
	{
		return treeIndex;
	}

	internal void SetTreeIndex(int value)
	{
		treeIndex = value;
		// The stored index is passed on to the browser as its MaxItems value.
		entryBrowser.MaxItems(treeIndex);
	}

	internal void ResetList()
	{
		entryBrowser.RebuildList();
	}

	/// <summary>
	/// With autoShow on, forcing the state to collapsed first makes the toggle always take its
	/// expand branch, so the panel ends expanded and its list is rebuilt.
	/// </summary>
	private void OnCopyRequested(object sender, EventArgs e)
	{
		if (autoShow)
		{
			this.SetExpanded(false);
			OnToggleClick(sender, e);
		}
	}

	protected override CreateParams CreateParams
	{
		get
		{
			CreateParams createParams = base.CreateParams;
			// Adds bit 128 to the extended window style each time the window handle is created.
			createParams.ExStyle |= 128;
			return createParams;
		}
	}
}
