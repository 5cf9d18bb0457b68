using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The programs read their data beside the running exe (Application.StartupPath). Under the test
/// host that is the SDK's folder, so each test runs in a child process started from the copy of
/// the sample disc in out/testdisc: the fact calls Disc.InHost, which starts
/// "mono Tests.exe Class.Method" there and asserts that it passed; in the child InHost returns
/// false and the body runs.
/// </summary>
public static class Disc
{
    static bool child;

    public static string Folder { get { return AppDomain.CurrentDomain.BaseDirectory; } }

    public static bool InHost(object test, [CallerMemberName] string method = null)
    {
        if (child)
        {
            return false;
        }
        var info = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(Folder, "Tests.exe") + "\" " + test.GetType().FullName + " " + method)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Folder,
        };
        using (Process p = Process.Start(info))
        {
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            bool done = p.WaitForExit(180000);
            if (!done)
            {
                p.Kill();
            }
            Assert.True(done && p.ExitCode == 0, method + " failed in the disc process:\n" + output + err.Result);
        }
        return true;
    }

    [STAThread]
    public static int Main(string[] args)
    {
        child = true;
        object test = Activator.CreateInstance(Type.GetType(args[0]));
        try
        {
            test.GetType().GetMethod(args[1]).Invoke(test, null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
            return 1;
        }
    }

    /// <summary>Texts of the message boxes closed by Answer, in order.</summary>
    public static readonly List<string> Messages = new List<string>();
    static readonly Queue<DialogResult> answers = new Queue<DialogResult>();
    static readonly List<Func<Form, bool>> handlers = new List<Func<Form, bool>>();
    static Timer watcher;

    /// <summary>
    /// Closes each message box that opens with the next answer given (OK once they are used up)
    /// and records its text.
    /// </summary>
    public static void Answer(params DialogResult[] results)
    {
        foreach (DialogResult r in results)
        {
            answers.Enqueue(r);
        }
        Watch();
    }

    /// <summary>Runs act once on the first open form of type T (a modal dialog, say).</summary>
    public static void OnForm<T>(Action<T> act) where T : Form
    {
        handlers.Add(f =>
        {
            if (!(f is T) || !f.Visible)
            {
                return false;
            }
            act((T)f);
            return true;
        });
        Watch();
    }

    static void Watch()
    {
        if (watcher != null)
        {
            return;
        }
        watcher = new Timer { Interval = 100 };
        watcher.Tick += (s, e) =>
        {
            foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
            {
                if (f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    f.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                    f.Close();
                    continue;
                }
                Func<Form, bool> h = handlers.Find(x => x(f));
                if (h != null)
                {
                    handlers.Remove(h);
                }
            }
        };
        watcher.Start();
    }

    static IEnumerable<Form> Cast(this FormCollection forms)
    {
        foreach (Form f in forms)
        {
            yield return f;
        }
    }

    /// <summary>Private field or property of a form, by name.</summary>
    public static T Get<T>(object form, string name)
    {
        Type t = form.GetType();
        FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (f != null)
        {
            return (T)f.GetValue(form);
        }
        return (T)t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form, null);
    }

    /// <summary>Calls a private method of a form (an event handler, say).</summary>
    public static object Call(object form, string name, params object[] args)
    {
        return form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
    }

    /// <summary>Runs the message loop until done() holds or the seconds pass.</summary>
    public static bool Until(Func<bool> done, int seconds = 30)
    {
        var sw = Stopwatch.StartNew();
        while (!done())
        {
            if (sw.Elapsed.TotalSeconds > seconds)
            {
                return false;
            }
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        return true;
    }
}
