/*
 * Holds shared named colours as public static fields, each made from a Color constant or from
 * Color.FromArgb red, green and blue values with full opacity. The fields are not readonly, so any
 * code can reassign one and every later reader sees the new value.
 */
using System.Drawing;

internal sealed class ColorPalette
{
    public static Color PinkBackground = Color.FromArgb(255, 239, 239);
    public static Color RedForeground = Color.Red;
    public static Color LavenderBackground = Color.FromArgb(239, 239, 255);
    public static Color BlueForeground = Color.Blue;
    /// <summary>
    /// Same RGB value as PinkBackground, but a separate field, so reassigning one leaves the other
    /// unchanged.
    /// </summary>
    public static Color PinkHighlight = Color.FromArgb(255, 239, 239);
    public static Color RedHighlight = Color.Red;
    public static Color WhiteBackground = Color.FromArgb(255, 255, 255);
    public static Color BlackForeground = Color.Black;
    public static Color LightGrayBackground = Color.FromArgb(239, 239, 239);
    public static Color SilverBorder = Color.FromArgb(192, 192, 192);
    public static Color IvoryBackground = Color.FromArgb(255, 255, 239);
    public static Color OliveText = Color.FromArgb(96, 96, 0);
    public static Color PeriwinkleBackground = Color.FromArgb(128, 128, 255);
    public static Color WhiteText = Color.White;
    public static Color SalmonBackground = Color.FromArgb(255, 128, 128);
    public static Color WhiteHighlight = Color.White;
    public static Color GrayBorder = Color.FromArgb(128, 128, 128);
    public static Color WhiteAccent = Color.White;
    public static Color PaleBlueBackground = Color.FromArgb(231, 231, 255);
    public static Color BlueAccent = Color.Blue;
    /// <summary>
    /// Shades near white such as this one differ from neighbouring backgrounds by one or two
    /// channels, for example 255, 231, 231 against 255, 239, 239.
    /// </summary>
    public static Color PaleRoseBackground = Color.FromArgb(255, 231, 231);
    public static Color RedAccent = Color.Red;
    public static Color PaleGrayBackground = Color.FromArgb(231, 231, 231);
    public static Color BlackAccent = Color.Black;
}
