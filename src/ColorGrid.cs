/*
 * Holds a fixed 8 by 6 grid of ColorEntry cells, indexed column first. The constructor creates
 * each cell with default values.
 */
using System.Drawing;
using System.Reflection;

/// <summary>
/// A item of color choukun column's.
/// </summary>
[DefaultMember("Item")]
public sealed class ColorGrid
{
	private Color[,] m_colors;
	private ColorEntry[,] m_data;

	internal ColorGrid() : base()
	{
		this.m_colors	= new Color[8, 6];
		this.m_data		= new ColorEntry[8, 6];

		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 6; j++)
			{
				this.m_data[i, j] = new ColorEntry();
			}
		}

		return;
	}

	public ColorEntry GetCell(int column, int row)
	{
		// Column must be 0 to 7 and row 0 to 5, otherwise the array throws
		// IndexOutOfRangeException. SetItem may store null, which GetCell then returns.
		return this.m_data[column, row];
	}

	public void SetItem(int column, int row, ColorEntry value)
	{
		this.m_data[column, row] = value;
	}
}
