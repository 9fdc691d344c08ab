/*
 * Adds a one-item context menu to a chart; choosing the item opens a modal PrintPreviewForm that
 * receives this chart and is owned by the chart's form. The constructor calls InitializeComponent
 * first because the menu, the item and the image list it wires up are created there.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

sealed class EditableChart : Chart
{
    public EditableChart()
    {
        InitializeComponent();
        this.ContextMenuStrip = m_ChartMenu;
        m_MenuitemPropertySave.Click += MenuitemPropertySave_Click;
        m_MenuitemPropertySave.Image = m_imageListChart.Images["Setting_16x16.png"];
    }

    void MenuitemPropertySave_Click(object sender, EventArgs e)
    {
        // Any exception from the dialog is reported through AppUtilities.ShowError, and the
        // finally block restores the cursor either way.
        try {
            this.Cursor = Cursors.WaitCursor;
            OpenChartSettingDialog( this );
        } catch(Exception ex) {
            AppUtilities.ShowError(this, ex);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    void OpenChartSettingDialog(Chart chart)
    {
        PrintPreviewForm ts =new PrintPreviewForm();
        try {
            ts.SetSourceChart(chart);
            ts.ShowDialog(this.FindForm());
        } finally{
            ts.Dispose();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Designer
    IContainer components;
    ContextMenuStrip		    m_ChartMenu  ;
    ToolStripMenuItem			m_MenuitemPropertySave   ;
    ImageList		            m_imageListChart;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditableChart));
      this.m_ChartMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.m_MenuitemPropertySave = new System.Windows.Forms.ToolStripMenuItem();
      this.m_imageListChart = new System.Windows.Forms.ImageList(this.components);
      this.m_ChartMenu.SuspendLayout();
      try { ((System.ComponentModel.ISupportInitialize)(this)).BeginInit(); } catch (NotImplementedException) { } // Mono's Chart lacks it
      this.SuspendLayout();
      // 
      // m_ChartMenu
      // 
      this.m_ChartMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_MenuitemPropertySave});
      this.m_ChartMenu.Name = "m_ChartMenu";
      this.m_ChartMenu.Size = new System.Drawing.Size(178, 26);
      // 
      // m_MenuitemPropertySave
      // 
      this.m_MenuitemPropertySave.Name = "m_MenuitemPropertySave";
      this.m_MenuitemPropertySave.Size = new System.Drawing.Size(177, 22);
      this.m_MenuitemPropertySave.ShortcutKeys = Keys.P | Keys.Control;
      this.m_MenuitemPropertySave.Text = "プロパティで保存 (&P)";
      // 
      // m_imageListChart
      // 
      this.m_imageListChart.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.m_imageListChart.TransparentColor = System.Drawing.Color.Transparent;
      this.m_imageListChart.Images.SetKeyName(0, "Bar_1.png");
      this.m_imageListChart.Images.SetKeyName(1, "Bar_2.png");
      this.m_imageListChart.Images.SetKeyName(2, "Line_1.png");
      this.m_imageListChart.Images.SetKeyName(3, "Line_2.png");
      this.m_imageListChart.Images.SetKeyName(4, "Line_3.png");
      this.m_imageListChart.Images.SetKeyName(5, "Line_4.png");
      this.m_imageListChart.Images.SetKeyName(6, "Line_5.png");
      this.m_imageListChart.Images.SetKeyName(7, "Line_6.png");
      this.m_imageListChart.Images.SetKeyName(8, "Save.png");
      this.m_imageListChart.Images.SetKeyName(9, "viewlog2.ico");
      this.m_imageListChart.Images.SetKeyName(10, "screen_2.png");
      this.m_imageListChart.Images.SetKeyName(11, "Setting_16x16.png");
      this.m_ChartMenu.ResumeLayout(false);
      try { ((System.ComponentModel.ISupportInitialize)(this)).EndInit(); } catch (NotImplementedException) { } // Mono's Chart lacks it
      this.ResumeLayout(false);
    }
    #endregion
}
