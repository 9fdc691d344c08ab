/*
 * Shows a borderless popup that lets the user pick a color from an 8 by 6 palette grid, from lists
 * of named and system colors, or from the standard color dialog. The host supplies the palette
 * through SetPalette, which colors the grid cells, sets their tooltips and wires their mouse
 * handlers. Every way of picking a color stores it in selectedColor, passes it to the
 * colorSelected handlers and closes the form. Losing activation closes the form and raises
 * dismissed, unless the color dialog is open. Keyboard focus and the dotted focus frame around the
 * current cell are managed by hand, so the frame is redrawn after each repaint of the palette tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.ComponentModel;
using System.Threading;
using System.Security.Permissions;

internal sealed class ColorPickerForm : Form
{
    /// <summary>
    /// Owns the tooltip component so that Dispose releases it with the form.
    /// </summary>
    private IContainer components;

    private ListBox namedColorList;

    private ListBox systemColorList;

    private TabPage paletteTab;

    private BorderedPictureBox cell75;

    private BorderedPictureBox cell65;

    private BorderedPictureBox cell55;

    private BorderedPictureBox cell45;

    private BorderedPictureBox cell35;

    private BorderedPictureBox cell25;

    private BorderedPictureBox cell15;

    private BorderedPictureBox cell05;

    private BorderedPictureBox cell74;

    private BorderedPictureBox cell64;

    private BorderedPictureBox cell54;

    private BorderedPictureBox cell44;

    private BorderedPictureBox cell34;

    private BorderedPictureBox cell24;

    private BorderedPictureBox cell14;

    private BorderedPictureBox cell04;

    private BorderedPictureBox cell73;

    private BorderedPictureBox cell63;

    private BorderedPictureBox cell53;

    private BorderedPictureBox cell43;

    private BorderedPictureBox cell33;

    private BorderedPictureBox cell23;

    private BorderedPictureBox cell13;

    private BorderedPictureBox cell03;

    private BorderedPictureBox cell72;

    private BorderedPictureBox cell62;

    private BorderedPictureBox cell52;

    private BorderedPictureBox cell42;

    private BorderedPictureBox cell32;

    private BorderedPictureBox cell22;

    private BorderedPictureBox cell12;

    private BorderedPictureBox cell02;

    private BorderedPictureBox cell71;

    private BorderedPictureBox cell61;

    private BorderedPictureBox cell51;

    private BorderedPictureBox cell41;

    private BorderedPictureBox cell31;

    private BorderedPictureBox cell21;

    private BorderedPictureBox cell11;

    private BorderedPictureBox cell01;

    private BorderedPictureBox cell70;

    private BorderedPictureBox cell60;

    private BorderedPictureBox cell50;

    private BorderedPictureBox cell40;

    private BorderedPictureBox cell30;

    private BorderedPictureBox cell20;

    private BorderedPictureBox cell10;

    private BorderedPictureBox cell00;

    private TabPage namedTab;

    private Button moreButton;

    private TabControl tabControl;

    private TabPage systemTab;

    private Label hiddenLabel;

    private Panel framePanel;

    private ToolTip toolTip;

    /// <summary>
    /// Handlers that receive each picked color; changed only through the compare-exchange add and
    /// remove methods.
    /// </summary>
    private RequestHandler colorSelected;

    /// <summary>
    /// Handlers run when the popup closes without a pick, or when a directly opened dialog is
    /// cancelled.
    /// </summary>
    private NotifyHandler dismissed;

    /// <summary>
    /// Grid cells indexed [column, row], 8 columns by 6 rows, so cellXY sits at cells[X, Y]. Filled
    /// by InitializeCellGrid.
    /// </summary>
    private BorderedPictureBox[,] cells;

    /// <summary>
    /// Cell that arrow keys move and Enter picks. It starts at cell00 in OnLoad and is updated by
    /// mouse presses and arrow keys.
    /// </summary>
    private BorderedPictureBox focusedCell;

    /// <summary>
    /// True while the color dialog is modal, so Form_Deactivate does not close the popup when the
    /// dialog takes activation.
    /// </summary>
    private bool dialogOpen;

    /// <summary>
    /// Zero-sized control placed off-screen on the palette tab. It takes keyboard focus so no
    /// visible control shows a focus cue and arrow keys reach ProcessDialogKey.
    /// </summary>
    private EmptyUserControl focusSink;

    private Color selectedColor;

    private bool showPaletteTab;

    private bool showNamedTab;

    private bool showSystemTab;

    private bool openDialogDirectly;

    private ColorGrid palette;

    private string buttonText;

    /// <summary>
    /// Defaults to false, so OnLoad shrinks the layout to drop the button's row unless
    /// SetMoreButtonVisible(true) is called before the form loads.
    /// </summary>
    private bool moreButtonVisible;

    /// <summary>
    /// Read only by SetPalette when it builds the tooltips, so tips follow the format in effect at
    /// the last SetPalette call.
    /// </summary>
    private TipFormat tipFormat;

    /// <summary>
    /// InitializeComponent must run first, because InitializeCellGrid reads the cell fields that it
    /// creates. The button is narrowed by 2 pixels, for example from 156 to 154. The focus sink
    /// gets tab index 0, ahead of the button at 1, so it is the first tab stop.
    /// </summary>
    internal ColorPickerForm()
    {
        this.InitializeComponent();
        this.showPaletteTab = true;
        this.showNamedTab = true;
        this.showSystemTab = true;
        this.openDialogDirectly = false;
        this.InitializeCellGrid();
        this.moreButton.Width -= 2;
        this.focusSink = new EmptyUserControl();
        this.paletteTab.Controls.Add(this.focusSink);
        this.Text = StringTable.Get(23812072);
        this.focusSink.TabIndex = 0;
        this.moreButton.TabIndex = 1;
        this.focusSink.TabStop = true;
        this.focusSink.Size = new Size(0, 0);
        this.focusSink.Location = new Point(-9999, -9999);
        this.KeyPreview = true;
        this.KeyDown += new KeyEventHandler(this.Form_KeyDown);
        this.Shown += new EventHandler(this.Form_Shown);
        this.Deactivate += new EventHandler(this.Form_Deactivate);
        this.Paint += new PaintEventHandler(this.Form_Paint);
        this.paletteTab.MouseDown += new MouseEventHandler(this.PaletteTab_MouseDown);
        this.tabControl.DrawItem += new DrawItemEventHandler(this.TabControl_DrawItem);
        this.tabControl.SelectedIndexChanged += new EventHandler(this.TabControl_SelectedIndexChanged);
        this.moreButton.Click += new EventHandler(this.MoreButton_Click);
        this.namedColorList.MouseDoubleClick += new MouseEventHandler(this.ColorList_MouseDoubleClick);
        this.namedColorList.DrawItem += new DrawItemEventHandler(this.ColorList_DrawItem);
        this.namedColorList.SelectedIndexChanged += new EventHandler(this.ColorList_SelectedIndexChanged);
        this.systemColorList.MouseDoubleClick += new MouseEventHandler(this.ColorList_MouseDoubleClick);
        this.systemColorList.DrawItem += new DrawItemEventHandler(this.ColorList_DrawItem);
        this.systemColorList.SelectedIndexChanged += new EventHandler(this.ColorList_SelectedIndexChanged);
    }

    /// <summary>
    /// Disposes the component container, which holds the tooltip, before the base form releases its
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the designer layout. Cell cXY is 16 by 16 at x = 4 + 20·X and y = 4 + 20·Y; for
    /// example cell75 lands at (144, 104). The three tab pages are each 163 by 150, inside a panel
    /// placed at (1, 1) on a ControlDark form so a 1-pixel border shows. The form has no border, is
    /// left out of the taskbar and is positioned manually.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.namedColorList = new ListBox();
        this.systemColorList = new ListBox();
        this.paletteTab = new TabPage();
        this.moreButton = new Button();
        this.namedTab = new TabPage();
        this.tabControl = new TabControl();
        this.systemTab = new TabPage();
        this.hiddenLabel = new Label();
        this.framePanel = new Panel();
        this.toolTip = new ToolTip(this.components);
        this.cell75 = new BorderedPictureBox();
        this.cell65 = new BorderedPictureBox();
        this.cell55 = new BorderedPictureBox();
        this.cell45 = new BorderedPictureBox();
        this.cell35 = new BorderedPictureBox();
        this.cell25 = new BorderedPictureBox();
        this.cell15 = new BorderedPictureBox();
        this.cell05 = new BorderedPictureBox();
        this.cell74 = new BorderedPictureBox();
        this.cell64 = new BorderedPictureBox();
        this.cell54 = new BorderedPictureBox();
        this.cell44 = new BorderedPictureBox();
        this.cell34 = new BorderedPictureBox();
        this.cell24 = new BorderedPictureBox();
        this.cell14 = new BorderedPictureBox();
        this.cell04 = new BorderedPictureBox();
        this.cell73 = new BorderedPictureBox();
        this.cell63 = new BorderedPictureBox();
        this.cell53 = new BorderedPictureBox();
        this.cell43 = new BorderedPictureBox();
        this.cell33 = new BorderedPictureBox();
        this.cell23 = new BorderedPictureBox();
        this.cell13 = new BorderedPictureBox();
        this.cell03 = new BorderedPictureBox();
        this.cell72 = new BorderedPictureBox();
        this.cell62 = new BorderedPictureBox();
        this.cell52 = new BorderedPictureBox();
        this.cell42 = new BorderedPictureBox();
        this.cell32 = new BorderedPictureBox();
        this.cell22 = new BorderedPictureBox();
        this.cell12 = new BorderedPictureBox();
        this.cell02 = new BorderedPictureBox();
        this.cell71 = new BorderedPictureBox();
        this.cell61 = new BorderedPictureBox();
        this.cell51 = new BorderedPictureBox();
        this.cell41 = new BorderedPictureBox();
        this.cell31 = new BorderedPictureBox();
        this.cell21 = new BorderedPictureBox();
        this.cell11 = new BorderedPictureBox();
        this.cell01 = new BorderedPictureBox();
        this.cell70 = new BorderedPictureBox();
        this.cell60 = new BorderedPictureBox();
        this.cell50 = new BorderedPictureBox();
        this.cell40 = new BorderedPictureBox();
        this.cell30 = new BorderedPictureBox();
        this.cell20 = new BorderedPictureBox();
        this.cell10 = new BorderedPictureBox();
        this.cell00 = new BorderedPictureBox();
        this.paletteTab.SuspendLayout();
        this.namedTab.SuspendLayout();
        this.tabControl.SuspendLayout();
        this.systemTab.SuspendLayout();
        this.framePanel.SuspendLayout();
        ((ISupportInitialize)this.cell75).BeginInit();
        ((ISupportInitialize)this.cell65).BeginInit();
        ((ISupportInitialize)this.cell55).BeginInit();
        ((ISupportInitialize)this.cell45).BeginInit();
        ((ISupportInitialize)this.cell35).BeginInit();
        ((ISupportInitialize)this.cell25).BeginInit();
        ((ISupportInitialize)this.cell15).BeginInit();
        ((ISupportInitialize)this.cell05).BeginInit();
        ((ISupportInitialize)this.cell74).BeginInit();
        ((ISupportInitialize)this.cell64).BeginInit();
        ((ISupportInitialize)this.cell54).BeginInit();
        ((ISupportInitialize)this.cell44).BeginInit();
        ((ISupportInitialize)this.cell34).BeginInit();
        ((ISupportInitialize)this.cell24).BeginInit();
        ((ISupportInitialize)this.cell14).BeginInit();
        ((ISupportInitialize)this.cell04).BeginInit();
        ((ISupportInitialize)this.cell73).BeginInit();
        ((ISupportInitialize)this.cell63).BeginInit();
        ((ISupportInitialize)this.cell53).BeginInit();
        ((ISupportInitialize)this.cell43).BeginInit();
        ((ISupportInitialize)this.cell33).BeginInit();
        ((ISupportInitialize)this.cell23).BeginInit();
        ((ISupportInitialize)this.cell13).BeginInit();
        ((ISupportInitialize)this.cell03).BeginInit();
        ((ISupportInitialize)this.cell72).BeginInit();
        ((ISupportInitialize)this.cell62).BeginInit();
        ((ISupportInitialize)this.cell52).BeginInit();
        ((ISupportInitialize)this.cell42).BeginInit();
        ((ISupportInitialize)this.cell32).BeginInit();
        ((ISupportInitialize)this.cell22).BeginInit();
        ((ISupportInitialize)this.cell12).BeginInit();
        ((ISupportInitialize)this.cell02).BeginInit();
        ((ISupportInitialize)this.cell71).BeginInit();
        ((ISupportInitialize)this.cell61).BeginInit();
        ((ISupportInitialize)this.cell51).BeginInit();
        ((ISupportInitialize)this.cell41).BeginInit();
        ((ISupportInitialize)this.cell31).BeginInit();
        ((ISupportInitialize)this.cell21).BeginInit();
        ((ISupportInitialize)this.cell11).BeginInit();
        ((ISupportInitialize)this.cell01).BeginInit();
        ((ISupportInitialize)this.cell70).BeginInit();
        ((ISupportInitialize)this.cell60).BeginInit();
        ((ISupportInitialize)this.cell50).BeginInit();
        ((ISupportInitialize)this.cell40).BeginInit();
        ((ISupportInitialize)this.cell30).BeginInit();
        ((ISupportInitialize)this.cell20).BeginInit();
        ((ISupportInitialize)this.cell10).BeginInit();
        ((ISupportInitialize)this.cell00).BeginInit();
        this.SuspendLayout();
        this.namedColorList.Dock = DockStyle.Fill;
        this.namedColorList.DrawMode = DrawMode.OwnerDrawFixed;
        this.namedColorList.ItemHeight = 12;
        this.namedColorList.Location = new Point(0, 0);
        this.namedColorList.Name = StringTable.Get(23812063);
        this.namedColorList.Size = new Size(163, 150);
        this.namedColorList.TabIndex = 1;
        this.systemColorList.Dock = DockStyle.Fill;
        this.systemColorList.DrawMode = DrawMode.OwnerDrawFixed;
        this.systemColorList.ItemHeight = 12;
        this.systemColorList.Location = new Point(0, 0);
        this.systemColorList.Name = StringTable.Get(23812044);
        this.systemColorList.Size = new Size(163, 150);
        this.systemColorList.TabIndex = 1;
        this.paletteTab.Controls.Add(this.moreButton);
        this.paletteTab.Controls.Add(this.cell75);
        this.paletteTab.Controls.Add(this.cell65);
        this.paletteTab.Controls.Add(this.cell55);
        this.paletteTab.Controls.Add(this.cell45);
        this.paletteTab.Controls.Add(this.cell35);
        this.paletteTab.Controls.Add(this.cell25);
        this.paletteTab.Controls.Add(this.cell15);
        this.paletteTab.Controls.Add(this.cell05);
        this.paletteTab.Controls.Add(this.cell74);
        this.paletteTab.Controls.Add(this.cell64);
        this.paletteTab.Controls.Add(this.cell54);
        this.paletteTab.Controls.Add(this.cell44);
        this.paletteTab.Controls.Add(this.cell34);
        this.paletteTab.Controls.Add(this.cell24);
        this.paletteTab.Controls.Add(this.cell14);
        this.paletteTab.Controls.Add(this.cell04);
        this.paletteTab.Controls.Add(this.cell73);
        this.paletteTab.Controls.Add(this.cell63);
        this.paletteTab.Controls.Add(this.cell53);
        this.paletteTab.Controls.Add(this.cell43);
        this.paletteTab.Controls.Add(this.cell33);
        this.paletteTab.Controls.Add(this.cell23);
        this.paletteTab.Controls.Add(this.cell13);
        this.paletteTab.Controls.Add(this.cell03);
        this.paletteTab.Controls.Add(this.cell72);
        this.paletteTab.Controls.Add(this.cell62);
        this.paletteTab.Controls.Add(this.cell52);
        this.paletteTab.Controls.Add(this.cell42);
        this.paletteTab.Controls.Add(this.cell32);
        this.paletteTab.Controls.Add(this.cell22);
        this.paletteTab.Controls.Add(this.cell12);
        this.paletteTab.Controls.Add(this.cell02);
        this.paletteTab.Controls.Add(this.cell71);
        this.paletteTab.Controls.Add(this.cell61);
        this.paletteTab.Controls.Add(this.cell51);
        this.paletteTab.Controls.Add(this.cell41);
        this.paletteTab.Controls.Add(this.cell31);
        this.paletteTab.Controls.Add(this.cell21);
        this.paletteTab.Controls.Add(this.cell11);
        this.paletteTab.Controls.Add(this.cell01);
        this.paletteTab.Controls.Add(this.cell70);
        this.paletteTab.Controls.Add(this.cell60);
        this.paletteTab.Controls.Add(this.cell50);
        this.paletteTab.Controls.Add(this.cell40);
        this.paletteTab.Controls.Add(this.cell30);
        this.paletteTab.Controls.Add(this.cell20);
        this.paletteTab.Controls.Add(this.cell10);
        this.paletteTab.Controls.Add(this.cell00);
        this.paletteTab.Location = new Point(4, 24);
        this.paletteTab.Name = StringTable.Get(23811900);
        this.paletteTab.Size = new Size(163, 150);
        this.paletteTab.TabIndex = 0;
        this.paletteTab.Text = StringTable.Get(23811884);
        this.paletteTab.UseVisualStyleBackColor = true;
        this.moreButton.Location = new Point(4, 124);
        this.moreButton.Name = StringTable.Get(23811875);
        this.moreButton.Size = new Size(156, 20);
        this.moreButton.TabIndex = 8;
        this.moreButton.Text = StringTable.Get(23811732);
        this.namedTab.Controls.Add(this.namedColorList);
        this.namedTab.Location = new Point(4, 24);
        this.namedTab.Name = StringTable.Get(23811854);
        this.namedTab.Size = new Size(163, 150);
        this.namedTab.TabIndex = 1;
        this.namedTab.Text = StringTable.Get(23811843);
        this.namedTab.UseVisualStyleBackColor = true;
        this.tabControl.Controls.Add(this.paletteTab);
        this.tabControl.Controls.Add(this.namedTab);
        this.tabControl.Controls.Add(this.systemTab);
        this.tabControl.ItemSize = new Size(48, 20);
        this.tabControl.Location = new Point(4, 4);
        this.tabControl.Multiline = true;
        this.tabControl.Name = StringTable.Get(23811957);
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new Size(171, 178);
        this.tabControl.TabIndex = 7;
        this.systemTab.Controls.Add(this.systemColorList);
        this.systemTab.Location = new Point(4, 24);
        this.systemTab.Name = StringTable.Get(23811940);
        this.systemTab.Size = new Size(163, 150);
        this.systemTab.TabIndex = 2;
        this.systemTab.Text = StringTable.Get(23811924);
        this.systemTab.UseVisualStyleBackColor = true;
        this.hiddenLabel.Location = new Point(147, 4);
        this.hiddenLabel.Name = StringTable.Get(23811915);
        this.hiddenLabel.Size = new Size(28, 21);
        this.hiddenLabel.TabIndex = 9;
        this.hiddenLabel.Visible = false;
        this.framePanel.BackColor = SystemColors.Control;
        this.framePanel.Controls.Add(this.hiddenLabel);
        this.framePanel.Controls.Add(this.tabControl);
        this.framePanel.Location = new Point(1, 1);
        this.framePanel.Name = StringTable.Get(23811257);
        this.framePanel.Size = new Size(177, 185);
        this.framePanel.TabIndex = 49;
        this.toolTip.AutomaticDelay = 10;
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 10;
        this.toolTip.ReshowDelay = 2;
        this.cell75.BorderStyle = BorderStyle.Fixed3D;
        this.cell75.Location = new Point(144, 104);
        this.cell75.Name = StringTable.Get(23811238);
        this.cell75.Size = new Size(16, 16);
        this.cell75.TabIndex = 47;
        this.cell75.TabStop = false;
        this.cell65.BorderStyle = BorderStyle.Fixed3D;
        this.cell65.Location = new Point(124, 104);
        this.cell65.Name = StringTable.Get(23811217);
        this.cell65.Size = new Size(16, 16);
        this.cell65.TabIndex = 46;
        this.cell65.TabStop = false;
        this.cell55.BorderStyle = BorderStyle.Fixed3D;
        this.cell55.Location = new Point(104, 104);
        this.cell55.Name = StringTable.Get(23811324);
        this.cell55.Size = new Size(16, 16);
        this.cell55.TabIndex = 45;
        this.cell55.TabStop = false;
        this.cell45.BorderStyle = BorderStyle.Fixed3D;
        this.cell45.Location = new Point(84, 104);
        this.cell45.Name = StringTable.Get(23811311);
        this.cell45.Size = new Size(16, 16);
        this.cell45.TabIndex = 44;
        this.cell45.TabStop = false;
        this.cell35.BorderStyle = BorderStyle.Fixed3D;
        this.cell35.Location = new Point(64, 104);
        this.cell35.Name = StringTable.Get(23811290);
        this.cell35.Size = new Size(16, 16);
        this.cell35.TabIndex = 43;
        this.cell35.TabStop = false;
        this.cell25.BorderStyle = BorderStyle.Fixed3D;
        this.cell25.Location = new Point(44, 104);
        this.cell25.Name = StringTable.Get(23811269);
        this.cell25.Size = new Size(16, 16);
        this.cell25.TabIndex = 42;
        this.cell25.TabStop = false;
        this.cell15.BorderStyle = BorderStyle.Fixed3D;
        this.cell15.Location = new Point(24, 104);
        this.cell15.Name = StringTable.Get(23811120);
        this.cell15.Size = new Size(16, 16);
        this.cell15.TabIndex = 41;
        this.cell15.TabStop = false;
        this.cell05.BorderStyle = BorderStyle.Fixed3D;
        this.cell05.Location = new Point(4, 104);
        this.cell05.Name = StringTable.Get(23811107);
        this.cell05.Size = new Size(16, 16);
        this.cell05.TabIndex = 40;
        this.cell05.TabStop = false;
        this.cell74.BorderStyle = BorderStyle.Fixed3D;
        this.cell74.Location = new Point(144, 84);
        this.cell74.Name = StringTable.Get(23811086);
        this.cell74.Size = new Size(16, 16);
        this.cell74.TabIndex = 39;
        this.cell74.TabStop = false;
        this.cell64.BorderStyle = BorderStyle.Fixed3D;
        this.cell64.Location = new Point(124, 84);
        this.cell64.Name = StringTable.Get(23811193);
        this.cell64.Size = new Size(16, 16);
        this.cell64.TabIndex = 38;
        this.cell64.TabStop = false;
        this.cell54.BorderStyle = BorderStyle.Fixed3D;
        this.cell54.Location = new Point(104, 84);
        this.cell54.Name = StringTable.Get(23811172);
        this.cell54.Size = new Size(16, 16);
        this.cell54.TabIndex = 37;
        this.cell54.TabStop = false;
        this.cell44.BorderStyle = BorderStyle.Fixed3D;
        this.cell44.Location = new Point(84, 84);
        this.cell44.Name = StringTable.Get(23811159);
        this.cell44.Size = new Size(16, 16);
        this.cell44.TabIndex = 36;
        this.cell44.TabStop = false;
        this.cell34.BorderStyle = BorderStyle.Fixed3D;
        this.cell34.Location = new Point(64, 84);
        this.cell34.Name = StringTable.Get(23811138);
        this.cell34.Size = new Size(16, 16);
        this.cell34.TabIndex = 35;
        this.cell34.TabStop = false;
        this.cell24.BorderStyle = BorderStyle.Fixed3D;
        this.cell24.Location = new Point(44, 84);
        this.cell24.Name = StringTable.Get(23811501);
        this.cell24.Size = new Size(16, 16);
        this.cell24.TabIndex = 34;
        this.cell24.TabStop = false;
        this.cell14.BorderStyle = BorderStyle.Fixed3D;
        this.cell14.Location = new Point(24, 84);
        this.cell14.Name = StringTable.Get(23811480);
        this.cell14.Size = new Size(16, 16);
        this.cell14.TabIndex = 33;
        this.cell14.TabStop = false;
        this.cell04.BorderStyle = BorderStyle.Fixed3D;
        this.cell04.Location = new Point(4, 84);
        this.cell04.Name = StringTable.Get(23811467);
        this.cell04.Size = new Size(16, 16);
        this.cell04.TabIndex = 32;
        this.cell04.TabStop = false;
        this.cell73.BorderStyle = BorderStyle.Fixed3D;
        this.cell73.Location = new Point(144, 64);
        this.cell73.Name = StringTable.Get(23811574);
        this.cell73.Size = new Size(16, 16);
        this.cell73.TabIndex = 31;
        this.cell73.TabStop = false;
        this.cell63.BorderStyle = BorderStyle.Fixed3D;
        this.cell63.Location = new Point(124, 64);
        this.cell63.Name = StringTable.Get(23811553);
        this.cell63.Size = new Size(16, 16);
        this.cell63.TabIndex = 30;
        this.cell63.TabStop = false;
        this.cell53.BorderStyle = BorderStyle.Fixed3D;
        this.cell53.Location = new Point(104, 64);
        this.cell53.Name = StringTable.Get(23811532);
        this.cell53.Size = new Size(16, 16);
        this.cell53.TabIndex = 29;
        this.cell53.TabStop = false;
        this.cell43.BorderStyle = BorderStyle.Fixed3D;
        this.cell43.Location = new Point(84, 64);
        this.cell43.Name = StringTable.Get(23811391);
        this.cell43.Size = new Size(16, 16);
        this.cell43.TabIndex = 28;
        this.cell43.TabStop = false;
        this.cell33.BorderStyle = BorderStyle.Fixed3D;
        this.cell33.Location = new Point(64, 64);
        this.cell33.Name = StringTable.Get(23811370);
        this.cell33.Size = new Size(16, 16);
        this.cell33.TabIndex = 27;
        this.cell33.TabStop = false;
        this.cell23.BorderStyle = BorderStyle.Fixed3D;
        this.cell23.Location = new Point(44, 64);
        this.cell23.Name = StringTable.Get(23811349);
        this.cell23.Size = new Size(16, 16);
        this.cell23.TabIndex = 26;
        this.cell23.TabStop = false;
        this.cell13.BorderStyle = BorderStyle.Fixed3D;
        this.cell13.Location = new Point(24, 64);
        this.cell13.Name = StringTable.Get(23811328);
        this.cell13.Size = new Size(16, 16);
        this.cell13.TabIndex = 25;
        this.cell13.TabStop = false;
        this.cell03.BorderStyle = BorderStyle.Fixed3D;
        this.cell03.Location = new Point(4, 64);
        this.cell03.Name = StringTable.Get(23811443);
        this.cell03.Size = new Size(16, 16);
        this.cell03.TabIndex = 24;
        this.cell03.TabStop = false;
        this.cell72.BorderStyle = BorderStyle.Fixed3D;
        this.cell72.Location = new Point(144, 44);
        this.cell72.Name = StringTable.Get(23811422);
        this.cell72.Size = new Size(16, 16);
        this.cell72.TabIndex = 23;
        this.cell72.TabStop = false;
        this.cell62.BorderStyle = BorderStyle.Fixed3D;
        this.cell62.Location = new Point(124, 44);
        this.cell62.Name = StringTable.Get(23811401);
        this.cell62.Size = new Size(16, 16);
        this.cell62.TabIndex = 22;
        this.cell62.TabStop = false;
        this.cell52.BorderStyle = BorderStyle.Fixed3D;
        this.cell52.Location = new Point(104, 44);
        this.cell52.Name = StringTable.Get(23816884);
        this.cell52.Size = new Size(16, 16);
        this.cell52.TabIndex = 21;
        this.cell52.TabStop = false;
        this.cell42.BorderStyle = BorderStyle.Fixed3D;
        this.cell42.Location = new Point(84, 44);
        this.cell42.Name = StringTable.Get(23816871);
        this.cell42.Size = new Size(16, 16);
        this.cell42.TabIndex = 20;
        this.cell42.TabStop = false;
        this.cell32.BorderStyle = BorderStyle.Fixed3D;
        this.cell32.Location = new Point(64, 44);
        this.cell32.Name = StringTable.Get(23816850);
        this.cell32.Size = new Size(16, 16);
        this.cell32.TabIndex = 19;
        this.cell32.TabStop = false;
        this.cell22.BorderStyle = BorderStyle.Fixed3D;
        this.cell22.Location = new Point(44, 44);
        this.cell22.Name = StringTable.Get(23816957);
        this.cell22.Size = new Size(16, 16);
        this.cell22.TabIndex = 18;
        this.cell22.TabStop = false;
        this.cell12.BorderStyle = BorderStyle.Fixed3D;
        this.cell12.Location = new Point(24, 44);
        this.cell12.Name = StringTable.Get(23816936);
        this.cell12.Size = new Size(16, 16);
        this.cell12.TabIndex = 17;
        this.cell12.TabStop = false;
        this.cell02.BorderStyle = BorderStyle.Fixed3D;
        this.cell02.Location = new Point(4, 44);
        this.cell02.Name = StringTable.Get(23816923);
        this.cell02.Size = new Size(16, 16);
        this.cell02.TabIndex = 16;
        this.cell02.TabStop = false;
        this.cell71.BorderStyle = BorderStyle.Fixed3D;
        this.cell71.Location = new Point(144, 24);
        this.cell71.Name = StringTable.Get(23816902);
        this.cell71.Size = new Size(16, 16);
        this.cell71.TabIndex = 15;
        this.cell71.TabStop = false;
        this.cell61.BorderStyle = BorderStyle.Fixed3D;
        this.cell61.Location = new Point(124, 24);
        this.cell61.Name = StringTable.Get(23816753);
        this.cell61.Size = new Size(16, 16);
        this.cell61.TabIndex = 14;
        this.cell61.TabStop = false;
        this.cell51.BorderStyle = BorderStyle.Fixed3D;
        this.cell51.Location = new Point(104, 24);
        this.cell51.Name = StringTable.Get(23816732);
        this.cell51.Size = new Size(16, 16);
        this.cell51.TabIndex = 13;
        this.cell51.TabStop = false;
        this.cell41.BorderStyle = BorderStyle.Fixed3D;
        this.cell41.Location = new Point(84, 24);
        this.cell41.Name = StringTable.Get(23816719);
        this.cell41.Size = new Size(16, 16);
        this.cell41.TabIndex = 12;
        this.cell41.TabStop = false;
        this.cell31.BorderStyle = BorderStyle.Fixed3D;
        this.cell31.Location = new Point(64, 24);
        this.cell31.Name = StringTable.Get(23816826);
        this.cell31.Size = new Size(16, 16);
        this.cell31.TabIndex = 11;
        this.cell31.TabStop = false;
        this.cell21.BorderStyle = BorderStyle.Fixed3D;
        this.cell21.Location = new Point(44, 24);
        this.cell21.Name = StringTable.Get(23816805);
        this.cell21.Size = new Size(16, 16);
        this.cell21.TabIndex = 10;
        this.cell21.TabStop = false;
        this.cell11.BorderStyle = BorderStyle.Fixed3D;
        this.cell11.Location = new Point(24, 24);
        this.cell11.Name = StringTable.Get(23816784);
        this.cell11.Size = new Size(16, 16);
        this.cell11.TabIndex = 9;
        this.cell11.TabStop = false;
        this.cell01.BorderStyle = BorderStyle.Fixed3D;
        this.cell01.Location = new Point(4, 24);
        this.cell01.Name = StringTable.Get(23816771);
        this.cell01.Size = new Size(16, 16);
        this.cell01.TabIndex = 8;
        this.cell01.TabStop = false;
        this.cell70.BorderStyle = BorderStyle.Fixed3D;
        this.cell70.Location = new Point(144, 4);
        this.cell70.Name = StringTable.Get(23817134);
        this.cell70.Size = new Size(16, 16);
        this.cell70.TabIndex = 7;
        this.cell70.TabStop = false;
        this.cell60.BorderStyle = BorderStyle.Fixed3D;
        this.cell60.Location = new Point(124, 4);
        this.cell60.Name = StringTable.Get(23817113);
        this.cell60.Size = new Size(16, 16);
        this.cell60.TabIndex = 6;
        this.cell60.TabStop = false;
        this.cell50.BorderStyle = BorderStyle.Fixed3D;
        this.cell50.Location = new Point(104, 4);
        this.cell50.Name = StringTable.Get(23817092);
        this.cell50.Size = new Size(16, 16);
        this.cell50.TabIndex = 5;
        this.cell50.TabStop = false;
        this.cell40.BorderStyle = BorderStyle.Fixed3D;
        this.cell40.Location = new Point(84, 4);
        this.cell40.Name = StringTable.Get(23817207);
        this.cell40.Size = new Size(16, 16);
        this.cell40.TabIndex = 4;
        this.cell40.TabStop = false;
        this.cell30.BorderStyle = BorderStyle.Fixed3D;
        this.cell30.Location = new Point(64, 4);
        this.cell30.Name = StringTable.Get(23817186);
        this.cell30.Size = new Size(16, 16);
        this.cell30.TabIndex = 3;
        this.cell30.TabStop = false;
        this.cell20.BorderStyle = BorderStyle.Fixed3D;
        this.cell20.Location = new Point(44, 4);
        this.cell20.Name = StringTable.Get(23817165);
        this.cell20.Size = new Size(16, 16);
        this.cell20.TabIndex = 2;
        this.cell20.TabStop = false;
        this.cell10.BorderStyle = BorderStyle.Fixed3D;
        this.cell10.Location = new Point(24, 4);
        this.cell10.Name = StringTable.Get(23817016);
        this.cell10.Size = new Size(16, 16);
        this.cell10.TabIndex = 1;
        this.cell10.TabStop = false;
        this.cell00.BorderStyle = BorderStyle.Fixed3D;
        this.cell00.Location = new Point(4, 4);
        this.cell00.Name = StringTable.Get(23817003);
        this.cell00.Size = new Size(16, 16);
        this.cell00.TabIndex = 0;
        this.cell00.TabStop = false;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.ControlDark;
        this.ClientSize = new Size(186, 189);
        this.Controls.Add(this.framePanel);
        this.FormBorderStyle = FormBorderStyle.None;
        this.KeyPreview = true;
        this.Name = StringTable.Get(23816982);
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.Manual;
        this.Text = StringTable.Get(23816982);
        this.paletteTab.ResumeLayout(false);
        this.namedTab.ResumeLayout(false);
        this.tabControl.ResumeLayout(false);
        this.systemTab.ResumeLayout(false);
        this.framePanel.ResumeLayout(false);
        ((ISupportInitialize)this.cell75).EndInit();
        ((ISupportInitialize)this.cell65).EndInit();
        ((ISupportInitialize)this.cell55).EndInit();
        ((ISupportInitialize)this.cell45).EndInit();
        ((ISupportInitialize)this.cell35).EndInit();
        ((ISupportInitialize)this.cell25).EndInit();
        ((ISupportInitialize)this.cell15).EndInit();
        ((ISupportInitialize)this.cell05).EndInit();
        ((ISupportInitialize)this.cell74).EndInit();
        ((ISupportInitialize)this.cell64).EndInit();
        ((ISupportInitialize)this.cell54).EndInit();
        ((ISupportInitialize)this.cell44).EndInit();
        ((ISupportInitialize)this.cell34).EndInit();
        ((ISupportInitialize)this.cell24).EndInit();
        ((ISupportInitialize)this.cell14).EndInit();
        ((ISupportInitialize)this.cell04).EndInit();
        ((ISupportInitialize)this.cell73).EndInit();
        ((ISupportInitialize)this.cell63).EndInit();
        ((ISupportInitialize)this.cell53).EndInit();
        ((ISupportInitialize)this.cell43).EndInit();
        ((ISupportInitialize)this.cell33).EndInit();
        ((ISupportInitialize)this.cell23).EndInit();
        ((ISupportInitialize)this.cell13).EndInit();
        ((ISupportInitialize)this.cell03).EndInit();
        ((ISupportInitialize)this.cell72).EndInit();
        ((ISupportInitialize)this.cell62).EndInit();
        ((ISupportInitialize)this.cell52).EndInit();
        ((ISupportInitialize)this.cell42).EndInit();
        ((ISupportInitialize)this.cell32).EndInit();
        ((ISupportInitialize)this.cell22).EndInit();
        ((ISupportInitialize)this.cell12).EndInit();
        ((ISupportInitialize)this.cell02).EndInit();
        ((ISupportInitialize)this.cell71).EndInit();
        ((ISupportInitialize)this.cell61).EndInit();
        ((ISupportInitialize)this.cell51).EndInit();
        ((ISupportInitialize)this.cell41).EndInit();
        ((ISupportInitialize)this.cell31).EndInit();
        ((ISupportInitialize)this.cell21).EndInit();
        ((ISupportInitialize)this.cell11).EndInit();
        ((ISupportInitialize)this.cell01).EndInit();
        ((ISupportInitialize)this.cell70).EndInit();
        ((ISupportInitialize)this.cell60).EndInit();
        ((ISupportInitialize)this.cell50).EndInit();
        ((ISupportInitialize)this.cell40).EndInit();
        ((ISupportInitialize)this.cell30).EndInit();
        ((ISupportInitialize)this.cell20).EndInit();
        ((ISupportInitialize)this.cell10).EndInit();
        ((ISupportInitialize)this.cell00).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Hides the form, then shows it again only at the end, after the lists are filled and the size
    /// is final. With the designer sizes and the button hidden, 20 + 4 pixels come off both the tab
    /// control (178 to 154) and the panel (185 to 161). The client size then becomes 179 by 163,
    /// keeping 1 pixel of border on each side. In direct-dialog mode the palette never appears: the
    /// dialog opens at once and the form closes.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        if (this.DesignMode)
        {
            return;
        }
        this.Hide();
        base.OnLoad(e);
        this.dialogOpen = false;
        this.Font = new Font(StringTable.Get(23808642), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.KeyPreview = true;
        this.paletteTab.UseVisualStyleBackColor = true;
        this.namedTab.UseVisualStyleBackColor = true;
        this.systemTab.UseVisualStyleBackColor = true;
        this.FillColorList(this.namedColorList, ColorListFilter.NonSystem);
        this.FillColorList(this.systemColorList, ColorListFilter.SystemOnly);
        if (!this.moreButtonVisible)
        {
            this.tabControl.Height -= this.moreButton.Height + 4;
            this.framePanel.Height -= this.moreButton.Height + 4;
        }
        int width = this.framePanel.Width + 2;
        int height = this.framePanel.Height + 2;
        this.ClientSize = new Size(width, height);
        this.focusedCell = this.cell00;
        if (this.openDialogDirectly)
        {
            this.MoreButton_Click(this.moreButton, new EventArgs());
            this.Close();
            return;
        }
        base.Show();
    }

    /// <summary>
    /// Adds a handler without a lock. It combines with the delegate it read and stores the result
    /// only if the field still holds that delegate. If another thread changed the field in between,
    /// it retries with the new value.
    /// </summary>
    internal void AddColorSelectedHandler(RequestHandler handler)
    {
        RequestHandler current = this.colorSelected;
        RequestHandler original;
        do
        {
            original = current;
            RequestHandler combined = (RequestHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange<RequestHandler>(ref this.colorSelected, combined, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Removes a handler with the same compare-exchange retry loop as the add method. Removing a
    /// handler that is not present leaves the chain as it was.
    /// </summary>
    internal void RemoveColorSelectedHandler(RequestHandler handler)
    {
        RequestHandler current = this.colorSelected;
        RequestHandler original;
        do
        {
            original = current;
            RequestHandler remaining = (RequestHandler)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange<RequestHandler>(ref this.colorSelected, remaining, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Same lock-free compare-exchange loop as AddColorSelectedHandler, applied to the dismissed
    /// chain.
    /// </summary>
    internal void AddDismissedHandler(NotifyHandler handler)
    {
        NotifyHandler current = this.dismissed;
        NotifyHandler original;
        do
        {
            original = current;
            NotifyHandler combined = (NotifyHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange<NotifyHandler>(ref this.dismissed, combined, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Lock-free removal from the dismissed chain, retrying until no other thread has changed the
    /// field in between.
    /// </summary>
    internal void RemoveDismissedHandler(NotifyHandler handler)
    {
        NotifyHandler current = this.dismissed;
        NotifyHandler original;
        do
        {
            original = current;
            NotifyHandler remaining = (NotifyHandler)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange<NotifyHandler>(ref this.dismissed, remaining, original);
        }
        while (current != original);
    }

    internal Color GetSelectedColor()
    {
        return this.selectedColor;
    }

    internal int GetSelectedTabIndex()
    {
        return this.tabControl.SelectedIndex;
    }

    /// <summary>
    /// Negative or out-of-range indexes are ignored, so the current tab stays selected. The index
    /// counts only the pages that UpdateTabs currently shows.
    /// </summary>
    internal void SelectTab(int index)
    {
        if (index >= 0)
        {
            if (this.tabControl.TabPages.Count <= index)
            {
                return;
            }
            this.tabControl.SelectedIndex = index;
        }
    }

    internal bool GetShowPaletteTab()
    {
        return this.showPaletteTab;
    }

    /// <summary>
    /// Each of the three show setters rebuilds the tab strip through UpdateTabs at once.
    /// </summary>
    internal void SetShowPaletteTab(bool value)
    {
        this.showPaletteTab = value;
        this.UpdateTabs();
    }

    internal bool GetShowNamedTab()
    {
        return this.showNamedTab;
    }

    internal void SetShowNamedTab(bool value)
    {
        this.showNamedTab = value;
        this.UpdateTabs();
    }

    internal bool GetShowSystemTab()
    {
        return this.showSystemTab;
    }

    internal void SetShowSystemTab(bool value)
    {
        this.showSystemTab = value;
        this.UpdateTabs();
    }

    internal bool GetOpenDialogDirectly()
    {
        return this.openDialogDirectly;
    }

    /// <summary>
    /// Takes effect only when set before the form loads, since OnLoad checks it once.
    /// </summary>
    internal void SetOpenDialogDirectly(bool value)
    {
        this.openDialogDirectly = value;
    }

    internal ColorGrid GetPalette()
    {
        return this.palette;
    }

    /// <summary>
    /// Expects a palette with cells for columns 0 to 7 and rows 0 to 5. Each tooltip starts as the
    /// color's Name, is replaced by the formatted R, G, B text when tipFormat is Rgb, and is
    /// replaced again by the cell's own tip when that tip is not empty. The cells' click and press
    /// handlers are attached here, so the grid responds to the mouse only after this call.
    /// </summary>
    internal void SetPalette(ColorGrid value)
    {
        this.palette = value;
        this.cell00.BackColor = this.palette.GetCell(0, 0).GetColor();
        this.cell01.BackColor = this.palette.GetCell(0, 1).GetColor();
        this.cell02.BackColor = this.palette.GetCell(0, 2).GetColor();
        this.cell03.BackColor = this.palette.GetCell(0, 3).GetColor();
        this.cell04.BackColor = this.palette.GetCell(0, 4).GetColor();
        this.cell05.BackColor = this.palette.GetCell(0, 5).GetColor();
        this.cell10.BackColor = this.palette.GetCell(1, 0).GetColor();
        this.cell11.BackColor = this.palette.GetCell(1, 1).GetColor();
        this.cell12.BackColor = this.palette.GetCell(1, 2).GetColor();
        this.cell13.BackColor = this.palette.GetCell(1, 3).GetColor();
        this.cell14.BackColor = this.palette.GetCell(1, 4).GetColor();
        this.cell15.BackColor = this.palette.GetCell(1, 5).GetColor();
        this.cell20.BackColor = this.palette.GetCell(2, 0).GetColor();
        this.cell21.BackColor = this.palette.GetCell(2, 1).GetColor();
        this.cell22.BackColor = this.palette.GetCell(2, 2).GetColor();
        this.cell23.BackColor = this.palette.GetCell(2, 3).GetColor();
        this.cell24.BackColor = this.palette.GetCell(2, 4).GetColor();
        this.cell25.BackColor = this.palette.GetCell(2, 5).GetColor();
        this.cell30.BackColor = this.palette.GetCell(3, 0).GetColor();
        this.cell31.BackColor = this.palette.GetCell(3, 1).GetColor();
        this.cell32.BackColor = this.palette.GetCell(3, 2).GetColor();
        this.cell33.BackColor = this.palette.GetCell(3, 3).GetColor();
        this.cell34.BackColor = this.palette.GetCell(3, 4).GetColor();
        this.cell35.BackColor = this.palette.GetCell(3, 5).GetColor();
        this.cell40.BackColor = this.palette.GetCell(4, 0).GetColor();
        this.cell41.BackColor = this.palette.GetCell(4, 1).GetColor();
        this.cell42.BackColor = this.palette.GetCell(4, 2).GetColor();
        this.cell43.BackColor = this.palette.GetCell(4, 3).GetColor();
        this.cell44.BackColor = this.palette.GetCell(4, 4).GetColor();
        this.cell45.BackColor = this.palette.GetCell(4, 5).GetColor();
        this.cell50.BackColor = this.palette.GetCell(5, 0).GetColor();
        this.cell51.BackColor = this.palette.GetCell(5, 1).GetColor();
        this.cell52.BackColor = this.palette.GetCell(5, 2).GetColor();
        this.cell53.BackColor = this.palette.GetCell(5, 3).GetColor();
        this.cell54.BackColor = this.palette.GetCell(5, 4).GetColor();
        this.cell55.BackColor = this.palette.GetCell(5, 5).GetColor();
        this.cell60.BackColor = this.palette.GetCell(6, 0).GetColor();
        this.cell61.BackColor = this.palette.GetCell(6, 1).GetColor();
        this.cell62.BackColor = this.palette.GetCell(6, 2).GetColor();
        this.cell63.BackColor = this.palette.GetCell(6, 3).GetColor();
        this.cell64.BackColor = this.palette.GetCell(6, 4).GetColor();
        this.cell65.BackColor = this.palette.GetCell(6, 5).GetColor();
        this.cell70.BackColor = this.palette.GetCell(7, 0).GetColor();
        this.cell71.BackColor = this.palette.GetCell(7, 1).GetColor();
        this.cell72.BackColor = this.palette.GetCell(7, 2).GetColor();
        this.cell73.BackColor = this.palette.GetCell(7, 3).GetColor();
        this.cell74.BackColor = this.palette.GetCell(7, 4).GetColor();
        this.cell75.BackColor = this.palette.GetCell(7, 5).GetColor();
        for (int column = 0; column < 8; column++)
        {
            for (int row = 0; row < 6; row++)
            {
                Color color = this.cells[column, row].BackColor;
                string colorName = color.Name;
                string rgbText = string.Format(StringTable.Get(23812025), color.R, color.G, color.B);
                string tip = colorName;
                if (this.tipFormat == TipFormat.Rgb)
                {
                    tip = rgbText;
                }
                if (this.palette.GetCell(column, row).GetTip() != null && 0 < this.palette.GetCell(column, row).GetTip().Length)
                {
                    tip = this.palette.GetCell(column, row).GetTip();
                }
                this.toolTip.SetToolTip(this.cells[column, row], tip);
                this.cells[column, row].MouseClick += new MouseEventHandler(this.Cell_MouseClick);
                this.cells[column, row].MouseDown += new MouseEventHandler(this.Cell_MouseDown);
            }
        }
    }

    /// <summary>
    /// Reads the text back from the button, so the field mirrors the button even if its text was
    /// set elsewhere.
    /// </summary>
    internal string GetButtonText()
    {
        this.buttonText = this.moreButton.Text;
        return this.buttonText;
    }

    internal void SetButtonText(string value)
    {
        this.buttonText = value;
        this.moreButton.Text = this.buttonText;
    }

    internal bool GetMoreButtonVisible()
    {
        return this.moreButtonVisible;
    }

    internal void SetMoreButtonVisible(bool value)
    {
        this.moreButtonVisible = value;
        this.moreButton.Visible = this.moreButtonVisible;
    }

    internal TipFormat GetTipFormat()
    {
        return this.tipFormat;
    }

    /// <summary>
    /// Only repaints. Tooltips already built by SetPalette keep their old format until SetPalette
    /// runs again.
    /// </summary>
    internal void SetTipFormat(TipFormat value)
    {
        this.tipFormat = value;
        this.Refresh();
    }

    /// <summary>
    /// Maps each cellXY field to cells[X, Y]. It then removes the 3D border and shrinks each cell
    /// by 2 pixels, from 16 by 16 to 14 by 14, because the selection cue is the dotted frame drawn
    /// by DrawFocusFrame.
    /// </summary>
    private void InitializeCellGrid()
    {
        this.cells = new BorderedPictureBox[8, 6];
        this.cells[0, 0] = this.cell00;
        this.cells[0, 1] = this.cell01;
        this.cells[0, 2] = this.cell02;
        this.cells[0, 3] = this.cell03;
        this.cells[0, 4] = this.cell04;
        this.cells[0, 5] = this.cell05;
        this.cells[1, 0] = this.cell10;
        this.cells[1, 1] = this.cell11;
        this.cells[1, 2] = this.cell12;
        this.cells[1, 3] = this.cell13;
        this.cells[1, 4] = this.cell14;
        this.cells[1, 5] = this.cell15;
        this.cells[2, 0] = this.cell20;
        this.cells[2, 1] = this.cell21;
        this.cells[2, 2] = this.cell22;
        this.cells[2, 3] = this.cell23;
        this.cells[2, 4] = this.cell24;
        this.cells[2, 5] = this.cell25;
        this.cells[3, 0] = this.cell30;
        this.cells[3, 1] = this.cell31;
        this.cells[3, 2] = this.cell32;
        this.cells[3, 3] = this.cell33;
        this.cells[3, 4] = this.cell34;
        this.cells[3, 5] = this.cell35;
        this.cells[4, 0] = this.cell40;
        this.cells[4, 1] = this.cell41;
        this.cells[4, 2] = this.cell42;
        this.cells[4, 3] = this.cell43;
        this.cells[4, 4] = this.cell44;
        this.cells[4, 5] = this.cell45;
        this.cells[5, 0] = this.cell50;
        this.cells[5, 1] = this.cell51;
        this.cells[5, 2] = this.cell52;
        this.cells[5, 3] = this.cell53;
        this.cells[5, 4] = this.cell54;
        this.cells[5, 5] = this.cell55;
        this.cells[6, 0] = this.cell60;
        this.cells[6, 1] = this.cell61;
        this.cells[6, 2] = this.cell62;
        this.cells[6, 3] = this.cell63;
        this.cells[6, 4] = this.cell64;
        this.cells[6, 5] = this.cell65;
        this.cells[7, 0] = this.cell70;
        this.cells[7, 1] = this.cell71;
        this.cells[7, 2] = this.cell72;
        this.cells[7, 3] = this.cell73;
        this.cells[7, 4] = this.cell74;
        this.cells[7, 5] = this.cell75;
        for (int column = 0; column < 8; column++)
        {
            for (int row = 0; row < 6; row++)
            {
                this.cells[column, row].BorderStyle = BorderStyle.None;
                this.cells[column, row].Size = new Size(this.cells[column, row].Width - 2, this.cells[column, row].Height - 2);
            }
        }
    }

    /// <summary>
    /// Draws one list row as a small swatch followed by the color's name. With 12-pixel items and a
    /// 9-point font, swatchTop is (12 − 9) / 2 = 1.5, which truncates to 1. The outline is then
    /// drawn at X + 2, Y + 1, 9 wide and 9 high. The fill is inset by the 1-pixel pen to X + 3, Y +
    /// 2, 8 by 8, and the text starts at X + 13. The color comes from Color.FromName on the item
    /// text, which FillColorList takes from KnownColor names.
    /// </summary>
    private void DrawColorItem(ListBox list, DrawItemEventArgs e)
    {
        try
        {
            if (list.Items.Count == 0)
            {
                return;
            }
            if (e.Index < 0)
            {
                return;
            }
            e.DrawBackground();
            string text = list.Items[e.Index].ToString();
            Brush textBrush = new SolidBrush(e.ForeColor);
            float fontSize = list.Font.Size;
            int swatchWidth = 9;
            float swatchTop = ((float)list.ItemHeight - fontSize) / 2f;
            float textTop = (list.ItemHeight - list.Font.Height) / 2;
            int margin = 2;
            Color color = Color.FromName(text);
            Pen borderPen = new Pen(Color.DimGray);
            Brush colorBrush = new SolidBrush(color);
            e.Graphics.DrawRectangle(borderPen, e.Bounds.X + margin, e.Bounds.Y + (int)swatchTop, swatchWidth, (int)fontSize);
            e.Graphics.FillRectangle(colorBrush, e.Bounds.X + margin + borderPen.Width, e.Bounds.Y + (int)swatchTop + borderPen.Width, swatchWidth - borderPen.Width, (int)fontSize - borderPen.Width);
            e.Graphics.DrawString(text, list.Font, textBrush, (float)(e.Bounds.X + margin + swatchWidth + 2), e.Bounds.Y + textTop);
            textBrush.Dispose();
            borderPen.Dispose();
            e.DrawFocusRectangle();
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Clears the strip, then adds back the enabled pages in a fixed order: palette, named, system.
    /// A page's index therefore shifts when an earlier page is hidden, which SelectTab and
    /// GetSelectedTabIndex both follow.
    /// </summary>
    private void UpdateTabs()
    {
        this.tabControl.TabPages.Clear();
        if (this.showPaletteTab)
        {
            if (!this.tabControl.TabPages.Contains(this.paletteTab))
            {
                this.tabControl.TabPages.Add(this.paletteTab);
            }
        }
        else if (this.tabControl.TabPages.Contains(this.paletteTab))
        {
            this.tabControl.TabPages.Remove(this.paletteTab);
        }
        if (this.showNamedTab)
        {
            if (!this.tabControl.TabPages.Contains(this.namedTab))
            {
                this.tabControl.TabPages.Add(this.namedTab);
            }
        }
        else if (this.tabControl.TabPages.Contains(this.namedTab))
        {
            this.tabControl.TabPages.Remove(this.namedTab);
        }
        if (this.showSystemTab)
        {
            if (!this.tabControl.TabPages.Contains(this.systemTab))
            {
                this.tabControl.TabPages.Add(this.systemTab);
                return;
            }
        }
        else if (this.tabControl.TabPages.Contains(this.systemTab))
        {
            this.tabControl.TabPages.Remove(this.systemTab);
        }
    }

    /// <summary>
    /// Wraps the color in event args and passes them to the colorSelected chain; nothing happens
    /// when no handler is attached.
    /// </summary>
    private void RaiseColorSelected(Color color)
    {
        ColorEventArgs args = new ColorEventArgs();
        args.color = color;
        this.OnColorSelected(args);
    }

    private void OnColorSelected(ColorEventArgs args)
    {
        if (this.colorSelected != null)
        {
            this.colorSelected.Invoke(this, args);
        }
    }

    /// <summary>
    /// Draws a dotted black 1-pixel rectangle 2 pixels outside the target, straight onto the
    /// container's window instead of inside a Paint handler. Any repaint of the container erases
    /// it, which is why callers refresh first and draw after. For a 14-pixel cell at (4, 4), the
    /// frame starts at (2, 2) and is 17 by 17, covering pixels 2 to 19.
    /// </summary>
    private void DrawFocusFrame(Control container, Control target)
    {
        Graphics graphics = Graphics.FromHwnd(container.Handle);
        Pen pen = new Pen(Color.Black, 1f);
        try
        {
            pen.DashStyle = DashStyle.Dot;
            float left = target.Left - 2;
            float top = target.Top - 2;
            float width = target.Width + 3;
            float height = target.Height + 3;
            graphics.DrawRectangle(pen, left, top, width, height);
            graphics.Dispose();
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            graphics.Dispose();
            pen.Dispose();
        }
    }

    /// <summary>
    /// Lists every KnownColor name that passes the filter, in enum order. NonSystem keeps names
    /// that are not SystemColors properties, SystemOnly keeps only those names, and any other
    /// filter value keeps all of them. The first item ends up selected whenever the list is not
    /// empty.
    /// </summary>
    internal void FillColorList(ListBox list, ColorListFilter filter)
    {
        list.Items.Clear();
        string[] names = Enum.GetNames(typeof(KnownColor));
        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i];
            if (filter == ColorListFilter.NonSystem)
            {
                if (!this.IsSystemColorName(name))
                {
                    list.Items.Add(name);
                }
            }
            else if (filter == ColorListFilter.SystemOnly)
            {
                if (this.IsSystemColorName(name))
                {
                    list.Items.Add(name);
                }
            }
            else
            {
                list.Items.Add(name);
            }
            if (0 < list.Items.Count)
            {
                list.SelectedIndex = 0;
            }
        }
    }

    /// <summary>
    /// Reflects over the public properties of SystemColors on every call and matches the name
    /// exactly, so case must agree.
    /// </summary>
    internal bool IsSystemColorName(string name)
    {
        Type type = typeof(SystemColors);
        PropertyInfo[] properties = type.GetProperties();
        foreach (PropertyInfo property in properties)
        {
            string propertyName = property.Name;
            if (propertyName.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the selected item's text only when it exactly matches a KnownColor name, in which case
    /// Color.FromName resolves it. Other text, or no selection, is not passed on.
    /// </summary>
    internal Color GetListSelectedColor(ListBox list)
    {
        string name;
        Color color;
        try
        {
            name = string.Empty;
            if (list.SelectedItem != null)
            {
                name = list.Text;
                string[] names = Enum.GetNames(typeof(KnownColor));
                for (int i = 0; i < names.Length; i++)
                {
                    string knownName = names[i];
                    if (name.Equals(knownName))
                    {
                        return Color.FromName(name);
                    }
                }
                name = string.Empty;
            }
            color = Color.FromName(name);
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return color;
    }

    /// <summary>
    /// Moves keyboard focus to the focus sink so arrow keys keep working after a click. Any mouse
    /// button moves the focused cell, but only the left button redraws the frame.
    /// </summary>
    private void Cell_MouseDown(object sender, MouseEventArgs e)
    {
        this.focusSink.Focus();
        this.focusedCell = (BorderedPictureBox)sender;
        if (MouseButtons.Left != e.Button)
        {
            return;
        }
        this.paletteTab.Refresh();
        this.DrawFocusFrame(this.paletteTab, this.focusedCell);
    }

    private void Cell_MouseClick(object sender, MouseEventArgs e)
    {
        this.SelectCell(sender, e);
    }

    /// <summary>
    /// Right and middle clicks are ignored. A left click picks the cell's background color,
    /// notifies the handlers, then closes the popup.
    /// </summary>
    private void SelectCell(object sender, MouseEventArgs e)
    {
        if (MouseButtons.Left != e.Button)
        {
            return;
        }
        this.selectedColor = ((BorderedPictureBox)sender).BackColor;
        this.RaiseColorSelected(this.selectedColor);
        this.focusedCell = (BorderedPictureBox)sender;
        this.Close();
    }

    /// <summary>
    /// Sets dialogOpen before the modal dialog takes activation, so Form_Deactivate leaves the
    /// popup open; the finally block clears it on any exit. On OK the form closes first, and the
    /// handlers then receive the dialog's color. On cancel, dismissed is raised only in
    /// direct-dialog mode, where no popup was shown.
    /// </summary>
    private void MoreButton_Click(object sender, EventArgs e)
    {
        try
        {
            this.dialogOpen = true;
            ColorDialog dialog = new ColorDialog();
            dialog.FullOpen = true;
            dialog.ShowHelp = false;
            if (DialogResult.OK == dialog.ShowDialog(this))
            {
                this.Close();
                this.selectedColor = dialog.Color;
                this.RaiseColorSelected(this.selectedColor);
            }
            else if (this.openDialogDirectly && this.dismissed != null)
            {
                this.dismissed.Invoke(this, e);
            }
        }
        finally
        {
            this.dialogOpen = false;
        }
    }

    private void ColorList_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Only a left double-click picks, using the list's selected item; a name that is not a
    /// KnownColor is not passed through.
    /// </summary>
    private void ColorList_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        if (MouseButtons.Left != e.Button)
        {
            return;
        }
        this.selectedColor = this.GetListSelectedColor((ListBox)sender);
        this.RaiseColorSelected(this.selectedColor);
        this.Close();
    }

    private void ColorList_DrawItem(object sender, DrawItemEventArgs e)
    {
        ListBox list = (ListBox)sender;
        this.DrawColorItem(list, e);
    }

    /// <summary>
    /// Redraws the frame whenever the form paints, since the frame lives outside the palette tab's
    /// own painting.
    /// </summary>
    private void Form_Paint(object sender, PaintEventArgs e)
    {
        this.DrawFocusFrame(this.paletteTab, this.focusedCell);
    }

    /// <summary>
    /// Fills each tab header with its page's back color and centers the page text 1 pixel lower. It
    /// then paints the strip between the control's 3D border and the page's left edge in the same
    /// color, using graphics taken from the tab control itself.
    /// </summary>
    private void TabControl_DrawItem(object sender, DrawItemEventArgs e)
    {
        Brush backBrush = new SolidBrush(this.tabControl.TabPages[e.Index].BackColor);
        e.Graphics.FillRectangle(backBrush, e.Bounds);
        Brush textBrush = new SolidBrush(this.tabControl.TabPages[e.Index].ForeColor);
        StringFormat format = new StringFormat();
        format.Alignment = StringAlignment.Center;
        format.LineAlignment = StringAlignment.Center;
        RectangleF textBounds = new RectangleF(e.Bounds.X, (float)(e.Bounds.Y + 1), (float)e.Bounds.Width, (float)e.Bounds.Height);
        e.Graphics.DrawString(this.tabControl.TabPages[e.Index].Text, this.tabControl.TabPages[e.Index].Font, textBrush, textBounds, format);
        Rectangle gap = new Rectangle(SystemInformation.Border3DSize.Width, this.tabControl.TabPages[e.Index].Top, this.tabControl.TabPages[e.Index].Left - SystemInformation.Border3DSize.Width, this.tabControl.TabPages[e.Index].Height);
        Graphics graphics = this.tabControl.CreateGraphics();
        graphics.FillRectangle(backBrush, gap);
        backBrush.Dispose();
        textBrush.Dispose();
        format.Dispose();
        graphics.Dispose();
    }

    /// <summary>
    /// Returning to the palette tab repaints it and draws the frame again, because a tab switch
    /// erases the hand-drawn frame. A null selection occurs when no page is shown.
    /// </summary>
    private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.tabControl.SelectedTab == null)
        {
            return;
        }
        if (this.tabControl.SelectedTab.Equals(this.paletteTab))
        {
            this.Refresh();
            this.DrawFocusFrame(this.paletteTab, this.focusedCell);
        }
    }

    /// <summary>
    /// Makes the popup close when the user clicks elsewhere, and tells dismissed listeners no color
    /// was picked. It is skipped while the color dialog is open.
    /// </summary>
    private void Form_Deactivate(object sender, EventArgs e)
    {
        if (this.dialogOpen)
        {
            return;
        }
        this.Close();
        if (this.dismissed != null)
        {
            this.dismissed.Invoke(this, e);
        }
    }

    /// <summary>
    /// Gives focus to the sink and draws the first frame, around cell00 on a fresh load, once the
    /// window is visible.
    /// </summary>
    private void Form_Shown(object sender, EventArgs e)
    {
        if (this.IsDisposed) return; // Mono raises Shown for a form closed in its Load (SetOpenDialogDirectly)
        this.focusSink.Focus();
        this.paletteTab.Refresh();
        this.DrawFocusFrame(this.paletteTab, this.focusedCell);
    }

    /// <summary>
    /// Clicking empty space on the palette tab also returns focus to the sink, so arrow navigation
    /// resumes.
    /// </summary>
    private void PaletteTab_MouseDown(object sender, MouseEventArgs e)
    {
        this.focusSink.Focus();
    }

    [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    protected override bool ProcessDialogKey(Keys keyData)
    {
        if (this.tabControl.SelectedTab == this.paletteTab && this.focusedCell != null)
        {
            int column;
            int row;
            bool canLeft;
            bool canUp;
            bool canRight;
            bool canDown;
            this.LocateCell(this.focusedCell, out column, out row, out canLeft, out canUp, out canRight, out canDown);
            bool moved = true;
            bool handled = true;
            if ((keyData & Keys.KeyCode) == Keys.Left)
            {
                if (canLeft)
                {
                    this.focusedCell = this.cells[column - 1, row];
                }
                else
                {
                    moved = false;
                }
            }
            else if ((keyData & Keys.KeyCode) == Keys.Up)
            {
                if (canUp)
                {
                    this.focusedCell = this.cells[column, row - 1];
                }
                else
                {
                    moved = false;
                }
            }
            else if ((keyData & Keys.KeyCode) == Keys.Right)
            {
                if (canRight)
                {
                    this.focusedCell = this.cells[column + 1, row];
                }
                else
                {
                    moved = false;
                }
            }
            else if ((keyData & Keys.KeyCode) == Keys.Down)
            {
                if (canDown)
                {
                    this.focusedCell = this.cells[column, row + 1];
                }
                else
                {
                    moved = false;
                }
            }
            else
            {
                moved = false;
                handled = false;
            }
            if (moved)
            {
                this.paletteTab.Refresh();
                this.DrawFocusFrame(this.paletteTab, this.focusedCell);
            }
            if (handled)
            {
                return true;
            }
        }
        return base.ProcessDialogKey(keyData);
    }

    /// <summary>
    /// KeyPreview lets the form see Enter before the focused control does. Enter picks from
    /// whichever tab is showing, but returns without closing when that tab has nothing selected.
    /// With any other selected tab the form closes without raising a color.
    /// </summary>
    private void Form_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            if (this.tabControl.SelectedTab == this.paletteTab)
            {
                if (this.focusedCell == null)
                {
                    return;
                }
                this.selectedColor = this.focusedCell.BackColor;
                this.RaiseColorSelected(this.selectedColor);
            }
            else if (this.tabControl.SelectedTab == this.namedTab)
            {
                if (this.namedColorList.SelectedItems.Count == 0)
                {
                    return;
                }
                this.selectedColor = this.GetListSelectedColor(this.namedColorList);
                this.RaiseColorSelected(this.selectedColor);
            }
            else if (this.tabControl.SelectedTab == this.systemTab)
            {
                if (this.systemColorList.SelectedItems.Count == 0)
                {
                    return;
                }
                this.selectedColor = this.GetListSelectedColor(this.systemColorList);
                this.RaiseColorSelected(this.selectedColor);
            }
            e.Handled = true;
            this.Close();
        }
    }

    /// <summary>
    /// Finds the cell's column and row by linear search, then sets which neighbours exist within
    /// the 8 by 6 grid. For cells[7, 5], left and up are true while right and down are false. A
    /// control that is not in the grid leaves column and row at −1 and all four flags false.
    /// </summary>
    private void LocateCell(PictureBox cell, out int column, out int row, out bool canLeft, out bool canUp, out bool canRight, out bool canDown)
    {
        column = -1;
        row = -1;
        canLeft = false;
        canUp = false;
        canRight = false;
        canDown = false;
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 6; y++)
            {
                BorderedPictureBox candidate = this.cells[x, y];
                if (cell == candidate)
                {
                    column = x;
                    row = y;
                    break;
                }
            }
        }
        if (-1 == column || -1 == row)
        {
            return;
        }
        if (0 < column)
        {
            canLeft = true;
        }
        if (0 < row)
        {
            canUp = true;
        }
        if (column < 7)
        {
            canRight = true;
        }
        if (row < 5)
        {
            canDown = true;
        }
    }
}
