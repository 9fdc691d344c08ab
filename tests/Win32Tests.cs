using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// These tests move the X input focus and the pointer: they run alone, after the others.
[CollectionDefinition("Desktop", DisableParallelization = true)]
public class DesktopCollection
{
}

[Collection("Desktop")]
public class Win32Tests
{
    private static string Run(string file, string arguments)
    {
        using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Trim();
        }
    }

    // A second X client: xclock at a known place, and its top-level window.
    private static Process StartClock(out IntPtr window)
    {
        Process clock = Process.Start(new ProcessStartInfo("xclock", "-geometry 120x100+40+30") { UseShellExecute = false });
        window = (IntPtr)long.Parse(Run("xdotool", "search --sync --pid " + clock.Id).Split('\n')[0]);
        return clock;
    }

    private static void Pump(Func<bool> until)
    {
        for (int i = 0; i < 200 && !until(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void ForegroundWindowIsTheFocusedClientWithItsProcessAndBounds()
    {
        IntPtr window;
        using (Process clock = StartClock(out window))
        using (Form form = new Form())
        {
            try
            {
                Run("xdotool", "windowfocus --sync " + window);
                IntPtr foreground = NativeWindows.GetActiveWindowHandle();
                NativeWindows.Rect bounds = NativeWindows.GetWindowInformation(foreground).WindowBounds;

                Assert.Equal(window, foreground);
                using (Process owner = NativeWindows.GetWindowProcess(foreground))
                {
                    Assert.Equal(clock.Id, owner.Id);
                    Assert.Equal("xclock", owner.ProcessName);
                }
                Assert.Equal(new[] { 40, 30, 162, 132 }, new[] { bounds.Left, bounds.Top, bounds.Right, bounds.Bottom });

                // The program's own form comes back as its Handle, owned by this process.
                form.Show();
                Assert.True(NativeWindows.ActivateWindow(form.Handle));
                Assert.Equal(form.Handle, NativeWindows.GetActiveWindowHandle());
                Assert.Equal(Process.GetCurrentProcess().Id, NativeWindows.GetWindowProcess(form.Handle).Id);
            }
            finally
            {
                clock.Kill();
            }
        }
    }

    [Fact]
    public void MinimizedWindowIsReportedAndActivationBringsItBack()
    {
        IntPtr window;
        using (Process clock = StartClock(out window))
        {
            try
            {
                Assert.False(NativeWindows.IsMinimized(window));

                // No window manager runs under xvfb-run: iconify the window as one does (ICCCM IconicState, unmapped).
                Run("xprop", "-id " + window + " -f WM_STATE 32c -set WM_STATE 3");
                Run("xdotool", "windowunmap --sync " + window);
                Assert.True(NativeWindows.IsMinimized(window));

                Assert.True(NativeWindows.ActivateWindow(window));
                Assert.False(NativeWindows.IsMinimized(window));
                Assert.Equal(window, NativeWindows.GetActiveWindowHandle());
            }
            finally
            {
                clock.Kill();
            }
        }
    }

    [Fact]
    public void RefreshWindowRepaintsIt()
    {
        using (Form form = new Form())
        {
            int paints = 0;
            form.Paint += delegate { paints++; };
            form.Show();
            Pump(() => false);
            int before = paints;

            NativeWindows.RefreshWindow(form.Handle);
            Pump(() => paints > before);

            Assert.True(paints > before);
        }
    }

    [Fact]
    public void BorderlessWindowIsSizedAfterTheMouseFromItsEdge()
    {
        using (Form form = new Form())
        {
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(400, 300, 120, 80);
            form.Show();
            NativeWindows.ActivateWindow(form.Handle);
            Pump(() => false);
            Run("xdotool", "mousemove --sync 401 301 mousedown 1");
            Process.Start(new ProcessStartInfo("xdotool", "sleep 0.3 mousemove 381 291 sleep 0.3 mouseup 1") { UseShellExecute = false });

            // HTTOPLEFT: returns when the button is up, as Windows' size loop does.
            NativeMethods.ReleaseMouseCapture();
            NativeMethods.SendWindowMessage(form.Handle, 0xA1, 13, 0);
            NativeWindows.Rect bounds = NativeWindows.GetWindowInformation(form.Handle).WindowBounds;
            Pump(() => form.Width == 140);

            Assert.Equal(new[] { 380, 290, 520, 380 }, new[] { bounds.Left, bounds.Top, bounds.Right, bounds.Bottom });
            Assert.Equal(new Rectangle(380, 290, 140, 90), form.Bounds);
        }
    }

    [Fact]
    public void PhoneticTextBoxReportsTheReadingOfTypedCharsWithNoImeHere()
    {
        using (Form form = new Form())
        using (PhoneticTextBox box = new PhoneticTextBox())
        {
            string reading = string.Empty;
            box.AddPhoneticHandler(delegate (object sender, TextEventArgs e) { reading += e.text; });
            form.Controls.Add(box);
            form.Show();
            NativeWindows.ActivateWindow(form.Handle);
            box.Focus();
            Pump(() => false);

            Run("xdotool", "type ab");
            Pump(() => box.Text == "ab");

            Assert.Equal("ab", box.Text);
            Assert.Equal("\uFF41\uFF42", reading);
        }
    }

    [Fact]
    public void ClipboardWatcherLivesOnAFormWithNoViewerChain()
    {
        using (Form form = new Form())
        {
            ClipboardWatcher watcher = new ClipboardWatcher(form);
            form.Show();
            watcher.RecreateHandle();

            Assert.Equal(IntPtr.Zero, ClipboardWatcher.GetCurrentViewer());
            form.Close();
            Assert.True(form.IsDisposed);
        }
    }

    [Fact]
    public void PreviewsTakeAMouseWheelTurn()
    {
        // PrintPreviewForm cannot be shown here (its Load needs a chart's PrintDocument), so the turn is handed
        // to OnMouseWheel directly.
        foreach (Form preview in new Form[] { new PrintPreviewForm(), new PrintPreviewForm3() })
        {
            using (preview)
            {
                preview.GetType().GetMethod("OnMouseWheel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(preview, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120) });
            }
        }
    }

    [Fact]
    public void ClipboardHtmlGivesItsFragment()
    {
        const string html = "<html><body><!--StartFragment--><b>\u65E5\u672C</b><!--EndFragment--></body></html>";
        string header = "Version:0.9\r\nStartHTML:{0:D8}\r\nEndHTML:{1:D8}\r\nStartFragment:{2:D8}\r\nEndFragment:{3:D8}\r\n";
        int start = string.Format(header, 0, 0, 0, 0).Length;
        int fragment = start + html.IndexOf("<b>");
        int end = start + System.Text.Encoding.UTF8.GetByteCount(html.Substring(0, html.IndexOf("<!--EndFragment")));
        string cfHtml = string.Format(header, start, start + System.Text.Encoding.UTF8.GetByteCount(html), fragment, end) + html;

        Clipboard.SetText(cfHtml, TextDataFormat.Html);

        Assert.Equal("<b>\u65E5\u672C</b>", NodeKindParser.fwm(NodeKindParser.fwl(IntPtr.Zero)));
        Assert.Equal(html, NodeKindParser.fwm(html));
    }
}
