using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

// What the desktop tests share: a command's output, the message pump until a condition holds, a second X client.
internal static class Desktop
{
    internal static string Run(string file, string arguments)
    {
        using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Trim();
        }
    }

    internal static void Pump(Func<bool> until)
    {
        for (int i = 0; i < 300 && !until(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    // xclock at (left, 30), and its top-level window.
    internal static Process StartClock(int left, out IntPtr window)
    {
        Process clock = Process.Start(new ProcessStartInfo("xclock", "-geometry 120x100+" + left + "+30") { UseShellExecute = false });
        window = (IntPtr)long.Parse(Run("xdotool", "search --sync --pid " + clock.Id).Split('\n')[0]);
        return clock;
    }
}
