/// <summary>
/// Mouse capture and window messages through user32 (NativeMethods2), for sizing a borderless window by its edges.
/// </summary>
internal static class NativeMethods
{
    public static void ReleaseMouseCapture()
    {
        NativeMethods2.TryReleaseCapture();
    }

    public static void SendWindowMessage(System.IntPtr hWnd, int msg, int wParam, int lParam)
    {
        NativeMethods2.SendWindowMessage(hWnd, msg, wParam, lParam);
    }
}
