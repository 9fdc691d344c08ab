/*
 * Holds a two-dimensional array of GridCell objects sized by a row collection and a column
 * collection, and keeps the array in step with them. The constructors fill both collections with
 * default items and build the cells, and the DataTable constructor also copies values by position.
 * Replacing either collection through its setter rebuilds the whole array and drops every stored
 * value and color. GetCell instead notices when the array size no longer matches the collections,
 * for example after items are added to a collection directly, and resizes it while keeping the
 * overlapping cells.
 */
using System.Data;

internal sealed class CellGrid
{
    private ViewSettingsCollection rows;
    private TimingOptionCollection columns;
    private float spacing;
    /// <summary>
    /// Indexed [row, column]; stays null after the parameterless constructor until the first
    /// GetCell call builds it.
    /// </summary>
    private GridCell[,] cells;

    public CellGrid()
    {
        rows = new ViewSettingsCollection();
        columns = new TimingOptionCollection();
        cells = null;
        spacing = 0f;
    }

    public CellGrid(int rows, int columns)
    {
        this.rows = new ViewSettingsCollection();
        this.columns = new TimingOptionCollection();
        for (int i = 0; i < rows; i++)
        {
            this.rows.Add(new ViewSettings());
        }
        for (int j = 0; j < columns; j++)
        {
            this.columns.Add(new TimingOption());
        }
        CreateCells();
        spacing = 0f;
    }

    public CellGrid(DataTable dt)
    {
        rows = new ViewSettingsCollection();
        columns = new TimingOptionCollection();
        int count = dt.Rows.Count;
        int count2 = dt.Columns.Count;
        for (int i = 0; i < count; i++)
        {
            rows.Add(new ViewSettings());
        }
        for (int j = 0; j < count2; j++)
        {
            columns.Add(new TimingOption());
        }
        CreateCells();
        // The bounds come from the collections just filled from dt's row and column counts, so
        // dt.Rows[k][l] always stays in range.
        for (int k = 0; k < GetRows().Count; k++)
        {
            for (int l = 0; l < GetColumns().Count; l++)
            {
                GridCell cell = cells[k, l];
                cell.SetValue(dt.Rows[k][l]);
            }
        }
    }

    public ViewSettingsCollection GetRows() => rows;

    public void SetRows(ViewSettingsCollection value)
    {
        rows = value;
        // Rebuilds from scratch rather than resizing, so every earlier cell value and color is
        // lost.
        CreateCells();
    }

    public TimingOptionCollection GetColumns() => columns;

    public void SetColumns(TimingOptionCollection value)
    {
        columns = value;
        CreateCells();
    }

    public float GetSpacing() => spacing;

    public void SetSpacing(float value) => spacing = value;

    /// <summary>
    /// Sums GetWidth over every column item; with no columns the result is 0.
    /// </summary>
    public float ComputeColumnWeight()
    {
        float num = 0f;
        foreach (TimingOption item in columns)
        {
            num += item.GetWidth();
        }
        return num;
    }

    public float ComputeRowWeight()
    {
        float num = 0f;
        foreach (ViewSettings item in rows)
        {
            num += item.GetHeight();
        }
        return num;
    }

    private void CreateCells()
    {
        int count = rows.Count;
        int count2 = columns.Count;
        // Zero rows or zero columns gives an empty array, not null, so GetCell will not rebuild it
        // again.
        cells = new GridCell[count, count2];
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < count2; j++)
            {
                cells[i, j] = new GridCell();
                cells[i, j].SetRow(i);
                cells[i, j].SetColumn(j);
            }
        }
    }

    private void ResizeCells()
    {
        if (cells == null)
        {
            CreateCells();
            return;
        }
        int count = rows.Count;
        int count2 = columns.Count;
        GridCell[,] array = cells;
        GridCell[,] array2 = new GridCell[count, count2];
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < count2; j++)
            {
                array2[i, j] = new GridCell();
                array2[i, j].SetRow(i);
                array2[i, j].SetColumn(j);
            }
        }
        int length = array.GetLength(0);
        int length2 = array.GetLength(1);
        // Copies only the area both sizes share; for example, going from 3x4 to 2x5 keeps rows 0-1
        // and columns 0-3, and column 4 starts empty.
        for (int k = 0; k < length; k++)
        {
            if (count <= k)
            {
                break;
            }
            for (int l = 0; l < length2; l++)
            {
                if (count2 <= l)
                {
                    break;
                }
                array2[k, l].SetValue(array[k, l].GetValue());
                array2[k, l].SetBackground(array[k, l].GetBackground());
                array2[k, l].SetForeground(array[k, l].GetForeground());
            }
        }
        cells = array2;
    }

    public GridCell GetCell(int rowIndex, int columnIndex)
    {
        // The lazy resize runs only when the dimensions differ; indices outside the current size
        // still throw IndexOutOfRangeException.
        if (cells == null || cells.GetLength(0) != rows.Count || cells.GetLength(1) != columns.Count) ResizeCells();
        return cells[rowIndex, columnIndex];
    }
}
