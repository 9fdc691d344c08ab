using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Desktop;

// These tests move the X input focus and the pointer: they run alone, after the others.
[CollectionDefinition("Desktop", DisableParallelization = true)]
public class DesktopCollection
{
}

[Collection("Desktop")]
public class Win32Tests
{
    [Fact]
    public void ForegroundWindowIsTheFocusedClientWithItsProcessAndBounds()
    {
        IntPtr window;
        using (Process clock = StartClock(40, out window))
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
        using (Process clock = StartClock(40, out window))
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
    public void BorderlessFormIsSizedFromItsCornerAfterTheMouse()
    {
        using (BorderlessForm form = new BorderlessForm())
        {
            form.Bounds = new Rectangle(400, 300, 200, 120);
            form.Show();
            NativeWindows.ActivateWindow(form.Handle);
            Pump(() => false);
            NativeWindows.Rect before = NativeWindows.GetWindowInformation(form.Handle).WindowBounds;

            // A press in the top-left corner starts the size loop (ReleaseCapture + WM_NCLBUTTONDOWN HTTOPLEFT), which
            // follows the pointer until the button is up; the opposite corner stays.
            using (Process mouse = Process.Start(new ProcessStartInfo("xdotool", "mousemove --sync 401 301 mousedown 1 sleep 0.5 mousemove 381 291 sleep 0.3 mouseup 1") { UseShellExecute = false }))
            {
                Pump(() => mouse.HasExited && form.Left == 380);
            }
            NativeWindows.Rect after = NativeWindows.GetWindowInformation(form.Handle).WindowBounds;

            Assert.Equal(new Rectangle(380, 290, 220, 130), form.Bounds);
            Assert.Equal(new[] { 380, 290, before.Right, before.Bottom }, new[] { after.Left, after.Top, after.Right, after.Bottom });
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

            Assert.Equal(form.Handle, watcher.Handle);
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
    public void ClipboardHtmlGivesItsFragmentByUtf8Offsets()
    {
        const string html = "<html><body>\u65E5<!--StartFragment--><b>\u672C</b><!--EndFragment--></body></html>";
        const string header = "Version:0.9\r\nStartHTML:{0:D8}\r\nEndHTML:{1:D8}\r\nStartFragment:{2:D8}\r\nEndFragment:{3:D8}\r\n";
        System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
        int start = string.Format(header, 0, 0, 0, 0).Length;
        int fragment = start + utf8.GetByteCount(html.Substring(0, html.IndexOf("<b>")));
        int end = start + utf8.GetByteCount(html.Substring(0, html.IndexOf("<!--EndFragment")));

        Clipboard.SetText(string.Format(header, start, start + utf8.GetByteCount(html), fragment, end) + html, TextDataFormat.Html);

        Assert.Equal("<b>\u672C</b>", NodeKindParser.ExtractFragment(NodeKindParser.ReadClipboardHtml(IntPtr.Zero)));
        Assert.Equal(html, NodeKindParser.ExtractFragment(html));
    }
}
