using System.Windows.Forms;

/// <summary>
/// Base of the program's tool windows: the window's own title bar is its caption.
/// </summary>
public class FormBase : BaseDialog
{
    internal Control GetCaptionControl()
    {
        return this;
    }
}
