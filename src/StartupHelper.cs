/*
 * Starts the application by running MainForm's message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

public sealed class StartupHelper
{
    [STAThread]
    private static void Main()
    {
        Application.Run(new MainForm());
    }
}
