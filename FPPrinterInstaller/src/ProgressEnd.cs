/*
 * Runs the install items chosen on the owning Main form one after another, shows a progress view
 * while they run, and then shows a summary with two buttons. Load copies the item names and paths
 * from Main into ten text boxes. A one-shot timer calls InstallStart for the first item. Each item
 * starts an external process (printui through Rundll32, DPInst, or an installer executable) whose
 * Exited event runs on this form's thread. Every completion path ends in ProgressUpdate, which
 * uses the shared index j to advance the bar and start the next item. Results build up in
 * SuccessInst, ErrorInst and OPOSSetupData.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Management;
using System.ServiceProcess;
using System.Threading;
using System.Runtime.InteropServices;
using System.Resources;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows;
using System.Drawing.Printing;

namespace FP_Printer_Installer
{
    public partial class ProgressEnd : Form
    {

        /// <summary>
        /// Passed by reference to OpenPrinter. BidirectionalSupportOFF fills only DesiredAccess and
        /// leaves both pointers zero, so the spooler uses its own datatype and device mode.
        /// </summary>
        public struct PRINTER_DEFAULTS
        {		
            public IntPtr pDatatype;		
            public IntPtr pDevMode;		
            public uint DesiredAccess;
        }
        /// <summary>
        /// Managed mirror of the level-2 printer record that GetPrinter writes into an unmanaged
        /// buffer. Field order and types must match the native layout, because
        /// Marshal.PtrToStructure and StructureToPtr map it field by field. The strings are
        /// marshalled as LPStr to match the ANSI entry points that these DllImports bind to by
        /// default.
        /// </summary>
        public struct PRINTER_INFO_2
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string pServerName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pPrinterName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pShareName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pPortName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDriverName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pComment;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pLocation;
            /// <summary>
            /// Kept as a raw pointer so the device mode block inside the spooler's buffer is passed
            /// back unchanged by StructureToPtr.
            /// </summary>
            public IntPtr pDevMode;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pSepFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pPrintProcessor;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDatatype;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pParameters;
            public IntPtr pSecurityDescriptor;
            /// <summary>
            /// Bit flags. BidirectionalSupportOFF tests and clears PRINTER_ATTRIBUTE_ENABLE_BIDI
            /// here, and every other bit is written back as read.
            /// </summary>
            public Int32 Attributes;
            public Int32 Priority;
            public Int32 DefaultPriority;
            public Int32 StartTime;
            public Int32 UntilTime;
            public Int32 Status;
            public Int32 cJobs;
            public Int32 AveragePPM;
        }

        [DllImport("kernel32.dll")]
        static extern bool GetExitCodeProcess(IntPtr hProcess, ref uint lpExitCode);
        [System.Runtime.InteropServices.DllImport("kernel32", ExactSpelling = true, SetLastError = true)]
        internal static extern Int32 WaitForSingleObject(IntPtr handle, Int32 milliseconds);
        /// <summary>
        /// Read in BidirectionalSupportOFF right after SetPrinter.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        private static extern int GetLastError();
        
        // Winspool.dll を使用できるよう追加
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, ref PRINTER_DEFAULTS pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern int ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetPrinter(IntPtr hPrinter, uint dwLevel, IntPtr pPrinter, uint dwBuf, out uint dwNeeded);

        [DllImport("winspool.drv", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool SetPrinter(IntPtr hPrinter, uint dwLevel, IntPtr pPrinter, uint Command);

        public const uint STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        private const int PRINTER_ATTRIBUTE_ENABLE_BIDI = 0x0800;		// 有効な場合、プリンタドライバは双方向をサポートしている
        private const uint PRINTER_STATUS_OFFLINE = 0x00000080;			// オフライン？
        private const uint PRINTER_CONTROL_PAUSE = 1;
        private const uint PRINTER_CONTROL_RESUME = 2;
        private const uint PRINTER_CONTROL_PURGE = 3;
        private const uint PRINTER_CONTROL_SET_STATUS = 4;
        private const uint PRINTER_ACCESS_ADMINISTER = 0x00000004;		// 管理で必要
        private const uint PRINTER_ACCESS_USE = 0x00000008;				// 使用？で必要
        /// <summary>
        /// The access mask that BidirectionalSupportOFF asks OpenPrinter for. It includes
        /// administer rights, which SetPrinter needs to change attributes.
        /// </summary>
        private const uint PRINTER_ACCESS_ALL = STANDARD_RIGHTS_REQUIRED | PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE;

        // Setting Information
        private Settings appSettings = new Settings();
        /// <summary>
        /// Localized string tables copied from appSettings in Load. They are read at fixed indexes
        /// all through the form, so the order of entries in the settings source must not change.
        /// </summary>
        private string[] TitleSt;
        private string[] FinishSt;
        private string[] InstSelectSt;
        private string[] ErrorSt;
        private string[] InstallSt;
        private string PrPortFilePath;
        /// <summary>
        /// Display names of the queued items, one per progress box. Data.Length is the item count
        /// that ProgressUpdate uses to split the bar into shares.
        /// </summary>
        private string[] Data;
        /// <summary>
        /// Per-item follow-up path, parallel to Data and DataFile by index j. Depending on the item
        /// it is a file checked for existence after an installer, a relative file name copied by
        /// LMCopy, or a path launched later by OPOS_SetupRUN or EndView_timer_Tick.
        /// </summary>
        private string[] DataConfFile;
        /// <summary>
        /// Per-item primary path, parallel to Data. Printer items hold an inf file. Software items
        /// hold an executable, possibly split by ';' with a trailing argument string.
        /// </summary>
        private string[] DataFile;
        /// <summary>
        /// j is the index of the item being installed and is shared by every handler. i is the bar
        /// position reached so far. l and m are loop counters reused by the summary and prompt
        /// methods.
        /// </summary>
        private int i, j, l, m;
        /// <summary>
        /// Port chosen on Main. It is rewritten during the run: WinDrvCommand sets it to LPT1: for
        /// LAN or new-port choices, and the TCP/IP choice replaces it with the port picked in
        /// TCPIPPortSelect. Later items and the FinishSt[9] tests see the changed value.
        /// </summary>
        private string portName;
        private string prName;
        private string[] PortSt;
        private string utyCopyName;
        private string[] BaudrateValue;
        private int LanguageIn = 1;
        /// <summary>
        /// Number of dots added since the last reset by Progress_timer_Tick. ProgressUpdate sets it
        /// back to 0 for each item.
        /// </summary>
        private int count;
        /// <summary>
        /// The single child process being waited on. Each launch overwrites it, and each Exited
        /// handler closes and disposes it.
        /// </summary>
        private Process Process;
        /// <summary>
        /// Printer names captured just before a printer item starts. Together with AfterPr,
        /// captured after it ends, they show whether a printer was added and which one.
        /// </summary>
        private ArrayList BeforePr;
        private ArrayList AfterPr;
        /// <summary>
        /// Text of the current item's box, captured before any dots are added. Progress_timer_Tick
        /// rebuilds the box from it, and the handlers record it in SuccessInst or ErrorInst.
        /// </summary>
        private string InstallName;
        /// <summary>
        /// Outcome of the last start attempt. The Exited handlers read it, and false sends them to
        /// their failure branch. DrvPackPreinstall_Exited also uses it to decide whether Process
        /// holds an exit code.
        /// </summary>
        private bool result;
        private string[] TitleName;
        private System.Collections.ArrayList XmlArray = new System.Collections.ArrayList();
        /// <summary>
        /// The ten progress boxes in display order, so index j maps item j to its box. Only the
        /// first Data.Length boxes are made visible.
        /// </summary>
        private System.Collections.ArrayList ProgTBArray = new System.Collections.ArrayList();
        /// <summary>
        /// Copied from Main.MainInstance.PnpInst at each InstallStart. Only the exact string "true"
        /// selects the DPInst path, and only for ports that are neither COM nor the TCP/IP choice.
        /// </summary>
        public string pnpDecision;
        /// <summary>
        /// Names of items that ended as successes. Every add here is followed by an add to
        /// OPOSSetupData, so the same index in both lists gives an item's DataConfFile entry, which
        /// OPOS_SetupRUN relies on.
        /// </summary>
        private ArrayList SuccessInst = new ArrayList();
        /// <summary>
        /// Names of failed items, listed under ErrorSt[14] in the summary.
        /// </summary>
        private ArrayList ErrorInst = new ArrayList();
        private ArrayList OPOSSetupData = new ArrayList();
        /// <summary>
        /// Tick counter for Wait_Drv_timer_Tick. Load sets it back to 0.
        /// </summary>
        private int time = 0;
        /// <summary>
        /// Directory of an item's DataFile, set by LMCopy and SpoolerExecute before they copy.
        /// </summary>
        string LMFolderPath = null;
        /// <summary>
        /// Item index that SpoolerExecute uses where LMCopy uses j.
        /// </summary>
        int LMNo = 0;
        /// <summary>
        /// The Exited arguments saved by Process_Exited before the background worker starts.
        /// RunWorkerCompleted and SuccessWin_timer_Tick pass them on to ProgressUpdate, because
        /// their own sender is not the process event's sender.
        /// </summary>
        object sender_tmp;
        EventArgs e_tmp;
        string InstallPrName;
        string LanguageFileName;
        /// <summary>
        /// True when Main's port equals InstallSt[8]. It changes how the InstSelectSt[6] item picks
        /// its executable and how its result is reported.
        /// </summary>
        bool NewPort = false;

        /// <summary>
        /// Options from Main.SendData. They supply the driver name passed to printui, whether the
        /// printer already exists (this adds /u and skips LMCopy), and whether the new printer
        /// becomes the default.
        /// </summary>
        private DetailData SettingData = new DetailData();
        string Culture;
        string Instdatapath;
        /// <summary>
        /// Taken from Main.LANSoft. When it is 1, a successful printer install on a port not
        /// starting with COM, LPT or USB shows FinishSt[9]. InstallStart sets it to 2 after it runs
        /// the InstSelectSt[10] tool.
        /// </summary>
        private int LANToolFlag;
        /// <summary>
        /// Argument string parsed from the last ';' part of DataFile by SoftwareInstall or
        /// ToolExecute, or null. It is read when the process starts.
        /// </summary>
        string option;
        /// <summary>
        /// Inf file name without extension. DrvPackPreinstall_Exited looks for it in the driver
        /// store folder names.
        /// </summary>
        string PRModelName = null;
        IntPtr lpProcess;
        /// <summary>
        /// Version snapshot that DrvPackPreinstall_Exited uses to choose the driver store folder.
        /// </summary>
        OperatingSystem os = Environment.OSVersion;

        public ProgressEnd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Owner must be a Main before this runs, because every value of the run is read by casting
        /// Owner. The method fills the boxes with item names, hides the controls of the summary
        /// view and starts ProgressView_timer.
        /// </summary>
        private void ProgressEnd_Load(object sender, System.EventArgs e)
        {
            // アプリケーションのアイコン設定
            Culture = Convert.ToString(Thread.CurrentThread.CurrentUICulture);
                       
            this.Icon = Properties.Resources.CD;
            TitleSt = appSettings.Title;
            LanguageIn = appSettings.Language;
            FinishSt = appSettings.Finish;
            InstSelectSt = appSettings.InstSelect;
            ErrorSt = appSettings.Error;
            TitleName = appSettings.DisplayTitle;
            InstallSt = appSettings.Install;
            PrPortFilePath = appSettings.PrPortPath;
            BaudrateValue = appSettings.BaudrateValue;
            LanguageFileName = appSettings.LanguageFileName;
            PortSt = appSettings.Port;

            // Form Load System Initialization
            ExplainTest5.Visible = false;
            CloseButton.Visible = false;
            FinButton.Visible = false;
            // TitleName[0] is also the caption of every message box on this form.
            this.Text = TitleName[0];
            textBox2.Text = TitleName[1];
            ProgCB1.Visible = false;
            ProgCB2.Visible = false;
            ProgCB3.Visible = false;
            ProgCB4.Visible = false;
            ProgCB5.Visible = false;
            ProgTBArray.Add(ProgTB1);
            ProgTBArray.Add(ProgTB2);
            ProgTBArray.Add(ProgTB3);
            ProgTBArray.Add(ProgTB4);
            ProgTBArray.Add(ProgTB5);
            ProgTBArray.Add(ProgTB6);
            ProgTBArray.Add(ProgTB7);
            ProgTBArray.Add(ProgTB8);
            ProgTBArray.Add(ProgTB9);
            ProgTBArray.Add(ProgTB10);

            Title2.Text = TitleSt[4];
            // Data, DataFile and DataConfFile are parallel arrays indexed by item and must all be
            // at least Data.Length long.
            Data = ((Main)Owner).InstData;
            DataFile = ((Main)Owner).InstDataFile;
            portName = ((Main)Owner).portName;
            prName = ((Main)Owner).prName;
            DataConfFile = ((Main)Owner).InstConfDataFile;
            utyCopyName = ((Main)Owner).utycopyName;
            LANToolFlag = ((Main)Owner).LANSoft;

            // A null portName leaves NewPort false, because the null check runs before CompareTo.
            if (portName != null && portName.CompareTo(InstallSt[8]) == 0)
            {
                NewPort = true;
            }

            InstallPrName = ((Main)Owner).InstallPrName;
            SettingData = ((Main)Owner).SendData;

            // i and j start at 0, meaning the bar is empty and item 0 is first.
            progressBar1.Value = 0;
            i = 0;
            j = 0;
            int Select = 0;
            if (ProgTBArray.Count > 0)
            {
                // Copies Data[0], Data[1] and so on into the boxes in order, then hides the unused
                // boxes once every name is placed. With 3 names, boxes 0 to 2 are shown and boxes
                // 3 to 9 are hidden.
                for (i = 0; i < ProgTBArray.Count; i++)
                {
                    ((TextBox)ProgTBArray[i]).Text = Data[Select++];
                    ((TextBox)ProgTBArray[i]).Visible = true;

                    if (Data.Length == Select)
                    {
                        // Moves past the box just filled, so the hiding loop starts at the first
                        // unused box.
                        i++;
                        while (i < ProgTBArray.Count)
                        {
                            ((TextBox)ProgTBArray[i]).Visible = false;
                            ((TextBox)ProgTBArray[i++]).Font = new Font("MS UI Gothic", 11f, FontStyle.Regular);
                        }
                        // Also ends the outer for loop, because i has already reached
                        // ProgressTBArray.Count after the while loop.
                        break;
                    }
                }
            }

            // The first item is not started in Load. This timer starts it instead, so the form can
            // be shown before any installer runs.
            ProgressView_timer.Enabled = true;
            time = 0;
        }

        /// <summary>
        /// Starts item j, which is the first item when called from the view timer, according to its
        /// kind: the InstSelectSt[10] tool, a printer driver through printui or DPInst, or any
        /// other software. Each branch starts work and leaves the result to an Exited handler. A
        /// failure to start calls that handler at once, so the item is still recorded and the queue
        /// moves on.
        /// </summary>
        private void InstallStart(object sender, EventArgs e)
        {
            // Disabled first, so the one-second view timer starts the queue only once.
            ProgressView_timer.Enabled = false;
            // A range of 0 to 100 with step 1 lets ProgressUpdate move the bar one percent per
            // PerformStep.
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Step = 1;
            i = 0;

            // Read again each time InstallStart runs, rather than in Load.
            pnpDecision = Main.MainInstance.PnpInst;

            // An exact match works here because no dots have been added to the box yet.
            if (((TextBox)ProgTBArray[j]).Text.CompareTo(InstSelectSt[10]) == 0)
            {
                // When the tool cannot be started, ToolExe_Exited runs directly and, because
                // result is false, marks the item failed and continues.
                result = ToolExecute();
                if (!result)
                {
                    ToolExe_Exited(sender, e);
                    return;
                }

                // Progress_timer adds a dot to the box every 500 ms until the item's handler turns
                // it off.
                Progress_timer.Enabled = true;
                ((TextBox)ProgTBArray[j]).Focus();
                ((TextBox)ProgTBArray[j]).Select(0, 0);
                this.ProgPanel.Focus();
                // Setting 2 keeps the FinishSt[9] message, shown only when LANToolFlag is 1, from
                // appearing for later items.
                LANToolFlag = 2;
            }
            else if (((TextBox)ProgTBArray[j]).Text.CompareTo(InstSelectSt[0]) == 0)
            {
                // The snapshot is taken before any launch, by printui or DPInst, so the new
                // printer can be found by comparing it with AfterPr.
                BeforePr = new ArrayList();
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    BeforePr.Add(printer);
                }

                // Windowsドライバインストールの場合
                if ((portName.StartsWith("COM")) || (portName.StartsWith(InstallSt[13])) || pnpDecision != "true")
                {
                    InstallName = ((TextBox)ProgTBArray[j]).Text;
                    Progress_timer.Enabled = true;

                    //TCPIP接続の際にポート名を取得
                    if (portName.CompareTo(InstallSt[13])==0)
                    {
                        // Modal dialog. Its TCPPortName replaces portName for this item and all
                        // later ones.
                        TCPIPPortSelect portSelect = new TCPIPPortSelect();
                        portSelect.StartPosition = FormStartPosition.CenterParent;
                        portSelect.ShowDialog(this);
                        portName = portSelect.TCPPortName;
                    }

                    // WinDrvInstall only checks the inf and arms WinInst_timer. The printui launch
                    // happens on that timer's tick.
                    result = WinDrvInstall();
                    if (!result)
                    {
                        // Process_Exited sees the box still naming InstSelectSt[0] and result
                        // false, so it adds FinishSt[4], records the error and calls
                        // ProgressUpdate.
                        Process_Exited(sender, e);
                        return;
                    }
                }
                else if (pnpDecision == "true")
                {                    
                    Progress_timer.Enabled = true;
                    
                    // DrvPackPreinstall starts DPInst at once and reports through
                    // DrvPackPreinstall_Exited.
                    result = DrvPackPreinstall();
                    if (!result)
                    {
                        // With result false, the handler reads no exit code, ends in its failure
                        // branch and still advances the queue.
                        DrvPackPreinstall_Exited(sender, e);
                        return;
                    }
                }
            }
            else
            {
                // Every other item: SoftwareInstall parses DataFile[j] and arms ProcessExe_timer,
                // which does the launch.
                result = SoftwareInstall();
                if (!result)
                {
                    Process_Exited(sender, e);
                    return;
                }

                Progress_timer.Enabled = true;
                ((TextBox)ProgTBArray[j]).Focus();
                ((TextBox)ProgTBArray[j]).Select(0, 0);
                this.ProgPanel.Focus();
            }
        }
        
        /// <summary>
        /// Used from the summary view. It offers a reboot when a printer item succeeded, then
        /// offers the follow-up setup, and then closes only this form.
        /// </summary>
        private void CloseButton_Click(object sender, System.EventArgs e)
        {
            RebootMessage();
            OPOS_SetupRUN();
            
            this.Close();
        }

        /// <summary>
        /// Shows the same two prompts as CloseButton_Click, then ends the whole application instead
        /// of only this form.
        /// </summary>
        private void FinButton_Click(object sender, System.EventArgs e)
        {
            RebootMessage();
            OPOS_SetupRUN();

            System.Windows.Forms.Application.Exit();
            // Under Mono, Application.Exit in this modal dialog leaves the outer message loop running.
            Environment.Exit(0);
        }

        /// <summary>
        /// Checks that the inf at DataFile[j] exists. If it does, the method arms WinInst_timer,
        /// which fires after the Timer default of 100 ms because no Interval is set, steps the bar
        /// once and returns true. If not, it shows ErrorSt[12] and returns false without starting
        /// anything.
        /// </summary>
        private bool WinDrvInstall()
        {
            string DataName = DataFile[j];

            #region パスをチェックしてinfファイルが存在する場合にはプロセス起動
            if (!File.Exists(DataName))
            {
                // UI cultures whose name starts with "ar" get right-to-left message boxes. The
                // same two-branch pattern repeats for every message on this form.
                if (Culture.StartsWith("ar"))
                {
                    MessageBox.Show(ErrorSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }

                return false;
            }

            WinInst_timer.Enabled = true;
            // This step is not counted in i, so the bar's Value runs ahead of i. PerformStep stops
            // at Maximum.
            progressBar1.PerformStep();
            #endregion
            return true;
        }

        #region Windows口座ドライバインストーラ(コマンド指示)
        /// <summary>
        /// Builds the printui command line for item j and runs it through Rundll32. With
        /// PrinterDriverName N, inf C:\d\a.inf, port COM1 and prName M, the arguments are
        /// printui.dll,PrintUIEntry /if /z /b N /f "C:\d\a.inf" /r "COM1"  /m M followed by a
        /// space, plus /u when the printer already exists.
        /// </summary>
        private void WinDrvCommand()
        {
            string Parameter = "printui.dll,PrintUIEntry /if /z /b ";

            #region パラメータ設定
            string Port = null;
            string spName = prName + " ";
            string DataName = DataFile[j];
            string fName = "\"" + DataName;

            // LAN and new-port choices are installed on LPT1:. The field itself changes, so later
            // port checks see LPT1:.
            if (portName.CompareTo("LAN:") == 0 || portName.CompareTo(InstallSt[8]) == 0)
            {
                portName = "LPT1:";
            }

            Port = portName;
            string pName = "\"" + Port + "\" ";
            #endregion

            Parameter += SettingData.PrinterDriverName;
            Parameter += " /f " + fName + "\"";
            Parameter += " /r " + pName;
            Parameter += " /m ";
            Parameter += spName;

            if (SettingData.ExistPrinter)
            {
                Parameter = Parameter + " /u";
            }

            System.Diagnostics.ProcessStartInfo app = new System.Diagnostics.ProcessStartInfo("Rundll32.exe");
            app.Arguments = Parameter;
            app.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            this.Process = System.Diagnostics.Process.Start(app);
            this.Process.EnableRaisingEvents = true;
            // With SynchronizingObject set to the form, Exited is raised on the UI thread, so
            // Process_Exited may update controls directly.
            this.Process.SynchronizingObject = this;
            this.Process.Exited += new System.EventHandler(this.Process_Exited);
        }
        #endregion

        /// <summary>
        /// Turned off before the launch, so each arm of the timer starts printui only once.
        /// </summary>
        private void WinInst_timer_Tick(object sender, EventArgs e)
        {
            //インストール処理を開始する
            WinInst_timer.Enabled = false;
            this.WinDrvCommand();
        }

        #region DPInst.exe実行
        /// <summary>
        /// Checks the inf, then runs DPInst64.exe or DPInst.exe from the inf's folder, depending on
        /// Is64bitOS, and waits for DrvPackPreinstall_Exited. For C:\drv\ABC.inf on 64-bit Windows
        /// the command is C:\drv\DPInst64.exe and PRModelName is ABC. No arguments are passed.
        /// </summary>
        private bool DrvPackPreinstall()
        {
            
           InstallName = ((TextBox)ProgTBArray[j]).Text;

            //ドライバのパスを指定してInfファイルの存在チェック
            string infPath = DataFile[j];
            if (!File.Exists(infPath))
            {
                if (Culture.StartsWith("ar"))
                {
                    MessageBox.Show(ErrorSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }

                return false;
            }

            PRModelName = Path.GetFileNameWithoutExtension(infPath);
            string entity = Path.GetDirectoryName(infPath);
            string cmd;

            if (Is64bitOS())
            {
                cmd = entity + "\\" + "DPInst64.exe";
            }
            else
            {
                cmd = entity + "\\" + "DPInst.exe";
            }

            System.Diagnostics.ProcessStartInfo app = new System.Diagnostics.ProcessStartInfo(cmd);
            Process = System.Diagnostics.Process.Start(app);
            progressBar1.PerformStep();
            // The DPInst handle is stored in lpProcess.
            lpProcess = Process.Handle;
            Process.EnableRaisingEvents = true;
            Process.SynchronizingObject = this;
            //exit処理先を指定
            Process.Exited += new System.EventHandler(DrvPackPreinstall_Exited);
            // Two bar steps are taken around the launch, and neither is counted in i.
            progressBar1.PerformStep();
            return true;
        }
        #endregion

        /// <summary>
        /// Works out the executable and optional argument for item j from DataFile[j], checks that
        /// the file exists, stores the path in Instdatapath and arms ProcessExe_timer to start it.
        /// The parsing is the same as in ToolExecute.
        /// </summary>
        private bool SoftwareInstall()
        {
            #region インストーラパラメータ設定
            // If the last ';' part contains no ".exe", it becomes the argument string and the
            // other parts are joined back as the path. Otherwise every part is joined back.
            // "C:\a;b\s.exe;/q" gives the path C:\a;b\s.exe and the option /q, while
            // "C:\a;b\s.exe" gives that path and no option.
            string[] DataSt = DataFile[j].Split(new Char[] { ';' });
            string DataName = DataSt[0];
            if (DataSt.Length > 1)
            {
                int optionFlag = 0;
                if (DataSt[DataSt.Length - 1].IndexOf(".exe") < 0)
                {
                    option = DataSt[DataSt.Length - 1];
                    optionFlag = 1;
                }
                else
                {
                    option = null;
                    optionFlag = 0;
                }
                for (int k = 1; k < DataSt.Length - optionFlag; k++)
                {
                    DataName = DataName + ";" + DataSt[k];
                }
            }
            else
            {
                option = null;
            }

            // For the InstSelectSt[6] item with a new port, an entry ending in Addport.exe is used
            // whole as the path.
            if (((TextBox)ProgTBArray[j]).Text.CompareTo(InstSelectSt[6]) == 0 && NewPort)
            {
                if ((DataFile[j]).EndsWith("Addport.exe"))
                {
                    DataName = DataFile[j];
                }
            }
            // Captured after the parse and before any dots are added.
            InstallName = ((TextBox)ProgTBArray[j]).Text;

            if (!File.Exists(DataName))
            {
                if (Culture.StartsWith("ar"))
                {
                    MessageBox.Show(ErrorSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }

                return false;
            }
            Instdatapath = DataName;

            // The launch happens on the tick, after the Timer default of 100 ms, because no
            // Interval is set.
            ProcessExe_timer.Enabled = true;
            #endregion
            return true;
        }

        /// <summary>
        /// Runs Instdatapath once, with option when it is set, and picks the exit handler. Items
        /// whose name starts with InstSelectSt[5] go to Quick_Exited, and all others go to
        /// Process_Exited.
        /// </summary>
        private void ProcessExe_timer_Tick(object sender, EventArgs e)
        {
            ProcessExe_timer.Enabled = false;

            #region インストール開始
            System.Diagnostics.ProcessStartInfo app;
            if (option != null)
            {
                app = new System.Diagnostics.ProcessStartInfo(Instdatapath, option);
            }
            else
            {
                app = new System.Diagnostics.ProcessStartInfo(Instdatapath);
            }

            Process = System.Diagnostics.Process.Start(app);
            Process.EnableRaisingEvents = true;
            Process.SynchronizingObject = this;

            if (InstallName.StartsWith(InstSelectSt[5]))
            {
                Process.Exited += new System.EventHandler(this.Quick_Exited);
            }
            else
            {
                Process.Exited += new System.EventHandler(this.Process_Exited);
            }
            #endregion
        }

        /// <summary>
        /// Uses the same path and option parsing as SoftwareInstall, but starts the process at
        /// once. Only an item whose name starts with InstSelectSt[10] gets ToolExe_Exited, and
        /// InstallStart calls this method only for an item whose text equals InstSelectSt[10].
        /// </summary>
        private bool ToolExecute()
        {
            #region instの起動
            string[] DataSt = DataFile[j].Split(new Char[] { ';' });
            string DataName = DataSt[0];
            if (DataSt.Length > 1)
            {
                int optionFlag = 0;
                if (DataSt[DataSt.Length - 1].IndexOf(".exe") < 0)
                {
                    option = DataSt[DataSt.Length - 1];
                    optionFlag = 1;
                }
                else
                {
                    option = null;
                    optionFlag = 0;
                }
                for (int k = 1; k < DataSt.Length - optionFlag; k++)
                {
                    DataName = DataName + ";" + DataSt[k];
                }
            }
            else
            {
                option = null;
            }
            InstallName = ((TextBox)ProgTBArray[j]).Text;
            if (!File.Exists(DataName))
            {
                if (Culture.StartsWith("ar"))
                {
                    MessageBox.Show(ErrorSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }

                return false;
            }


            System.Diagnostics.ProcessStartInfo app;
            if (option != null)
            {
                app = new System.Diagnostics.ProcessStartInfo(DataName, option);
            }
            else
            {
                app = new System.Diagnostics.ProcessStartInfo(DataName);
            }

            Process = System.Diagnostics.Process.Start(app);
            Process.EnableRaisingEvents = true;
            Process.SynchronizingObject = this;

            if (InstallName.StartsWith(InstSelectSt[10]))
            {
                Process.Exited += new System.EventHandler(this.ToolExe_Exited);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Ends the InstSelectSt[10] tool item. If result is true, it adds FinishSt[7] and records
        /// a success together with its DataConfFile entry. Otherwise it adds FinishSt[4] and
        /// records an error. Both paths set the box in bold and call ProgressUpdate. The tool's
        /// exit code is not read.
        /// </summary>
        private void ToolExe_Exited(object sender, EventArgs e)
        {
            if (Process != null)
            {
                //Dispose()を使うとプロセスのExitedイベントが発生しなくなるので
                //プロセスのHandleが不要になったらClose()を使う
                Process.Close();
                Process.Dispose();
            }
            if (!result)
            {
                ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                ErrorInst.Add(InstallName);
                ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                ((TextBox)ProgTBArray[j]).Refresh();
                ProgressUpdate(sender, e);
            }
            else
            {
                ((TextBox)ProgTBArray[j]).Text += FinishSt[7];
                SuccessInst.Add(InstallName);
                OPOSSetupData.Add(DataConfFile[j]);
                ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                ((TextBox)ProgTBArray[j]).Refresh();
                ProgressUpdate(sender, e);
            }
        }

        /// <summary>
        /// Completion handler for printui launches and for most software installers. A printer item
        /// is judged by whether the number of installed printers grew, and then finishes on
        /// WinDrv_backgroundWorker. Any other item may first wait for a follow-on setup process,
        /// and is then judged by whether DataConfFile[j] exists.
        /// </summary>
        private void Process_Exited(object sender, EventArgs e)
        {
            if (Process != null)
            {
                //Dispose()を使うとプロセスのExitedイベントが発生しなくなるので
                //プロセスのHandleが不要になったらClose()を使う
                Process.Close();
                Process.Dispose();
            }
            // IndexOf is used instead of an exact match because the box now ends with the
            // animation dots.
            if (((TextBox)ProgTBArray[j]).Text.IndexOf(InstSelectSt[0]) >= 0)
            {
                // Compared with the BeforePr snapshot taken before the launch. An unchanged count
                // or a false result marks the item failed.
                AfterPr = new ArrayList();
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    AfterPr.Add(printer);
                }
                //プリンタインストール後にプリンタが増えてない場合はエラー処理
                if (BeforePr.Count == AfterPr.Count || !result)
                {
                    ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                    ErrorInst.Add(InstallName);
                    Progress_timer.Enabled = false;

                    ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                    ((TextBox)ProgTBArray[j]).Refresh();
                    ProgressUpdate(sender, e);
                    return;
                }

                //COMポートの選択が選ばれていた場合ポートを設定
                if (portName.StartsWith("COM"))
                {
                    // The COM port value is written on the UI thread before the worker starts.
                    setComPort();
                }
                
                // Saved for RunWorkerCompleted, whose own sender is the worker.
                sender_tmp = sender;
                e_tmp = e;
                // Setting the default printer and LMCopy run on a ThreadPool thread. LMCopy blocks
                // while the spooler stops and restarts, and while it retries the copy for up to 60
                // s. RunWorkerCompleted then finishes the item.
                WinDrv_backgroundWorker.RunWorkerAsync();
            }

            else
            {
                // Stopped here. The branches below that wait for another process turn it back on.
                Progress_timer.Enabled = false;
                
                #region　PrimerManager管理ツール インストール終了
                // For the InstSelectSt[6] item, if a Setup64 or Setup32 process (chosen by OS
                // bitness) is still running, the item stays open and PManagerSetup_Exited finishes
                // it when the first such process ends.
                if (InstallName.CompareTo(InstSelectSt[6]) == 0)
                {
                    if (Is64bitOS())
                    {
                        Process[] tmp = System.Diagnostics.Process.GetProcessesByName("Setup64");
                        if (tmp.Length > 0)
                        {
                            //プロセス終了まで待機
                            Progress_timer.Enabled = true;
                            System.Diagnostics.Process p = tmp[0];
                            p.EnableRaisingEvents = true;
                            p.SynchronizingObject = this;
                            p.Exited += new System.EventHandler(this.PManagerSetup_Exited);
                            return;
                        }
                    }
                    else
                    {
                        Process[] tmp = System.Diagnostics.Process.GetProcessesByName("Setup32");
                        if (tmp.Length > 0)
                        {
                            //プロセス終了まで待機
                            Progress_timer.Enabled = true;
                            System.Diagnostics.Process p = tmp[0];
                            p.EnableRaisingEvents = true;
                            p.SynchronizingObject = this;
                            p.Exited += new System.EventHandler(this.PManagerSetup_Exited);
                            return;
                        }
                    }
                }
                #endregion

                #region Admin管理ツール インストール終了
                else if (InstallName.CompareTo(InstSelectSt[7]) == 0)
                {
                    // The InstSelectSt[7] item waits the same way, but finishes in
                    // AManagerSetup_Exited.
                    Process[] tmp;

                    if (Is64bitOS())
                    {
                        tmp = System.Diagnostics.Process.GetProcessesByName("Setup64");
                    }
                    else
                    {
                        tmp = System.Diagnostics.Process.GetProcessesByName("Setup32");
                    }

                    if (tmp != null)
                    {
                        if (tmp.Length > 0)
                        {
                            //プロセス終了まで待機
                            Progress_timer.Enabled = true;
                            System.Diagnostics.Process p = tmp[0];
                            p.EnableRaisingEvents = true;
                            p.SynchronizingObject = this;
                            p.Exited += new System.EventHandler(this.AManagerSetup_Exited);
                            return;
                        }
                    }
                }
                #endregion

                #region LANセットアップフォルダの調査
                // For both manager items, DataConfFile[j] is relative to the install folder read
                // from the registry. That folder is put in front of the entry here, and the array
                // entry itself is changed.
                if (InstallName.CompareTo(InstSelectSt[6]) == 0 || InstallName.CompareTo(InstSelectSt[7]) == 0)
                {
                    string folderPath = LAN_Install_Conf(InstallName);
                    if (folderPath != null)
                    {
                        // Plain concatenation: folder "C:\X\" and entry "a.ini" give "C:\X\a.ini",
                        // so the separator has to come from one of the two parts.
                        DataConfFile[j] = folderPath + DataConfFile[j];
                    }
                }
                #endregion

                #region インストール後の判定
                // A missing DataConfFile[j] or a false result means failure. The exception is
                // InstSelectSt[7], which shows FinishSt[7] if an AdminManager process is running.
                // That case is added to neither result list.
                if (!File.Exists(DataConfFile[j]) || result == false)
                {
                    if (InstallName.CompareTo(InstSelectSt[7]) == 0)
                    {
                        Process[] tmp = System.Diagnostics.Process.GetProcessesByName("AdminManager");
                        if(tmp.Length > 0)
                        {
                            ((TextBox)ProgTBArray[j]).Text += FinishSt[7];
                        }
                        else
                        {
                            ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                            ErrorInst.Add(InstallName);
                        }
                    }
                    else
                    {
                        ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                        ErrorInst.Add(InstallName); 
                    }  
                }
                else
                {                
                    // For InstSelectSt[6] with a new port, the success text depends on whether
                    // Addport.exe was the file run, and FinishSt[9] is shown in both cases.
                    if (InstallName.CompareTo(InstSelectSt[6]) == 0 && NewPort)
                    {
                        if ((DataFile[j]).EndsWith("Addport.exe"))
                        {
                            ((TextBox)ProgTBArray[j]).Text += FinishSt[7];
                        }
                        else
                        {
                            ((TextBox)ProgTBArray[j]).Text += FinishSt[3];
                        }
                        if (Culture.StartsWith("ar"))
                        {
                            MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        }
                    }
                    else if (InstallName.CompareTo(InstSelectSt[6]) == 0)
                    {
                        // Without a new port, a running Addport process hands the item to
                        // PManager_Exited. Otherwise it succeeds at once with FinishSt[3] and
                        // FinishSt[9].
                        System.Diagnostics.Process[] tmp = System.Diagnostics.Process.GetProcessesByName("Addport");
                        if (tmp.Length > 0)
                        {
                            //プロセス終了まで待機
                            Progress_timer.Enabled = true;
                            System.Diagnostics.Process p = tmp[0];
                            p.EnableRaisingEvents = true;
                            p.SynchronizingObject = this;
                            p.Exited += new System.EventHandler(this.PManager_Exited);
                            return;
                        }
                        ((TextBox)ProgTBArray[j]).Text += FinishSt[3];
                        if (Culture.StartsWith("ar"))
                        {
                            MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        }
                    }
                    else
                    {
                        // For the InstSelectSt[3] item, when Main supplied a file (anything other
                        // than the text "false"), that file is copied next to DataConfFile[j]
                        // under the same base name plus "s.ini" and made writable. For
                        // C:\a\cfg.ini the target is C:\a\cfgs.ini.
                        if (InstallName.CompareTo(InstSelectSt[3]) == 0)
                        {
                            if (utyCopyName != "false")
                            {
                                string FilePath = Path.GetDirectoryName(DataConfFile[j]) + "\\" + System.IO.Path.GetFileNameWithoutExtension(DataConfFile[j]) + "s.ini";
                                try
                                {
                                    // Overwrites an existing target, and any copy error is
                                    // ignored.
                                    File.Copy(utyCopyName, FilePath, true);
                                }
                                catch { /*何もしない*/ }
                                File.SetAttributes(FilePath, FileAttributes.Normal);
                            }
                        }
                        ((TextBox)ProgTBArray[j]).Text += FinishSt[3];
                    }
                    // Every branch that is not a failure reaches this line, so results shown with
                    // FinishSt[3] and with FinishSt[7] both count as successes.
                    SuccessInst.Add(InstallName);
                    OPOSSetupData.Add(DataConfFile[j]);
                }

                ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                ((TextBox)ProgTBArray[j]).Refresh();
                // Every path that reaches the end of this method moves on to the next item.
                ProgressUpdate(sender, e);
                #endregion
            }
        }

        #region DPInst.exe終了後に実行
        /// <summary>
        /// Completion handler for DPInst. One exit code value ends the item as failed. Otherwise a
        /// printer item succeeds only if some folder below the driver store has a name containing
        /// PRModelName, and it then finishes on WinDrv_backgroundWorker like a printui install.
        /// </summary>
        private void DrvPackPreinstall_Exited(object sender, EventArgs e)
        {
            // ExitCode has to be read before the Close below, because after Close the Process
            // object no longer holds the exit information and ExitCode throws. "{0:X}" gives
            // upper-case hex without leading zeros, and a negative code is shown in its 32-bit
            // two's-complement form, so the test below compares against that text. When DPInst
            // was never started (result false) there is no exit code, and 0 stands in for it.
            int exitCode = result ? Process.ExitCode : 0;
            string excode = string.Format("{0:X}", exitCode);

            if (Process != null)
            {
                //Dispose()を使うとプロセスのExitedイベントが発生しなくなるので
                //プロセスのHandleが不要になったらClose()を使う
                Process.Close();
                Process.Dispose();
            }

            //ドライバパッケージのインストールを中止した場合の処理
            if (excode == "80010000")
            {
                ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                ErrorInst.Add(InstallName);
                Progress_timer.Enabled = false;
                ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                ((TextBox)ProgTBArray[j]).Refresh();
                ProgressUpdate(sender, e);
                return;
            }

            // The driver store check runs only while the box text still contains InstSelectSt[0].
            if (((TextBox)ProgTBArray[j]).Text.IndexOf(InstSelectSt[0]) >= 0)
            {
                bool boolFound = false;
                string systemDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
                string directoryPath = null;
                // Chooses the driver store folder from the OS version: major 5 uses DRVSTORE, and
                // majors 6 and 10 with the minors listed use DriverStore\FileRepository. Any other
                // combination leaves directoryPath null, Directory.Exists(null) returns false, and
                // the item fails.
                switch (os.Platform)
                {
                    case PlatformID.Win32NT:
                        int winntVer = os.Version.Major;
                        switch (winntVer)
                        {
                            case 5: //Windows 2000 or Windows XP or Windows Server 2003                                
                                switch(os.Version.Minor)
                                {
                                    case 0: //Windows 2000
                                        directoryPath = Path.Combine(systemDir, "DRVSTORE");
                                        break;
                                    case 1: //Windows XP
                                        directoryPath = Path.Combine(systemDir, "DRVSTORE");
                                        break;
                                    case 2: //Windows Server 2003
                                        directoryPath = Path.Combine(systemDir, "DRVSTORE");
                                        break;
                                }
                                break;
                            case 6:    //Windows Vista or Windows Server 2008 or Windows 7
                                switch (os.Version.Minor)
                                {
                                    case 0:    //Windows Vista or Windows Server 2008
                                        directoryPath = Path.Combine(systemDir, @"DriverStore\FileRepository");                                        
                                        break;
                                    case 1:    //Windows 7
                                        directoryPath = Path.Combine(systemDir, @"DriverStore\FileRepository");                                        
                                        break;
                                    case 2:    //Windows 8
                                        directoryPath = Path.Combine(systemDir, @"DriverStore\FileRepository");
                                        break;
                                    case 3:     //Windows 8.1
                                        directoryPath = Path.Combine(systemDir, @"DriverStore\FileRepository");
                                        break;
                                }
                                break;
                            case 10:   //Windows 10
                                switch (os.Version.Minor)
                                {
                                    case 0:    //Windows 10
                                        directoryPath = Path.Combine(systemDir, @"DriverStore\FileRepository");                                        
                                        break;
                                }
                                break;
                        }
                        break;
                }

                if(!Directory.Exists(directoryPath)) {
                    boolFound = false;
                }
                else
                {
                    // Recursive listing of every folder below the store. The match is a
                    // case-insensitive substring test on the full path, so a folder named
                    // "abc.inf_amd64_1" matches PRModelName "ABC".
                    string[] directoryNames = Directory.GetDirectories(directoryPath, "*", SearchOption.AllDirectories);
                    if( PRModelName != null)
                    {
                        foreach (var directoryName in directoryNames)
                        {

                            if (directoryName.IndexOf(PRModelName, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                boolFound = true;
                                break;
                            }
                        }
                    }
                }
                //成功時処理
                if (boolFound && result == true)
                {
                    
                    // Unlike Process_Exited, success here does not require the printer count to
                    // grow.
                    AfterPr = new ArrayList();
                    foreach (string printer in PrinterSettings.InstalledPrinters)
                    {
                        AfterPr.Add(printer);
                    }
                    // The item finishes through the worker in the same way as a printui install.
                    WinDrv_backgroundWorker.RunWorkerAsync();
                }
                else
                {
                    ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                    ErrorInst.Add(InstallName); 
                    Progress_timer.Enabled = false;
                    ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                    ((TextBox)ProgTBArray[j]).Refresh();
                    ProgressUpdate(sender, e);
                }
            }
        }
        #endregion

        #region LANセットアップのフォルダ情報取得
        /// <summary>
        /// Returns the InstallLocation value from the HKLM Uninstall subkey chosen for the
        /// InstSelectSt[6] or InstSelectSt[7] item. It returns null when the key or the value is
        /// missing. For any other name, the Uninstall key itself is read.
        /// </summary>
        string LAN_Install_Conf(string Name)
        {
            string path = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";
            if (Name.CompareTo(InstSelectSt[6]) == 0)
            {
                path = path + "PR-PortManager";
            }
            else if (Name.CompareTo(InstSelectSt[7]) == 0)
            {
                path = path + "PRLN1 AdminManager";
            }

            string keyName = "InstallLocation";
            //レジストリキーの取得
            Microsoft.Win32.RegistryKey regkey =
                Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                    path, false);//←ここを true にすると書込みができる
            // A missing key returns null, and callers then leave their paths without a prefix.
            if (regkey == null)
            {
                return null;
            }

            //キーの値を取得する
            string folderPath = (string)regkey.GetValue(keyName, null);

            //閉じる
            regkey.Close();
            return folderPath;
        }
        #endregion

        #region PrimerManager クイックセットアップ終了後に実行
        /// <summary>
        /// Handler for items whose name starts with InstSelectSt[5]. A false result marks the item
        /// failed. Otherwise it looks for a follow-on step in this order: Setup64 or Setup32, which
        /// is handed to PManagerSetup_Exited; Prsetup, which is polled by PrsetupExcute_timer; and
        /// if neither is found, it checks the PrPortFilePath file and asks whether to run it.
        /// </summary>
        private void Quick_Exited(object sender, EventArgs e)
        {
            if (Process != null)
            {
                Process.Close();
                Process.Dispose();
            }

            if (!result)
            {
                //エラー時処理
                ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                ErrorInst.Add(InstallName);
            }
            else
            {
                // The process list is taken before the one-second pause and used after it.
                Process[] tmp;
                if (Is64bitOS())
                {
                    tmp = System.Diagnostics.Process.GetProcessesByName("Setup64");
                }
                else
                {
                    tmp = System.Diagnostics.Process.GetProcessesByName("Setup32");
                }

                //念のため1秒ディレイ
                System.Threading.Thread.Sleep(1000);

                if (tmp.Length > 0)
                {
                    //PrimerManager管理ツールのインストールが始まったら
                    //プリンタ追加パスを使用してインストールとみなす
                    Process p = tmp[0];
                    p.EnableRaisingEvents = true;
                    p.SynchronizingObject = this;
                    p.Exited += new System.EventHandler(this.PManagerSetup_Exited);
                }
                else
                {
                    // While Prsetup is running, PrsetupExcute_timer checks once a second for the
                    // next step.
                    tmp = System.Diagnostics.Process.GetProcessesByName("Prsetup");
                    if (tmp.Length > 0)
                    {
                        //Prsetupが起動している場合は1秒待ってから
                        PrsetupExcute_timer.Enabled = true;
                    }
                    else
                    {
                        // PrPortFilePath is changed in place, so later reads see the path with the
                        // folder in front.
                        string folderPath = LAN_Install_Conf(InstSelectSt[6]);
                        if (folderPath != null)
                        {
                            PrPortFilePath = folderPath + PrPortFilePath;
                        }

                        // A missing file still counts as a success with FinishSt[7]. Inside the
                        // else branch, result names a local DialogResult that hides the bool
                        // field, but this test reads the field.
                        if (!File.Exists(PrPortFilePath) || result == false)
                        {
                            //プリンタ追加に失敗した場合　又は　もともとインストールされていた時
                            Progress_timer.Enabled = false;
                            ((TextBox)ProgTBArray[j]).Text += FinishSt[7];

                            SuccessInst.Add(InstallName);
                            OPOSSetupData.Add(DataConfFile[j]);
                            ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                            ((TextBox)ProgTBArray[j]).Refresh();
                            ProgressUpdate(sender, e);
                        }
                        else
                        {
                            DialogResult result;
                            if (Culture.StartsWith("ar"))
                            {
                                result = MessageBox.Show(FinishSt[8], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                            }
                            else
                            {
                                result = MessageBox.Show(FinishSt[8], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            }

                            if (result == DialogResult.Yes)
                            {
                                // Runs the file at PrPortFilePath, and PManager_Exited finishes
                                // the item when it closes.
                                System.Diagnostics.Process p = Process.Start(PrPortFilePath);
                                p.EnableRaisingEvents = true;
                                p.SynchronizingObject = this;
                                p.Exited += new System.EventHandler(this.PManager_Exited);
                            }

                            else if (result == DialogResult.No)
                            {
                                Progress_timer.Enabled = false;
                                ((TextBox)ProgTBArray[j]).Text += FinishSt[7];

                                SuccessInst.Add(InstallName);
                                OPOSSetupData.Add(DataConfFile[j]);
                                ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                                ((TextBox)ProgTBArray[j]).Refresh();
                                ProgressUpdate(sender, e);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region PrimerManager 管理ツール(setup共インストール)終了待ち確認
        /// <summary>
        /// Runs when the watched Setup64 or Setup32 process ends. A running Addport process is
        /// watched next. Otherwise the item ends with FinishSt[3] and FinishSt[9] if the
        /// PrPortFilePath file exists, or with FinishSt[4] if it does not, and in both cases it is
        /// added to SuccessInst.
        /// </summary>
        private void PManagerSetup_Exited(object sender, EventArgs e)
        {
            if (Process != null)
            {
                Process.Close();
                Process.Dispose();
            }
            // Only the first Addport process found is watched.
            Process[] tmp = System.Diagnostics.Process.GetProcessesByName("Addport");

            if (tmp.Length > 0)
            {
                //プロセス終了待機
                System.Diagnostics.Process p = tmp[0];
                p.EnableRaisingEvents = true;
                p.SynchronizingObject = this;
                p.Exited += new System.EventHandler(this.PManager_Exited);
            }
            else
            {
                Progress_timer.Enabled = false;
                string folderPath = LAN_Install_Conf(InstSelectSt[6]);
                if (folderPath != null)
                {
                    PrPortFilePath = folderPath + PrPortFilePath;
                }

                if (File.Exists(PrPortFilePath))
                {
                    ((TextBox)ProgTBArray[j]).Text += FinishSt[3];
                    if (Culture.StartsWith("ar"))
                    {
                        MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    //プリンタ追加に失敗した場合
                    ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                }

                SuccessInst.Add(InstallName);
                OPOSSetupData.Add(DataConfFile[j]);
                ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                ((TextBox)ProgTBArray[j]).Refresh();
                ProgressUpdate(sender, e);
            }
        }
        #endregion

        #region PrimerManager プリンタ追加後に実行
        /// <summary>
        /// Final step after Addport or PrPortFilePath exits. It always records the item as a
        /// success and shows FinishSt[9].
        /// </summary>
        private void PManager_Exited(object sender, EventArgs e)
        {
            //プリンタキュー追加成功したら
            if (Process != null)
            {
                Process.Close();
                Process.Dispose();
            }

            Progress_timer.Enabled = false;
            ((TextBox)ProgTBArray[j]).Text += FinishSt[7];

            if (Culture.StartsWith("ar"))
            {
                MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            }
            else
            {
                MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }

            SuccessInst.Add(InstallName);
            OPOSSetupData.Add(DataConfFile[j]);
            ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
            ((TextBox)ProgTBArray[j]).Refresh();
            ProgressUpdate(sender, e);
        }
        #endregion

        #region AdminManager 管理ツールインストール終了後実行
        /// <summary>
        /// Finishes the InstSelectSt[7] item once its setup process ends. The install folder is put
        /// in front of DataConfFile[j] and the file is tested. A missing file still counts as done
        /// if an AdminManager process is running. The item joins SuccessInst only if it was not
        /// added to ErrorInst.
        /// </summary>
        private void AManagerSetup_Exited(object sender, EventArgs e)
        {
            if (Process != null)
            {
                Process.Close();
                Process.Dispose();
            }

            Progress_timer.Enabled = false;

            string folderPath = LAN_Install_Conf(InstSelectSt[7]);
            if (folderPath != null)
            {
                // Process_Exited returned before its own prefix step when it handed the item to
                // this handler, so the entry gets the folder only once.
                DataConfFile[j] = folderPath + DataConfFile[j];
            }

            #region インストール後の判定
            if (File.Exists(DataConfFile[j]))
            {
                ((TextBox)ProgTBArray[j]).Text += FinishSt[3];
            }
            else
            {
                Process[] proc;
                proc = System.Diagnostics.Process.GetProcessesByName("AdminManager");
                if (proc.Length > 0)
                {
                    ((TextBox)ProgTBArray[j]).Text += FinishSt[7];
                }
                else
                {
                    ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                    ErrorInst.Add(InstallName);
                }                
            }
            if (!ErrorInst.Contains(InstallName))
            {
                SuccessInst.Add(InstallName);
                OPOSSetupData.Add(DataConfFile[j]);
            }
            ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
            ((TextBox)ProgTBArray[j]).Refresh();
            ProgressUpdate(sender, e);
            #endregion
        }
        #endregion

        /// <summary>
        /// Checks once a second while enabled. When the local spooler service reports Running, the
        /// timer stops and item j is recorded as a success, which is the same ending as
        /// WinDrv_backgroundWorker_RunWorkerCompleted.
        /// </summary>
        private void SuccessWin_timer_Tick(object sender, EventArgs e)
        {
            // "." means the local machine, and Status is read once per tick.
            ServiceController WinService = new ServiceController("spooler", ".");

            if (WinService.Status == ServiceControllerStatus.Running)
            {
                this.SuccessWin_timer.Enabled = false;
                this.Progress_timer.Enabled = false;

                ((TextBox)ProgTBArray[j]).Text += FinishSt[3];
                SuccessInst.Add(InstallName);
                OPOSSetupData.Add(DataConfFile[j]);
                //ユーティリティーインストール成功時
                if (LANToolFlag == 1 &&
                    !portName.StartsWith("COM") &&
                    !portName.StartsWith("LPT") &&
                    !portName.StartsWith("USB"))
                {
                    if (Culture.StartsWith("ar"))
                    {
                        MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                }
                ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                ((TextBox)ProgTBArray[j]).Refresh();
                ProgressUpdate(sender_tmp, e_tmp);
            }
        }

        /// <summary>
        /// Called by every completion path once item j has finished. It fills the bar, moves j on
        /// and starts the next item, or, after the last item, starts the timers for the summary
        /// view. Only the printui and software kinds are started here; the tool and DPInst branches
        /// of InstallStart do not appear here.
        /// </summary>
        private void ProgressUpdate(object sender, EventArgs e)
        {
            //プログレスパーセンス計算式
            count = 0;
            // k continues from i, the position where the previous item left the bar.
            int k = i;
            // Fills the bar up to this item's share of 100. Each pass is one step of 1, because
            // InstallStart sets Step to 1 over the designer's 20, and the bound is
            // inclusive. With 3 items: after item 0 the target is 100*1/3 = 33, so k runs 0..33
            // and i becomes 34. After item 1 the target is 66 and i becomes 67. After item 2 the
            // target is 100 and i becomes 101. With integer division every earlier target stays
            // below 100 for up to 100 items, so i only reaches 100 after the last item.
            for (; k <= (progressBar1.Maximum * (j + 1) / Data.Length); k++)
            {
                progressBar1.PerformStep();
            }
            i = k;
            // j moves on only after the bar is filled, because the target above uses the finished
            // item's j + 1.
            j ++;
            progressBar1.Refresh();

            // The end of the queue is found by the bar position, not by comparing j with
            // Data.Length.
            if (i >= progressBar1.Maximum)
            {
                // The summary appears after a 500 ms delay here and then a further 3000 ms in
                // EndView_timer.
                FinDisplay_timer.Enabled = true;
            }
            else
            {
                ///Winプリンターインストール処理後の場合
                #region インストーラパラメータ設定
                if (((TextBox)ProgTBArray[j]).Text.CompareTo(InstSelectSt[0]) == 0)
                {
                    //プリンタインストール前に、インストール済みのプリンタ名を取得
                    BeforePr = new ArrayList();
                    foreach (string printer in PrinterSettings.InstalledPrinters)
                    {
                        BeforePr.Add(printer);
                    }
                    // The animation starts before any dialog or launch for the next item.
                    Progress_timer.Enabled = true;


                    #region プリンタのインストール
                    InstallName = ((TextBox)ProgTBArray[j]).Text;

                    //TCPIP接続の際にポート名を取得
                    if (portName.CompareTo(InstallSt[13]) == 0)
                    {
                        TCPIPPortSelect portSelect = new TCPIPPortSelect();
                        portSelect.StartPosition = FormStartPosition.CenterParent;
                        portSelect.ShowDialog(this);
						portName = portSelect.TCPPortName;
                    }

                    // Same printui path as in InstallStart. pnpDecision is not checked here.
                    result = WinDrvInstall();
                    if (result == false)
                    {
                        // On failure, Process_Exited records the error and calls ProgressUpdate
                        // again, so a run of missing files is worked through by recursion.
                        Process_Exited(sender, e);
                        return;
                    }
                    #endregion
                }
                #endregion

                ///Softプリンターインストール処理後の場合
                else
                {
                    result = SoftwareInstall();
                    if (result == false)
                    {
                        Process_Exited(sender, e);
                        return;
                    }
                                       
                    Progress_timer.Enabled = true;

                    ((TextBox)ProgTBArray[j]).Focus();
                    ((TextBox)ProgTBArray[j]).Select(0, 0);
                    this.ProgPanel.Focus();
                }
            }
        }

        #region 再起動or離脱後、オンラインセットアップを起動
        /// <summary>
        /// Finds the first successful item named exactly InstSelectSt[1] and asks with FinishSt[5]
        /// whether to run its setup. Yes starts setupPaths[m], the entry at the same index. This
        /// depends on SuccessInst and OPOSSetupData being added to together. At most one prompt is
        /// shown.
        /// </summary>
        private void OPOS_SetupRUN()
        {
            string[] successItems = (string[])SuccessInst.ToArray(typeof(string));
            string[] setupPaths = (string[])OPOSSetupData.ToArray(typeof(string));
            for (m = 0; m < successItems.Length; m++)
            {
                if (successItems[m].CompareTo(InstSelectSt[1]) == 0)
                {
                    //Message表示
                    DialogResult result;
                    if (Culture.StartsWith("ar"))
                    {
                        result = MessageBox.Show(FinishSt[5], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        result = MessageBox.Show(FinishSt[5], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }

                    if (result == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(setupPaths[m]);
                    }
                    else if (result == DialogResult.No)
                    {
                        // No returns and Yes breaks, so in both cases no further items are
                        // checked.
                        return;
                    }
                    break;
                }
            }
        }
        #endregion

        #region 再起動or離脱を選択できうるヨプニング	
        /// <summary>
        /// Asks once, with FinishSt[6], if any successful item is named exactly InstSelectSt[0],
        /// and calls Reboot on Yes. If there is no such item, nothing is shown.
        /// </summary>
        private void RebootMessage()
        {
            string[] successItems = (string[])SuccessInst.ToArray(typeof(string));
            for (m = 0; m < successItems.Length; m++)
            {
                if (successItems[m].CompareTo(InstSelectSt[0]) == 0)
                {
                    //Message表示
                    DialogResult result;
                    if (Culture.StartsWith("ar"))
                    {
                        result = MessageBox.Show(FinishSt[6], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        result = MessageBox.Show(FinishSt[6], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }

                    if (result == DialogResult.Yes)
                    {
                        Reboot();
                    }
                    else if (result == DialogResult.No)
                    {
                        return;
                    }
                    break;
                }
            }
        }
        #endregion

        #region 再起動メソッド
        /// <summary>
        /// Connects to the local ROOT\CIMV2 WMI namespace with impersonation and privileges
        /// enabled, then invokes Win32Shutdown on each Win32_OperatingSystem instance returned,
        /// passing Flags 6 and Reserved 0. No exception is caught, so a failed Connect or
        /// InvokeMethod reaches the button handler that called it.
        /// </summary>
        private void Reboot()
        {
            ConnectionOptions options = new ConnectionOptions();
            options.Impersonation = ImpersonationLevel.Impersonate;
            options.EnablePrivileges = true;
            ManagementScope scope = new ManagementScope(@"\ROOT\CIMV2", options);
            scope.Connect();
            ObjectQuery query = new ObjectQuery("select * from Win32_OperatingSystem");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            foreach (ManagementObject os in searcher.Get())
            {
                ManagementBaseObject param = os.GetMethodParameters("Win32Shutdown");
                param["Flags"] = 6;
                param["Reserved"] = 0;
                os.InvokeMethod("Win32Shutdown", param, null);
                os.Dispose();
            }
            searcher.Dispose();
        }

        #endregion

        #region 実行中アニメーションtimer
        /// <summary>
        /// Runs every 500 ms on the current box. Dots are added while count is below 10. At 10 the
        /// text is rebuilt as InstallName plus one dot and count goes back to 1, so the box shows
        /// the name followed by one to ten dots in a repeating cycle.
        /// </summary>
        private void Progress_timer_Tick(object sender, EventArgs e)
        {
            if (count < 10)
            {
                ((TextBox)ProgTBArray[j]).Text += ".";
            }
            else
            {
                ((TextBox)ProgTBArray[j]).Text = InstallName + ".";
                count = 0;
            }
            count++;
        }
        #endregion

        #region プログレスバー更新
        /// <summary>
        /// Starts the first item 1000 ms after Load. InstallStart disables this timer, so it
        /// runs only once, and later items are started by ProgressUpdate.
        /// </summary>
        private void ProgressView_timer_Tick(object sender, EventArgs e)
        {
            InstallStart(sender, e);
        }
        #endregion

        #region Form終了を表示する
        /// <summary>
        /// One-shot tick that hands over to EndView_timer.
        /// </summary>
        private void FinDisplay_timer_Tick(object sender, EventArgs e)
        {
            FinDisplay_timer.Enabled = false;

            EndView_timer.Enabled = true;
        }
        #endregion

        #region フォーム終了
        /// <summary>
        /// Switches to the summary view. It hides the panel and the bar, shows the two buttons with
        /// FinishSt[1] and FinishSt[2], and lists failed item names under ErrorSt[14] before
        /// FinishSt[0]. It then launches the DataConfFile entry for each successful InstSelectSt[4]
        /// item.
        /// </summary>
        private void EndView_timer_Tick(object sender, EventArgs e)
        {
            string[] tmpErrorInst = (string[])ErrorInst.ToArray(typeof(string));
            string[] tmpSuccessInst = (string[])SuccessInst.ToArray(typeof(string));

            EndView_timer.Enabled = false;
            Title2.Text = TitleSt[5];

            ProgPanel.Visible = false;
            progressBar1.Visible = false;

            CloseButton.Text = FinishSt[1];
            CloseButton.Visible = true;
            FinButton.Text = FinishSt[2];
            FinButton.Visible = true;

            ExplainTest5.Font = new Font("MS UI Gothic", 12f);
            ExplainTest5.Text = "";

            // With no errors, the text becomes a blank line followed by FinishSt[0] in the
            // 12-point font. With errors it becomes ErrorSt[14], one indented line per name, a
            // blank line and FinishSt[0], in the 11-point font.
            if (tmpErrorInst != null)
            {
                if (tmpErrorInst.Length != 0)
                {
                    ExplainTest5.Font = new Font("MS UI Gothic", 11f);
                    ExplainTest5.Text = ErrorSt[14] + "\r\n";
                }

                for (l = 0; l < tmpErrorInst.Length; l++)
                {
                    ExplainTest5.Text = ExplainTest5.Text + "   " + tmpErrorInst[l] + "\r\n";
                }
                ExplainTest5.Text = ExplainTest5.Text + "\r\n" + FinishSt[0];
            }
            else
            {
                ExplainTest5.Text = FinishSt[0];
            }

            ExplainTest5.Visible = true;

            if (tmpSuccessInst != null)
            {
                for (l = 0; l < tmpSuccessInst.Length; l++)
                {
                    // Launches DataConfFile for a successful InstSelectSt[4] item unless
                    // InstallPrName is "ZENLEVIO-32L". The index is that of the box whose text
                    // starts with InstSelectSt[4], and the search reuses the field j.
                    if (tmpSuccessInst[l].CompareTo(InstSelectSt[4]) == 0 && InstallPrName.CompareTo("ZENLEVIO-32L") != 0)
                    {
                        //index番号を検索する
                        for (j = 0; j < ProgTBArray.Count; j++)
                        {
                            if (((TextBox)ProgTBArray[j]).Text.StartsWith(InstSelectSt[4]))
                            {
                                break;
                            }
                        }

                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        p.StartInfo.FileName = DataConfFile[j];
                        p.Start();
                    }
                }
            }
            // Focus goes to the button that closes only this form.
            CloseButton.Focus();
        }
        #endregion

        #region COMポート設定
        private void setComPort()
        {
            // Writes a value named after portName, which starts with COM, under the HKLM Ports
            // key, with the first BaudrateValue entry as its data. Writing HKLM needs
            // administrator rights. Any failure, that one included, shows ErrorSt[16], and the
            // install still counts as done.
            string path = "Software\\Microsoft\\Windows NT\\CurrentVersion\\Ports";

            try
            {
                Microsoft.Win32.RegistryKey regkey =
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path);
                regkey.SetValue(portName, BaudrateValue[0]);
                regkey.Close();
            }
            catch
            {
                if (Culture.StartsWith("ar"))
                {
                    MessageBox.Show(ErrorSt[16], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[16], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }
        #endregion

        #region 標準プリンタ設定(通常)
        /// <summary>
        /// Runs printui through Rundll32 with the arguments printui.dll,PrintUIEntry /y /n "P" for
        /// printer P, and blocks until it exits. It is called from WinDrv_backgroundWorker_DoWork,
        /// so the wait does not hold the form's thread. It also overwrites the Process field.
        /// </summary>
        private void SetDefaultPrinter(string printerName)
        {

            string Parameter = "printui.dll,PrintUIEntry /y /n ";
            Parameter = Parameter + "\"" + printerName
            + "\"";
            System.Diagnostics.ProcessStartInfo app = new System.Diagnostics.ProcessStartInfo("Rundll32.exe");
            app.Arguments = Parameter;
            app.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            Process = System.Diagnostics.Process.Start(app);
            Process.WaitForExit();
        }
        #endregion

        #region ThreadPoolを使用して、DriverDefaultメソッドを実行
        /// <summary>
        /// Queues the ThreadPool overload of DriverDefault. The catch covers only a failure to
        /// queue, not errors thrown inside DriverDefault.
        /// </summary>
        private void DefaultPrinter_Start()
        {
            try
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.DriverDefault));
            }
            catch
            {
                if (Culture.StartsWith("ar"))
                {
                    MessageBox.Show(ErrorSt[21], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[21], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }
        #endregion

        #region デフォルトプリンタ設定(ThreadPool用)
        /// <summary>
        /// Sorts both snapshots, then makes the first AfterPr name that differs from BeforePr at
        /// the same index the default. If all BeforePr names match, it takes AfterPr at index
        /// BeforePr.Count, which exists only when a printer was added.
        /// </summary>
        private void DriverDefault(object state)
        {
            //ドライバインストール後のデフオルト印刷設定名取得
            BeforePr.Sort();
            AfterPr.Sort();

            int i;
            for (i = 0; i < BeforePr.Count; i++)
            {
                if (((String)BeforePr[i]).CompareTo((String)AfterPr[i]) != 0)
                {
                    SetDefaultPrinter((String)AfterPr[i]);
                    break;
                }
            }

            if (i == BeforePr.Count)
            {
                SetDefaultPrinter((String)AfterPr[i]);
            }
        }
        #endregion

        #region デフォルトプリンタ設定(通常)
        /// <summary>
        /// Same selection as the ThreadPool overload, run on the calling thread.
        /// </summary>
        private void DriverDefault()
        {
            //ドライバインストール後のデフオルト印刷設定名取得
            BeforePr.Sort();
            AfterPr.Sort();

            int i;
            for (i = 0; i < BeforePr.Count; i++)
            {
                if (((String)BeforePr[i]).CompareTo((String)AfterPr[i]) != 0)
                {
                    SetDefaultPrinter((String)AfterPr[i]);
                    break;
                }
            }

            if (i == BeforePr.Count)
            {
                SetDefaultPrinter((String)AfterPr[i]);
            }
        }
        #endregion

        #region ThreadPoolを使用して、SpoolerExecuteメソッドを実行
        /// <summary>
        /// Queues SpoolerExecute on the ThreadPool. As in DefaultPrinter_Start, the catch covers
        /// only the queueing.
        /// </summary>
        private void restart_Spooler()
        {
            try
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.SpoolerExecute));
            }
            catch
            {
                if (Culture.StartsWith("ar"))
                {
                    MessageBox.Show(ErrorSt[22], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[22], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }
        #endregion

        #region スプーラ再起動(ThreadPool用)
        /// <summary>
        /// Same sequence of stopping the spooler, copying the file and restarting as LMCopy, but
        /// for the item at LMNo instead of j.
        /// </summary>
        private void SpoolerExecute(object state)
        {
            //LMファイルコピー
            bool SecondFlag = false;
            ServiceController WinService = new ServiceController("spooler", ".");

            string LMPath = DataFile[LMNo];
            LMFolderPath = Path.GetDirectoryName(LMPath);

            //サービスの再起動
            if (WinService.Status == ServiceControllerStatus.Running)
            {
                WinService.Stop();
            }
            WinService.WaitForStatus(ServiceControllerStatus.Stopped);


            //LMをコピー
            string DriverDataPath = Environment.GetFolderPath(System.Environment.SpecialFolder.System);
            string DataPath = LMFolderPath;

            if (Is64bitOS())
            {
                DataPath += "\\x64";
            }
            else
            {
                DataPath += "\\x32";
            }

            string TmpDataPath = DataPath + DataConfFile[LMNo];
            string TmpDriverDataPath = DriverDataPath + DataConfFile[LMNo];

            Stopwatch stopWatch = new Stopwatch();

            if (File.Exists(TmpDataPath) && File.Exists(TmpDriverDataPath))
            {
                stopWatch.Start();
                do
                {
                    try
                    {
                        File.SetAttributes(TmpDriverDataPath, FileAttributes.Normal);
                        File.Copy(TmpDataPath, TmpDriverDataPath, true);
                        SecondFlag = true;
                    }
                    catch
                    {
                        SecondFlag = false;
                    }

                } while ((SecondFlag == false) && (stopWatch.ElapsedMilliseconds <= 60000));

                stopWatch.Stop();
            }

            //サービスの開始
            System.Threading.Thread.Sleep(1000);
            WinService.Start();
            WinService.WaitForStatus(ServiceControllerStatus.Running);
        }
        #endregion

        #region WinDriver Install Time Out & clear process.
        /// <summary>
        /// Counts ticks in time. On the 61st tick it stops itself and kills every running process
        /// named Rundll32.
        /// </summary>
        private void Wait_Drv_timer_Tick(object sender, EventArgs e)
        {
            time++;
            if (time > 60)
            {
                Wait_Drv_timer.Enabled = false;

                Process[] prs = Process.GetProcessesByName("Rundll32");
                foreach (Process pr in prs)
                {
                    pr.Kill();
                }
            }
        }
        #endregion

        #region OSのバージョンが64bitであるかを判定する
        /// <summary>
        /// Reads the machine-level PROCESSOR_ARCHITECTURE variable rather than the process one.
        /// Only a missing value or "x86" counts as 32-bit, and platforms other than NT also return
        /// false.
        /// </summary>
        private bool Is64bitOS()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                string arc = System.Environment.GetEnvironmentVariable(
                    "PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine);
                if (arc == null || arc == "x86")
                {
                    //32bit
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region PrimerManagerセットアップ実行
        /// <summary>
        /// Checks once a second while a Prsetup process runs. Once none is left, it hands off to
        /// PManagerSetup_Exited if Setup64 or Setup32 is running, or to PManager_Exited if Addport
        /// is running. If neither is running, it finishes the item itself based on whether the
        /// PrPortFilePath file exists, and adds it to SuccessInst in both cases.
        /// </summary>
        private void PrsetupExcute_timer_Tick(object sender, EventArgs e)
        {
            Process[] tmp = System.Diagnostics.Process.GetProcessesByName("Prsetup");
            if (tmp.Length == 0)
            {
                if (Is64bitOS())
                {
                    tmp = System.Diagnostics.Process.GetProcessesByName("Setup64");
                }
                else
                {
                    tmp = System.Diagnostics.Process.GetProcessesByName("Setup32");
                }

                if (tmp.Length > 0)
                {
                    //PrimerManager管理ツールのインストールが始まったら
                    //プロセス終了まで待機
                    Progress_timer.Enabled = true;
                    System.Diagnostics.Process p = tmp[0];
                    p.EnableRaisingEvents = true;
                    p.SynchronizingObject = this;
                    p.Exited += new System.EventHandler(this.PManagerSetup_Exited);
                    PrsetupExcute_timer.Enabled = false;
                }
                else
                {
                    // The timer is stopped here in both the Addport case and the final case, so
                    // this tick is the last one.
                    tmp = System.Diagnostics.Process.GetProcessesByName("Addport");
                    PrsetupExcute_timer.Enabled = false;
                    if (tmp.Length > 0)
                    {
                        //プロセス終了まで待機
                        System.Diagnostics.Process p = tmp[0];
                        p.EnableRaisingEvents = true;
                        p.SynchronizingObject = this;
                        p.Exited += new System.EventHandler(this.PManager_Exited);
                    }
                    else
                    {
                        //PrimerManagerが起動していない場合
                        this.Progress_timer.Enabled = false;
                        this.PrsetupExcute_timer.Enabled = false;

                        string folderPath = LAN_Install_Conf(InstSelectSt[6]);
                        if (folderPath != null)
                        {
                            PrPortFilePath = folderPath + PrPortFilePath;
                        }

                        if (File.Exists(PrPortFilePath))
                        {
                            ((TextBox)ProgTBArray[j]).Text += FinishSt[3];
                            if (Culture.StartsWith("ar"))
                            {
                                MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                            }
                            else
                            {
                                MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else
                        {
                            //プリンタ追加に失敗した場合　又は　もともとインストールされていた時
                            ((TextBox)ProgTBArray[j]).Text += FinishSt[4];
                        }

                        SuccessInst.Add(InstallName);
                        OPOSSetupData.Add(DataConfFile[j]);
                        ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                        ((TextBox)ProgTBArray[j]).Refresh();
                        ProgressUpdate(sender, e);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs on a ThreadPool thread after a printer item has ended. It picks the new printer's
        /// name, makes it the default when SettingData asks for that, and runs LMCopy for a printer
        /// that did not already exist when its DataConfFile entry is not empty. It does not touch
        /// controls; RunWorkerCompleted does the UI work.
        /// </summary>
        private void WinDrv_backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            #region Windowsプリンタインストール後に実行　通信/コンポーネント設定
            string printerName = null;

            #region デフォルトプリンタ設定
            BeforePr.Sort();
            AfterPr.Sort();

            int i;
            // Both lists are sorted, so the new printer is at the first position where they
            // differ. Before [A, C] and after [A, B, C] stops at index 1 and picks B. Before [A,
            // B] and after [A, B, C] runs out at i = 2 and picks AfterPr[2], which is C. This
            // relies on AfterPr holding more printers than BeforePr, which Process_Exited checks
            // by comparing counts. After DPInst no printer may have been added; printerName then
            // stays null and no default is set.
            for (i = 0; i < BeforePr.Count; i++)
            {
                if (((String)BeforePr[i]).CompareTo((String)AfterPr[i]) != 0)
                {
                    printerName = (String)AfterPr[i];
                    break;
                }
            }

            if (i == BeforePr.Count && i < AfterPr.Count)
            {
                printerName = (String)AfterPr[i];
            }

            if (SettingData.DefaultPrinter == true && printerName != null)
            {
                SetDefaultPrinter(printerName);
            }
            #endregion

            #region ユーティリティー設定
            // An empty DataConfFile entry or an existing printer skips the spooler restart
            // entirely.
            if ((SettingData.ExistPrinter == false) && (DataConfFile[j].CompareTo("") != 0))
            {
                LMCopy();
            }
            #endregion

            #endregion
        }
        /// <summary>
        /// Back on the UI thread: stops the animation, records item j as a success with
        /// FinishSt[3], and shows FinishSt[9] when LANToolFlag is 1 and the port does not start
        /// with COM, LPT or USB. It then continues with the arguments saved in sender_tmp and
        /// e_tmp. e.Error is not read, so the item is recorded as a success whatever DoWork did.
        /// </summary>
        private void WinDrv_backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            #region Winイベント通信や、セットアップ
            Progress_timer.Enabled = false;
            ((TextBox)ProgTBArray[j]).Text += FinishSt[3];
            SuccessInst.Add(InstallName);
            OPOSSetupData.Add(DataConfFile[j]);

            //ユーティリティーインストール成功時

            if (LANToolFlag == 1 &&
                !portName.StartsWith("COM") &&
                !portName.StartsWith("LPT") &&
                !portName.StartsWith("USB"))
            {
                if (Culture.StartsWith("ar"))
                {
                    MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(FinishSt[9], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }

            ((TextBox)ProgTBArray[j]).Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
            ((TextBox)ProgTBArray[j]).Refresh();
            ProgressUpdate(sender_tmp, e_tmp);
            #endregion
        }

        /// <summary>
        /// Stops the spooler and waits for Stopped, then replaces a file in the system folder with
        /// the matching file from the x64 or x32 subfolder next to the item's inf, then restarts
        /// the spooler and waits for Running. The waits block, which is why it is called from
        /// DoWork.
        /// </summary>
        private void LMCopy()
        {

            //LMファイルコピー
            bool SecondFlag = false;
            ServiceController WinService = new ServiceController("spooler", ".");

            // The source folder is taken from the current item's DataFile entry.
            string LMPath = DataFile[j];
            LMFolderPath = Path.GetDirectoryName(LMPath);

            //サービスの再起動
            if (WinService.Status == ServiceControllerStatus.Running)
            {
                WinService.Stop();
            }
            // WaitForStatus has no timeout here. It returns at once if the service is already
            // stopped.
            WinService.WaitForStatus(ServiceControllerStatus.Stopped);


            //LMをコピー
            string DriverDataPath = Environment.GetFolderPath(System.Environment.SpecialFolder.System);
            string DataPath = LMFolderPath;

            if (Is64bitOS())
            {
                DataPath += "\\x64";
            }
            else
            {
                DataPath += "\\x32";
            }

            // DataConfFile[j] is appended directly to both folders, so it must begin with a
            // path separator. Both paths come from the current item j. For
            // example, folder "D:\Drv" and entry "\a.dll" on 64-bit copy "D:\Drv\x64\a.dll" over
            // "<System folder>\a.dll".
            string TmpDataPath = DataPath + DataConfFile[j];
            string TmpDriverDataPath = DriverDataPath + DataConfFile[j];

            Stopwatch stopWatch = new Stopwatch();

            // Copies only when both files exist. The target is made writable and the copy is
            // retried with no pause between attempts until it succeeds or 60000 ms pass. The
            // spooler is restarted in either case.
            if (File.Exists(TmpDataPath) && File.Exists(TmpDriverDataPath))
            {
                stopWatch.Start();
                do
                {
                    try
                    {
                        File.SetAttributes(TmpDriverDataPath, FileAttributes.Normal);
                        File.Copy(TmpDataPath, TmpDriverDataPath, true);
                        SecondFlag = true;
                    }
                    catch
                    {
                        SecondFlag = false;
                    }

                } while ((SecondFlag == false) && (stopWatch.ElapsedMilliseconds <= 60000));

                stopWatch.Stop();
            }

            //サービスの開始
            System.Threading.Thread.Sleep(1000);
            // Start follows a one-second pause, and WaitForStatus then blocks with no timeout
            // until the service reports Running.
            WinService.Start();
            WinService.WaitForStatus(ServiceControllerStatus.Running);
        }
        #region プリンタの双方向設定を無効にする
        /// <summary>
        /// Turns off the bidirectional attribute of the named printer through the spooler API. It
        /// opens the printer with full access, asks GetPrinter for the level-2 size, reads the
        /// record into an HGlobal buffer, clears the bit, writes the record back in place and calls
        /// SetPrinter at level 2. It returns without any message if the printer cannot be opened or
        /// sized.
        /// </summary>
        private void BidirectionalSupportOFF(string printer)
        {
            IntPtr hPrinter = IntPtr.Zero;
            PRINTER_DEFAULTS pDefaults = new PRINTER_DEFAULTS();			// デフォルトはnullにする
            pDefaults.pDatatype = IntPtr.Zero;			// そのまま印刷
            pDefaults.pDevMode = IntPtr.Zero;
            pDefaults.DesiredAccess = PRINTER_ACCESS_ALL;
            IntPtr pPrinter = IntPtr.Zero;				// 一時変数でプリンタ情報を取得

            // プリンタのハンドルをオープン
            if (!OpenPrinter(printer, out hPrinter, ref pDefaults)) return;
            // A zero handle is treated the same as a failed open.
            if (hPrinter == IntPtr.Zero) return;

            // バッファサイズを取得
            uint dwNeed = 0;
            // The first call, with a null buffer and size 0, only reports the required size in
            // dwNeed.
            GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out dwNeed);
            if (dwNeed == 0) return;

            try
            {
                pPrinter = Marshal.AllocHGlobal((Int32)dwNeed);		// 一時変数メモリ確保

                // プリンタ情報を取得
                if (!GetPrinter(hPrinter, 2, pPrinter, dwNeed, out dwNeed)) return;
                // The strings in the copied structure point into pPrinter, so the buffer must stay
                // allocated until SetPrinter has run.
                PRINTER_INFO_2 pi = (PRINTER_INFO_2)Marshal.PtrToStructure(pPrinter, typeof(PRINTER_INFO_2));

                // 双方向設定がオンならオフにする
                var boolBiDi = (pi.Attributes & PRINTER_ATTRIBUTE_ENABLE_BIDI) == PRINTER_ATTRIBUTE_ENABLE_BIDI;

                if (boolBiDi == true)
                {
                    // XOR clears the bit because the test above guarantees it is set. For example,
                    // Attributes 0x0A48 becomes 0x0248.
                    pi.Attributes = pi.Attributes ^ PRINTER_ATTRIBUTE_ENABLE_BIDI;

                    // false: the string pointers in the buffer point into the spooler's own data
                    // and must not be freed.
                    Marshal.StructureToPtr(pi, pPrinter, false);
                    // Command 0 applies the modified record, as opposed to the pause, resume or
                    // purge controls defined above.
                    SetPrinter(hPrinter, 2, pPrinter, 0);

                    int iErrorBidi = GetLastError();
                }
            }
            finally
            {
                // The finally block closes the handle and frees the buffer on every exit from the
                // try, including the early return after a failed GetPrinter.
                ClosePrinter(hPrinter);
                if (pPrinter != System.IntPtr.Zero) Marshal.FreeHGlobal(pPrinter);
            }
        }
        #endregion
    }
}
