/*
 * Exercises the LAN setting tool: its start-up checks, the printer search against two local
 * printer processes, the temporary IP setting through a replacement command interpreter, and port
 * registration in the registry. The tool's assembly is reached through the lantool alias, with its
 * Main, search and temporary-IP forms renamed by using aliases. Tests open the main window,
 * register Disc.OnForm handlers for the dialogs a button opens, call the click handler by name,
 * and then read labels, Disc.Messages, a command log or registry keys. Handlers that must act more
 * than once return false until their last step.
 */
extern alias lantool;

using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using LANMain = lantool::LANSettingTool.Main;
using LANSearch = lantool::LANSettingTool.LANSearch;
using TempIPSet = lantool::LANSettingTool.TempIPSet;

public class LANToolTests
{
    /// <summary>Two printer stand-ins on loopback addresses, stopped when the test ends.</summary>
    sealed class Printers : IDisposable
    {
        /// <summary>
        /// One process for each printer that answers; Dispose kills each.
        /// </summary>
        readonly Process[] printers;

        public Printers()
        {
            Environment.SetEnvironmentVariable("FP_PRINTER_ADDRESSES", "127.0.0.4 127.0.0.5 127.0.0.6");
            Environment.SetEnvironmentVariable("FP_PRINTER_PORT", "49111");
            printers = new[]
            {
                Process.Start(Path.Combine(Disc.LANTool, "fpprinter"), "127.0.0.4 02-00-00-00-00-04 49111"),
                Process.Start(Path.Combine(Disc.LANTool, "fpprinter"), "127.0.0.5 02-00-00-00-00-05 49111"),
            };
            // No readiness check is made; the 300 ms pause is the only time the processes get
            // before the test goes on.
            System.Threading.Thread.Sleep(300);
        }

        public void Dispose()
        {
            foreach (Process p in printers)
            {
                // The using block in the search test runs this even when an assertion fails.
                p.Kill();
            }
        }
    }

    static LANMain OpenMain()
    {
        // Shown and given one DoEvents pass, so pending window messages are handled before any
        // handler is called.
        var main = new LANMain();
        main.Show();
        Application.DoEvents();
        return main;
    }

    [Fact]
    public void StartOpensMainAndEachStartCheckShowsItsMessage()
    {
        if (Disc.InHostAt(Disc.LANTool, this)) return;
        // Program is looked up by its full name in the tool's assembly, and its non-public static
        // Main takes the argument array.
        var program = typeof(LANMain).Assembly.GetType("LANSettingTool.Program");
        var main = program.GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

        string opened = null;
        Disc.OnForm<LANMain>(f => { opened = f.Text; f.Close(); return true; });
        // The string array is wrapped in an object array so Invoke passes it as Main's single
        // argument; /ja gives the Japanese title.
        main.Invoke(null, new object[] { new[] { "/ja" } });
        Assert.Equal("プリンタ LAN 設定ツール", opened);

        // The port monitor file missing.
        File.Move("PrPortMon.dll", "PrPortMon.off");
        try
        {
            // Disc.Answer is called once here, and the message from the next start lands at index
            // 1, after this one.
            Disc.Answer();
            main.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            File.Move("PrPortMon.off", "PrPortMon.dll");
        }
        Assert.Equal("A file that the tool needs is missing.", Disc.Messages[0]);

        // No language folder at all: the fixed English message.
        Directory.Move("en", "en.off");
        Directory.Move("ja", "ja.off");
        try
        {
            main.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            Directory.Move("en.off", "en");
            Directory.Move("ja.off", "ja");
        }
        Assert.Equal("Could not find UIData.xml", Disc.Messages[1]);
    }

