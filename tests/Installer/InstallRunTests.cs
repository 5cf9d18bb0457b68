/*
 * Drives the installer end to end inside the disc child process. Each install fact builds a
 * selection for a model and a port, ticks packages and clicks Next. A ProgressEnd handler,
 * registered before that click, reads the item lines and summary once the chosen closing button
 * shows, queues the answers and clicks that button. The facts then check CUPS through lpadmin and
 * lpstat, the Ports registry key, the copied setup files and the reboot log. Four of the five
 * facts first remove the printer and the installed folders, so earlier runs do not leak in.
 */
using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FP_Printer_Installer;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Every fact starts with Disc.InHost(this), so its body runs only in the child process started
/// from the disc folder.
/// </summary>
public class InstallRunTests
{
    /// <summary>
    /// The registry key that maps port names to their settings; the COM2 fact checks the value
    /// written there.
    /// </summary>
    const string Ports = "Software\\Microsoft\\Windows NT\\CurrentVersion\\Ports";

    /// <summary>
    /// The exit code is not checked, so lpadmin -x on a printer that is absent does not fail a
    /// test.
    /// </summary>
    static void Run(string command, string args)
    {
        Process.Start(new ProcessStartInfo(command, args) { UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
    }

    /// <summary>The install selection of a model, with a port chosen in the tree.</summary>
    static Main Selection(int model, string group, string port)
    {
        var main = ScreenTests.InstallSelection();
        ScreenTests.SelectModel(main, model);
        var tree = Disc.Get<TreeView>(main, "PortTV");
        TreeNode node = tree.Nodes.Cast<TreeNode>().First(n => n.Text == group);
        // With a null port, the group node itself is selected; the USB facts do this and expect
        // portName USB001.
        tree.SelectedNode = port == null ? node : node.Nodes.Cast<TreeNode>().First(n => n.Text == port);
        // Setting SelectedNode does not raise KeyUp, so the form's handler is called as a Down key
        // release would call it.
        Disc.Call(main, "PortTV_KeyUp", tree, new KeyEventArgs(Keys.Down));
        return main;
    }

    static void Tick(Main main, string package, bool on)
    {
        // Looks through InstallCB1 to InstallCB10 for the first box whose text starts with the
        // package name; First throws if none matches, which fails the test.
        Enumerable.Range(1, 10).Select(i => Disc.Get<CheckBox>(main, "InstallCB" + i)).First(c => c.Text.StartsWith(package)).Checked = on;
    }

    /// <summary>Runs the install and answers the closing questions; gives each item's line and the summary.</summary>
    static string[] Install(Main main, string closeWith, params DialogResult[] answers)
    {
        // The handler sets lines; the facts index into them, so the Next click must return only
        // after the handler has run.
        string[] lines = null;
        Disc.OnForm<ProgressEnd>(f =>
        {
            if (!Disc.Get<Button>(f, closeWith).Visible)
            {
                // Returning false keeps the handler registered, so it is tried again on each tick
                // until the closing button is visible.
                return false;
            }
            // Keeps the non-empty item boxes in order and appends the ExplainTest5 summary. For
            // example, four items plus the summary give the five lines of the COM2 fact.
            lines = Enumerable.Range(1, 10).Select(i => Disc.Get<TextBox>(f, "ProgTB" + i)).Where(t => t.Text != "").Select(t => t.Text)
                .Concat(new[] { Disc.Get<TextBox>(f, "ExplainTest5").Text }).ToArray();
            // Answers are queued only now, so they go to boxes opened by the close click; boxes
            // shown during the install get the default OK.
            Disc.Answer(answers);
            Disc.Click(f, closeWith + "_Click");
            return true;
        });
        Disc.Click(main, "NextButton_Click");
        return lines;
    }

    static void Uninstall(string printer)
    {
        // Deletes the CUPS printer and the root-level folders that the sample setups copy into.
        Run("lpadmin", "-x " + printer);
        foreach (string dir in new[] { "/SP Utility", "/SP StatusMonitor", "/OPOS", "/SP PortManager" })
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void DriverOnComPortAndSetupProgramsRunToTheSummaryWithEachResult()
    {
        if (Disc.InHost(this)) return;
        Uninstall("SP-200_Printer");
        // Registers COM2: with an empty value, which the install must turn into 9600,n,8,1.
        Registry.LocalMachine.CreateSubKey(Ports).SetValue("COM2:", "");
        // Deleting the log leaves only this run's Win32Shutdown request for the Flags=6 check.
        File.Delete(Environment.GetEnvironmentVariable("FP_REBOOT_LOG"));

        var main = Selection(1, "Serial port", "COM2:");
        // The setup for this package is not on the disc, so its item fails and the summary lists
        // it.
        Tick(main, "OPOS LAN driver", true);
        string[] lines = Install(main, "CloseButton", DialogResult.Yes);

        Assert.Equal(5, lines.Length);
        Assert.StartsWith("Printer driver", lines[0]);
        Assert.EndsWith(" ... Completed", lines[0]);
        Assert.EndsWith(" ... Failed", lines[1]);
        Assert.EndsWith(" ... Completed", lines[2]);
        Assert.EndsWith(" ... Completed", lines[3]);
        Assert.StartsWith("The following software could not be installed:\r\n   OPOS LAN driver\r\n", lines[4]);
        // The missing OPOS LAN setup, then the reboot question after Close.
        Assert.Equal(new[] { "Do you accept the license agreement and continue?", "The installation file was not found.", "Restart the computer now to complete the installation?" }, Disc.Messages.ToArray());

        Assert.Contains("SP-200_Printer", PrinterSettings.InstalledPrinters.Cast<string>());
        // A new PrinterSettings takes the default printer, so the driver must have been made the
        // default.
        Assert.Equal("SP-200_Printer", new PrinterSettings().PrinterName);
        Assert.Equal("9600,n,8,1", Registry.LocalMachine.OpenSubKey(Ports).GetValue("COM2:"));
        Assert.True(File.Exists("/SP Utility/Utility.exe"));
        Assert.Contains("Win32Shutdown Flags=6", File.ReadAllText(Environment.GetEnvironmentVariable("FP_REBOOT_LOG")));
    }

    [Fact]
    public void TcpipChoiceRunsTheLanToolFirstThenTheDriverOnTheChosenMonitorPort()
    {
        if (Disc.InHost(this)) return;
        Uninstall("SP-200_Printer");
        // A key under the port-manager monitor's Ports gives the TCP/IP selection dialog an entry;
        // the dialog later holds it as ip_127.0.0.3.
        Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Control\\Print\\Monitors\\PR-PortManager Port\\Ports\\IP_127.0.0.3");
        // Other_Printer is made the default, so clearing DefaultPrinter can be seen as the default
        // staying unchanged.
        Run("lpadmin", "-p Other_Printer -E -v socket://localhost:9100");
        Run("lpadmin", "-d Other_Printer");

        var main = Selection(1, "Network", "TCP/IP port (LAN Setting Tool)");
        Tick(main, "Printer utility", false);
        Tick(main, "Status monitor", false);
        ((DetailData)Disc.Get<System.Collections.ArrayList>(main, "DetailArray")[1]).DefaultPrinter = false;
        string tool = null;
        Disc.OnForm<ProgressEnd>(f =>
        {
            // The LAN Setting Tool is the first item; the user closes it.
            var process = Disc.Get<Process>(f, "Process");
            // Acts once, and only after ProgressEnd has started a process; tool keeps that
            // process's file name.
            if (process == null || tool != null)
            {
                return false;
            }
            tool = process.StartInfo.FileName;
            System.Threading.Thread.Sleep(2000);
            // Ends the LAN Setting Tool so the install goes on to the driver item.
            process.Kill();
            return true;
        });
        Disc.OnForm<TCPIPPortSelect>(f =>
        {
            var list = Disc.Get<ListBox>(f, "PortSelect_LB");
            list.SelectedItem = "ip_127.0.0.3";
            Disc.Click(f, "OK_BT_Click");
            return true;
        });
        // Yes: the LAN Setting Tool before the driver.
        Disc.Answer(DialogResult.Yes);
        // The earlier Yes goes to the question before the tool; this No goes to the reboot
        // question.
        string[] lines = Install(main, "CloseButton", DialogResult.No);

        Assert.EndsWith(Path.Combine("LANTool", "LANSettingTool.exe"), tool.Replace('\\', Path.DirectorySeparatorChar));
        Assert.StartsWith("LAN Setting Tool", lines[0]);
        Assert.EndsWith(" ... Done", lines[0]);
        Assert.EndsWith(" ... Completed", lines[1]);
        // Nothing failed, so the summary is only the closing instruction.
        Assert.Equal("\r\nClick Close to return to the start screen, or Finish to end the setup.", lines[2]);
        // Close asks the reboot question (answered No).
        Assert.Equal("Restart the computer now to complete the installation?", Disc.Messages.Last());
        var lpstat = Process.Start(new ProcessStartInfo("lpstat", "-v SP-200_Printer -d") { UseShellExecute = false, RedirectStandardOutput = true });
        string cups = lpstat.StandardOutput.ReadToEnd();
        Assert.Contains("socket://127.0.0.3:9100", cups);
        // Detail said not to make it the default.
        Assert.Contains("system default destination: Other_Printer", cups);
        Run("lpadmin", "-x Other_Printer");
    }

    [Fact]
    public void FinishAsksTheRebootQuestionThenEndsTheSetup()
    {
        // Read before InHost because both the host and the child use the log.
        string log = Environment.GetEnvironmentVariable("FP_REBOOT_LOG");
        if (Disc.InHost(this))
        {
            // The child process ended at Finish, after the reboot question (answered Yes).
            Assert.Contains("Win32Shutdown Flags=6", File.ReadAllText(log));
            return;
        }
        Uninstall("SP-200_Printer");
        File.Delete(log);
        var main = Selection(1, "Parallel port", "LPT1:");
        Tick(main, "Printer utility", false);
        Tick(main, "Status monitor", false);
        // A click on empty space of the port tree keeps LPT1: chosen.
        var tree = Disc.Get<TreeView>(main, "PortTV");
        // A left press 10 pixels above the tree's bottom edge, where no node is hit.
        Disc.Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, tree.Height - 10, 0));
        Assert.Equal("LPT1:", tree.SelectedNode.Text);
        // Finish ends the child process, so Install never returns; reaching Assert.Fail means the
        // setup kept running.
        Install(main, "FinButton", DialogResult.Yes);
        Assert.Fail("Setup.exe still runs after Finish.");
    }

    [Fact]
    public void ProgressShowsTenItemsInItsTenLines()
    {
        if (Disc.InHost(this)) return;
        // The progress form gets main as its Owner and has its Load handler called without being
        // shown; the ten ProgTB boxes must then hold InstData in order.
        var main = new Main { InstData = Enumerable.Range(1, 10).Select(n => "Item " + n).ToArray(), portName = "LPT1:" };
        using (var progress = new ProgressEnd { Owner = main })
        {
            Disc.Call(progress, "ProgressEnd_Load", progress, EventArgs.Empty);
            Assert.Equal(main.InstData, Enumerable.Range(1, 10).Select(i => Disc.Get<TextBox>(progress, "ProgTB" + i).Text));
        }
    }

    [Fact]
    public void PlugAndPlayDriverFailsWithoutADriverStoreAndCloseOffersTheOposSetup()
    {
        if (Disc.InHost(this)) return;
        Uninstall("SP-100_Printer");
        var main = Selection(0, "USB", null);
        Assert.Equal("USB001", main.portName);
        Tick(main, "Printer utility", false);
        Tick(main, "Status monitor", false);
        // No answers are given, so every message box is closed with OK.
        string[] lines = Install(main, "CloseButton");
        // DPInst ran, but this host has no Windows driver store to find the package in.
        Assert.StartsWith("Printer driver", lines[0]);
        Assert.EndsWith(" ... Failed", lines[0]);
        Assert.Contains("   Printer driver\r\n", lines.Last());

        // Without its INF file DPInst is not started: the driver is listed as failed.
        File.Move("../Driver/SP-100/SP100.inf", "../Driver/SP-100/SP100.off");
        try
        {
            main = Selection(0, "USB", null);
            Tick(main, "Printer utility", false);
            Tick(main, "Status monitor", false);
            lines = Install(main, "CloseButton");
        }
        finally
        {
            File.Move("../Driver/SP-100/SP100.off", "../Driver/SP-100/SP100.inf");
        }
        Assert.EndsWith(" ... Failed", lines[0]);
        Assert.Equal("The installation file was not found.", Disc.Messages.Last());

        // OPOS excludes the driver; the quick setup comes with the port manager.
        main = Selection(0, "USB", null);
        Tick(main, "OPOS driver", true);
        Tick(main, "(LAN)Port quick setup", true);
        lines = Install(main, "CloseButton", DialogResult.Yes);
        Assert.StartsWith("OPOS driver", lines[0]);
        Assert.EndsWith(" ... Completed", lines[0]);
        Assert.StartsWith("Port quick setup/Port manager", lines[1]);
        Assert.EndsWith(" ... Completed", lines[1]);
        // No driver installed: no reboot question; the OPOS setup is offered and started.
        Assert.Equal("Start the OPOS setup now?", Disc.Messages.Last());
        // OPOS driver's Setup.exe copied this file from its .ini list, and the Yes answer then
        // started it.
        Assert.True(File.Exists("/OPOS/SP-100/OposSetup.exe"));
    }
}
