/*
 * Builds a formatting ToolStrip in code and keeps its font name and size boxes in step with a
 * reference font. It holds a fixed set of buttons, separators, two combo boxes and two drop-down
 * menus, with images taken from an embedded image list. The constructor must first create the
 * image list, then the items, then assign the images, because each step reads what the one before
 * produced. AttachEditor reads the font of the editor's RichTextBox and records it through
 * ApplyFont. It then rebuilds both boxes from the installed font families and a fixed size list,
 * and appends and selects the current value when the list lacks it. SetState shows or hides the
 * later part of the strip, and the two setters near the top push one display setting to every
 * top-level item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

/// <summary>
/// Holds the reference font as a Font object plus its cached name and size, and keeps both combo
/// boxes selecting those cached values; a Locked state hides most of the strip.
/// </summary>
internal sealed class FormattingToolbar : ToolStrip
{
    private IContainer components;

    /// <summary>
    /// Created with components as its container; its images are fetched by key in LoadMyEvents.
    /// </summary>
    private ImageList mainImageList;

    private RichTextEditor editor;

    /// <summary>
    /// Taken from the attached editor; only its Font is read, once, when the editor is attached.
    /// </summary>
    private RichTextBox richTextBox;

    /// <summary>
    /// Font last passed to ApplyFont; refFontName and refFontSize below are copied from it at that
    /// moment and are the values both boxes are matched against.
    /// </summary>
    private Font refFont;

    private string refFontName;

    private float refFontSize;

    /// <summary>
    /// The constructor stores Normal here without calling UpdateControlsBasedOnState, so the items
    /// start in their default enabled and visible condition.
    /// </summary>
    private ToolbarState state;

    private ToolStripItemDisplayStyle displayStyle;

    private TextImageRelation textImageRelationship;

    internal ToolStripSeparator leadingSeparator;

    internal ToolStripButton firstButton;

    internal ToolStripButton secondButton;

    internal ToolStripSeparator separatorAfterSecond;

    internal ToolStripButton thirdButton;

    internal ToolStripButton fourthButton;

    internal ToolStripButton fifthButton;

    internal ToolStripSeparator separatorAfterFifth;

    internal ToolStripButton sixthButton;

    internal ToolStripButton seventhButton;

    internal ToolStripButton eighthButton;

    internal ToolStripComboBox fontNameBox;

    internal ToolStripComboBox fontSizeBox;

    internal ToolStripDropDownButton styleDropDown;

    internal ToolStripMenuItem styleItem1;

    internal ToolStripMenuItem styleItem2;

    internal ToolStripMenuItem styleItem3;

    internal ToolStripMenuItem styleItem4;

    internal ToolStripMenuItem styleItem5;

    internal ToolStripMenuItem styleItem6;

    internal ToolStripMenuItem styleItem7;

    internal ToolStripMenuItem styleItem8;

    internal ToolStripMenuItem styleItem9;

    internal ToolStripSeparator separatorBeforeList;

    internal ToolStripDropDownButton listDropDown;

    internal ToolStripMenuItem listItem1;

    internal ToolStripMenuItem listItem2;

    internal ToolStripMenuItem listItem3;

    internal ToolStripButton ninthButton;

    internal ToolStripSeparator separatorFinal;

    internal ToolStripButton lastButton;

    private FontFamily[] mainFontFamilies;

    private float[] mainFontSizes;

    public FormattingToolbar()
    {
        // The order matters: InitializeComponent builds the image list that LoadMyEvents reads,
        // and InitializeMyComponent creates the items that LoadMyEvents and ApplyFont touch.
        this.InitializeComponent();
        this.InitializeMyComponent();
        this.LoadMyEvents();
        this.state = ToolbarState.Normal;
        // This runs while both boxes are still empty and before mainFontSizes exists, so the
        // update step matches nothing and appends the strip's own font name and size as the only
        // entries, selected.
        this.ApplyFont(this.Font);
        // The 21 offered sizes are 6 through 20 in steps of 1, then 22 to 28 in steps of 2, then
        // 32 and 36; the fill method needs this array, so AttachEditor works only after
        // construction has set it.
        this.mainFontSizes = new float[] { 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f, 18f, 19f, 20f, 22f, 24f, 26f, 28f, 32f, 36f };
        // DropDownList limits the user to listed entries, which is why the fill and update methods
        // append the current name or size when it is missing.
        this.fontNameBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.fontSizeBox.DropDownStyle = ComboBoxStyle.DropDownList;
    }

    protected override void Dispose(bool disposing)
    {
        // Disposing components also releases the image list, since that list was created inside
        // this container.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(FormattingToolbar));
        mainImageList = new ImageList(components);
        SuspendLayout();
        mainImageList.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.GetString(23806694));
        mainImageList.TransparentColor = Color.Transparent;
        mainImageList.Images.SetKeyName(0, StringTable.GetString(23806502));
        mainImageList.Images.SetKeyName(1, StringTable.GetString(23821324));
        mainImageList.Images.SetKeyName(2, StringTable.GetString(23821439));
        mainImageList.Images.SetKeyName(3, StringTable.GetString(23821426));
        mainImageList.Images.SetKeyName(4, StringTable.GetString(23821413));
        mainImageList.Images.SetKeyName(5, StringTable.GetString(23821397));
        mainImageList.Images.SetKeyName(6, StringTable.GetString(23821386));
        mainImageList.Images.SetKeyName(7, StringTable.GetString(23821757));
        mainImageList.Images.SetKeyName(8, StringTable.GetString(23821745));
        mainImageList.Images.SetKeyName(9, StringTable.GetString(23806565));
        mainImageList.Images.SetKeyName(10, StringTable.GetString(23821734));
        mainImageList.Images.SetKeyName(11, StringTable.GetString(23821720));
        mainImageList.Images.SetKeyName(12, StringTable.GetString(23821715));
        mainImageList.Images.SetKeyName(13, StringTable.GetString(23821699));
        mainImageList.Images.SetKeyName(14, StringTable.GetString(23821815));
        mainImageList.Images.SetKeyName(15, StringTable.GetString(23821802));
        mainImageList.Images.SetKeyName(16, StringTable.GetString(23821786));
        mainImageList.Images.SetKeyName(17, StringTable.GetString(23821769));
        mainImageList.Images.SetKeyName(18, StringTable.GetString(23821624));
        mainImageList.Images.SetKeyName(19, StringTable.GetString(23821608));
        mainImageList.Images.SetKeyName(20, StringTable.GetString(23821588));
        mainImageList.Images.SetKeyName(21, StringTable.GetString(23821573));
        mainImageList.Images.SetKeyName(22, StringTable.GetString(23821684));
        mainImageList.Images.SetKeyName(23, StringTable.GetString(23821669));
        mainImageList.Images.SetKeyName(24, StringTable.GetString(23821659));
        mainImageList.Images.SetKeyName(25, StringTable.GetString(23821636));
        mainImageList.Images.SetKeyName(26, StringTable.GetString(23818937));
        ResumeLayout(performLayout: false);
    }

    public RichTextEditor GetEditor()
    {
        return editor;
    }

    public void AttachEditor(RichTextEditor editor)
    {
        this.editor = editor;
        // A null editor is stored and the method stops, which leaves richTextBox, the reference
        // font and both boxes as they were.
        if (this.editor == null)
        {
            return;
        }
        richTextBox = this.editor.GetEditor();
        // ApplyFont must come first, because the two fill methods read the refFontName and
        // refFontSize it sets from the editor's font.
        ApplyFont(richTextBox.Font);
        // Both boxes are rebuilt from scratch here, which discards any entries appended by earlier
        // ApplyFont calls.
        FillFontFamiliesIntoFontNamesComboBox();
        FillFontSizesComboBoxContent();
    }

    public Font GetSelectedFont()
    {
        return refFont;
    }

    public void ApplyFont(Font font)
    {
        refFont = font;
        refFontName = refFont.Name;
        refFontSize = refFont.Size;
        // This only selects or appends entries and never rebuilds, so a font applied after
        // AttachEditor keeps the installed families and fixed sizes in place.
        UpdateFontNameAndSizeComboBoxBySelectedFont();
    }

    public string GetFontName()
    {
        return refFontName;
    }

    public float GetFontSize()
    {
        return refFontSize;
    }

    public ToolbarState GetState()
    {
        return state;
    }

    public void SetState(ToolbarState state)
    {
        this.state = state;
        // Every call reapplies the enabled and visible flags, so setting the same state twice has
        // the same effect as setting it once.
        UpdateControlsBasedOnState(this.state);
    }

    internal ToolStripItemDisplayStyle GetDisplayStyle()
    {
        return displayStyle;
    }

    internal void SetDisplayStyle(ToolStripItemDisplayStyle style)
    {
        displayStyle = style;
        // Only top-level items are visited, so the entries inside the two drop-downs keep their
        // own display style.
        for (int i = 0; i < base.Items.Count; i++)
        {
            ToolStripItem toolStripItem = base.Items[i];
            // If an item's setter throws, that item is skipped and the loop goes on to the
            // remaining items.
            try
            {
                toolStripItem.DisplayStyle = displayStyle;
            }
            catch
            {
            }
        }
    }

    internal TextImageRelation GetTextImageRelation()
    {
        return textImageRelationship;
    }

    internal void SetTextImageRelation(TextImageRelation style)
    {
        textImageRelationship = style;
        // Like SetDisplayStyle, this covers only top-level items and skips any item whose setter
        // throws.
        for (int i = 0; i < base.Items.Count; i++)
        {
            ToolStripItem toolStripItem = base.Items[i];
            try
            {
                toolStripItem.TextImageRelation = textImageRelationship;
            }
            catch
            {
            }
        }
    }

    private void InitializeMyComponent()
    {
        leadingSeparator = new ToolStripSeparator();
        firstButton = new ToolStripButton();
        secondButton = new ToolStripButton();
        separatorAfterSecond = new ToolStripSeparator();
        thirdButton = new ToolStripButton();
        fourthButton = new ToolStripButton();
        fifthButton = new ToolStripButton();
        separatorAfterFifth = new ToolStripSeparator();
        sixthButton = new ToolStripButton();
        seventhButton = new ToolStripButton();
        eighthButton = new ToolStripButton();
        fontNameBox = new ToolStripComboBox();
        fontSizeBox = new ToolStripComboBox();
        styleDropDown = new ToolStripDropDownButton();
        styleItem1 = new ToolStripMenuItem();
        styleItem2 = new ToolStripMenuItem();
        styleItem3 = new ToolStripMenuItem();
        styleItem4 = new ToolStripMenuItem();
        styleItem5 = new ToolStripMenuItem();
        styleItem6 = new ToolStripMenuItem();
        styleItem7 = new ToolStripMenuItem();
        styleItem8 = new ToolStripMenuItem();
        styleItem9 = new ToolStripMenuItem();
        separatorBeforeList = new ToolStripSeparator();
        listDropDown = new ToolStripDropDownButton();
        listItem1 = new ToolStripMenuItem();
        listItem2 = new ToolStripMenuItem();
        listItem3 = new ToolStripMenuItem();
        ninthButton = new ToolStripButton();
        separatorFinal = new ToolStripSeparator();
        lastButton = new ToolStripButton();
        SuspendLayout();
        // Hides the move grip at the strip's left edge.
        base.GripStyle = ToolStripGripStyle.Hidden;
        // The order of this array sets the left-to-right order on the strip; the nine style
        // entries and three list entries are not here, because they go into their drop-downs
        // below.
        base.Items.AddRange(new ToolStripItem[19]
        {
            leadingSeparator,
            firstButton,
            secondButton,
            separatorAfterSecond,
            thirdButton,
            fourthButton,
            fifthButton,
            separatorAfterFifth,
            sixthButton,
            seventhButton,
            eighthButton,
            fontNameBox,
            fontSizeBox,
            styleDropDown,
            separatorBeforeList,
            listDropDown,
            ninthButton,
            separatorFinal,
            lastButton
        });
        base.Name = StringTable.GetString(23818921);
        base.Text = string.Empty;
        leadingSeparator.Name = StringTable.GetString(23807725);
        leadingSeparator.Size = new Size(6, 25);
        // Each button shows only its image and treats magenta pixels as transparent; its Text
        // still supplies the tooltip, since automatic tooltips use Text by default.
        firstButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        firstButton.ImageTransparentColor = Color.Magenta;
        firstButton.Name = StringTable.GetString(23818901);
        firstButton.Size = new Size(23, 22);
        firstButton.Text = StringTable.GetString(23818884);
        secondButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        secondButton.ImageTransparentColor = Color.Magenta;
        secondButton.Name = StringTable.GetString(23819003);
        secondButton.Size = new Size(23, 22);
        secondButton.Text = StringTable.GetString(23818986);
        separatorAfterSecond.Name = StringTable.GetString(23818969);
        separatorAfterSecond.Size = new Size(6, 25);
        thirdButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        thirdButton.ImageTransparentColor = Color.Magenta;
        thirdButton.Name = StringTable.GetString(23818947);
        thirdButton.Size = new Size(23, 22);
        thirdButton.Text = StringTable.GetString(23818801);
        fourthButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        fourthButton.ImageTransparentColor = Color.Magenta;
        fourthButton.Name = StringTable.GetString(23818784);
        fourthButton.Size = new Size(23, 22);
        fourthButton.Text = StringTable.GetString(23818775);
        fifthButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        fifthButton.ImageTransparentColor = Color.Magenta;
        fifthButton.Name = StringTable.GetString(23818756);
        fifthButton.Size = new Size(23, 22);
        fifthButton.Text = StringTable.GetString(23818868);
        separatorAfterFifth.Name = StringTable.GetString(23818859);
        separatorAfterFifth.Size = new Size(6, 25);
        sixthButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        sixthButton.ImageTransparentColor = Color.Magenta;
        sixthButton.Name = StringTable.GetString(23818829);
        sixthButton.Size = new Size(23, 22);
        sixthButton.Text = StringTable.GetString(23819196);
        seventhButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        seventhButton.ImageTransparentColor = Color.Magenta;
        seventhButton.Name = StringTable.GetString(23819191);
        seventhButton.Size = new Size(23, 22);
        seventhButton.Text = StringTable.GetString(23819168);
        eighthButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        eighthButton.ImageTransparentColor = Color.Magenta;
        eighthButton.Name = StringTable.GetString(23819163);
        eighthButton.Size = new Size(23, 22);
        eighthButton.Text = StringTable.GetString(23819143);
        fontNameBox.Name = StringTable.GetString(23819258);
        fontNameBox.Size = new Size(168, 25);
        // AutoSize is off so that the 48-pixel width set below is kept instead of being sized to
        // the content.
        fontSizeBox.AutoSize = false;
        fontSizeBox.Name = StringTable.GetString(23819226);
        fontSizeBox.Size = new Size(48, 25);
        styleDropDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
        // These nine menu entries appear only when the drop-down opens.
        styleDropDown.DropDownItems.AddRange(new ToolStripItem[9]
        {
            styleItem1,
            styleItem2,
            styleItem3,
            styleItem4,
            styleItem5,
            styleItem6,
            styleItem7,
            styleItem8,
            styleItem9
        });
        styleDropDown.ImageTransparentColor = Color.Magenta;
        styleDropDown.Name = StringTable.GetString(23819066);
        styleDropDown.Size = new Size(32, 22);
        styleDropDown.Text = StringTable.GetString(23819046);
        styleItem1.Name = StringTable.GetString(23819025);
        styleItem1.Size = new Size(98, 22);
        styleItem1.Text = StringTable.GetString(23819015);
        styleItem2.Name = StringTable.GetString(23819120);
        styleItem2.Size = new Size(98, 22);
        styleItem2.Text = StringTable.GetString(23819105);
        styleItem3.Name = StringTable.GetString(23819090);
        styleItem3.Size = new Size(98, 22);
        styleItem3.Text = StringTable.GetString(23819075);
        styleItem4.Name = StringTable.GetString(23818412);
        styleItem4.Size = new Size(98, 22);
        styleItem4.Text = StringTable.GetString(23818396);
        styleItem5.Name = StringTable.GetString(23818381);
        styleItem5.Size = new Size(98, 22);
        styleItem5.Text = StringTable.GetString(23818492);
        styleItem6.Name = StringTable.GetString(23818477);
        styleItem6.Size = new Size(98, 22);
        styleItem6.Text = StringTable.GetString(23818462);
        styleItem7.Name = StringTable.GetString(23818447);
        styleItem7.Size = new Size(98, 22);
        styleItem7.Text = StringTable.GetString(23818302);
        styleItem8.Name = StringTable.GetString(23818287);
        styleItem8.Size = new Size(98, 22);
        styleItem8.Text = StringTable.GetString(23818270);
        styleItem9.Name = StringTable.GetString(23818255);
        styleItem9.Size = new Size(98, 22);
        styleItem9.Text = StringTable.GetString(23818367);
        separatorBeforeList.Name = StringTable.GetString(23810283);
        separatorBeforeList.Size = new Size(6, 25);
        listDropDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
        // The three entries are 131 pixels wide, against 98 for the style entries.
        listDropDown.DropDownItems.AddRange(new ToolStripItem[3]
        {
            listItem1,
            listItem2,
            listItem3
        });
        listDropDown.ImageTransparentColor = Color.Magenta;
        listDropDown.Name = StringTable.GetString(23818344);
        listDropDown.Size = new Size(32, 22);
        listDropDown.Text = StringTable.GetString(23818324);
        listItem1.Name = StringTable.GetString(23818309);
        listItem1.Size = new Size(131, 22);
        listItem1.Text = StringTable.GetString(23818676);
        listItem2.Name = StringTable.GetString(23818657);
        listItem2.Size = new Size(131, 22);
        listItem2.Text = StringTable.GetString(23818642);
        listItem3.Name = StringTable.GetString(23818745);
        listItem3.Size = new Size(131, 22);
        listItem3.Text = StringTable.GetString(23818729);
        ninthButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ninthButton.ImageTransparentColor = Color.Magenta;
        ninthButton.Name = StringTable.GetString(23818710);
        ninthButton.Size = new Size(23, 22);
        ninthButton.Text = StringTable.GetString(23818695);
        separatorFinal.Name = StringTable.GetString(23806858);
        separatorFinal.Size = new Size(6, 25);
        lastButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        lastButton.ImageTransparentColor = Color.Magenta;
        lastButton.Name = StringTable.GetString(23818550);
        lastButton.Size = new Size(23, 22);
        lastButton.Text = StringTable.GetString(23810707);
        ResumeLayout();
    }

    private void LoadMyEvents()
    {
        // Assigns images only and hooks up no event handlers; each key is one registered in
        // InitializeComponent, so this must run after it.
        firstButton.Image = mainImageList.Images[StringTable.GetString(23821426)];
        secondButton.Image = mainImageList.Images[StringTable.GetString(23821439)];
        thirdButton.Image = mainImageList.Images[StringTable.GetString(23821734)];
        fourthButton.Image = mainImageList.Images[StringTable.GetString(23806565)];
        fifthButton.Image = mainImageList.Images[StringTable.GetString(23821699)];
        sixthButton.Image = mainImageList.Images[StringTable.GetString(23821815)];
        seventhButton.Image = mainImageList.Images[StringTable.GetString(23821636)];
        eighthButton.Image = mainImageList.Images[StringTable.GetString(23818937)];
        styleDropDown.Image = mainImageList.Images[StringTable.GetString(23821715)];
        listDropDown.Image = mainImageList.Images[StringTable.GetString(23821413)];
        ninthButton.Image = mainImageList.Images[StringTable.GetString(23821745)];
        listItem1.Image = mainImageList.Images[StringTable.GetString(23821386)];
        listItem2.Image = mainImageList.Images[StringTable.GetString(23821397)];
        listItem3.Image = mainImageList.Images[StringTable.GetString(23821757)];
        styleItem1.Image = mainImageList.Images[StringTable.GetString(23821669)];
        styleItem2.Image = mainImageList.Images[StringTable.GetString(23821588)];
        styleItem3.Image = mainImageList.Images[StringTable.GetString(23821659)];
        styleItem4.Image = mainImageList.Images[StringTable.GetString(23821624)];
        styleItem5.Image = mainImageList.Images[StringTable.GetString(23821786)];
        styleItem6.Image = mainImageList.Images[StringTable.GetString(23821684)];
        styleItem7.Image = mainImageList.Images[StringTable.GetString(23821573)];
        styleItem8.Image = mainImageList.Images[StringTable.GetString(23821769)];
        styleItem9.Image = mainImageList.Images[StringTable.GetString(23821802)];
        lastButton.Image = mainImageList.Images[StringTable.GetString(23821324)];
    }

    private void UpdateControlsBasedOnState(ToolbarState state)
    {
        // Locked disables and hides everything from the sixth button through the final separator,
        // including both combo boxes and both drop-downs with their entries. The leading
        // separator, buttons one to five with their separators, and the last button stay usable.
        if (ToolbarState.Locked == state)
        {
            sixthButton.Enabled = false;
            seventhButton.Enabled = false;
            eighthButton.Enabled = false;
            fontNameBox.Enabled = false;
            fontSizeBox.Enabled = false;
            styleDropDown.Enabled = false;
            styleItem1.Enabled = false;
            styleItem2.Enabled = false;
            styleItem3.Enabled = false;
            styleItem4.Enabled = false;
            styleItem5.Enabled = false;
            styleItem6.Enabled = false;
            styleItem7.Enabled = false;
            styleItem8.Enabled = false;
            styleItem9.Enabled = false;
            separatorBeforeList.Enabled = false;
            listDropDown.Enabled = false;
            listItem1.Enabled = false;
            listItem2.Enabled = false;
            listItem3.Enabled = false;
            ninthButton.Enabled = false;
            separatorFinal.Enabled = false;
            sixthButton.Visible = false;
            seventhButton.Visible = false;
            eighthButton.Visible = false;
            fontNameBox.Visible = false;
            fontSizeBox.Visible = false;
            styleDropDown.Visible = false;
            styleItem1.Visible = false;
            styleItem2.Visible = false;
            styleItem3.Visible = false;
            styleItem4.Visible = false;
            styleItem5.Visible = false;
            styleItem6.Visible = false;
            styleItem7.Visible = false;
            styleItem8.Visible = false;
            styleItem9.Visible = false;
            separatorBeforeList.Visible = false;
            listDropDown.Visible = false;
            listItem1.Visible = false;
            listItem2.Visible = false;
            listItem3.Visible = false;
            ninthButton.Visible = false;
            separatorFinal.Visible = false;
            return;
        }
        // Reached for every state other than Locked, and turns all the same items back on.
        sixthButton.Enabled = true;
        seventhButton.Enabled = true;
        eighthButton.Enabled = true;
        fontNameBox.Enabled = true;
        fontSizeBox.Enabled = true;
        styleDropDown.Enabled = true;
        styleItem1.Enabled = true;
        styleItem2.Enabled = true;
        styleItem3.Enabled = true;
        styleItem4.Enabled = true;
        styleItem5.Enabled = true;
        styleItem6.Enabled = true;
        styleItem7.Enabled = true;
        styleItem8.Enabled = true;
        styleItem9.Enabled = true;
        separatorBeforeList.Enabled = true;
        listDropDown.Enabled = true;
        listItem1.Enabled = true;
        listItem2.Enabled = true;
        listItem3.Enabled = true;
        ninthButton.Enabled = true;
        separatorFinal.Enabled = true;
        sixthButton.Visible = true;
        seventhButton.Visible = true;
        eighthButton.Visible = true;
        fontNameBox.Visible = true;
        fontSizeBox.Visible = true;
        styleDropDown.Visible = true;
        styleItem1.Visible = true;
        styleItem2.Visible = true;
        styleItem3.Visible = true;
        styleItem4.Visible = true;
        styleItem5.Visible = true;
        styleItem6.Visible = true;
        styleItem7.Visible = true;
        styleItem8.Visible = true;
        styleItem9.Visible = true;
        separatorBeforeList.Visible = true;
        listDropDown.Visible = true;
        listItem1.Visible = true;
        listItem2.Visible = true;
        listItem3.Visible = true;
        ninthButton.Visible = true;
        separatorFinal.Visible = true;
    }

    private void FillFontFamiliesIntoFontNamesComboBox()
    {
        ToolStripComboBox toolStripComboBox = fontNameBox;
        // Clearing first means the rebuilt list holds only filtered installed families plus at
        // most one appended name.
        toolStripComboBox.Items.Clear();
        toolStripComboBox.SelectedIndex = -1;
        string fontName = refFontName;
        mainFontFamilies = FontFamily.Families;
        InstalledFontCollection installedFontCollection = new InstalledFontCollection();
        List<FontFamily> list = new List<FontFamily>();
        // The installed families are copied into a List so they can be sorted with
        // FontFamilyComparer before they are listed.
        list.AddRange(installedFontCollection.Families);
        FontFamilyComparer comparer = new FontFamilyComparer();
        list.Sort(comparer);
        // index counts only families that pass the style check, so it always equals the position
        // of the name just added.
        int index = 0;
        foreach (FontFamily item in list)
        {
            // A family is listed when any one of these five styles is available, and is left out
            // only when none of them is.
            if (item.IsStyleAvailable(FontStyle.Regular) || item.IsStyleAvailable(FontStyle.Bold) || item.IsStyleAvailable(FontStyle.Italic) || item.IsStyleAvailable(FontStyle.Strikeout) || item.IsStyleAvailable(FontStyle.Underline))
            {
                toolStripComboBox.Items.Add(item.Name);
                // Exact, case-sensitive comparison against the name cached by ApplyFont.
                if (fontName == item.Name)
                {
                    toolStripComboBox.SelectedIndex = index;
                }
                index++;
            }
        }
        // For example, if the reference font is not installed or fails the style check, its name
        // is appended after the sorted families and selected, so the box still shows it.
        if (toolStripComboBox.SelectedIndex < 0)
        {
            toolStripComboBox.Items.Add(fontName);
            toolStripComboBox.SelectedIndex = toolStripComboBox.Items.Count - 1;
        }
    }

    private void FillFontSizesComboBoxContent()
    {
        ToolStripComboBox toolStripComboBox = fontSizeBox;
        // Items.Clear also resets the selection, so SelectedIndex stays -1 unless a listed size
        // matches.
        toolStripComboBox.Items.Clear();
        float fontSize = refFontSize;
        for (int i = 0; i < mainFontSizes.Length; i++)
        {
            float size = mainFontSizes[i];
            toolStripComboBox.Items.Add(size);
            // This is an exact float comparison: a reference size of 10.5 matches none of the 21
            // entries (indices 0 to 20), so it is appended below as index 21 and selected.
            if (fontSize == size)
            {
                toolStripComboBox.SelectedIndex = i;
            }
        }
        if (toolStripComboBox.SelectedIndex < 0)
        {
            toolStripComboBox.Items.Add(fontSize);
            toolStripComboBox.SelectedIndex = toolStripComboBox.Items.Count - 1;
        }
    }

    private void UpdateFontNameAndSizeComboBoxBySelectedFont()
    {
        bool nameFound = false;
        // This searches the entries already present and stops at the first match, leaving the
        // lists otherwise unchanged.
        for (int i = 0; i < fontNameBox.Items.Count; i++)
        {
            string name = fontNameBox.Items[i].ToString();
            if (refFontName == name)
            {
                fontNameBox.SelectedIndex = i;
                nameFound = true;
                break;
            }
        }
        bool sizeFound = false;
        for (int j = 0; j < fontSizeBox.Items.Count; j++)
        {
            // Entries are read back as text and parsed; ToString and TryParse both use the current
            // culture, so sizes such as 10 or 10.5 parse back to the same value.
            string sizeText = fontSizeBox.Items[j].ToString();
            float size = 9f;
            // A failed parse makes TryParse set size to 0, which overwrites the 9 above, so such
            // an entry could match only a reference size of 0.
            float.TryParse(sizeText, out size);
            if (refFontSize == size)
            {
                fontSizeBox.SelectedIndex = j;
                sizeFound = true;
                break;
            }
        }
        // A missing value is appended and selected; because the search runs first, repeated calls
        // with the same value never append it twice.
        if (!nameFound)
        {
            fontNameBox.Items.Add(refFontName);
            fontNameBox.SelectedIndex = fontNameBox.Items.Count - 1;
        }
        if (!sizeFound)
        {
            // The size is appended as a float, like the entries from FillFontSizesComboBoxContent,
            // so later searches format and parse it the same way.
            fontSizeBox.Items.Add(refFontSize);
            fontSizeBox.SelectedIndex = fontSizeBox.Items.Count - 1;
        }
    }
}
