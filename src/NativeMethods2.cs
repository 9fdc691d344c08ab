/// <summary>
/// Wraps several user32 window functions (capture release, message sending, redraw, show state and
/// activation) behind public static methods that pass their arguments straight through and return
/// the native result unchanged. The class cannot be instantiated, so callers use it only through
/// these statics. WindowRect holds four integer edges for a window rectangle.
/// </summary>
internal sealed class NativeMethods2 {
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern bool ReleaseCapture();
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern bool SetForegroundWindow(System.IntPtr hWnd);
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern bool ShowWindow(System.IntPtr hWnd, int nCmdShow);
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern bool InvalidateRect(System.IntPtr hWnd, System.IntPtr lpRect, bool bErase);
    [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
    private static extern void SendMessage(System.IntPtr hWnd, int msg, int wParam, int lParam);

    /// <summary>
    /// A private constructor leaves the static members as the only way to reach the class.
    /// </summary>
    private NativeMethods2() {
    }

    public static bool TryReleaseCapture() {
        return ReleaseCapture();
    }

    public static void SendWindowMessage(System.IntPtr hWnd, int msg, int wParam, int lParam) {
        SendMessage(hWnd, msg, wParam, lParam);
    }

    public static bool InvalidateWindow(System.IntPtr hWnd, System.IntPtr lpRect, bool bErase) {
        return InvalidateRect(hWnd, lpRect, bErase);
    }

    public static bool ShowWindowState(System.IntPtr hWnd, int nCmdShow) {
        return ShowWindow(hWnd, nCmdShow);
    }

    public static bool ActivateWindow(System.IntPtr hWnd) {
        return SetForegroundWindow(hWnd);
    }

    /// <summary>
    /// Fields are declared left, top, right, bottom, and this sequence fixes their layout, which a
    /// native rectangle structure would need to match.
    /// </summary>
    public struct WindowRect {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
