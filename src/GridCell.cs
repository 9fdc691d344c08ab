/*
 * Stores one grid cell: an arbitrary value, its row and column position, and background and
 * foreground colors that start as Color.Empty. Text is not kept separately. GetText rebuilds it
 * from the value with ToString and returns an empty string for null. SetText stores the string as
 * the value.
 */
using System.Drawing;

internal sealed class GridCell
{
    private string text;
    private object value;
    private int row;
    private int column;
    private Color background;
    private Color foreground;

    public GridCell()
    {
        text = string.Empty;
        background = Color.Empty;
        foreground = Color.Empty;
    }

    public string GetText()
    {
        text = string.Empty;
        if (value != null)
        {
            text = value.ToString();
        }
        return text;
    }

    public void SetText(string value)
    {
        text = value;
        // After this, GetValue returns the string itself and not any earlier typed value.
        this.value = text;
    }

    public object GetValue() => value;

    public void SetValue(object value) => this.value = value;

    public int GetRow() => row;

    public void SetRow(int value) => row = value;

    public int GetColumn() => column;

    public void SetColumn(int value) => column = value;

    public Color GetBackground() => background;

    public void SetBackground(Color value) => background = value;

    public Color GetForeground() => foreground;

    public void SetForeground(Color value) => foreground = value;
}
