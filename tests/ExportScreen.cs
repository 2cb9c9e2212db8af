using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MBoxToNsfConverter;

/// <summary>
/// Starts the program as a user does and drives its Export Screen from a timer inside the program's
/// own message loop. Each dialog that opens is answered with its accept button, or its cancel button
/// while Cancel is set; the text of each message box is kept in Messages, in the order shown.
/// </summary>
sealed class ExportScreen
{
    public readonly List<string> Messages = new List<string>();
    public ConvertForm Form;
    public bool Cancel;

    public static ExportScreen Run(string[] archives, Action<ExportScreen> steps)
    {
        ExportScreen screen = new ExportScreen();
        Exception failure = null;
        Timer start = new Timer { Interval = 50 }, dialogs = new Timer { Interval = 50 };
        start.Tick += (s, e) =>
        {
            screen.Form = Application.OpenForms.OfType<ConvertForm>().FirstOrDefault(f => f.Visible);
            if (screen.Form == null) return;
            start.Stop();
            try { steps(screen); }
            catch (Exception ex) { failure = ex; }
            screen.Form.Close();
        };
        dialogs.Tick += (s, e) =>
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => !(f is ConvertForm) && f.Visible && f.Tag == null).ToList())
            {
                FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null) screen.Messages.Add((string)text.GetValue(dialog));
                // The click is posted, so that a dialog which it opens in turn is answered too.
                Button button = (Button)(screen.Cancel ? dialog.CancelButton : dialog.AcceptButton);
                dialog.Tag = screen;
                dialog.BeginInvoke((Action)(() => { button.PerformClick(); dialog.Tag = null; }));
            }
        };
        start.Start();
        dialogs.Start();
        typeof(ConvertForm).Assembly.EntryPoint.Invoke(null, new object[] { archives });
        start.Dispose();
        dialogs.Dispose();
        if (failure != null) throw new Exception(failure.Message, failure);
        return screen;
    }

    public T Get<T>(string name) where T : Control
    {
        return (T)Form.Controls.Find(name, true)[0];
    }

    public object Field(string name)
    {
        return typeof(ConvertForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
    }

    /// <summary>Clicks Browse and picks path in the dialog that the chosen mode opens.</summary>
    public void Browse(string path)
    {
        if (Get<RadioButton>("rdSingle").Checked)
            ((SaveFileDialog)Field("saveFileDialog1")).FileName = path;
        else
            ((FolderBrowserDialog)Field("folderBrowserDialog1")).SelectedPath = path;
        Get<Button>("btnBrowse").PerformClick();
    }

    /// <summary>Clicks Convert Now and waits for the message box that it ends with.</summary>
    public void Convert()
    {
        int seen = Messages.Count;
        Get<Button>("btnConvertNow").PerformClick();
        DateTime until = DateTime.Now.AddMinutes(1);
        while (Messages.Count == seen && DateTime.Now < until)
            Application.DoEvents();
    }
}
