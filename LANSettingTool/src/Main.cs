/*
 * Main window of the LAN setting tool. At load it reads its captions and messages from Settings in
 * the current UI culture and loads the port monitor file named by PortMonitorFile[0]; the handle
 * stays in hModule until the form closes. The Search and temporary IP buttons open modal dialogs,
 * and when one returns an address, ShowPrinter records the IP and MAC that Add Port later uses.
 * Add Port disables the window, shows PortAdding and writes the port's registry key on a
 * BackgroundWorker; the completion handler closes that window, re-enables the form and reports the
 * result.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using FP_Printer_Installer;

namespace LANSettingTool
{
    /// <summary>
    /// LAN設定ツールのメインウィンドウ。選択したプリンタのIPアドレスとMACアドレスを表示し、
    /// LAN検索・IPアドレス仮設定・ポート追加を行う。TempIPSet と LANSearch はメッセージ表示と
    /// 検索のためだけに new Main() するので、コンストラクタはフォームを作るだけにする。
    /// </summary>
    public partial class Main : Form
    {
        private Settings appSettings;

        // ポートモニタファイルのハンドル
        public int hModule;
        // タイトルバー
        public string[] DipTitleUI;
        // プリンタ検索画面の文字列
        public string[] PortSearchUI;
        // 検索中の文字列
        public string[] LANSearchUI;
        // 警告メッセージ
        public string[] ErrorUI;
        // IPアドレス仮設定画面の文字列
        public string[] LANTempIPUI;
        // 選択言語
        public string Culture;

        private string[] LANMainUI;
        private string[] PortMonitorFile;
        /// <summary>
        /// Stays empty until a dialog returns an address, and the Add Port button refuses to run
        /// while it is empty.
        /// </summary>
        private string SelectIP = "";
        private string SelectMac = "";
        private PortAdding pa;

        [DllImport("kernel32.dll")]
        private static extern int LoadLibrary(string lpFileName);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(int hModule, string lpProcName);
        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(int hModule);

        // ポートモニタファイルのプリンタ検索関数。見つかったプリンタを1行に「IP MAC」で返し、件数を返す
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int PrinterSearchProc(StringBuilder buffer, int size);

        public Main()
        {
            InitializeComponent();
        }

        private void Main_Load(object sender, EventArgs e)
        {
            appSettings = new Settings();
            DipTitleUI = appSettings.DisplayTitle;
            PortSearchUI = appSettings.PortSearch;
            LANSearchUI = appSettings.LANSearch;
            ErrorUI = appSettings.Error;
            LANTempIPUI = appSettings.LANTempIP;
            LANMainUI = appSettings.LANMain;
            PortMonitorFile = appSettings.PortMonitorFile;
            // Taken from the UI culture already set on the thread; the message helpers use it only
            // to choose right-to-left display for "ar".
            Culture = Convert.ToString(Thread.CurrentThread.CurrentUICulture);

            Icon = Properties.Resources.LANTool;
            Text = DipTitleUI[0];
            Main_Exp_LB.Text = LANMainUI[0];
            Main_IPName_LB.Text = LANMainUI[1];
            Main_MACName_LB.Text = LANMainUI[2];
            Main_Search_BT.Text = LANMainUI[3];
            Main_TempIP_BT.Text = LANMainUI[4];
            Main_AddPort_BT.Text = LANMainUI[5];
            Main_Close_BT.Text = LANMainUI[6];
            Main_IP_LB.Text = "";
            Main_MAC_LB.Text = "";

            // ポートモニタファイルはexeと同じフォルダにある(Programで存在を確認済み)
            hModule = LoadLibrary(Path.Combine(Application.StartupPath, PortMonitorFile[0]));
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // LoadLibrary returns 0 when the file could not be loaded. The zero check, together
            // with resetting to 0, keeps FreeLibrary from running on no handle or running twice.
            if (hModule != 0)
            {
                FreeLibrary(hModule);
                hModule = 0;
            }
        }

        /// <summary>
        /// ポートモニタファイルでLAN上のプリンタを検索し、{IP, MAC} の行を返す。見つからなければ空
        /// </summary>
        public string[][] PrinterLANSearch(int hModule)
        {
            IntPtr proc = GetProcAddress(hModule, "PrinterSearch");
            // When the export is missing, GetProcAddress returns zero, and the method returns an
            // empty array instead of calling through a null pointer.
            if (proc == IntPtr.Zero)
            {
                return new string[0][];
            }
            PrinterSearchProc search = (PrinterSearchProc)Marshal.GetDelegateForFunctionPointer(proc, typeof(PrinterSearchProc));
            // The capacity, 8192 characters, is passed as the size so the callee knows how much it
            // may write.
            StringBuilder buffer = new StringBuilder(8192);
            int count = search(buffer, buffer.Capacity);

            ArrayList rows = new ArrayList();
            // Trim strips a trailing '\r' from CRLF text. Only lines with exactly two
            // space-separated fields are kept, up to count rows. For example, "A B\r\nC D\n" with
            // count 1 gives one row {A, B}, and a line with two spaces between its fields splits
            // into three items and is dropped.
            foreach (string line in buffer.ToString().Split('\n'))
            {
                string[] item = line.Trim().Split(' ');
                if (rows.Count < count && item.Length == 2)
                {
                    rows.Add(item);
                }
            }
            // ToArray with typeof(string[]) builds a real string[][], so the cast succeeds.
            return (string[][])rows.ToArray(typeof(string[]));
        }

        public void WarningMessage(string msg, string title, string culture)
        {
            ShowMessage(msg, title, culture, MessageBoxIcon.Warning);
        }

        public void InformationMessage_OK(string msg, string title, string culture)
        {
            ShowMessage(msg, title, culture, MessageBoxIcon.Information);
        }

        // アラビア語は右から左に表示する
        private static void ShowMessage(string msg, string title, string culture, MessageBoxIcon icon)
        {
            if (culture.StartsWith("ar"))
            {
                MessageBox.Show(msg, title, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            }
            else
            {
                MessageBox.Show(msg, title, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
            }
        }

        private void Main_Search_BT_Click(object sender, EventArgs e)
        {
            LANSearch search = new LANSearch();
            search.StartPosition = FormStartPosition.CenterParent;
            search.ShowDialog(this);
            // Cancel leaves SelectIP empty.
            if (search.SelectIP != "")
            {
                ShowPrinter(search.SelectIP, search.SelectMac);
            }
        }

        private void Main_TempIP_BT_Click(object sender, EventArgs e)
        {
            TempIPSet tempIP = new TempIPSet();
            tempIP.StartPosition = FormStartPosition.CenterParent;
            tempIP.ShowDialog(this);
            // Filled only when the ping succeeded.
            if (tempIP.SetIPaddress != "")
            {
                ShowPrinter(tempIP.SetIPaddress, tempIP.SetMACaddress);
            }
        }

        private void ShowPrinter(string ip, string mac)
        {
            SelectIP = ip;
            SelectMac = mac;
            Main_IP_LB.Text = ip;
            Main_MAC_LB.Text = mac;
        }

        private void Main_AddPort_BT_Click(object sender, EventArgs e)
        {
            // With nothing selected, it warns with ErrorUI[2] and writes nothing.
            if (SelectIP == "")
            {
                WarningMessage(ErrorUI[2], Text, Culture);
                return;
            }
            pa = new PortAdding();
            pa.StartPosition = FormStartPosition.Manual;
            // Centers PortAdding over this window by hand; the Manual start position keeps Show
            // from moving it.
            pa.Left = Left + (Width - pa.Width) / 2;
            pa.Top = Top + (Height - pa.Height) / 2;
            pa.Show(this);
            // Disabled so no button can start the worker again while it runs; RunWorkerAsync
            // throws if the worker is already busy.
            Enabled = false;
            Main_PortAdd_BGW.RunWorkerAsync();
        }

        /// <summary>
        /// ポートモニタのポートとして HKLM\SYSTEM\CurrentControlSet\Control\Print\Monitors\(モニタ名)\Ports\IP_(IPアドレス)
        /// を登録する。インストーラの TCP/IP ポート選択はここからポートを読む
        /// </summary>
        private void Main_PortAdd_BGW_DoWork(object sender, DoWorkEventArgs e)
        {
            string key = "SYSTEM\\CurrentControlSet\\Control\\Print\\Monitors\\" + PortMonitorFile[1] + "\\Ports\\IP_" + SelectIP;
            // The key path is built from the monitor name and the IP, e.g. monitor M and IP X give
            // Monitors\M\Ports\IP_X. CreateSubKey opens the key if it already exists, so adding
            // the same IP again overwrites its values. Any exception here reaches
            // RunWorkerCompleted as e.Error.
            RegistryKey port = Registry.LocalMachine.CreateSubKey(key);
            port.SetValue("IPAddress", SelectIP);
            port.SetValue("MACAddress", SelectMac);
            port.Close();
            // The message stays readable for a moment.
            Thread.Sleep(1000);
        }

        private void Main_PortAdd_BGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread once DoWork finishes or throws; timer1 is stopped before the
            // window closes.
            pa.timer1.Stop();
            pa.Close();
            Enabled = true;
            if (e.Error != null)
            {
                WarningMessage(ErrorUI[1], Text, Culture);
                return;
            }
            // The success text is LANMainUI[7] followed by the same IP_ name used for the registry
            // key.
            InformationMessage_OK(LANMainUI[7] + " IP_" + SelectIP, Text, Culture);
        }

        private void Main_Close_BT_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