    [Fact]
    public void SearchListsEachAnsweringPrinterAndOkHandsTheChosenOneToMain()
    {
        if (Disc.InHostAt(Disc.LANTool, this)) return;
        using (new Printers())
        {
            var main = OpenMain();
            int stage = 0;
            Disc.Answer();
            Disc.OnForm<LANSearch>(f =>
            {
                var list = Disc.Get<ListView>(f, "Search_LANView_LV");
                // Stage 0 waits for both rows and for the dialog to be enabled, then presses OK
                // with nothing chosen.
                if (stage == 0 && list.Items.Count == 2 && f.Enabled)
                {
                    // Column 0 holds the IP address and column 1 the MAC address.
                    Assert.Equal("127.0.0.4", list.Items[0].SubItems[0].Text);
                    Assert.Equal("02-00-00-00-00-05", list.Items[1].SubItems[1].Text);
                    // OK with nothing chosen warns and keeps the dialog open.
                    Disc.Call(f, "Search_OK_BT_Click", f, EventArgs.Empty);
                    stage = 1;
                    return false;
                }
                if (stage == 1 && Disc.Messages.Count == 1)
                {
                    list.Items[1].Selected = true;
                    list.Items[1].Focused = true;
                    Disc.Call(f, "Search_OK_BT_Click", f, EventArgs.Empty);
                    return true;
                }
                return false;
            });
            Disc.Call(main, "Main_Search_BT_Click", main, EventArgs.Empty);
            // Only the one warning appears, and the chosen row's address and MAC reach Main's
            // labels.
            Assert.Equal(new[] { "Select a printer." }, Disc.Messages.ToArray());
            Assert.Equal("127.0.0.5", Disc.Get<Label>(main, "Main_IP_LB").Text);
            Assert.Equal("02-00-00-00-00-05", Disc.Get<Label>(main, "Main_MAC_LB").Text);
        }
    }

    /// <summary>
    /// Splits mac at ':' into the three MAC boxes and ip at '.' into the four IP boxes. An empty
    /// part, as in 12::5F, leaves its box empty, and fewer parts than boxes throw
    /// IndexOutOfRangeException.
    /// </summary>
    static void Type(TempIPSet f, string mac, string ip)
    {
        string[] m = mac.Split(':');
        string[] a = ip.Split('.');
        for (int i = 0; i < 3; i++)
        {
            Disc.Get<TextBox>(f, "TempIP_MAC" + (i + 1) + "_TB").Text = m[i];
        }
        for (int i = 0; i < 4; i++)
        {
            Disc.Get<TextBox>(f, "TempIP_IP" + (i + 1) + "_TB").Text = a[i];
        }
    }

    [Fact]
    public void TemporaryIpRunsArpThroughTheCommandInterpreterPingsAndHandsTheAddressToMain()
    {
        if (Disc.InHostAt(Disc.LANTool, this)) return;
        // The test's own command interpreter records the command lines it is given.
        string log = Path.GetTempFileName();
        string comspec = Path.GetTempFileName();
        File.WriteAllText(comspec, "#!/bin/sh\necho \"$@\" >> " + log + "\n");
        Process.Start("chmod", "+x " + comspec).WaitForExit();
        Environment.SetEnvironmentVariable("ComSpec", comspec);

        var main = OpenMain();
        Disc.Answer();
        Disc.OnForm<TempIPSet>(f =>
        {
            // Waits until the dialog is enabled and its MAC boxes exist before typing.
            if (!f.Enabled || Disc.Get<TextBox>(f, "TempIP_MAC1_TB") == null)
            {
                return false;
            }
            Type(f, "12:34:5F", "127.0.0.005");
            Disc.Call(f, "TempIP_OK_BT_Click", f, EventArgs.Empty);
            return true;
        });
        Disc.Call(main, "Main_TempIP_BT_Click", main, EventArgs.Empty);

        Assert.Equal(new[] { "The printer answered at the new IP address." }, Disc.Messages.ToArray());
        Assert.Equal("127.0.0.5", Disc.Get<Label>(main, "Main_IP_LB").Text);
        Assert.Equal("02-00-00-12-34-5F", Disc.Get<Label>(main, "Main_MAC_LB").Text);
        // Two lines, one per interpreter run: arp -s first, then arp -a.
        Assert.Equal(new[] { "/c arp -s 127.0.0.5 02-00-00-12-34-5F", "/c arp -a" }, File.ReadAllLines(log));
    }

