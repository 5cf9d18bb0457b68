using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

// The tests share the disc folders and the run's registry.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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

    /// <summary>The LAN Setting Tool's copy of the disc folder (its own UIData.xml).</summary>
    public static string LANTool { get { return Path.GetFullPath(Path.Combine(Folder, "..", "LANTool")); } }

    public static bool InHost(object test, [CallerMemberName] string method = null)
    {
        return InHostAt(folder: Folder, test: test, method: method);
    }

    /// <summary>InHost, with the child started from another disc folder.</summary>
    public static bool InHostAt(string folder, object test, [CallerMemberName] string method = null)
    {
        if (child)
        {
            return false;
        }
        var info = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(folder, "Tests.exe") + "\" " + test.GetType().FullName + " " + method)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = folder,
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
        // An exception in an event handler ends the child instead of opening the exception dialog.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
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
    static bool busy;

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

    /// <summary>
    /// Calls act on each tick while a form of type T (a modal dialog, say) is open, until act
    /// returns true.
    /// </summary>
    public static void OnForm<T>(Func<T, bool> act) where T : Form
    {
        handlers.Add(f => f is T && f.Visible && act((T)f));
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
            var open = new List<Form>(Application.OpenForms.OfType<Form>());
            foreach (Form f in open)
            {
                if (f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    f.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                    f.Close();
                    return;
                }
            }
            // The handlers run after this tick: a timer does not tick again inside its own tick,
            // so a message box that a handler opens could not be answered there.
            if (busy || handlers.Count == 0 || open.Count == 0)
            {
                return;
            }
            busy = true;
            open[0].BeginInvoke((MethodInvoker)delegate
            {
                try
                {
                    foreach (Form f in open)
                    {
                        foreach (Func<Form, bool> h in handlers.ToArray())
                        {
                            if (!f.IsDisposed && h(f))
                            {
                                handlers.Remove(h);
                            }
                        }
                    }
                }
                finally
                {
                    busy = false;
                }
            });
        };
        watcher.Start();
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

    /// <summary>Calls a form's event handler as a click on it does.</summary>
    public static void Click(Form form, string handler)
    {
        Call(form, handler, form, EventArgs.Empty);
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
