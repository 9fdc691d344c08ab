/*
 * Draws a DataTable as a ruled grid of text cells on a Graphics, in two passes that share Canvas
 * and TextFont. BuildLayoutWithPadding measures every cell with them to find one height for all
 * rows and one width per column, and stores these sizes and the cell values in a CellGrid.
 * RenderLayout then walks that grid from (OriginLeft, OriginTop), drawing backgrounds, lines and
 * text. Canvas and TextFont must be set before either pass. The DataSet and DataTable overloads
 * all lead to RenderTableWithPadding, which runs the two passes in that order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;

/// <summary>
/// 將資料表繪製成格線表格
/// </summary>
internal sealed class TableRenderer
{
	private System.Drawing.Graphics g;
	private System.Drawing.Font font;
	private float y0; // 起始 y
	private float x0; // 起始 x
	//	header色碼
	private System.Drawing.Color headerBackColor;
	//線色碼
	private System.Drawing.Color lineColor;
	//假如中間列也繪製下線
	private bool drawSharedBorders;

	/// <summary>
	/// An empty GridLineColor makes RenderLayout use a black pen. With shared borders on, every row
	/// draws its own bottom line.
	/// </summary>
	public TableRenderer()
	{
		this.headerBackColor = Color.Empty;
		this.lineColor = Color.Empty;
		this.drawSharedBorders = true;
	}
	public System.Drawing.Graphics Canvas
	{
		get
		{
			return this.g;
		}
		set
		{
			this.g = value;
		}
	}
	public System.Drawing.Font TextFont
	{
		get
		{
			return this.font;
		}
		set
		{
			this.font = value;
		}
	}
	public float OriginTop
	{
		get
		{
			return this.y0;
		}
		set
		{
			this.y0 = value;
		}
	}

	public float OriginLeft
	{
		get
		{
			return this.x0;
		}
		set
		{
			this.x0 = value;
		}
	}
	public System.Drawing.Color HeaderColor
	{
		get
		{
			return this.headerBackColor;
		}
		set
		{
			this.headerBackColor = value;
		}
	}
	public System.Drawing.Color GridLineColor
	{
		get
		{
			return this.lineColor;
		}
		set
		{
			this.lineColor = value;
		}
	}
	/// <summary>
	/// When false, horizontal lines are drawn only at the top and bottom of the first row and at
	/// the bottom of the last row; vertical lines are unaffected.
	/// </summary>
	public bool DrawSharedBorders
	{
		get
		{
			return this.drawSharedBorders;
		}
		set
		{
			this.drawSharedBorders = value;
		}
	}
	#region 原生dataset(DataSet ds, string tableName)
	/// <summary>
	/// 原生dataset
	/// </summary>
	/// <param name="ds">資料集</param>
	public void RenderFirstTable(DataSet ds)
	{
		//呼叫指定的dataset index, 像 Table[0]
		this.RenderTable(ds.Tables[0]);
	}
	/// <summary>
	/// 原生dataset
	/// </summary>
	/// <param name="ds">資料集</param>
	/// <param name="padding">填襯</param>
	public void RenderFirstTableWithPadding(DataSet ds, float padding)
	{
		//呼叫指定的dataset index +padding, 像 Table[0]
		this.RenderTableWithPadding(ds.Tables[0], padding);
	}
	/// <summary>
	/// 原生dataset
	/// </summary>
	/// <param name="ds">資料集</param>
	/// <param name="tableName">tableName</param>
	public void RenderNamedTable(DataSet ds, string tableName)
	{
		//呼叫指定的dataset名稱, 像 Table["Customers"]
		this.RenderTable(ds.Tables[tableName]);
	}
	/// <summary>
	/// 原生dataset
	/// </summary>
	/// <param name="ds">資料集</param>
	/// <param name="tableName">tableName</param>
	/// <param name="padding">填襯</param>
	public void RenderNamedTableWithPadding(DataSet ds, string tableName, float padding)
	{
		//呼叫指定的dataset名稱 +padding, 像 Table["Customers"]
		this.RenderTableWithPadding(ds.Tables[tableName], padding);
	}
	#endregion
	/// <summary>
	/// 原生datatable
	/// </summary>
	/// <param name="dt">檔案</param>
	public void RenderTable(DataTable dt)
	{
		//原生datatable
		this.RenderTableWithPadding(dt, 0);
	}
	/// <summary>
	/// 原生datatable
	/// </summary>
	/// <param name="dt">檔案</param>
	/// <param name="padding">填襯</param>
	public void RenderTableWithPadding(DataTable dt, float padding)
	{
		//呼叫建立Grid物件, 原生datatable
		CellGrid grid = this.BuildLayoutWithPadding(dt, padding);
		//根據取得的Grid物件繪製Grid
		this.RenderLayout(grid);
	}

	/// <summary>
	/// 原生Grid物件
	/// </summary>
	/// <param name="grid">grid物件</param>
	public void RenderLayout(CellGrid grid)
	{
		// Text is inset by the grid's spacing, which BuildLayoutWithPadding sets from its padding
		// argument and has already added to every size. The text therefore lands inside the box it
		// was measured for.
		float padding = grid.GetSpacing();
		float y1 = y0;//tableGrid y1
		float x1 = x0;//tableGrid x1
		Pen linePen = Pens.Black;    //任務 畫cell與cell間的格線
		if (Color.Empty != this.lineColor)
		{
			linePen = new Pen(this.lineColor);
		}
		//依屬性繪製
		//繪row, 依row的count 來決定顯示的數目
		for (int m = 0; m < grid.GetRows().Count; m++)
		{
			ViewSettings rowObject = grid.GetRows().GetRow(m);
			// Each row restarts at the left origin. x1 advances by the cell width after each cell,
			// and y1 by the row height after each row.
			x1 = x0;
			float rowHeight = rowObject.GetHeight();
			StringAlignment rowVerticalAlignment = StringAlignment.Near;
			// Top, Middle and Bottom map to Near, Center and Far; any other value stays Near.
			switch (rowObject.GetVerticalAlign())
			{
				case GridVerticalAlign.Top:
					rowVerticalAlignment = StringAlignment.Near;
					break;
				case GridVerticalAlign.Middle:
					rowVerticalAlignment = StringAlignment.Center;
					break;
				case GridVerticalAlign.Bottom:
					rowVerticalAlignment = StringAlignment.Far;
					break;
			}
			for (int n = 0; n < grid.GetColumns().Count; n++)
			{
				TimingOption columnObject = grid.GetColumns().GetColumn(n);
				float cellWidth = columnObject.GetWidth();
				//繪cell, 依cell的count 來決定顯示的數目
				GridCell cell = grid.GetCell(m, n);
				string cellText = cell.GetText();
				Brush cellBackBrush = Brushes.White;
				if (Color.Empty != cell.GetBackground())
				{
					cellBackBrush = new SolidBrush(cell.GetBackground());
				}
				Brush cellForeBrush = Brushes.Black;
				if (Color.Empty != cell.GetForeground())
				{
					cellForeBrush = new SolidBrush(cell.GetForeground());
				}
				StringFormat format = new StringFormat();
				format.LineAlignment = rowVerticalAlignment;
				switch (columnObject.GetStyle())
				{
					case ColumnStyle.Left:
						format.Alignment = StringAlignment.Near;
						break;
					case ColumnStyle.Center:
						format.Alignment = StringAlignment.Center;
						break;
					case ColumnStyle.Right:
						format.Alignment = StringAlignment.Far;
						break;
				}
				//繪背景
				//任務 畫背景色碼,漸層
				if (m == 0)
				{
					// The first data row, not the column captions, gets the header look: a
					// vertical gradient from white at its top to HeaderColor at its bottom. Other
					// rows take the cell's own background, or white.
					RectangleF rect = new RectangleF(x1, y1, cellWidth, rowHeight);
					LinearGradientBrush lgb = new LinearGradientBrush(rect, Color.White, this.headerBackColor, LinearGradientMode.Vertical);
					g.FillRectangle(lgb, rect);
				}
				else
				{
					g.FillRectangle(cellBackBrush, x1, y1, cellWidth, rowHeight);
				}
				#region 繪線
				//繪四條線
				float xi = x1 + cellWidth;
				float yi = y1 + rowHeight;
				// Each cell draws its left line only in the first column and its top line only in
				// the first row, while right and bottom lines are drawn per cell, so a line
				// between neighbours is drawn once. In a default 2x2 grid, (0,0) draws all four
				// sides, (0,1) top, right and bottom, (1,0) left, right and bottom, and (1,1)
				// right and bottom.
				bool data3 = false;
				bool data4 = false;
				bool data5 = false;
				bool data6 = false;
				if (!this.drawSharedBorders)
				{
					if (m == 0)
					{
						data3 = true;
						data4 = true;
					}
					else
					{
						if (grid.GetRows().Count - 1 == m)
						{
							data3 = false;
							data4 = true;
						}
						else
						{
							data3 = false;
							data4 = false;
						}
					}
				}
				else
				{
					if (m == 0)
					{
						data3 = true;
						data4 = true;
					}
					else
					{
						if (grid.GetRows().Count - 1 == m)
						{
							data3 = false;
							data4 = true;
						}
						else
						{
							data3 = false;
							data4 = true;
						}
					}
				}
				if (n == 0)
				{
					data5 = true;
					data6 = true;
				}
				else
				{
					if (grid.GetColumns().Count - 1 == n)
					{
						data5 = false;
						data6 = true;
					}
					else
					{
						data5 = false;
						data6 = true;
					}
				}
				if (true == data5)
				{
					g.DrawLine(linePen, x1, y1, x1, yi);//畫左線
				}
				if (true == data3)
				{
					g.DrawLine(linePen, x1, y1, xi, y1);//畫上線
				}
				if (true == data6)
				{
					g.DrawLine(linePen, xi, y1, xi, yi);//畫右線
				}
				if (true == data4)
				{
					g.DrawLine(linePen, x1, yi, xi, yi);//畫下線
				}
				#endregion
				#region 繪文字
				// The text box is the cell less padding on each side; with padding 2, a 64x18 cell
				// leaves a 60x14 box.
				RectangleF recf = new RectangleF(
					x1 + padding,
					y1 + padding,
					cellWidth - padding * 2,
					rowHeight - padding * 2
					);
				g.DrawString(cellText, this.font, cellForeBrush, recf, format);
				#endregion
				x1 = x1 + cellWidth;
			}
			y1 = y1 + rowHeight;
		} // 結束決定row的顯示數目之 for 迴圈
	}
	#region 從dataset(DataTable dt)取得 TableGrid 之 BuildLayout
	/// <summary>
	/// 從datatable取得Grid物件
	/// </summary>
	/// <param name="dt">檔案</param>
	/// <returns>回傳 物件</returns>
	public CellGrid BuildLayout(DataTable dt)
	{
		return this.BuildLayoutWithPadding(dt, 0);
	}
	/// <summary>
	/// 從datatable取得Grid物件
	/// </summary>
	/// <param name="dt">檔案</param>
	/// <param name="padding">填襯</param>
	/// <returns>回傳 物件</returns>
	public CellGrid BuildLayoutWithPadding(DataTable dt, float padding)
	{
		DataTable seTable = dt;
		//初始化Grid物件
		CellGrid grid = new CellGrid(seTable.Rows.Count, seTable.Columns.Count);
		// The padding is kept on the grid so RenderLayout can inset the text by the same amount
		// added to the sizes here.
		grid.SetSpacing(padding);
		//找尋cell寬度
		float rowHeight = 0;
		// The first pass measures every cell's text with TextFont on Canvas and adds padding on
		// both sides. The tallest result in the whole table becomes the height of every row, and
		// the widest result in each column becomes that column's width. With padding 2, texts
		// measuring 40x14 and 60x16 in one column give width 64 and row height 20. Column captions
		// are not measured.
		float[] cellWidth = new float[seTable.Columns.Count];
		//找尋最大高度與欄位寬度
		for (int m = 0; m < seTable.Rows.Count; m++)
		{
			DataRow dr = seTable.Rows[m];
			//坐標
			for (int n = 0; n < seTable.Columns.Count; n++)
			{
				DataColumn dc = seTable.Columns[n];
				string cellText = dr[dc].ToString();
				SizeF sizef = g.MeasureString(cellText, this.font);
				float tempMaxHeight = sizef.Height + padding * 2;
				if (rowHeight < tempMaxHeight)
				{
					rowHeight = tempMaxHeight;
				}
				float tempMaxWidth = sizef.Width + padding * 2;
				if (cellWidth[n] < tempMaxWidth)
				{
					cellWidth[n] = tempMaxWidth;
				}
			}
		}
		//終於設定Row Height, Column Width, 
		//並且把DataTable的欄位值放入
		for (int m = 0; m < seTable.Rows.Count; m++)
		{
			DataRow dr = seTable.Rows[m];
			// The second pass puts the shared height on each row and sets each column's width
			// again for every row, with the same value each time. Cells receive the raw field
			// object rather than the measured string. With no rows, this pass sets no sizes at
			// all.
			ViewSettings rowObject = grid.GetRows().GetRow(m);
			rowObject.SetHeight(rowHeight);
			for (int n = 0; n < seTable.Columns.Count; n++)
			{
				DataColumn dc = seTable.Columns[n];
				TimingOption cellObject = grid.GetColumns().GetColumn(n);
				cellObject.SetWidth(cellWidth[n]);
				GridCell cell = grid.GetCell(m, n);
				cell.SetValue(dr[dc]);
			}
		}
		return grid;
	}
	#endregion
}
