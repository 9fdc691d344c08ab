/// <summary>
/// Extends a WinForms text box to raise a Phonetic notification carrying the reading of what the
/// user types, not the converted text. Every window message passes through HandleImeMessage before
/// the base text box sees it. A finished IME composition supplies its reading string, and a
/// printable character typed while the IME is closed is taken as it is. Either one is reshaped by
/// ConvertReading according to the current mode (Hiragana by default) and handed to the phonetic
/// handlers. Separately, the text becoming empty raises the text-cleared handlers.
/// </summary>
[System.ComponentModel.DefaultEvent("Phonetic")]
public sealed class PhoneticTextBox : System.Windows.Forms.TextBox {
    /// <summary>
    /// These are the values HandleImeMessage tests: a typed character, an IME composition update,
    /// and the flag that selects the result reading string.
    /// </summary>
    private const int WM_CHAR = 0x0102;
    private const int WM_IME_COMPOSITION = 0x010F;
    private const int GCS_RESULTREADSTR = 0x0200;

    private ChangeHandler phoneticHandler;
    private System.EventHandler textClearedHandler;
    private PhoneticMode mode;
    private System.ComponentModel.IContainer components;

    [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    private static extern int FindWindowEx(System.IntPtr parent, int childAfter, int className, string windowText);
    [System.Runtime.InteropServices.DllImport("imm32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    private static extern int ImmGetContext(System.IntPtr hWnd);
    [System.Runtime.InteropServices.DllImport("imm32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    private static extern int ImmReleaseContext(System.IntPtr hWnd, int hIMC);
    [System.Runtime.InteropServices.DllImport("imm32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    private static extern int ImmGetCompositionString(int hIMC, int dwIndex, System.Text.StringBuilder lpBuf, int dwBufLen);
    [System.Runtime.InteropServices.DllImport("Imm32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    private static extern int ImmGetOpenStatus(int hImc);

    public PhoneticTextBox() {
        InitializeComponent();
        mode = global::PhoneticMode.Hiragana;
    }

    /// <summary>
    /// The combined delegate is swapped in with compare-exchange, and the loop retries if another
    /// thread replaced the field between the read and the swap, so concurrent adds are not lost.
    /// </summary>
    public void AddPhoneticHandler(ChangeHandler handler) {
        ChangeHandler current = phoneticHandler;
        ChangeHandler previous;
        do {
            previous = current;
            ChangeHandler combined = (ChangeHandler)System.Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref phoneticHandler, combined, previous);
        } while (current != previous);
    }

    /// <summary>
    /// This uses the same retry loop as AddPhoneticHandler, and removing a handler that was never
    /// added leaves the list as it was.
    /// </summary>
    public void RemovePhoneticHandler(ChangeHandler handler) {
        ChangeHandler current = phoneticHandler;
        ChangeHandler previous;
        do {
            previous = current;
            ChangeHandler remaining = (ChangeHandler)System.Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref phoneticHandler, remaining, previous);
        } while (current != previous);
    }

    public void AddTextClearedHandler(System.EventHandler handler) {
        System.EventHandler current = textClearedHandler;
        System.EventHandler previous;
        do {
            previous = current;
            System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref textClearedHandler, combined, previous);
        } while (current != previous);
    }

    public void RemoveTextClearedHandler(System.EventHandler handler) {
        System.EventHandler current = textClearedHandler;
        System.EventHandler previous;
        do {
            previous = current;
            System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref textClearedHandler, remaining, previous);
        } while (current != previous);
    }

    /// <summary>
    /// The getter and setter are two methods sharing one name, and a new value applies from the
    /// next converted reading.
    /// </summary>
    public PhoneticMode PhoneticMode() {
        return mode;
    }

    public void PhoneticMode(PhoneticMode value) {
        mode = value;
    }

    /// <summary>
    /// IME handling runs before base processing, so handlers get the reading before the text box
    /// acts on the message.
    /// </summary>
    protected override void WndProc(ref System.Windows.Forms.Message m) {
        HandleImeMessage(ref m);
        base.WndProc(ref m);
    }

    private void HandleImeMessage(ref System.Windows.Forms.Message m) {
        int context;
        TextEventArgs args;
        switch (m.Msg) {
        case WM_IME_COMPOSITION:
            context = ImmGetContext(this.Handle);
            // When the message flags a finished reading string, a first call with a null buffer
            // and zero length asks only for its size in bytes; otherwise length stays 0 and
            // nothing is raised.
            int length = (m.LParam.ToInt64() & GCS_RESULTREADSTR) != 0 ? ImmGetCompositionString(context, GCS_RESULTREADSTR, null, 0) : 0;
            if (length > 0) {
                System.Text.StringBuilder buffer = new System.Text.StringBuilder(length);
                ImmGetCompositionString(context, GCS_RESULTREADSTR, buffer, buffer.Capacity);
                args = new TextEventArgs();
                // The size counts bytes of two-byte characters, so halving it gives the character
                // count, and a 6-byte reading yields 3 characters.
                args.text = ConvertReading(buffer.ToString().Substring(0, length / 2));
                OnPhonetic(args);
            }
            // The context is released on both paths, whether or not an event was raised.
            ImmReleaseContext(this.Handle, context);
            break;
        case WM_CHAR:
            context = ImmGetContext(this.Handle);
            // Only a closed IME and codes from 32 up qualify, which leaves out control characters
            // such as backspace (8) and enter (13).
            if (ImmGetOpenStatus(context) == 0 && m.WParam.ToInt32() >= 32) {
                args = new TextEventArgs();
                args.text = ConvertReading(((char)m.WParam.ToInt32()).ToString());
                OnPhonetic(args);
            }
            ImmReleaseContext(this.Handle, context);
            break;
        }
    }

    /// <summary>
    /// Nothing happens when no handler is registered.
    /// </summary>
    private void OnPhonetic(TextEventArgs e) {
        if (phoneticHandler != null) {
            phoneticHandler(this, e);
        }
    }

    /// <summary>
    /// Only a change that leaves the text empty raises the notification, and any other change is
    /// ignored.
    /// </summary>
    private void PhoneticTextBox_TextChanged(object sender, System.EventArgs e) {
        if (this.Text.Equals(string.Empty)) {
            if (textClearedHandler == null) {
                return;
            }
            textClearedHandler(this, new System.EventArgs());
        }
    }

    /// <summary>
    /// The result is an empty string when conversion throws or the mode matches none of the three
    /// cases.
    /// </summary>
    private string ConvertReading(string reading) {
        string result = string.Empty;
        try {
            switch (mode) {
            case global::PhoneticMode.None:
                result = reading;
                break;
            case global::PhoneticMode.Hiragana:
                // Half-width characters are widened first and katakana is then mapped to hiragana,
                // both under the Japanese locale 1041.
                result = Microsoft.VisualBasic.Strings.StrConv(Microsoft.VisualBasic.Strings.StrConv(reading, Microsoft.VisualBasic.VbStrConv.Wide, 1041), Microsoft.VisualBasic.VbStrConv.Hiragana, 1041);
                break;
            case global::PhoneticMode.Katakana:
                // Katakana mode only widens the characters, so they stay katakana.
                result = Microsoft.VisualBasic.Strings.StrConv(reading, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
                break;
            }
        } catch {
        }
        return result;
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// This hooks up the TextChanged handler behind the text-cleared notification, and the
    /// constructor runs it before setting the mode.
    /// </summary>
    private void InitializeComponent() {
        this.SuspendLayout();
        this.TextChanged += new System.EventHandler(this.PhoneticTextBox_TextChanged);
        this.ResumeLayout(false);
    }
}
