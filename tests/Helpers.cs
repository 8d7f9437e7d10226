using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// Shared by the test projects: the message loop, handlers called as a click calls them, modal windows answered.
static class Helpers
{
    internal static void Pump(int ms)
    {
        for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10))
            Application.DoEvents();
    }

    internal static void Call(object o, string handler)
    {
        o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        Pump(100);
    }

    // Answers each modal window opened while open runs; a window the answer refuses (Mono's "folder does not
    // exist" box over a file dialog, a message box) is closed. Returns the last message box's text.
    internal static string Answer(Func<Form, bool> answer, Action open)
    {
        string text = null;
        var t = new System.Windows.Forms.Timer { Interval = 200 };
        t.Tick += (s, e) =>
        {
            Form d = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
            if (d == null) return;
            FieldInfo msg = d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (msg != null)
                text = (string)msg.GetValue(d);
            if (!answer(d))
                d.Close();
        };
        t.Start();
        open();
        t.Dispose();
        return text;
    }

    internal static void FileDialog(string file, Action open)
    {
        Answer(d =>
        {
            if (d.GetType().Name == "MessageBoxForm")
                return false;
            d.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.GetFullPath(file);
            ((Button)d.AcceptButton).PerformClick();
            return true;
        }, open);
        Pump(100);
    }

    // Windows closed by earlier tests stay subscribed to a singleton's events: drops every handler.
    internal static void DropHandlers(object singleton)
    {
        foreach (FieldInfo f in singleton.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                f.SetValue(singleton, null);
    }
}
