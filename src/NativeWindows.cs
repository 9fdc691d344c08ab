using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// The desktop's windows through user32: the foreground window, the process that owns a window, its bounds and
/// whether it is minimized; bringing a window to the front and repainting it.
/// </summary>
internal static class NativeWindows
{
    [DllImport("user32.dll")]
    public static extern IntPtr GetForegroundWindow();

    [DllImport("user32.dll")]
    private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

    [DllImport("user32.dll")]
    private static extern bool IsIconic(IntPtr hWnd);

    [DllImport("user32.dll")]
    private static extern bool GetWindowRect(IntPtr hWnd, out Rect rect);

    public static IntPtr GetActiveWindowHandle()
    {
        return GetForegroundWindow();
    }

    public static IntPtr GetForegroundWindowHandle()
    {
        return GetForegroundWindow();
    }

    public static Process GetWindowProcess(IntPtr hWnd)
    {
        uint processId;
        GetWindowThreadProcessId(hWnd, out processId);
        return Process.GetProcessById((int)processId);
    }

    public static Process GetProcessOfWindow(IntPtr hWnd)
    {
        return GetWindowProcess(hWnd);
    }

    public static Process GetWindowOwnerProcess(IntPtr hWnd)
    {
        return GetWindowProcess(hWnd);
    }

    public static bool IsMinimized(IntPtr hWnd)
    {
        return IsIconic(hWnd);
    }

    public static bool RefreshWindow(IntPtr hWnd)
    {
        return NativeMethods2.InvalidateWindow(hWnd, IntPtr.Zero, true);
    }

    public static WindowInfo GetWindowInformation(IntPtr hWnd)
    {
        WindowInfo info = new WindowInfo();
        GetWindowRect(hWnd, out info.WindowBounds);
        return info;
    }

    public static bool SetForegroundWindow(IntPtr hWnd)
    {
        return NativeMethods2.ActivateWindow(hWnd);
    }

    public static bool ActivateWindow(IntPtr hWnd)
    {
        return NativeMethods2.ActivateWindow(hWnd);
    }

    public static bool SwitchToWindow(IntPtr hWnd)
    {
        return NativeMethods2.ActivateWindow(hWnd);
    }

    public struct WindowInfo
    {
        public Rect WindowBounds;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
