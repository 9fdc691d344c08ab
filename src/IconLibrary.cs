/*
 * A component that holds designer-built ImageLists and hands out copies of their images. Each list
 * is filled from an embedded image stream and keyed by file names. Because every accessor clones
 * its result, callers own the returned image and the lists stay intact. GetSlotImage and
 * GetStateImage map enum values to keys and fall back to a fixed key for values with no case.
 * FillImages copies AllIcons into another list, and BuildIndexedImageList builds a numbered copy
 * of SequenceIcons. The constructor must run InitializeComponent first, because every accessor
 * reads the lists it creates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

internal sealed class IconLibrary : Component
{
    private IContainer components;
    /// <summary>
    /// AllIcons is the source list that FillImagesWithDefault copies in full.
    /// </summary>
    internal ImageList AllIcons;

    /// <summary>
    /// Index 0 of this list serves both CloneDefaultImage and the optional first entry in
    /// FillImagesWithDefault.
    /// </summary>
    internal ImageList DefaultIcons;
    internal ImageList PrimaryIcons;
    internal ImageList FileIcons;
    internal ImageList ActionIcons;
    internal ImageList AltActionIcons;
    internal ImageList HomeIcons;
    internal ImageList HelpIcons;
    /// <summary>
    /// GetSlotImage reads this list by key, so its keys must match the names set in
    /// InitializeComponent.
    /// </summary>
    private ImageList statusIcons;
    private ImageList exitIcons;
    internal ImageList ListIcons;
    internal ImageList SequenceIcons;
    internal ImageList LargeIcons;
    /// <summary>
    /// GetStateImage reads this list by key, with the same key-matching requirement.
    /// </summary>
    private ImageList stateIcons;
    public IconLibrary()
    {
        InitializeComponent();
    }

    internal Image CloneDefaultImage()
    {
        // Only index 0 is read, so this list must contain at least one image.
        Image image = (Image)DefaultIcons.Images[0].Clone();
        return image;
    }

    internal void FillImages(ImageList target)
    {
        FillImagesWithDefault(target, false);
    }

    internal void FillImagesWithDefault(ImageList target, bool includeDefault)
    {
        // The target is cleared first so that repeated calls do not pile up images. With
        // includeDefault set, AllIcons image n lands at n + 1, so AllIcons[2] ends up at index 3.
        target.Images.Clear();
        if (includeDefault)
        {
            Image defaultImage = (Image)DefaultIcons.Images[0].Clone();
            target.Images.Add(defaultImage);
        }
        for (int index = 0; index < AllIcons.Images.Count; index++)
        {
            Image image = (Image)AllIcons.Images[index].Clone();
            target.Images.Add(image);
        }
    }

    internal Image GetHomeImage()
    {
        Image image = (Image)HomeIcons.Images[0].Clone();
        return image;
    }

    internal Image GetHelpImage()
    {
        Image image = (Image)HelpIcons.Images[0].Clone();
        return image;
    }

    internal Image GetExitImage()
    {
        Image image = (Image)exitIcons.Images[0].Clone();
        return image;
    }

    internal Image GetSlotImage(SlotIconKind kind)
    {
        Image image = null;
        SlotIconKind current = kind;
        switch (current)
        {
            case SlotIconKind.Online:
                image = (Image)statusIcons.Images["Green_ball.png"].Clone();
                break;
            case SlotIconKind.Certified:
                image = (Image)statusIcons.Images["Certificate_Authority_3.png"].Clone();
                break;
            case SlotIconKind.Offline:
                image = (Image)statusIcons.Images["Ball-Red-icon.png"].Clone();
                break;
            case SlotIconKind.Searching:
                image = (Image)statusIcons.Images["find-replace_16.ico"].Clone();
                break;
            case SlotIconKind.Exported:
                image = (Image)statusIcons.Images["export_wiz_16[1].ico"].Clone();
                break;
            case SlotIconKind.Data:
                image = (Image)statusIcons.Images["data_16[2].ico"].Clone();
                break;
            case SlotIconKind.Deleted:
                image = (Image)statusIcons.Images["delete_16.ico"].Clone();
                break;
            case SlotIconKind.Replaced:
                image = (Image)statusIcons.Images["replace.ico"].Clone();
                break;
            case SlotIconKind.NewMachine:
                image = (Image)statusIcons.Images["new_machine_p_16.ico"].Clone();
                break;
            case SlotIconKind.Pending:
                image = (Image)statusIcons.Images["Yellow_ball.ico"].Clone();
                break;
        }
        // A value with no case falls back to the same image that NewMachine gets.
        if (image == null)
        {
            image = (Image)statusIcons.Images["new_machine_p_16.ico"].Clone();
        }
        return image;
    }

    /// <summary>
    /// Keys are one-based: SequenceIcons image 0 is stored under "1" and image 12 under "13".
    /// </summary>
    internal ImageList BuildIndexedImageList()
    {
        ImageList list = new ImageList();
        // The new list uses 32-bit colour depth so images with transparency keep their alpha
        // channel.
        list.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        for (int index = 0 ; index < SequenceIcons.Images.Count ; index++)
        {
            Image image = GetSequenceImage(index);
            String key = (index + 0x1).ToString();
            list.Images.Add(key, image);
        }
        return list;
    }

    internal Image GetSequenceImage(int index)
    {
        try
        {
            // Any failure, such as an index out of range, is caught and turned into a null result
            // rather than thrown.
            Image image = (Image)SequenceIcons.Images[index].Clone();
            return image;
        }
        catch
        {
            return null;
        }
    }

    internal Image GetStateImage(IconSource source)
    {
        Image image = null;
        IconSource current = source;
        switch (current)
        {
            case IconSource.Deleted:
                image = (Image)stateIcons.Images["delete_16.ico"].Clone();
                break;
            case IconSource.Form:
                image = (Image)stateIcons.Images["u_form_16.ico"].Clone();
                break;
            case IconSource.Error:
                image = (Image)stateIcons.Images["Ball-Red-icon.png"].Clone();
                break;
            case IconSource.Notebook:
                image = (Image)stateIcons.Images["notebook_2.png"].Clone();
                break;
            case IconSource.Script:
                image = (Image)stateIcons.Images["stock_new_script.ico"].Clone();
                break;
            case IconSource.Removed:
                image = (Image)stateIcons.Images["DeleteRed.ico"].Clone();
                break;
            case IconSource.Saved:
                image = (Image)stateIcons.Images["Save-icon-1.png"].Clone();
                break;
            // NewScript uses the same key as Script, so both states show one image.
            case IconSource.NewScript:
                image = (Image)stateIcons.Images["stock_new_script.ico"].Clone();
                break;
            case IconSource.Edited:
                image = (Image)stateIcons.Images["Pencil-icon.png"].Clone();
                break;
        }
        // Values with no case fall back to the pencil image that Edited also uses.
        if (image == null)
        {
            image = (Image)stateIcons.Images["Pencil-icon.png"].Clone();
        }
        return image;
    }

    protected override void Dispose(bool disposing)
    {
        // Every ImageList was created with components as its container, so disposing components
        // disposes all of them.
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Each list is added to components, loaded from a resource stream named after its designer
    /// name, and given file-name keys with SetKeyName. The keyed lookups elsewhere in this class
    /// depend on those names.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconLibrary));
        this.AllIcons = new System.Windows.Forms.ImageList(components);
        this.DefaultIcons = new System.Windows.Forms.ImageList(components);
        this.PrimaryIcons = new System.Windows.Forms.ImageList(components);
        this.FileIcons = new System.Windows.Forms.ImageList(components);
        this.ActionIcons = new System.Windows.Forms.ImageList(components);
        this.AltActionIcons = new System.Windows.Forms.ImageList(components);
        this.HomeIcons = new System.Windows.Forms.ImageList(components);
        this.HelpIcons = new System.Windows.Forms.ImageList(components);
        this.statusIcons = new System.Windows.Forms.ImageList(components);
        this.exitIcons = new System.Windows.Forms.ImageList(components);
        this.ListIcons = new System.Windows.Forms.ImageList(components);
        this.SequenceIcons = new System.Windows.Forms.ImageList(components);
        this.LargeIcons = new System.Windows.Forms.ImageList(components);
        this.stateIcons = new System.Windows.Forms.ImageList(components);
        // 
        // imgListNodes
        // 
        this.AllIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imgListNodes.ImageStream");
        this.AllIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.AllIcons.Images.SetKeyName(0, "server_23[1].png");
        this.AllIcons.Images.SetKeyName(1, "unsaved server.png");
        this.AllIcons.Images.SetKeyName(2, "folder_32.png");
        this.AllIcons.Images.SetKeyName(3, "folder_29.png");
        this.AllIcons.Images.SetKeyName(4, "search_18.ico");
        // 
        // imgListNodes16
        // 
        this.DefaultIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imgListNodes16.ImageStream");
        this.DefaultIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.DefaultIcons.Images.SetKeyName(0, "server_23.ico");
        // 
        // imgListTabs
        // 
        this.PrimaryIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imgListTabs.ImageStream");
        this.PrimaryIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.PrimaryIcons.Images.SetKeyName(0, "command_prompt_7.ico");
        this.PrimaryIcons.Images.SetKeyName(1, "notebook_2.png");
        // 
        // imageListTabs
        // 
        this.FileIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageListTabs.ImageStream");
        this.FileIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.FileIcons.Images.SetKeyName(0, "system_information_16[1].ico");
        this.FileIcons.Images.SetKeyName(1, "notebook_2.png");
        this.FileIcons.Images.SetKeyName(2, "Save-icon-1.png");
        this.FileIcons.Images.SetKeyName(3, "stock_new_script.ico");
        this.FileIcons.Images.SetKeyName(4, "Open-icon-2.png");
        this.FileIcons.Images.SetKeyName(5, "stock_autoload_16.ico");
        this.FileIcons.Images.SetKeyName(6, "Pencil-icon.png");
        this.FileIcons.Images.SetKeyName(7, "DeleteRed.ico");
        this.FileIcons.Images.SetKeyName(8, "Paste-icon.png");
        // 
        // imgListOutbar
        // 
        this.ActionIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imgListOutbar.ImageStream");
        this.ActionIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.ActionIcons.Images.SetKeyName(0, "Home-icon.png");
        this.ActionIcons.Images.SetKeyName(1, "stock_autoload_16.ico");
        this.ActionIcons.Images.SetKeyName(2, "stock_new_script.ico");
        this.ActionIcons.Images.SetKeyName(3, "Save-icon-small.png");
        this.ActionIcons.Images.SetKeyName(4, "Open-icon-small.png");
        this.ActionIcons.Images.SetKeyName(5, "Pencil-icon-16.png");
        this.ActionIcons.Images.SetKeyName(6, "stock_autoload_16.ico");
        this.ActionIcons.Images.SetKeyName(7, "DeleteRed_16.ico");
        this.ActionIcons.Images.SetKeyName(8, "stock_paste_16.ico");
        // 
        // imageListOutbarSmall
        // 
        this.AltActionIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageListOutbarSmall.ImageStream");
        this.AltActionIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.AltActionIcons.Images.SetKeyName(0, "Home-icon-small.png");
        this.AltActionIcons.Images.SetKeyName(1, "stock_autoload_16.ico");
        this.AltActionIcons.Images.SetKeyName(2, "stock_new_script.ico");
        this.AltActionIcons.Images.SetKeyName(3, "Save-icon-small.png");
        this.AltActionIcons.Images.SetKeyName(4, "Open-icon-small.png");
        this.AltActionIcons.Images.SetKeyName(5, "Pencil-icon-16.png");
        this.AltActionIcons.Images.SetKeyName(6, "stock_autoload_16.ico");
        this.AltActionIcons.Images.SetKeyName(7, "DeleteRed_16.ico");
        this.AltActionIcons.Images.SetKeyName(8, "stock_paste_16.ico");
        // 
        // mysqlUsersImageList
        // 
        this.HomeIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("mysqlUsersImageList.ImageStream");
        this.HomeIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.HomeIcons.Images.SetKeyName(0, "oledb_alterdbwiz_16.ico");
        // 
        // odbcUsersImageList
        // 
        this.HelpIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("odbcUsersImageList.ImageStream");
        this.HelpIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.HelpIcons.Images.SetKeyName(0, "u_admin.ico");
        // 
        // imgTotalUptime
        // 
        this.statusIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imgTotalUptime.ImageStream");
        this.statusIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.statusIcons.Images.SetKeyName(0, "Green_ball.png");
        this.statusIcons.Images.SetKeyName(1, "Certificate_Authority_3.png");
        this.statusIcons.Images.SetKeyName(2, "Ball-Red-icon.png");
        this.statusIcons.Images.SetKeyName(3, "replace.ico");
        this.statusIcons.Images.SetKeyName(4, "find-replace_16.ico");
        this.statusIcons.Images.SetKeyName(5, "export_wiz_16[1].ico");
        this.statusIcons.Images.SetKeyName(6, "data_16[2].ico");
        this.statusIcons.Images.SetKeyName(7, "delete_16.ico");
        this.statusIcons.Images.SetKeyName(8, "new_machine_p_16.ico");
        this.statusIcons.Images.SetKeyName(9, "Yellow_ball.ico");
        // 
        // imageSseBulbs
        // 
        this.exitIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageSseBulbs.ImageStream");
        this.exitIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.exitIcons.Images.SetKeyName(0, "black_24.png");
        // 
        // dummyImageList
        // 
        this.ListIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("dummyImageList.ImageStream");
        this.ListIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.ListIcons.Images.SetKeyName(0, "new_machine_p_16.ico");
        this.ListIcons.Images.SetKeyName(1, "delete_16.ico");
        this.ListIcons.Images.SetKeyName(2, "Ball-Red-icon.png");
        this.ListIcons.Images.SetKeyName(3, "u_admin.ico");
        this.ListIcons.Images.SetKeyName(4, "Paste-icon.ico");
        this.ListIcons.Images.SetKeyName(5, "replace.ico");
        this.ListIcons.Images.SetKeyName(6, "data_16[2].ico");
        this.ListIcons.Images.SetKeyName(7, "Yellow_ball.ico");
        this.ListIcons.Images.SetKeyName(8, "Green_ball.png");
        this.ListIcons.Images.SetKeyName(9, "export_wiz_16[1].ico");
        this.ListIcons.Images.SetKeyName(10, "find-replace_16.ico");
        this.ListIcons.Images.SetKeyName(11, "Certificate_Authority_3.png");
        this.ListIcons.Images.SetKeyName(12, "oledb_alterdbwiz_16.ico");
        // 
        // imageListProcesses
        // 
        this.SequenceIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageListProcesses.ImageStream");
        this.SequenceIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.SequenceIcons.Images.SetKeyName(0, "openwith.ico");
        this.SequenceIcons.Images.SetKeyName(1, "Inbox-icon.ico");
        this.SequenceIcons.Images.SetKeyName(2, "export_wiz_16.ico");
        this.SequenceIcons.Images.SetKeyName(3, "data_16.ico");
        this.SequenceIcons.Images.SetKeyName(4, "storyboard_16.ico");
        this.SequenceIcons.Images.SetKeyName(5, "license_key_16.ico");
        this.SequenceIcons.Images.SetKeyName(6, "Stock-Properties-icon.ico");
        this.SequenceIcons.Images.SetKeyName(7, "printer_16911.ico");
        this.SequenceIcons.Images.SetKeyName(8, "data_16[1].ico");
        this.SequenceIcons.Images.SetKeyName(9, "u_form_16.ico");
        this.SequenceIcons.Images.SetKeyName(10, "doc_X_16.ico");
        this.SequenceIcons.Images.SetKeyName(11, "fileShare.png");
        this.SequenceIcons.Images.SetKeyName(12, "user_plain.ico");
        // 
        // imageListStatusBar
        // 
        this.LargeIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageListStatusBar.ImageStream");
        this.LargeIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.LargeIcons.Images.SetKeyName(0, "Zoom-In-icon-20.ico");
        this.LargeIcons.Images.SetKeyName(1, "db_20.ico");
        this.LargeIcons.Images.SetKeyName(2, "key_24.ico");
        this.LargeIcons.Images.SetKeyName(3, "client_24.ico");
        this.LargeIcons.Images.SetKeyName(4, "knownhosts_24.ico");
        this.LargeIcons.Images.SetKeyName(5, "replace_24.ico");
        this.LargeIcons.Images.SetKeyName(6, "Database-Add-icon_24.ico");
        this.LargeIcons.Images.SetKeyName(7, "DatabaseExecute_24.ico");
        this.LargeIcons.Images.SetKeyName(8, "DatabaseExecute_24.ico");
        this.LargeIcons.Images.SetKeyName(9, "DatabaseExecute_24.ico");
        this.LargeIcons.Images.SetKeyName(10, "DatabaseExecute_24.ico");
        this.LargeIcons.Images.SetKeyName(11, "Database-icon_2_24.ico");
        this.LargeIcons.Images.SetKeyName(12, "Database-icon_24.ico");
        this.LargeIcons.Images.SetKeyName(13, "Properties_24.ico");
        this.LargeIcons.Images.SetKeyName(14, "addrbook_24.ico");
        this.LargeIcons.Images.SetKeyName(15, "passwordsring_24.ico");
        this.LargeIcons.Images.SetKeyName(16, "Database-New-icon_24.ico");
        this.LargeIcons.Images.SetKeyName(17, "Database-Open-icon_24.ico");
        this.LargeIcons.Images.SetKeyName(18, "Database-Save-icon_24.ico");
        this.LargeIcons.Images.SetKeyName(19, "undo_24.ico");
        this.LargeIcons.Images.SetKeyName(20, "openwith.ico");
        this.LargeIcons.Images.SetKeyName(21, "DatabaseOut_24.ico");
        this.LargeIcons.Images.SetKeyName(22, "Shopping-Cart-icon_24.ico");
        this.LargeIcons.Images.SetKeyName(23, "new_24.ico");
        this.LargeIcons.Images.SetKeyName(24, "DatabaseNew_24.ico");
        this.LargeIcons.Images.SetKeyName(25, "DatabaseOpen_24.ico");
        this.LargeIcons.Images.SetKeyName(26, "Database-icon_1_24.ico");
        this.LargeIcons.Images.SetKeyName(27, "find_24.ico");
        this.LargeIcons.Images.SetKeyName(28, "fileImport.ico");
        this.LargeIcons.Images.SetKeyName(29, "View-Database-icon_24.ico");
        this.LargeIcons.Images.SetKeyName(30, "Database-Remove-icon_24.ico");
        // 
        // MyImages
        // 
        this.stateIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("MyImages.ImageStream");
        this.stateIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.stateIcons.Images.SetKeyName(0, "Save-icon-1.png");
        this.stateIcons.Images.SetKeyName(1, "notebook_2.png");
        this.stateIcons.Images.SetKeyName(2, "stock_new_script.ico");
        this.stateIcons.Images.SetKeyName(3, "Ball-Red-icon.png");
        this.stateIcons.Images.SetKeyName(4, "delete_16.ico");
        this.stateIcons.Images.SetKeyName(5, "DeleteRed.ico");
        this.stateIcons.Images.SetKeyName(6, "stock_new_script.ico");
        this.stateIcons.Images.SetKeyName(7, "u_form_16.ico");
        this.stateIcons.Images.SetKeyName(8, "Pencil-icon.png");
    }
}
