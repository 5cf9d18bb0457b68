using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FP_Printer_Installer;
using Microsoft.Win32;
using Xunit;

public class InstallRunTests
{
    const string Ports = "Software\\Microsoft\\Windows NT\\CurrentVersion\\Ports";

    static T Control<T>(Form f, string name) { return Disc.Get<T>(f, name); }

    static void Click(Form f, string handler) { Disc.Call(f, handler, f, EventArgs.Empty); }

    static void Run(string command, string args)
    {
        Process.Start(new ProcessStartInfo(command, args) { UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
    }

    /// <summary>The install selection of a model, with a port chosen in the tree.</summary>
    static Main Selection(int model, string group, string port)
    {
        var main = new Main();
        main.Show();
        Click(main, "InstallButton_Click");
        Control<CheckBox>(main, "LicenseCheckB").Checked = true;
        Disc.Answer(DialogResult.OK);
        Click(main, "NextButton_Click");
        Control<ComboBox>(main, "PrinterNameCB").SelectedIndex = model;
        var tree = Control<TreeView>(main, "PortTV");
        TreeNode node = tree.Nodes.Cast<TreeNode>().First(n => n.Text == group);
        tree.SelectedNode = port == null ? node : node.Nodes.Cast<TreeNode>().First(n => n.Text == port);
        Disc.Call(main, "PortTV_KeyUp", tree, new KeyEventArgs(Keys.Down));
        return main;
    }

    static void Tick(Main main, string package, bool on)
    {
        Enumerable.Range(1, 10).Select(i => Control<CheckBox>(main, "InstallCB" + i)).First(c => c.Text.StartsWith(package)).Checked = on;
    }

    /// <summary>Runs the install and answers the closing questions; gives each item's line and the summary.</summary>
    static string[] Install(Main main, string closeWith, params DialogResult[] answers)
    {
        string[] lines = null;
        Disc.OnForm<ProgressEnd>(f =>
        {
            if (!Control<Button>(f, closeWith).Visible)
            {
                return false;
            }
            lines = Enumerable.Range(1, 10).Select(i => Control<TextBox>(f, "ProgTB" + i)).Where(t => t.Text != "").Select(t => t.Text)
                .Concat(new[] { Control<TextBox>(f, "ExplainTest5").Text }).ToArray();
            Disc.Answer(answers);
            Click(f, closeWith + "_Click");
            return true;
        });
        Click(main, "NextButton_Click");
        return lines;
    }

    static void Uninstall(string printer)
    {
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
        Registry.LocalMachine.CreateSubKey(Ports).SetValue("COM2:", "");
        File.Delete(Environment.GetEnvironmentVariable("FP_REBOOT_LOG"));

        var main = Selection(1, "Serial port", "COM2:");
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
        Assert.Equal("SP-200_Printer", new PrinterSettings().PrinterName);
        Assert.Equal("9600,n,8,1", Registry.LocalMachine.OpenSubKey(Ports).GetValue("COM2:"));
        Assert.True(File.Exists("/SP Utility/Utility.exe"));
        Assert.Contains("Win32Shutdown Flags=6", File.ReadAllText(Environment.GetEnvironmentVariable("FP_REBOOT_LOG")));
    }
}