    [Fact]
    public void TemporaryIpInputChecksShowTheirMessages()
    {
        if (Disc.InHostAt(Disc.LANTool, this)) return;
        var main = OpenMain();
        Disc.Answer();
        int step = 0;
        Disc.OnForm<TempIPSet>(f =>
        {
            // Like the Detail test, each pass waits until Disc.Messages holds one entry per
            // earlier pass.
            if (Disc.Get<TextBox>(f, "TempIP_MAC1_TB") == null || Disc.Messages.Count < step)
            {
                return false;
            }
            switch (step++)
            {
                // Messages by pass: an empty MAC part and an empty IP part ask for every part, a
                // first part of 0 or 224 falls outside 1 to 223, and 256 in the second part falls
                // outside 0 to 255.
                case 0: Type(f, "12::5F", "127.0.0.5"); break;
                case 1: Type(f, "12:34:5F", "127..0.5"); break;
                case 2: Type(f, "12:34:5F", "0.0.0.5"); break;
                case 3: Type(f, "12:34:5F", "224.0.0.5"); break;
                case 4: Type(f, "12:34:5F", "127.256.0.5"); break;
                // The sixth pass closes the dialog without OK, so no address reaches Main and its
                // IP label stays empty.
                default: f.Close(); return true;
            }
            Disc.Call(f, "TempIP_OK_BT_Click", f, EventArgs.Empty);
            return false;
        });
        Disc.Call(main, "Main_TempIP_BT_Click", main, EventArgs.Empty);

        Assert.Equal(new[]
        {
            "Enter every part of the address.",
            "Enter every part of the address.",
            "The first part of the IP address must be from 1 to 223.",
            "The first part of the IP address must be from 1 to 223.",
            "Each part of the IP address must be from 0 to 255.",
        }, Disc.Messages.ToArray());
        Assert.Equal("", Disc.Get<Label>(main, "Main_IP_LB").Text);
    }

    [Fact]
    public void AddPortRegistersThePrinterUnderThePortMonitorAndWarnsWithoutOne()
    {
        if (Disc.InHostAt(Disc.LANTool, this)) return;
        const string ports = "SYSTEM\\CurrentControlSet\\Control\\Print\\Monitors\\PR-PortManager Port\\Ports";
        Registry.LocalMachine.CreateSubKey(ports).DeleteSubKeyTree("IP_127.0.0.9", false);
        var main = OpenMain();
        Disc.Answer();
        Disc.Call(main, "Main_AddPort_BT_Click", main, EventArgs.Empty);
        // With no printer shown, Add port only warns.
        Assert.Equal("Select a printer.", Disc.Messages[0]);

        Disc.Call(main, "ShowPrinter", "127.0.0.9", "02-00-00-00-00-09");
        Disc.Call(main, "Main_AddPort_BT_Click", main, EventArgs.Empty);
        // Main is still disabled when the click returns, so the work goes on afterwards and
        // Disc.Until waits for the second message.
        Assert.False(main.Enabled);
        Assert.True(Disc.Until(() => Disc.Messages.Count == 2));
        Assert.Equal("The port was added: IP_127.0.0.9", Disc.Messages[1]);
        // The key is named IP_ plus the address and holds IPAddress and MACAddress as given to
        // ShowPrinter.
        var key = Registry.LocalMachine.OpenSubKey(ports + "\\IP_127.0.0.9");
        Assert.Equal("127.0.0.9", key.GetValue("IPAddress"));
        Assert.Equal("02-00-00-00-00-09", key.GetValue("MACAddress"));
    }
}
