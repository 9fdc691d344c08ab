using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

// Answers the modal dialogs a test's click opens: acts on the first that matches; closes an error box met on the way,
// and every modal form after 15 seconds, so that a broken path fails instead of hanging.
internal static class Modal
{
    [ThreadStatic]
    private static Timer guard;

    // The answers still waiting; a test's Dispose ends them, so that an answer whose dialog never came acts on no later test.
    private static readonly List<Timer> waiting = new List<Timer>();

    internal static Timer Track(Timer timer)
    {
        waiting.Add(timer);
        return timer;
    }

    internal static void Reset()
    {
        waiting.ForEach(t => t.Dispose());
        waiting.Clear();
    }

    // Closes the error boxes an editor shows when no answer waits for a dialog, so that a failing click fails the test.
    internal static void Guard()
    {
        if (guard != null) return;
        guard = new Timer { Interval = 200 };
        guard.Tick += (sender, e) => Application.OpenForms.Cast<Form>()
            .Where(f => f.Modal && IsMessageBox(f) && !All(f).Any(c => c.Text == "Cancel")).ToList().ForEach(f => f.Close());
        guard.Start();
    }

    internal static void Answer(Func<Form, bool> match, Action<Form> act)
    {
        var timer = Track(new Timer { Interval = 200 });
        int ticks = 0;
        timer.Tick += (sender, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
            if (75 < ++ticks)
            {
                timer.Stop();
                Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
            }
            else if (form != null && match(form))
            {
                timer.Stop();
                act(form);
            }
            else if (form != null && IsMessageBox(form))
            {
                form.Close();
            }
        };
        timer.Start();
    }

    internal static void Answer<T>(Action<T> act) where T : Form
    {
        Answer(f => f is T && !IsMessageBox(f), f => act((T)f));
    }

    // The question box of a confirmation (OK and Cancel), answered with the button named.
    internal static void Confirm(string button)
    {
        Answer(f => IsMessageBox(f) && All(f).Any(c => c.Text == "Cancel"), f => Click(f, button));
    }

    internal static bool IsMessageBox(Form form)
    {
        return form.GetType().Name == "MessageBoxForm";
    }

    internal static IEnumerable<Control> All(Control control)
    {
        return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }

    internal static void Click(Form form, string text)
    {
        All(form).OfType<Button>().First(b => b.Text == text).PerformClick();
    }
}
