/*
 * Drives the installer's windows from the language choice and start screen through the licence,
 * the install selection, the port tree, the driver detail dialog, the TCP/IP port list and the
 * manual screen. Helpers open Main or walk it to the install selection. Other helpers read the
 * package check boxes and the port tree into short strings, so a whole screen is compared in one
 * assertion. Buttons are pressed by naming their handler to Disc.Click. Dialogs that an action
 * opens are handled by callbacks registered with Disc.OnForm before that action, and Disc.Answer
 * is called ahead of any action that shows a message box, whose texts are then read from
 * Disc.Messages.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FP_Printer_Installer;
using Microsoft.Win32;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// Shows a new Main and runs Application.DoEvents once, so pending window messages from Show
    /// are handled before a test reads or clicks its controls.
    /// </summary>
    static Main OpenMain()
    {
        var main = new Main();
        main.Show();
        Application.DoEvents();
        return main;
    }

    /// <summary>Start screen, Install, licence ticked and confirmed, Wait: the install selection.</summary>
    internal static Main InstallSelection()
    {
        var main = OpenMain();
        Disc.Click(main, "InstallButton_Click");
        Disc.Get<CheckBox>(main, "LicenseCheckB").Checked = true;
        // OK is set before Next is pressed because Next asks for confirmation; a declined
        // confirmation unticks the licence instead of moving on, as the licence test shows.
        Disc.Answer(DialogResult.OK);
        Disc.Click(main, "NextButton_Click");
        return main;
    }

    /// <summary>
    /// Setting SelectedIndex raises SelectedIndexChanged only when the index changes, and the later
    /// tree and package assertions show the screen is rebuilt for the model. Index 0 is SP-100 and
    /// 1 is SP-200, the order of the model list.
    /// </summary>
    internal static void SelectModel(Main main, int index)
    {
        Disc.Get<ComboBox>(main, "PrinterNameCB").SelectedIndex = index;
    }

    /// <summary>
    /// Reads InstallCB1 to InstallCB10 in number order, drops hidden rows and encodes each visible
    /// row as + or - for its tick, # when disabled, then its text. A ticked, locked port manager
    /// reads "+#(LAN)Port manager - Network". Indexes into the result count visible rows only.
    /// </summary>
    static string[] Packages(Main main)
    {
        return Enumerable.Range(1, 10).Select(i => Disc.Get<CheckBox>(main, "InstallCB" + i))
            .Where(c => c.Visible).Select(c => (c.Checked ? "+" : "-") + (c.Enabled ? "" : "#") + c.Text).ToArray();
    }

    /// <summary>
    /// Takes the first visible box whose text starts with the given text, so "(LAN)Port quick
    /// setup" matches the row ending " - Network"; First throws InvalidOperationException when no
    /// visible row matches.
    /// </summary>
    static CheckBox Package(Main main, string text)
    {
        return Enumerable.Range(1, 10).Select(i => Disc.Get<CheckBox>(main, "InstallCB" + i)).First(c => c.Visible && c.Text.StartsWith(text));
    }

    /// <summary>
    /// Gives one string per top-level group: its text, a colon and its child texts joined by
    /// commas, so a group without children reads "USB:". Deeper levels are not read.
    /// </summary>
    static string[] Tree(Main main)
    {
        return Disc.Get<TreeView>(main, "PortTV").Nodes.Cast<TreeNode>()
            .Select(n => n.Text + ":" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Text))).ToArray();
    }

    [Fact]
    public void StartShowsLanguageSelectionAndOkOpensMainInTheChosenLanguage()
    {
        if (Disc.InHost(this)) return;
        // Program.Main is static and non-public, so it is found by reflection; invoking it with
        // null arguments requires it to take no parameters.
        MethodInfo start = typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
        string[] offered = null;
        string opened = null;
        // Both handlers are registered before Main runs, since the language dialog and then the
        // main window appear inside the Invoke call.
        Disc.OnForm<LanguageSelect>(f =>
        {
            var box = Disc.Get<ComboBox>(f, "LanguageCBox");
            offered = box.Items.Cast<string>().ToArray();
            box.SelectedItem = "日本語";
            Disc.Click(f, "OKButton_Click");
            return true;
        });
        Disc.OnForm<Main>(f => { opened = f.Text; f.Close(); return true; });
        start.Invoke(null, null);
        Assert.Equal(new[] { "English", "日本語" }, offered);
        Assert.Equal("FP プリンタ セットアップ", opened);

        // Cancel ends the setup without Main.
        opened = null;
        // The Main handler is registered again, and opened staying null shows Main was never
        // opened after Cancel.
        Disc.OnForm<LanguageSelect>(f => { Disc.Click(f, "CancelButton_Click"); return true; });
        Disc.OnForm<Main>(f => { opened = f.Text; f.Close(); return true; });
        start.Invoke(null, null);
        Assert.Null(opened);
    }

    [Fact]
    public void StartWithoutTheModelListShowsItsMessage()
    {
        if (Disc.InHost(this)) return;
        // The model list file is renamed for this one call and restored in finally even when Main
        // throws, so later tests still find it.
        File.Move("Tests.xml", "Tests.off");
        try
        {
            Disc.Answer();
            typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }
        finally
        {
            File.Move("Tests.off", "Tests.xml");
        }
        // The whole message list is compared, so any second message box fails the test.
        Assert.Equal(new[] { "The model list (Setup.xml) was not found." }, Disc.Messages.ToArray());
    }

    [Fact]
    public void StartScreenHoverTextsEndConfirmationAndLogoReturn()
    {
        if (Disc.InHost(this)) return;
        var main = OpenMain();
        var title = Disc.Get<TextBox>(main, "Title");
        // Mouse-enter and mouse-leave handlers are raised by name like clicks; leaving restores
        // the welcome title.
        Disc.Click(main, "ManualButton_MouseEnter");
        Assert.Equal("Manual", title.Text);
        Assert.Equal("Opens the manuals of your printer.", Disc.Get<TextBox>(main, "ExplainText1").Text);
        Disc.Click(main, "ManualButton_MouseLeave");
        Assert.Equal("Welcome to FP Printer Setup", title.Text);

        // No to the exit confirmation must leave the main window visible.
        Disc.Answer(DialogResult.No);
        Disc.Click(main, "EndButton_Click");
        Assert.Equal("Do you want to exit the setup?", Disc.Messages[0]);
        Assert.True(main.Visible);

        Disc.Click(main, "InstallButton_Click");
        Assert.Equal("License agreement", title.Text);
        // The logo leads back from the licence page to the start screen, as the welcome title
        // shows.
        Disc.Click(main, "LogoPicture_Click");
        Assert.Equal("Welcome to FP Printer Setup", title.Text);
    }

    [Fact]
    public void LicenceTickEnablesNextAndConfirmationLeadsThroughWaitToInstallSelection()
    {
        if (Disc.InHost(this)) return;
        var main = OpenMain();
        Disc.Click(main, "InstallButton_Click");
        var next = Disc.Get<Button>(main, "NextButton");
        var tick = Disc.Get<CheckBox>(main, "LicenseCheckB");
        // Next starts disabled and follows the licence tick.
        Assert.False(next.Enabled);
        tick.Checked = true;
        Assert.True(next.Enabled);

        // Declining the confirmation unticks the licence.
        Disc.Answer(DialogResult.Cancel, DialogResult.OK);
        Disc.Click(main, "NextButton_Click");
        Assert.False(tick.Checked);
        Assert.False(next.Enabled);

        tick.Checked = true;
        string wait = null;
        // Registered before the second Next, since the wait dialog opens during that click and its
        // label is read there.
        Disc.OnForm<Wait>(f => { wait = Disc.Get<Label>(f, "WaitLbl").Text; return true; });
        Disc.Click(main, "NextButton_Click");
        Assert.Equal("Please wait...", wait);
        Assert.Equal("Install selection", Disc.Get<TextBox>(main, "Title").Text);
        Assert.Equal(new[] { "SP-100", "SP-200" }, Disc.Get<ComboBox>(main, "PrinterNameCB").Items.Cast<string>().ToArray());
        // SP-100's six rows in their default state: printer driver, utility and status monitor
        // ticked, OPOS and both LAN tools not.
        Assert.Equal(new[] { "+Printer driver", "-OPOS driver", "+Printer utility", "+Status monitor", "-(LAN)Port quick setup - Network", "-(LAN)Port manager - Network" }, Packages(main));
    }

    [Fact]
    public void PackagesOfEachModelFollowTheExclusionRules()
    {
        if (Disc.InHost(this)) return;
        var main = InstallSelection();
        // Ticking OPOS unticks the printer driver, utility and status monitor; ticking utility and
        // driver again unticks OPOS, while the status monitor stays off.
        Package(main, "OPOS driver").Checked = true;
        Assert.Equal(new[] { "-Printer driver", "+OPOS driver", "-Printer utility", "-Status monitor", "-(LAN)Port quick setup - Network", "-(LAN)Port manager - Network" }, Packages(main));
        Package(main, "Printer utility").Checked = true;
        Package(main, "Printer driver").Checked = true;
        Assert.Equal(new[] { "+Printer driver", "-OPOS driver", "+Printer utility", "-Status monitor", "-(LAN)Port quick setup - Network", "-(LAN)Port manager - Network" }, Packages(main));
        // The quick setup takes the port manager with it, locked.
        Package(main, "(LAN)Port quick setup").Checked = true;
        // Index 5 is the sixth visible row, the port manager, and it is enabled and unticked again
        // once the quick setup is unticked.
        Assert.Equal("+#(LAN)Port manager - Network", Packages(main)[5]);
        Package(main, "(LAN)Port quick setup").Checked = false;
        Assert.Equal("-(LAN)Port manager - Network", Packages(main)[5]);

        // SP-200 shows four visible rows against SP-100's six, none of them locked.
        SelectModel(main, 1);
        // The LAN Setting Tool row is there but hidden: it comes with the TCP/IP port choice.
        Assert.Equal(new[] { "+Printer driver", "-OPOS LAN driver", "+Printer utility", "+Status monitor" }, Packages(main));
        Assert.Equal(2, main.LANSoft);
    }

    [Fact]
    public void PortTreeOfEachModel()
    {
        if (Disc.InHost(this)) return;
        string usb = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        File.WriteAllText(Path.Combine(usb, "lp0"), "");
        File.WriteAllText(Path.Combine(usb, "lp1"), "");
        Environment.SetEnvironmentVariable("FP_USB_PRINTER_DIR", usb);
        Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Control\\Print\\Monitors\\PR-PortManager Port\\Ports\\IP_127.0.0.7");

        var main = InstallSelection();
        // Plug and play: the USB group has no ports of its own and stands for USB001.
        Assert.Equal(new[] { "USB:", "Parallel port:LPT1:,LPT2:" }, Tree(main).Take(2));
        // For SP-100 index 2 is the network group because it has no serial group; New TCP/IP port
        // comes first and the registry port appears in lower case as ip_127.0.0.7.
        Assert.StartsWith("Network:New TCP/IP port,", Tree(main)[2]);
        Assert.Contains(",ip_127.0.0.7", Tree(main)[2]);
        SelectModel(main, 1);
        // SP-200 has four groups: USB lists USB001 and USB002, and the network group holds only
        // the LAN Setting Tool entry.
        Assert.Equal(new[] { "USB:USB001,USB002", "Parallel port:LPT1:,LPT2:", "Serial port:COM1:,COM2:", "Network:TCP/IP port (LAN Setting Tool)" }, Tree(main));
        // Going back to SP-100 rebuilds its tree, again with the network group at index 2.
        SelectModel(main, 0);
        Assert.StartsWith("Network:New TCP/IP port,", Tree(main)[2]);

        // LPT2: chosen, then the other model: the tree is built again, and its groups still open
        // by a click on their [+]. A group opened while it is chosen chooses its first port.
        var tree = Disc.Get<TreeView>(main, "PortTV");
        // LPT2: is the second child of the parallel port group.
        tree.SelectedNode = tree.Nodes[1].Nodes[1];
        SelectModel(main, 1);
        TreeNode group = tree.Nodes[1];
        // OnMouseDown is protected on Control, so it is called by name. The point lies one indent
        // left of the node's left edge plus 9 pixels, and 2 pixels below its top, which places it
        // on the [+] glyph left of the group's text.
        Disc.Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, group.Bounds.Left - tree.Indent + 9, group.Bounds.Top + 2, 0));
        Assert.True(group.IsExpanded);
        // The serial group is chosen before it is opened, the order that makes portName become its
        // first port, COM1:.
        tree.SelectedNode = tree.Nodes[2];
        tree.Nodes[2].Expand();
        Assert.Equal("COM1:", main.portName);
    }

    [Fact]
    public void DetailChecksTheDriverNameAndKeepsTheOptions()
    {
        if (Disc.InHost(this)) return;
        var main = InstallSelection();
        Disc.Answer();
        int step = 0;
        Disc.OnForm<Detail>(f =>
        {
            var name = Disc.Get<TextBox>(f, "PrDrvNameText");
            // The handler leaves the dialog alone until Disc.Messages holds at least as many
            // entries as passes already made: pass 0 runs at once, pass 1 needs one entry, and so
            // on.
            if (Disc.Messages.Count < step)
            {
                return false;
            }
            switch (step++)
            {
                // Passes 0 and 1 both expect the default name SP-100 Printer, so the empty name
                // rejected in pass 0 does not stay in the box.
                case 0: Assert.Equal("SP-100 Printer", name.Text); name.Text = ""; break;
                case 1: Assert.Equal("SP-100 Printer", name.Text); name.Text = "SP,100"; break;
                case 2: name.Text = " SP-100"; break;
                // Thirteen full-width characters: at two single-byte widths each they make 26, one
                // past the 25 in the expected message.
                case 3: name.Text = "プリンタプリンタプリンタプ"; break;
                default:
                    name.Text = "My SP-100";
                    Disc.Get<CheckBox>(f, "DefaultPrinter").Checked = false;
                    Disc.Get<CheckBox>(f, "OldPrinter").Checked = true;
                    break;
            }
            Disc.Click(f, "OKBtn_Click");
            // True only after the fifth pass, the default case, whose name is accepted.
            return step > 4;
        });
        Disc.Click(main, "DetailButton_Click");
        // The first entry is skipped; the four after it are the rejections of passes 0 to 3 in
        // order.
        Assert.Equal(new[]
        {
            "Enter the printer driver name.",
            "The name cannot contain ! \\ , @ or \".",
            "The name cannot begin or end with a space.",
            "The name must be at most 25 single-byte characters.",
        }, Disc.Messages.Skip(1).ToArray());
        // The accepted name comes back in double quotes, like PrinterName from the model list; the
        // unticked DefaultPrinter and ticked OldPrinter arrive as DefaultPrinter false and
        // ExistPrinter true.
        Assert.Equal("\"My SP-100\"", main.SendData.PrinterDriverName);
        Assert.False(main.SendData.DefaultPrinter);
        Assert.True(main.SendData.ExistPrinter);
    }

    [Fact]
    public void TcpipPortSelectionListsTheMonitorPortsAndLpt1ForTheLastEntry()
    {
        if (Disc.InHost(this)) return;
        Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Control\\Print\\Monitors\\PR-PortManager Port\\Ports\\IP_127.0.0.8");
        // pick is a flag, not an index: 0 chooses the registry port by its text, -1 the last
        // entry, Other (LPT1:).
        foreach (int pick in new[] { 0, -1 })
        {
            // A new dialog is built for each pick and its handler is registered before ShowDialog,
            // which blocks until the dialog closes.
            var dialog = new TCPIPPortSelect();
            string[] listed = null;
            Disc.OnForm<TCPIPPortSelect>(f =>
            {
                var list = Disc.Get<ListBox>(f, "PortSelect_LB");
                listed = list.Items.Cast<string>().ToArray();
                list.SelectedIndex = pick < 0 ? list.Items.Count - 1 : list.Items.IndexOf("ip_127.0.0.8");
                Disc.Click(f, "OK_BT_Click");
                return true;
            });
            dialog.ShowDialog();
            Assert.Contains("ip_127.0.0.8", listed);
            Assert.Equal("Other (LPT1:)", listed.Last());
            // The last entry yields the bare port name LPT1:, without the Other label.
            Assert.Equal(pick < 0 ? "LPT1:" : "ip_127.0.0.8", dialog.TCPPortName);
        }
    }

    [Fact]
    public void ManualScreenListsTheManualsOfEachModelAndNextOpensTheChosenOne()
    {
        if (Disc.InHost(this)) return;
        var main = OpenMain();
        Disc.Answer();
        Disc.Click(main, "ManualButton_Click");
        // Opening the manual screen first shows the PDF reader note, so the failures later are
        // read after Skip(1).
        Assert.Equal("A PDF reader is needed to read the manuals.", Disc.Messages[0]);
        var list = Disc.Get<ListBox>(main, "ManualLBox");
        Assert.Equal(new[] { "Software installation guide", "Utility manual" }, list.Items.Cast<string>().ToArray());
        // The list is refilled per model: two manuals for SP-100, four for SP-200.
        SelectModel(main, 1);
        Assert.Equal(new[] { "Installation manual", "Printer driver manual", "LAN interface manual", "LAN Setting Tool manual" }, list.Items.Cast<string>().ToArray());

        // This host has no application for PDF files; the LAN Setting Tool manual is not on the disc.
        list.SelectedIndex = 0;
        Disc.Click(main, "NextButton_Click");
        // Index 3 is the LAN Setting Tool manual in SP-200's list.
        list.SelectedIndex = 3;
        Disc.Click(main, "NextButton_Click");
        Assert.Equal(new[] { "The manual could not be opened.", "The manual file was not found." }, Disc.Messages.Skip(1).ToArray());
    }
}
