/*
 * Runs MainForm inside a test process. Start disposes any forms left open, deletes the program's
 * data files and creates the form. It then lets the test prepare the form, shows it and pumps
 * messages until the background load ends. A timer logs each modal dialog and passes it to the
 * OnDialog handler, or cancels it, so a test never blocks on a dialog. All state is static, so one
 * form at a time is driven on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Starts MainForm as Program does and drives it from a test: runs the message loop, answers modal
/// dialogs and reaches private members.
/// </summary>
public static class AppDriver
{
    private static Func<Form, bool> dialogHandler;
    private static System.Windows.Forms.Timer dialogTimer;
    private static readonly HashSet<Form> seen = new HashSet<Form>();
    private static MainForm mainForm;

    /// <summary>Text of each message box, or caption of each other dialog, seen since the last Start.</summary>
    public static List<string> Dialogs = new List<string>();

    public static MainForm Start(Action<MainForm> prepare = null)
    {
        foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
        {
            open.Dispose();
        }
        Dialogs.Clear();
        dialogHandler = null;
        mainForm = new MainForm();
        // Runs before prepare and Show, so nothing from an earlier test is left when the form is
        // shown.
        RemoveDataFiles();
        prepare?.Invoke(mainForm);
        WatchDialogs();
        mainForm.Show();
        // The load is over once the worker held by loadTask is no longer busy, with up to 20 s
        // allowed. The extra 300 ms handles messages queued as it ends.
        BackgroundWorker loader = Get<BackgroundWorker>(Get<BackgroundJob>(mainForm, "loadTask"), "worker");
        Pump(() => !loader.IsBusy, 20000);
        PumpFor(300);
        return mainForm;
    }

    /// <summary>The program keeps its data files beside its folder, named after it plus digits.</summary>
    private static void RemoveDataFiles()
    {
        // Trimming the separator keeps GetFileName from returning empty text. Example: for folder
        // Run, the siblings Run1 and Run2.dat are deleted, while Run itself and Runner are kept.
        string start = Application.StartupPath.TrimEnd(Path.DirectorySeparatorChar);
        string name = Path.GetFileName(start);
        foreach (string entry in Directory.GetFileSystemEntries(Path.GetDirectoryName(start), name + "*"))
        {
            string rest = Path.GetFileName(entry).Substring(name.Length);
            if (rest.Length > 0 && char.IsDigit(rest[0]))
            {
                if (Directory.Exists(entry))
                {
                    Directory.Delete(entry, true);
                }
                else
                {
                    File.Delete(entry);
                }
            }
        }
    }

    private static void WatchDialogs()
    {
        seen.Clear();
        if (dialogTimer != null)
        {
            dialogTimer.Dispose();
        }
        // A Forms timer ticks on the UI thread, including inside a dialog's own modal loop, so a
        // dialog is answered while ShowDialog is still waiting; seen keeps a dialog that stays
        // open for several ticks from being logged twice.
        dialogTimer = new System.Windows.Forms.Timer { Interval = 100 };
        dialogTimer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form == mainForm || !form.Visible || !form.Modal || seen.Contains(form))
                {
                    continue;
                }
                seen.Add(form);
                FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Dialogs.Add(message != null ? (string)message.GetValue(form) : form.Text);
                if (dialogHandler == null || !dialogHandler(form))
                {
                    // Closed outside the tick, so a dialog that its closing opens is answered too.
                    form.BeginInvoke((Action)(() => form.DialogResult = DialogResult.Cancel));
                }
            }
        };
        dialogTimer.Start();
    }

    public static void OnDialog(Func<Form, bool> handler)
    {
        dialogHandler = handler;
    }

    public static void Pump(Func<bool> until, int timeoutMs = 10000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        while (!until())
        {
            if (DateTime.Now > end)
            {
                throw new TimeoutException();
            }
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static void PumpFor(int ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        // The timeout is set past the wait itself, so it never fires under normal pumping.
        Pump(() => DateTime.Now > end, ms + 1000);
    }

    public static object Call(object target, string method, params object[] args)
    {
        // The first method with that name and argument count is taken, so overloads with the same
        // count are not told apart.
        MethodInfo info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .First(m => m.Name == method && m.GetParameters().Length == args.Length);
        try
        {
            return info.Invoke(target, args);
        }
        catch (TargetInvocationException ex)
        {
            throw ex.InnerException;
        }
    }

    public static T Get<T>(object target, string field)
    {
        return (T)Member(target, field).GetValue(target);
    }

    public static void Set(object target, string field, object value)
    {
        Member(target, field).SetValue(target, value);
    }

    private static FieldInfo Member(object target, string field)
    {
        // This walks the base types because GetField with NonPublic doesn't return private fields
        // declared on a base class.
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                return info;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static void Close(MainForm form)
    {
        // Clearing the handler makes dialogs raised while closing get cancelled, and pumping lets
        // the close messages run before Dispose.
        dialogHandler = null;
        form.Close();
        PumpFor(100);
        form.Dispose();
    }
}
