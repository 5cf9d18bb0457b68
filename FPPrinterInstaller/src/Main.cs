/*
 * Runs a printer setup wizard in one window with four screens: start, licence, package and port
 * selection, and manuals. Main_Load loads the localized string arrays and the per-model list
 * XmlArray from Settings and rebuilds the start screen, and it runs again for the logo, Cancel and
 * the end of an install. The button handlers switch screens by rewriting Title.Text and showing or
 * hiding controls, and NextButton_Click decides what to do by comparing that text. On the install
 * screen, choosing a model first rebuilds the ten package rows (InstSelect_Update, which also sets
 * LANSoft) and then the port tree (PortSelect_Update), whose groups are filled from the spooler's
 * port list, the registry Ports key or a port-monitor key. The chosen port, the ticked packages
 * and their file paths are left in public fields, reachable through MainInstance, before the modal
 * progress dialog opens.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Diagnostics;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Threading;
using Microsoft.Win32;
using System.Collections;

namespace FP_Printer_Installer
{
    /// <summary>
    /// A single window shows four screens in turn: start, licence, install selection and manuals.
    /// The current screen is identified by comparing Title.Text with localized strings.
    /// </summary>
    public class Main : Form
    {
        /**
		* 表示文字列
		*/
        private String[] TitleName;		// タイトルバー
        /// <summary>
        /// Index 0 is the start-screen title, and indexes 1 to 3 are the captions of the Install,
        /// Manual and End buttons. The hover handlers swap Title.Text between index 0 and one of
        /// these, and only while Title shows index 0.
        /// </summary>
        private String[] TitleSt;		// タイトル
        /// <summary>
        /// Licence screen strings. 0 is the title that NextButton_Click tests, 1 the explanation, 2
        /// the checkbox caption, 4 and 5 the Cancel and Next captions, 6 the licence text and 7 the
        /// confirmation asked before the install screen opens.
        /// </summary>
        private String[] LicenseSt;
        /// <summary>
        /// Index 0 is the install-screen title and is tested as screen state. The other entries are
        /// captions and messages, and entries 8 and 13 are also port node names that portName is
        /// compared with.
        /// </summary>
        private String[] InstallSt;		// インストール選択
        /// <summary>
        /// Package names in a fixed order. Checkbox texts are compared with these entries, so the
        /// position of a package in this array decides how it is handled, and every model's
        /// Software list must follow the same order.
        /// </summary>
        private String[] InstSelectSt;		// インストール選択
        /// <summary>
        /// Explanations paired with InstSelectSt by position; getSoft reads the entry with the same
        /// index as the matched package.
        /// </summary>
        private String[] SoftExplainSt;

        // インストール選択-ポート
        private String[] PortSt;
        // マニュアル
        private String[] ManuSt;
        // エラー
        private String[] ErrorSt;
        // インストール終了
        private String[] EndSt;
        // タイトル細目
        private String[] TitleExpSt;

        // マニュアルボタン
        private bool ManualBtnCnt;
        // ロゴ
        private bool LogoCnt;

        private int LanguageIn = 1;
        /// <summary>
        /// Display names of the ticked packages, built by the install scan in NextButton_Click.
        /// InstDataFile and InstConfDataFile hold the install file and data file of the same
        /// package at the same index.
        /// </summary>
        public String[] InstData;
        public String[] InstDataFile;
        public String[] InstConfDataFile;
        /**
		* Settingクラスインスタンス化
		*/
        Settings appSettings = new Settings();

        /// <summary>
        /// Null until a concrete port is chosen. It may also hold "USB001", the "LAN:" placeholder,
        /// InstallSt[8] or a name starting with InstallSt[13].
        /// </summary>
        public String portName = null;
        /// <summary>
        /// These are copied from the chosen model just before the progress dialog opens: prName
        /// from PrinterName, InstallPrName from Name and utycopyName from UtyCopyPath. Main_Load
        /// clears InstallPrName again.
        /// </summary>
        public String prName = null;
        public String InstallPrName = null;
        public String utycopyName = null;
        /// <summary>
        /// Compared with the string "true" to select plug-and-play handling.
        /// </summary>
        public String pnpDecision;

        //マニュアルのパス
        private String ManualPath;

        /// <summary>
        /// Scratch object used only while DetailArray is built in NextButton_Click; each pass of
        /// that loop assigns a new instance before storing it.
        /// </summary>
        private DetailData DetailOldValue;
        /// <summary>
        /// One DetailData is added per XmlArray entry, named or not. Combo items are added only for
        /// named entries, so the indexes match PDid only while every entry has a Name.
        /// </summary>
        private ArrayList DetailArray;	// 他から呼び出される用のもの。indexはPDid
        /// <summary>
        /// The DetailData of the model at PDid. It is handed to the Detail dialog, read back from
        /// it, and set again from DetailArray before the progress dialog opens.
        /// </summary>
        public DetailData SendData;
        /// <summary>
        /// Index of the selected model. PrinterNameCB_SelectedIndexChanged updates it, and it picks
        /// the model's entry in DetailArray.
        /// </summary>
        private int PDid = 0;

        /// <summary>
        /// One entry per model, in the same order as the combo box items.
        /// </summary>
        private ArrayList XmlArray = new ArrayList();

        /// <summary>
        /// Holds the node selected by the latest mouse press in the port tree.
        /// </summary>
        private TreeNode NowNode;	// 前のポートを表示

        /// <summary>
        /// The ten install checkboxes in screen order; row i uses SoftFilePath[i] and
        /// SoftDataFilePath[i].
        /// </summary>
        private ArrayList InsCBArray = new ArrayList();

        /// <summary>
        /// Name of the current UI culture, read in Main_Load. Every message box checks whether it
        /// starts with "ar" to choose right-to-left reading.
        /// </summary>
        private String Culture;		// PCの言語指定
        /// <summary>
        /// 0 = no LAN package, 1 = one of InstSelectSt[5..7], 2 = InstSelectSt[8] or [10]. Decides
        /// the network port children.
        /// </summary>
        public int LANSoft = 0;

        /// <summary>
        /// Set during the install scan when portName starts with InstallSt[13]. It skips the
        /// network-group check and allows the InstSelectSt[10] question later in the same scan.
        /// </summary>
        private bool WinTCPFlag = false;

        /// <summary>
        /// Static, so other forms can reach this form's public fields; set in Main_Load.
        /// </summary>
        private static Main _mainInstance;
        public static Main MainInstance
        {
            get { return _mainInstance; }
            set { _mainInstance = value; }
        }

        // スプーラサービス対策
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct PORT_INFO_1
        {
            /// <summary>
            /// With CharSet.Auto the string is read as Unicode on Windows NT.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public String pName;
        }
        /// <summary>
        /// Spooler port enumeration. At level 1 the buffer receives PORT_INFO_1 records, and when
        /// the buffer is too small, pcbNeeded reports the size required.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto)]
        static extern bool EnumPorts(String pName, int level, IntPtr bufptr, int cbBuf, out int pcbNeeded, out int pcReturned);
        /// <summary>
        /// Number of ticked package rows, as counted by the latest CheckedChanged event; zero stops
        /// the install with ErrorSt[25].
        /// </summary>
        private int instCount = 0;
        /// <summary>
        /// pcReturned, pcbNeeded and outb are the out values and buffer of the EnumPorts calls in
        /// setUSBPort, and are meaningful only during one such call.
        /// </summary>
        private int pcReturned;
        private int pcbNeeded;
        private IntPtr outb = IntPtr.Zero;

        // HP Proliant DL380 G7 + Win2008対策
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);
        /// <summary>
        /// Together with GetWindowThreadProcessId, these let Main_Load join the input of the
        /// foreground thread for a moment so that Activate can bring this window to the front.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);

        //* メイン
        public Main()
        {
            // Builds the controls and wires their events; the content of each screen is set later
            // by Main_Load and the click handlers.
            InitializeComponent();
        }

        //* プロパティ
        public string PnpInst
        {
            // Reads and writes the selected model's entry; there must be a selection.
            set
            {
                int nowsel = PrinterNameCB.SelectedIndex;
                Xmldata data = (Xmldata)XmlArray[nowsel];
                data.PnpInst = value;
            }

            get
            {
                int nowsel = PrinterNameCB.SelectedIndex;
                Xmldata data = (Xmldata)XmlArray[nowsel];
                return data.PnpInst;
            }
        }

        //* [イベント] ロード
        private void Main_Load(object sender, EventArgs e)
        {
            // フォームの初期化
            // This is e.g. "ar-SA"; any culture starting with "ar" makes message boxes use
            // right-to-left reading.
            Culture = System.Convert.ToString(Thread.CurrentThread.CurrentUICulture);

            // The window icon comes from embedded resources, while the printer and logo pictures
            // are read from files beside the executable.
            this.Icon = FP_Printer_Installer.Properties.Resources.CD;
            String startupPath = Application.StartupPath;

            // Every string array is taken from Settings again on each call, so a reset to the
            // start screen also reloads the model list.
            TitleSt = appSettings.Title;

            LanguageIn = appSettings.Language;
            LicenseSt = appSettings.License;
            InstallSt = appSettings.Install;
            InstSelectSt = appSettings.InstSelect;
            SoftExplainSt = appSettings.SoftExplain;
            ManuSt = appSettings.Manual;
            PortSt = appSettings.Port;
            XmlArray = appSettings.XmlData;
            ErrorSt = appSettings.Error;
            EndSt = appSettings.End;
            TitleExpSt = appSettings.TitleExp;
            TitleName = appSettings.DisplayTitle;
            ManualBtnCnt = appSettings.ManualControl;
            LogoCnt = appSettings.LogoControl;

            // Settings gives null when no model list could be loaded.
            if (XmlArray == null)
            {
                ErrorMsg(ErrorSt[26]);
                Close();
            }

            MainInstance = this;
            // TitleName[0] is also the caption of every message box.
            this.Text = TitleName[0];
            // TitleSt[0] in Title marks the start screen, which the hover handlers and the manual
            // hover check test for.
            Title.Text = TitleSt[0];
            textBox2.Text = TitleName[1];
            // The statements below hide or clear the controls of the licence, install and manual
            // screens, so a reset from any screen leaves only the start screen visible.
            ExplainText1.Text = "";
            ExplainText1.Visible = false;
            ExplainText2.Visible = false;
            ExplainText3.Visible = false;
            PrinterPicture.Visible = true;

            // Image.FromFile keeps the file open until the image is disposed.
            if (File.Exists(startupPath + "\\Printer.png"))
            {
                Image cg = Image.FromFile(startupPath + "\\Printer.png");
                PrinterPicture.Image = cg;
            }
            else
            {
                PrinterPicture.Image = null;
            }

            InstallButton.Text = TitleSt[1];
            ManualButton.Text = TitleSt[2];
            EndButton.Text = TitleSt[3];
            InstallButton.Enabled = true;

            // ManualControl from settings decides whether the Manual button can be used at all;
            // InstallButton_Click applies the same rule when the licence screen opens.
            if (ManualBtnCnt != false)
            {
                ManualButton.Enabled = true;
            }
            else
            {
                ManualButton.Enabled = false;
            }

            EndButton.Enabled = true;
            ExplainText2.Text = "";
            LicenseRichTestB.Visible = false;
            LicenseCheckB.Visible = false;
            ExplainText3.Text = "";
            ExplainText3.Visible = false;
            CanButton.Visible = false;
            NextButton.Visible = false;
            pictureBoxIcon.Visible = false;
            PrinterNameCB.Visible = false;
            PrNameText.Visible = false;
            InstallPanel1.Visible = false;
            PortPanel1.Visible = false;
            InstallLabel.Visible = false;
            PortLabel.Visible = false;
            ManualLBox.Visible = false;

            // The logo shows only when settings enable it and Logo.png exists. Otherwise the
            // picture box is hidden, which also removes the logo click that resets the window.
            if (LogoCnt != false)
            {
                LogoPicture.Visible = true;
                if (File.Exists(startupPath + "\\Logo.png"))
                {
                    Image cg = Image.FromFile(startupPath + "\\Logo.png");
                    LogoPicture.Image = cg;
                }
                else
                {
                    LogoPicture.Image = null;
                    LogoPicture.Visible = false;
                }
            }
            else
            {
                LogoPicture.Visible = false;
            }


            // HP Proliant DL380 G7 + Win2008対策
            int primaryWindowThread = GetWindowThreadProcessId(GetForegroundWindow(), IntPtr.Zero);
            // AppDomain.GetCurrentThreadId gives the native id of this thread, which is the kind
            // of id that AttachThreadInput expects, matching the one returned for the foreground
            // window.
            int ourThread = AppDomain.GetCurrentThreadId();
            // Input is attached only around Activate and detached right after, so the two threads
            // share input state for as short a time as possible.
            AttachThreadInput(ourThread, primaryWindowThread, true);
            this.Activate();
            AttachThreadInput(ourThread, primaryWindowThread, false);

            // Main_Load also serves as the reset to the start screen (logo, cancel, after
            // install), so state from the last install is cleared here.
            InstallPrName = null;

            // With focus on Install, the Enter key starts the wizard from the start screen.
            InstallButton.Focus();
        }

        //* [イベント] インストール：マウスが来た
        private void InstallButton_MouseEnter(object sender, EventArgs e)
        {
            // Title.Text doubles as the screen state: hover text changes only on the start screen,
            // and NextButton_Click dispatches on it.
            if (Title.Text.CompareTo(TitleSt[0]) == 0)
            {
                // The hover title and explanation TitleExpSt[0] replace the start title.
                // MouseLeave restores them only if Title still shows this caption, so a click made
                // in between is not undone.
                Title.Text = TitleSt[1];
                ExplainText1.Visible = true;
                ExplainText1.Text = TitleExpSt[0];
            }
        }

        //* [イベント] インストール：マウスが去った
        private void InstallButton_MouseLeave(object sender, EventArgs e)
        {
            // Because this compares with TitleSt[1] instead of checking for the start screen, the
            // licence title set by a click stays when the pointer leaves the button.
            if (Title.Text.CompareTo(TitleSt[1]) == 0)	// インストール
            {
                Title.Text = TitleSt[0];
                ExplainText1.Visible = false;
                ExplainText1.Text = "";
            }
        }

        //* [イベント] インストール：クリック
        private void InstallButton_Click(object sender, EventArgs e)
        {
            // Switches to the licence screen; the LicenseSt[0] title placed in Title here is what
            // NextButton_Click later tests.
            Title.Text = LicenseSt[0];
            ExplainText2.Text = LicenseSt[1];
            LicenseCheckB.Text = LicenseSt[2];
            CanButton.Text = LicenseSt[4];
            NextButton.Text = LicenseSt[5];

            ExplainText1.Text = "";
            ExplainText1.Visible = false;
            ExplainText2.Visible = true;
            LicenseRichTestB.Visible = true;
            PrinterPicture.Visible = false;

            LicenseCheckB.Visible = true;
            // Unticking raises CheckedChanged only if the box was ticked; Next is disabled below
            // in either case.
            LicenseCheckB.Checked = false;
            CanButton.Visible = true;
            NextButton.Visible = true;
            // Next stays disabled until the licence box is ticked.
            NextButton.Enabled = false;
            // Install is disabled while its own flow is open; Manual stays usable when settings
            // allow it.
            InstallButton.Enabled = false;
            if (ManualBtnCnt != false)
            {
                ManualButton.Enabled = true;
            }
            else
            {
                ManualButton.Enabled = false;
            }

            PrinterNameCB.Visible = false;
            PrNameText.Visible = false;
            ManualLBox.Visible = false;

            LicenseRichTestB.Text = LicenseSt[6];
            // This scrolls the licence back to its top each time the screen is opened.
            LicenseRichTestB.SelectionStart = 0;
            LicenseRichTestB.Focus();
            LicenseRichTestB.ScrollToCaret();



        }

        //* [イベント] インストール：チェックボタンの状態が変化した
        private void LicenseCheckB_CheckedChanged(object sender, EventArgs e)
        {
            // Next follows the licence tick in both directions, so unticking blocks the step
            // again.
            if (LicenseCheckB.Checked == true)
            {
                NextButton.Enabled = true;
            }
            else
            {
                NextButton.Enabled = false;
            }
        }

        //* [イベント] マニュアル：マウスが来た
        private void ManualButton_MouseEnter(object sender, EventArgs e)
        {
            // The ManualLBox check keeps hover text off on the manual screen, whose title is also
            // TitleSt[2]; without it, leaving the button would reset that screen's title.
            if ((Title.Text.CompareTo(TitleSt[0]) == 0) && !ManualLBox.Visible)
            {
                Title.Text = TitleSt[2];
                ExplainText1.Visible = true;
                ExplainText1.Text = TitleExpSt[1];
            }
        }

        //* [イベント] マニュアル：マウスが去った
        private void ManualButton_MouseLeave(object sender, EventArgs e)
        {
            if ((Title.Text.CompareTo(TitleSt[2]) == 0) && !ManualLBox.Visible)
            {
                Title.Text = TitleSt[0];
                ExplainText1.Visible = false;
                ExplainText1.Text = "";
            }
        }

        //* [イベント] マニュアルボタンを押した
        private void ManualButton_Click(object sender, EventArgs e)
        {
            // SelectedIndex is read before the list is cleared below, so a model chosen on an
            // earlier screen stays selected here.
            int getSel = PrinterNameCB.SelectedIndex;
            // Before any model is chosen the first one is used.
            if (getSel < 0)
            {
                getSel = 0;
            }
            // TitleSt[2] in Title marks the manual screen; ManualLBox.Visible tells it apart from
            // the hover state that uses the same text.
            Title.Text = TitleSt[2];
            ExplainText1.Visible = false;
            ExplainText2.Visible = true;
            ExplainText3.Visible = false;
            PrinterPicture.Visible = false;

            // Install becomes usable again from here, while Manual is disabled until another
            // screen is opened.
            InstallButton.Enabled = true;
            LicenseRichTestB.Visible = false;
            LicenseCheckB.Visible = false;
            CanButton.Text = LicenseSt[4];
            CanButton.Visible = true;
            // Next stays disabled until a manual is selected in the list, which sets ManualPath.
            NextButton.Enabled = false;
            NextButton.Visible = true;
            pictureBoxIcon.Visible = false;
            PrinterNameCB.Visible = true;
            // Clearing the items resets SelectedIndex to -1, and the selection handler ignores
            // that value.
            PrinterNameCB.Items.Clear();

            PrNameText.Text = InstallSt[2];
            PrNameText.Visible = true;
            InstallPanel1.Visible = false;
            PortPanel1.Visible = false;

            NextButton.Text = ManuSt[1];
            InstallLabel.Visible = false;
            PortLabel.Visible = false;
            ManualLBox.Visible = true;

            ManualButton.Enabled = false;

            PrinterNameCB.Focus();

            // With an empty model list, the screen keeps an empty combo box and no manuals, and no
            // warning is shown.
            if (XmlArray.Count != 0)
            {
                for (int i = 0; i < XmlArray.Count; i++)
                {
                    Xmldata data = (Xmldata)XmlArray[i];

                    if (data.Name != null)
                    {
                        // Under an Arabic UI the two names that end in a parenthesis are listed
                        // with it moved to the front, e.g. "A(B)" becomes "(A(B". Only the label
                        // changes; the model is still found by its position in XmlArray.
                        if (Culture.StartsWith("ar"))
                        {
                            if (data.Name.CompareTo("DTP-220(Tradi-C)") == 0)
                            {
                                PrinterNameCB.Items.Add("(DTP-220(Tradi-C");
                            }
                            else if (data.Name.CompareTo("DTP-220(Simpl-C)") == 0)
                            {
                                PrinterNameCB.Items.Add("(DTP-220(Simpl-C");
                            }
                            else if (data.Name.CompareTo("FP-1000NB") == 0)
                            {
                                PrinterNameCB.Items.Add("FP-1000");
                            }
                            else
                            {
                                PrinterNameCB.Items.Add(data.Name);
                            }
                        }
                        else
                        {
                            // Only the displayed name is shortened; prName and InstallPrName later
                            // come from the Xmldata, not from this label.
                            if (data.Name.CompareTo("FP-1000NB") == 0)
                            {
                                PrinterNameCB.Items.Add("FP-1000");
                            }
                            else
                            {
                                PrinterNameCB.Items.Add(data.Name);
                            }
                        }

                    }

                }

                // Setting Text selects by text and raises SelectedIndexChanged. Title is already
                // TitleSt[2], so the manual list is also filled there.
                PrinterNameCB.Text = PrinterNameCB.Items[getSel].ToString();

                // If the selection event already built the list for getSel, this call builds it
                // again for the same index, so the result is the same either way.
                Manu_Update(getSel);

                if (Culture.StartsWith("ar"))
                {
                    // This warning is shown every time the manual screen opens with at least one
                    // model.
                    MessageBox.Show(ErrorSt[28], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[28], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        //* [イベント] 終了:マウスが来た
        private void EndButton_MouseEnter(object sender, EventArgs e)
        {
            if (Title.Text.CompareTo(TitleSt[0]) == 0)
            {
                Title.Text = TitleSt[3];
                ExplainText1.Visible = true;
                ExplainText1.Text = TitleExpSt[2];
            }
        }

        //* [イベント] 終了：マウスが去った
        private void EndButton_MouseLeave(object sender, EventArgs e)
        {
            if (Title.Text.CompareTo(TitleSt[3]) == 0)	// 終了
            {
                Title.Text = TitleSt[0];
                ExplainText1.Visible = false;
                ExplainText1.Text = "";
            }
        }

        //* [イベント] 終了：クリック
        private void EndButton_Click(object sender, EventArgs e)
        {
            // Yes ends the application; No leaves the current screen as it is.
            DialogResult dr;
            if (Culture.StartsWith("ar"))
            {
                dr = MessageBox.Show(EndSt[0], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            }
            else
            {
                dr = MessageBox.Show(EndSt[0], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            }
            if (dr == DialogResult.Yes)
            {
                // Application.Exit closes all open forms, which also raises FormClosing on this
                // one.
                Application.Exit();
            }
            else
            {
                return;
            }
        }

        //* [イベント] ロゴ（＝タイトル）：クリック
        private void LogoPicture_Click(object sender, EventArgs e)
        {
            // Clicking the logo reruns Main_Load, which reloads all settings and returns to the
            // start screen.
            Main_Load(sender, e);
        }

        //* [イベント] フォームを閉じようとした
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        //* [イベント] ［次へ］（＝OK）ボタンを押した
        private void NextButton_Click(object sender, EventArgs e)
        {
            DialogResult dr;
            int nowsel;

            // Next means different things per screen: accept the licence, start the install, or
            // open a manual.
            if (Title.Text.CompareTo(LicenseSt[0]) == 0) // ライセンス
            {
                // Cancel, or closing the box, gives a result other than OK.
                if (Culture.StartsWith("ar"))
                {
                    dr = MessageBox.Show(LicenseSt[7], TitleName[0], MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    dr = MessageBox.Show(LicenseSt[7], TitleName[0], MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                }
                // Declining the confirmation unticks the licence box, so it must be ticked again.
                if (dr != DialogResult.OK)
                {
                    LicenseCheckB.Checked = false;
                    NextButton.Enabled = false;
                }
                else
                {
                    // The modal wait dialog must close before the install screen is built.
                    Wait WaitWindow = new Wait();
                    WaitWindow.StartPosition = FormStartPosition.CenterParent;
                    // ShowDialog returns only after the Wait form is closed, so the install screen
                    // is built after it.
                    WaitWindow.ShowDialog();
                    // The index is read before Items.Clear below drops the selection, so a model
                    // picked earlier stays selected.
                    nowsel = PrinterNameCB.SelectedIndex;
                    if (nowsel < 0)
                    {
                        nowsel = 0;
                    }
                    // Title must change to InstallSt[0] before the selection is set below, because
                    // the selection event decides what to rebuild from it.
                    Title.Text = InstallSt[0];
                    PrNameText.Text = InstallSt[2];
                    NextButton.Text = InstallSt[3];
                    LicenseRichTestB.Visible = false;
                    LicenseCheckB.Visible = false;
                    ExplainText3.Visible = false;
                    PrNameText.Visible = true;
                    PrinterNameCB.Visible = true;
                    PrinterNameCB.Items.Clear();
                    InstallPanel1.Visible = true;
                    PortPanel1.Visible = true;
                    NextButton.Visible = true;
                    pictureBoxIcon.Visible = false;

                    // The Detail caption and both labels are set each time the screen is entered,
                    // since other screens change the shared controls.
                    DetailButton.Text = InstallSt[4];
                    InstallLabel.Visible = true;
                    InstallLabel.Text = InstallSt[5];
                    PortLabel.Visible = true;
                    PortLabel.Text = InstallSt[6];

                    ManualLBox.Visible = false;

                    // The per-model details are rebuilt each time the licence is accepted, so
                    // earlier Detail dialog settings do not carry over.
                    DetailArray = new ArrayList();

                    // An empty model list leaves the combo box empty and shows ErrorSt[6] instead
                    // of ports and packages.
                    if (XmlArray.Count != 0)
                    {

                        for (int i = 0; i < XmlArray.Count; i++)
                        {

                            // A fresh instance for each model keeps the stored entries separate;
                            // entries without a Name also get one, left at its defaults.
                            DetailOldValue = new DetailData();
                            Xmldata data = (Xmldata)XmlArray[i];

                            if (data.Name != null)
                            {
                                if (Culture.StartsWith("ar"))
                                {
                                    if (data.Name.CompareTo("DTP-220(Tradi-C)") == 0)
                                    {
                                        PrinterNameCB.Items.Add("(DTP-220(Tradi-C");
                                    }
                                    else if (data.Name.CompareTo("DTP-220(Simpl-C)") == 0)
                                    {
                                        PrinterNameCB.Items.Add("(DTP-220(Simpl-C");
                                    }
                                    else if (data.Name.CompareTo("FP-1000NB") == 0)
                                    {
                                        PrinterNameCB.Items.Add("FP-1000");
                                    }
                                    else
                                    {
                                        PrinterNameCB.Items.Add(data.Name);
                                    }
                                }
                                else
                                {
                                    if (data.Name.CompareTo("FP-1000NB") == 0)
                                    {
                                        PrinterNameCB.Items.Add("FP-1000");
                                    }
                                    else
                                    {
                                        PrinterNameCB.Items.Add(data.Name);
                                    }
                                }
                                // The driver name comes from the model's PrinterName, not from the
                                // label shown in the combo box.
                                DetailOldValue.PrinterDriverName = data.PrinterName;
                                // The default for every model is to become the default printer,
                                // with no existing printer assumed.
                                DetailOldValue.DefaultPrinter = true;
                                DetailOldValue.ExistPrinter = false;
                            }

                            DetailArray.Add(DetailOldValue);
                        }

                        // In a DropDownList, setting Text selects the first item with that text
                        // and raises SelectedIndexChanged. Title is already InstallSt[0], so the
                        // ports and packages are built there as well, and portName is cleared.
                        // With two identical display names the first one wins.
                        PrinterNameCB.Text = PrinterNameCB.Items[nowsel].ToString();
                        // These direct calls rebuild rows and ports even if setting Text raised no
                        // selection event. Unlike that event, they do not clear portName.
                        InstSelect_Update(nowsel);
                        PortSelect_Update(nowsel);

                        // The package panel can scroll, and this brings the Detail button at its
                        // bottom into view.
                        InstallPanel1.ScrollControlIntoView(DetailButton);
                        PrinterNameCB.Focus();
                    }
                    else
                    {
                        ExplainText2.Text = ErrorSt[6];
                    }

                }
            }
            else if (Title.Text.CompareTo(InstallSt[0]) == 0)	// インストール
            {
                // The three lists are filled in step and turned into the public arrays InstData,
                // InstDataFile and InstConfDataFile once the scan ends.
                ArrayList InstConfDataFileArray = new ArrayList();
                ArrayList InstDataArray = new ArrayList();
                ArrayList InstDataFileArray = new ArrayList();

                // The dialog is created before the checks but is shown only when the scan gets
                // past every early return.
                ProgressEnd Progress = new ProgressEnd();
                Progress.StartPosition = FormStartPosition.CenterParent;

                nowsel = PrinterNameCB.SelectedIndex;
                Xmldata xmldata = (Xmldata)XmlArray[nowsel];
                String[] dataPath = xmldata.SoftFilePath;
                String[] confDataPath = xmldata.SoftDataFilePath;

                // WinPortFlag records that a LAN package will be installed, which triggers the
                // InstallSt[10] notice after the scan. j counts the EX driver entries placed at
                // the front of the lists.
                bool WinPortFlag = false;
                int j = 0;
                WinTCPFlag = false;

                // instCount is set only by InsCBArray_CheckedChanged, so the count reflects the
                // last box the user changed.
                if (instCount == 0)
                {
                    // Nothing is installed and the install screen stays open for another choice.
                    ErrorMsg(ErrorSt[25]);
                }
                else
                {
                    // Rows are scanned in order, so later rows see the ticks that earlier ones
                    // changed, such as a partner row i + 1 set from row i.
                    for (int i = 0; i < InsCBArray.Count; i++)
                    {

                        if (((CheckBox)InsCBArray[i]).Text.CompareTo(InstSelectSt[0]) == 0)
                        {
                            // When portName is null there is no concrete port. The port checks are
                            // skipped here, and a USB install is rejected after the scan.
                            if ((portName != null) && ((CheckBox)InsCBArray[i]).Checked)
                            {
                                // EX Serial ドライバ
                                if (portName.StartsWith(InstallSt[13]) == true)
                                {
                                    WinTCPFlag = true;
                                }

                                // A child node is a concrete port; its parent's text tells which
                                // group it belongs to, and the WINTCP entry of PortSt is the
                                // network group.
                                if (PortTV.SelectedNode.Level > 0)
                                {
                                    String groupName = PortTV.SelectedNode.Parent.Text;
                                    if ((groupName.StartsWith(PortSt[(int)PDLink.WINTCP])) && (WinTCPFlag == false))
                                    {
                                        // With a network port chosen and no EX driver port, a
                                        // ticked InstSelectSt[4] package is unticked after a
                                        // notice. Only the first row with that name is examined,
                                        // because the loop breaks there.
                                        for (int m = 0; m < InsCBArray.Count; m++)
                                        {
                                            if (((CheckBox)InsCBArray[m]).Text.CompareTo(InstSelectSt[4]) == 0)
                                            {
                                                if (((CheckBox)InsCBArray[m]).Checked != false)
                                                {
                                                    if (Culture.StartsWith("ar"))
                                                    {
                                                        MessageBox.Show(InstallSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show(InstallSt[12], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                                                    }
                                                    ((CheckBox)InsCBArray[m]).Checked = false;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                        }

                        // A (LAN) package at row i is paired with the package in row i + 1. Their
                        // install paths and ticks are set together, so the pair must sit in
                        // adjacent rows.
                        if (((CheckBox)InsCBArray[i]).Text.StartsWith(InstSelectSt[5]))	//(LAN)PrPortMessenger
                        {
                            // Row i + 1 points at the installer path first; a No answer below can
                            // replace that with the installed location.
                            dataPath[i + 1] = appSettings.PrPortInstallerPath;
                            if (((CheckBox)InsCBArray[i]).Checked != false)
                            {
                                ((CheckBox)InsCBArray[i + 1]).Checked = false;
                                WinPortFlag = true;

                            }
                            else
                            {
                                // When the package is left unticked with port InstallSt[8], the
                                // user chooses between the two. Yes keeps row i; No switches to
                                // row i + 1 and points it at that package's installed location
                                // plus its data file path, or at the installer if the location is
                                // not registered.
                                if ((portName != null) && (portName.CompareTo(InstallSt[8]) == 0))
                                {
                                    // The question is asked only for port InstallSt[8]. For any
                                    // other port, an unticked LAN package stays unticked without a
                                    // prompt.
                                    if (Culture.StartsWith("ar"))
                                    {
                                        dr = MessageBox.Show(InstallSt[11], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                                    }
                                    else
                                    {
                                        dr = MessageBox.Show(InstallSt[11], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                    }
                                    if (dr == DialogResult.Yes)
                                    {
                                        ((CheckBox)InsCBArray[i]).Checked = true;
                                        ((CheckBox)InsCBArray[i + 1]).Checked = false;
                                        WinPortFlag = true;
                                    }
                                    else if (dr == DialogResult.No)
                                    {
                                        ((CheckBox)InsCBArray[i]).Checked = false;
                                        ((CheckBox)InsCBArray[i + 1]).Checked = true;
                                        WinPortFlag = false;
                                        string confPath = null;

                                        // LAN_Install_Conf reads the InstallLocation recorded for
                                        // the InstSelectSt[6] package. A found folder is joined to
                                        // the row's data file path by plain string concatenation,
                                        // with no separator added.
                                        confPath = LAN_Install_Conf(InstSelectSt[6]);
                                        if (confPath != null)
                                        {
                                            dataPath[i + 1] = confPath + confDataPath[i + 1];
                                        }
                                        else
                                        {
                                            dataPath[i + 1] = appSettings.PrPortInstallerPath;
                                        }
                                    }
                                }
                            }
                        }

                        // The three lists stay aligned by position: display name, install file and
                        // data file of each ticked package.
                        if (((CheckBox)InsCBArray[i]).Checked != false)
                        {
                            if (((CheckBox)InsCBArray[i]).Text.StartsWith(InstSelectSt[5]))	//(LAN)PrPortMessanger
                            {
                                // The pair is shown as one entry. With InstSelectSt[5] = "(LAN)A"
                                // and InstSelectSt[6] = "(LAN)B", the name is "A/B".
                                InstDataArray.Add((InstSelectSt[5] + "/" + InstSelectSt[6]).Replace("(LAN)", ""));
                            }
                            else if (((CheckBox)InsCBArray[i]).Text.StartsWith(InstSelectSt[6]))	//(LAN)PrPortManager
                            {
                                InstDataArray.Add(InstSelectSt[6].Replace("(LAN)", ""));
                            }
                            else if (((CheckBox)InsCBArray[i]).Text.StartsWith(InstSelectSt[7]))	// [PRLN1 Driver Manager]
							{
                                InstDataArray.Add(InstSelectSt[7].Replace("(LAN)", ""));
                            }
                            else
                            {
                                InstDataArray.Add(((CheckBox)InsCBArray[i]).Text);
                            }

                            // Paths are read from the row after any change made above, so a
                            // partner row switched on by the question carries its updated install
                            // path.
                            InstDataFileArray.Add(dataPath[i]);
                            InstConfDataFileArray.Add(confDataPath[i]);

                        }
                        else if ((WinTCPFlag == true) && (((CheckBox)InsCBArray[i]).Text.StartsWith(InstSelectSt[10]))) //EX
                        {
                            // The EX driver row is hidden and left unticked by InstSelect_Update,
                            // so it joins the install only through this question, and only when an
                            // InstallSt[13] port is chosen.
                            if (Culture.StartsWith("ar"))
                            {
                                dr = MessageBox.Show(InstallSt[14], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                            }
                            else
                            {
                                dr = MessageBox.Show(InstallSt[14], TitleName[0], MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                            }
                            if (dr == DialogResult.Yes)
                            {
                                // The accepted EX driver goes to the front of all three lists, and
                                // j counts these insertions, so InstData[j] is the first package
                                // the user ticked.
                                InstDataArray.Insert(0, ((CheckBox)InsCBArray[i]).Text);
                                InstDataFileArray.Insert(0, dataPath[i]);
                                InstConfDataFileArray.Insert(0, confDataPath[i]);
                                j++;
                            }
                            else
                            {
                                // No leaves the row out of all three lists.
                                continue;
                            }
                        }
                    }
                    // ToArray with typeof(string) gives typed string arrays for the public fields
                    // that the progress dialog reads.
                    InstData = (string[])InstDataArray.ToArray(typeof(string));
                    InstDataFile = (string[])InstDataFileArray.ToArray(typeof(string));
                    InstConfDataFile = (string[])InstConfDataFileArray.ToArray(typeof(string));
                    // The model's fields are copied now, after the scan, so the progress dialog
                    // sees the model that was selected when Next was pressed.
                    prName = xmldata.PrinterName;
                    utycopyName = xmldata.UtyCopyPath;
                    InstallPrName = xmldata.Name;
                    pnpDecision = xmldata.PnpInst;

                    // The USB installer needs a concrete port; choosing only a group node leaves
                    // portName null.
                    if (InstData[j] == InstSelectSt[0])//USB Installer
                    {
                        if (portName == null)
                        {
                            ErrorMsg(ErrorSt[24]);
                            return;
                        }
                    }

                    // Only USB-installer runs with a concrete port get the port notices below. A
                    // run without the USB installer shows the LAN notice whenever a LAN package
                    // was ticked.
                    if ((portName != null) && (InstData[j] == InstSelectSt[0]))//USB Installer
                    {
                        // "LAN:" is the placeholder child added when no LAN package is configured
                        // (LANSoft 0).
                        if (portName.CompareTo("LAN:") == 0)
                        {
                            if (Culture.StartsWith("ar"))
                            {
                                MessageBox.Show(InstallSt[7], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                            }
                            else
                            {
                                MessageBox.Show(InstallSt[7], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (portName.CompareTo(InstallSt[8]) == 0)	// WinTCP
                        {
                        }
                        else
                        {
                            // For any other concrete port, a ticked LAN package still brings the
                            // InstallSt[10] notice; with port InstallSt[8] no notice is shown at
                            // all.
                            if (WinPortFlag == true)
                            {
                                if (Culture.StartsWith("ar"))
                                {
                                    MessageBox.Show(InstallSt[10], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                                }
                                else
                                {
                                    MessageBox.Show(InstallSt[10], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (WinPortFlag == true)
                        {
                            if (Culture.StartsWith("ar"))
                            {
                                MessageBox.Show(InstallSt[10], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                            }
                            else
                            {
                                MessageBox.Show(InstallSt[10], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            }
                        }
                    }

                    // The stored details of the selected model go along with the install.
                    SendData = (DetailData)DetailArray[PDid];
                    // The selections are placed in public fields before this modal dialog opens.
                    // Main_Load afterwards returns to the start screen.
                    Progress.ShowDialog(this);
                    Main_Load(sender, e);
                }
            }
            else if (Title.Text.CompareTo(TitleSt[2]) == 0) // マニュアル
            {
                ProcessStartInfo PSInfo = new ProcessStartInfo();

                // File.Exists returns false for a null path, so reaching this screen without a
                // selected manual also shows this error.
                if (!File.Exists(ManualPath))
                {
                    ErrorMsg(ErrorSt[10]);
                }
                else
                {
                    PSInfo.FileName = ManualPath;

                    try
                    {
                        // Process.Start opens the document with the application associated with
                        // its file type.
                        Process.Start(PSInfo);
                    }
                    catch (Exception)
                    {
                        // A start failure, for example when no application is registered for the
                        // file type, is reported with ErrorSt[27] instead of ending the program.
                        ErrorMsg(ErrorSt[27]);
                    }

                }
            }
        }

        //* ポートの表示を更新する
        private void PortSelect_Update(int id)
        {
            // data.Port is matched against PortSt in order with a single cursor j, so it must list
            // ports in PortSt order. With PortSt = [USB, LPT, COM, LAN], Port = [USB, LAN] yields
            // nodes 0 = USB and 1 = LAN. Port = [LAN, USB] yields only LAN, because the cursor
            // never returns to the USB position.
            int j = 0;
            int i;

            // Mono keeps the selection of removed nodes; Windows drops it with them.
            PortTV.SelectedNode = null;
            // Clearing also removes the placeholder node loaded from resources in
            // InitializeComponent.
            PortTV.Nodes.Clear();

            for (i = 0; i < PortSt.Length; i++)
            {
                // The model entry and its PnpInst are read again on every pass; neither changes
                // inside the loop.
                Xmldata data = (Xmldata)XmlArray[id];

                String[] getPort = data.Port;
                // pnpDecision keeps the model's value after the build, and PortTV_KeyUp relies on
                // it.
                pnpDecision = data.PnpInst;
                // A model with an empty Port list adds no groups; the loop simply runs to the end.
                if (getPort.Length != 0)
                {
                    // j is both the cursor into data.Port and the index of the tree node just
                    // added, so child lists are attached with PortTV.Nodes[j].
                    if (getPort[j].CompareTo(PortSt[i]) == 0)
                    {
                        // The group node carries the localized PortSt text, which the tree
                        // handlers later compare with to tell groups apart from concrete ports.
                        PortTV.Nodes.Add(PortSt[i]);
                        if (pnpDecision == "true")
                        {
                            // The case labels compare the PortSt position i with PDLink values, so
                            // the PDLink numbering must equal the order of the Port strings in
                            // settings.
                            switch (i)
                            {
                                // For plug-and-play models the USB group gets no children;
                                // PortTV_MouseDown and PortTV_KeyUp then set the fixed name
                                // "USB001" for the group itself.
                                case (int)PDLink.USB:
                                    break;
                                case (int)PDLink.PARA:
                                    // setSel_Port adds the registry port names that contain the
                                    // given text, so "LPT" lists entries such as LPT1:.
                                    setSel_Port(j, "LPT");
                                    break;
                                case (int)PDLink.SERI:
                                    setSel_Port(j, "COM");
                                    break;
                                case (int)PDLink.WINTCP:
                                    // LANSoft picks the child of the network group. 0 adds the
                                    // placeholder "LAN:", 1 adds InstallSt[8] plus the ports
                                    // registered for the port monitor, and 2 adds InstallSt[13].
                                    if (LANSoft == 0)
                                    {
                                        PortTV.Nodes[j].Nodes.Add("LAN:");
                                    }
                                    else if (LANSoft == 1)
                                    {
                                        PortTV.Nodes[j].Nodes.Add(InstallSt[8]);
                                        setLANPort(j);
                                    }
                                    else if (LANSoft == 2)
                                    {
                                        PortTV.Nodes[j].Nodes.Add(InstallSt[13]);
                                    }
                                    break;
                                default: break;
                            }
                        }
                        else
                        {
                            switch (i)
                            {
                                case (int)PDLink.USB:
                                    // Without plug-and-play, the USB group lists the spooler's USB
                                    // ports as children instead of using a fixed name.
                                    setUSBPort(j);
                                    break;
                                case (int)PDLink.PARA:
                                    setSel_Port(j, "LPT");
                                    break;
                                case (int)PDLink.SERI:
                                    setSel_Port(j, "COM");
                                    break;
                                case (int)PDLink.WINTCP:
                                    if (LANSoft == 0)
                                    {
                                        PortTV.Nodes[j].Nodes.Add("LAN:");
                                    }
                                    else if (LANSoft == 1)
                                    {
                                        PortTV.Nodes[j].Nodes.Add(InstallSt[8]);
                                        setLANPort(j);
                                    }
                                    else if (LANSoft == 2)
                                    {
                                        PortTV.Nodes[j].Nodes.Add(InstallSt[13]);
                                    }
                                    break;
                            }
                        }

                        // j advances only after a match, so it also counts the groups that have
                        // been added.
                        j++;
                    }

                    // The loop stops as soon as every listed port is placed; without this break,
                    // getPort[j] would read past the end.
                    if (j >= getPort.Length)
                    {
                        break;
                    }
                }
            }

            PortTV.Refresh();
            // When no group was added, the model has no known port, and ErrorSt[8] replaces the
            // usual instruction.
            if (j == 0)
            {
                ExplainText2.Text = ErrorSt[8];
            }
            else
            {
                ExplainText2.Text = InstallSt[1];
            }
        }

        //* ソフト名と説明の配列を返す
        private String[,] getSoft(int id)
        {
            // There are ten rows, one per install checkbox. Column 0 holds the package name and
            // column 1 its explanation. Rows left null mark the end of the list for
            // InstSelect_Update.
            String[,] InsSoft = new String[10, 2];
            // chkNumin is the cursor into data.Software, and j is the next free row of the result.
            int chkNumin = 0;
            int j = 0;
            Xmldata data = (Xmldata)XmlArray[id];

            String[] confSoft = data.Software;

            // A model without packages gives null, which InstSelect_Update treats as nothing to
            // install.
            if (confSoft.Length == 0)
            {
                return null;
            }
            // Example: with InstSelectSt = [A, B, C], explanations for all three and Software =
            // [A, C], row 0 is A and row 1 is C, and rows 2 to 9 stay null.
            for (int i = 0; i < InstSelectSt.Length; i++)
            {
                // This is the same ordered match as for ports: data.Software must follow
                // InstSelectSt order, or the later entries are never reached.
                if (confSoft[chkNumin].CompareTo(InstSelectSt[i]) == 0)
                {
                    InsSoft[j, 0] = InstSelectSt[i];

                    // The row index advances only when SoftExplainSt has an entry at the same
                    // position. A match without an explanation is overwritten by the next match.
                    if (i < SoftExplainSt.Length)
                    {
                        InsSoft[j++, 1] = SoftExplainSt[i];
                    }

                    // Once the last configured package has matched, the rows are returned at once
                    // and the remaining InstSelectSt entries are not examined.
                    if ((chkNumin + 1) < confSoft.Length)
                    {
                        chkNumin++;
                    }
                    else
                    {
                        return InsSoft;
                    }
                }
            }

            // Reached when InstSelectSt runs out before every configured package matched; the
            // unmatched packages are left out.
            return InsSoft;
        }

        //* 選択ソフトの表示・テキストを更新する
        private void InstSelect_Update(int id)
        {
            int i;
            int j;

            // sofin is null when the model lists no packages, which leads to the all-hidden branch
            // at the end.
            String[,] sofin = getSoft(id);
            // A new list on each call. The checkbox order here is the row order used by the
            // install scan and by the model's path arrays.
            InsCBArray = new ArrayList();
            // Each explanation box pairs with the checkbox at the same index.
            ArrayList InsTBArray = new ArrayList();

            // LANSoft is rebuilt from scratch here. PortSelect_Update reads it, so the port tree
            // is built after this method.
            LANSoft = 0;

            InsCBArray.Add(InstallCB1);
            InsCBArray.Add(InstallCB2);
            InsCBArray.Add(InstallCB3);
            InsCBArray.Add(InstallCB4);
            InsCBArray.Add(InstallCB5);
            InsCBArray.Add(InstallCB6);
            InsCBArray.Add(InstallCB7);
            InsCBArray.Add(InstallCB8);
            InsCBArray.Add(InstallCB9);
            InsCBArray.Add(InstallCB10);

            InsTBArray.Add(InstallTB1);
            InsTBArray.Add(InstallTB2);
            InsTBArray.Add(InstallTB3);
            InsTBArray.Add(InstallTB4);
            InsTBArray.Add(InstallTB5);
            InsTBArray.Add(InstallTB6);
            InsTBArray.Add(InstallTB7);
            InsTBArray.Add(InstallTB8);
            InsTBArray.Add(InstallTB9);
            InsTBArray.Add(InstallTB10);

            // Detail becomes visible only when a USB installer row appears.
            DetailButton.Visible = false;

            // The spooler state is read once, when the rows are built; a later change shows only
            // after the model is selected again.
            ServiceController sc = new ServiceController("spooler");

            j = 0;
            // j indexes sofin and advances by one for each recognised package name.
            if ((InsCBArray.Count > 0) && (sofin != null))
            {
                for (i = 0; i < InsCBArray.Count; i++)
                {
                    ((CheckBox)InsCBArray[i]).Text = sofin[j, 0];
                    ((TextBox)InsTBArray[i]).Text = sofin[j, 1];

                    ((CheckBox)InsCBArray[i]).Checked = false;
                    ((CheckBox)InsCBArray[i]).Visible = true;
                    ((TextBox)InsTBArray[i]).Visible = true;

                    // A null name marks the end of the packages. The current row and all rows
                    // after it are hidden, and the method returns.
                    if (sofin[j, 0] != null)
                    {

                        if (sofin[j, 0].CompareTo(InstSelectSt[0]) == 0)                //InstSelectSt[0]にUSB Installerが
                        {
                            // The USB installer can only be ticked while the print spooler service
                            // is running. Otherwise it, the port tree and the Detail button stay
                            // disabled.
                            if (sc.Status == ServiceControllerStatus.Running)
                            {
                                ((CheckBox)InsCBArray[i]).Checked = true;
                                ((CheckBox)InsCBArray[i]).Enabled = true;

                                PortTV.Enabled = true;
                                // Next is enabled here because the USB installer starts ticked,
                                // which gives the install something to do.
                                NextButton.Enabled = true;
                                DetailButton.Enabled = true;
                                DetailButton.Visible = true;
                                ((TextBox)InsTBArray[i]).Enabled = true;
                            }
                            else
                            {
                                ((CheckBox)InsCBArray[i]).Checked = false;
                                ((CheckBox)InsCBArray[i]).Enabled = false;

                                PortTV.Enabled = false;
                                DetailButton.Enabled = false;
                                DetailButton.Visible = true;
                                ((TextBox)InsTBArray[i]).Enabled = false;
                            }
                            j++;
                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[1]) == 0)           //InstSelectSt[1]にAdobe Aero Readerが    
                        {
                            // These two packages are pre-ticked only when they are the first row;
                            // further down they start unticked.
                            if (i == 0)
                            {
                                ((CheckBox)InsCBArray[i]).Checked = true;
                                // When one of these packages leads the list, no port is needed, so
                                // the tree is disabled and Next enabled.
                                PortTV.Enabled = false;
                                NextButton.Enabled = true;
                            }
                            else
                            {
                                ((CheckBox)InsCBArray[i]).Checked = false;
                            }
                            j++;

                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[2]) == 0)           //InstSelectSt[2]にOffice Professionakが    
                        {
                            if (i == 0)
                            {
                                ((CheckBox)InsCBArray[i]).Checked = true;
                                PortTV.Enabled = false;
                                NextButton.Enabled = true;
                            }
                            else
                            {
                                ((CheckBox)InsCBArray[i]).Checked = false;
                            }
                            j++;

                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[3]) == 0)           //InstSelectSt[3]にDtCommunivatorが    
                        {
                            ((CheckBox)InsCBArray[i]).Checked = true;
                            // This package starts ticked in any row; in row 0 it also disables the
                            // tree and enables Next.
                            if (i == 0)
                            {
                                PortTV.Enabled = false;
                                NextButton.Enabled = true;
                            }
                            j++;
                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[4]) == 0)           //InstSelectSt[4]にImagePrint for Windowsが    
                        {
                            ((CheckBox)InsCBArray[i]).Checked = true;

                            // Like the row above, this package starts ticked wherever it appears.
                            if (i == 0)
                            {
                                PortTV.Enabled = false;
                                NextButton.Enabled = true;
                            }
                            j++;
                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[5]) == 0)           //InstSelectSt[5] (LAN)Installer  
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                            ((CheckBox)InsCBArray[i]).Text += " - " + PortSt[(int)PDLink.WINTCP];
                            // The name gets " - " and the network group name appended. This is why
                            // the install scan and the change handler compare LAN rows with
                            // StartsWith instead of equality.
                            if (i == 0)
                            {
                                PortTV.Enabled = false;
                            }
                            j++;
                            // LANSoft 1 makes the network group list InstallSt[8] and the ports
                            // registered with the port monitor.
                            LANSoft = 1;
                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[6]) == 0)           //InstSelectSt[6] (LAN)PrPortManager  
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                            ((CheckBox)InsCBArray[i]).Text += " - " + PortSt[(int)PDLink.WINTCP];
                            if (i == 0)
                            {
                                PortTV.Enabled = false;
                            }
                            j++;
                            LANSoft = 1;
                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[7]) == 0)           //InstSelectSt[7] (LAN)PrPrtMesseng
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                            ((CheckBox)InsCBArray[i]).Text += " - " + PortSt[(int)PDLink.WINTCP];
                            if (i == 0)
                            {
                                PortTV.Enabled = false;
                            }
                            j++;
                            LANSoft = 1;
                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[9]) == 0)           //InstSelectSt[9]に[FP-Printer Utility][DTP Utility]が() 
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                            ((CheckBox)InsCBArray[i]).Visible = true;
                            ((TextBox)InsTBArray[i]).Visible = true;
                            // The utility row starts unticked and leaves LANSoft unchanged.
                            if (i == 0)
                            {
                                PortTV.Enabled = false;
                            }
                            j++;
                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[8]) == 0)           //InstSelectSt[8]に[PRLN1 Driver Manager]が()
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                            ((CheckBox)InsCBArray[i]).Visible = true;
                            ((TextBox)InsTBArray[i]).Visible = true;

                            if (i == 0)
                            {
                                PortTV.Enabled = false;
                                NextButton.Enabled = true;
                            }
                            j++;
                            // LANSoft 2 makes the network group show the single InstallSt[13]
                            // entry. The last matching row wins, so this overrides a 1 set by an
                            // earlier LAN row.
                            LANSoft = 2;
                        }
                        else if (sofin[j, 0].CompareTo(InstSelectSt[10]) == 0)           //InstSelectSt[10]にEX プリンタドライバが()
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                            ((CheckBox)InsCBArray[i]).Visible = false;
                            ((TextBox)InsTBArray[i]).Visible = false;

                            // The EX driver row stays hidden and unticked, but in row 0 it still
                            // enables Next.
                            if (i == 0)
                            {
                                PortTV.Enabled = false;
                                NextButton.Enabled = true;
                            }
                            j++;
                            LANSoft = 2;
                        }

                        ((CheckBox)InsCBArray[i]).CheckedChanged += new EventHandler(InsCBArray_CheckedChanged);
                    }
                    else
                    {
                        // 残りの項目を非表示にする
                        for (; i < InsCBArray.Count; i++)
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                            ((CheckBox)InsCBArray[i]).Visible = false;
                            ((TextBox)InsTBArray[i]).Visible = false;
                        }
                        // Returning here skips the else branch, so ErrorSt[5] appears only when
                        // there are no packages at all.
                        return;
                    }
                }
            }
            else
            {
                // No packages: every row is hidden, the tree and Next are disabled, and ErrorSt[5]
                // explains why.
                for (i = 0; i < InsCBArray.Count; i++)
                {
                    ((CheckBox)InsCBArray[i]).Checked = false;
                    ((CheckBox)InsCBArray[i]).Visible = false;
                    ((TextBox)InsTBArray[i]).Visible = false;
                }
                PortTV.Enabled = false;
                NextButton.Enabled = false;
                ExplainText2.Text = ErrorSt[5];
            }
        }

        //* [イベント] インストール選択の種類：スイッチを切り替えた
        private void InsCBArray_CheckedChanged(object sender, EventArgs e)
        {
            int i;
            // chkCnt counts the ticked rows at the moment this event runs, including the sender's
            // new state.
            int chkCnt = 0;

            for (i = 0; i < InsCBArray.Count; i++)
            {
                if (((CheckBox)InsCBArray[i]).Checked)
                {
                    chkCnt++;
                }
            }

            // The branches act on the sender's new state and find the other rows by their texts,
            // not by fixed positions.
            if (((CheckBox)sender).Checked == false)
            {
                // Without the USB installer no port is needed, so the tree and Detail are
                // disabled.
                if (((CheckBox)sender).Text.CompareTo(InstSelectSt[0]) == 0)
                {
                    PortTV.Enabled = false;
                    DetailButton.Enabled = false;
                    // After unticking the USB installer, Next is enabled only if some other row is
                    // ticked; otherwise Next is left as it was.
                    if (chkCnt > 0)
                    {
                        NextButton.Enabled = true;
                    }
                }
                else if (((CheckBox)sender).Text.StartsWith(InstSelectSt[5]))
                {
                    // FileDriverを解除したら、(LAN)PrPortManagerを解除する
                    for (i = 0; i < InsCBArray.Count; i++)
                    {
                        // Unticking the InstSelectSt[5] row also unticks the InstSelectSt[6] rows
                        // it forced on and unlocks them.
                        if (((CheckBox)InsCBArray[i]).Text.StartsWith(InstSelectSt[6]))
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                            ((CheckBox)InsCBArray[i]).Enabled = true;
                        }
                    }
                }
            }
            else
            {
                // Ticking another package while the USB installer in row 0 is off still allows
                // Next.
                if ((((CheckBox)InsCBArray[0]).Checked == false) && (((CheckBox)InsCBArray[0]).Text.CompareTo(InstSelectSt[0]) == 0))
                {
                    // Next can go off when the USB installer in row 0 is unticked, so it is
                    // switched back on here.
                    NextButton.Enabled = true;
                }

                if (((CheckBox)sender).Text.CompareTo(InstSelectSt[0]) == 0)
                {
                    PortTV.Enabled = true;
                    DetailButton.Enabled = true;
                    // The USB installer and the InstSelectSt[1] package exclude each other, but
                    // only when they sit in rows 0 and 1.
                    if (((CheckBox)InsCBArray[1]).Text.CompareTo(InstSelectSt[1]) == 0)	// Acrobtatの有無
                    {
                        ((CheckBox)InsCBArray[1]).Checked = false;
                    }
                }
                else if (((CheckBox)sender).Text.CompareTo(InstSelectSt[1]) == 0)	//((0)にAdobe Acrobatが
                {
                    // The exclusion works in both directions: ticking the InstSelectSt[1] package
                    // unticks the USB installer, but only when it is in row 0.
                    if (((CheckBox)InsCBArray[0]).Text.CompareTo(InstSelectSt[0]) == 0)	// USB Installの自動ポート有無
                    {
                        ((CheckBox)InsCBArray[0]).Checked = false;
                    }
                    // The InstSelectSt[1] package also unticks InstSelectSt[3] and
                    // InstSelectSt[4]; the scan stops at the first InstSelectSt[4] row.
                    for (i = 0; i < InsCBArray.Count; i++)
                    {
                        if (((CheckBox)InsCBArray[i]).Text.CompareTo(InstSelectSt[3]) == 0)	// DtComunicatorの有無
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                        }
                        else if (((CheckBox)InsCBArray[i]).Text.CompareTo(InstSelectSt[4]) == 0)	// ImagePrintの有無
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                            break;
                        }
                    }
                }
                else if (((CheckBox)sender).Text.CompareTo(InstSelectSt[3]) == 0)	//(3)にDTC Driverが
                {
                    for (i = 0; i < InsCBArray.Count; i++)
                    {
                        // Ticking the InstSelectSt[3] package unticks every InstSelectSt[1] row,
                        // the reverse of the rule above.
                        if (((CheckBox)InsCBArray[i]).Text.CompareTo(InstSelectSt[1]) == 0)	// Acrobatの有無
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                        }
                    }
                }
                else if (((CheckBox)sender).Text.CompareTo(InstSelectSt[4]) == 0)	//(4)にImagePrint
                {
                    // InstSelectSt[4] excludes InstSelectSt[1] in the same way.
                    for (i = 0; i < InsCBArray.Count; i++)
                    {
                        if (((CheckBox)InsCBArray[i]).Text.CompareTo(InstSelectSt[1]) == 0)	// Acrobatの有無
                        {
                            ((CheckBox)InsCBArray[i]).Checked = false;
                        }
                    }
                }
                else if (((CheckBox)sender).Text.StartsWith(InstSelectSt[5]))	//(5)(LAN)PrPortMessenger
                {
                    // PortMessegerを選択したら、FileDriverを選択する
                    for (i = 0; i < InsCBArray.Count; i++)
                    {
                        // Ticking the InstSelectSt[5] package forces the InstSelectSt[6] rows on
                        // and locks them, so they are installed together.
                        if (((CheckBox)InsCBArray[i]).Text.StartsWith(InstSelectSt[6]))	//(6)(LAN)PrPortManager
                        {
                            ((CheckBox)InsCBArray[i]).Checked = true;
                            ((CheckBox)InsCBArray[i]).Enabled = false;
                        }
                    }
                }
            }

            // chkCnt is counted before the cascading changes above, which raise this handler again
            // for the boxes they change.
            instCount = chkCnt;
        }

        //* [イベント] プリンター選択の種類：コンボボックスで変更された
        private void PrinterNameCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is -1 while the list is emptied or refilled.
            if (PrinterNameCB.SelectedIndex != -1)
            {
                int getSel = PrinterNameCB.SelectedIndex;
                // PDid follows every valid selection, on the install screen and on the manual
                // screen alike.
                PDid = getSel;

                if (Title.Text.CompareTo(InstallSt[0]) == 0)	// インストールの画面だったら
                {
                    // The packages go first: they decide LANSoft, which the port tree reads.
                    InstSelect_Update(getSel);
                    PortSelect_Update(getSel);
                    // The port tree was just rebuilt, so any earlier port choice no longer
                    // applies.
                    portName = null;
                }
                else if (Title.Text.CompareTo(TitleSt[2]) == 0) // マニュアルの画面だったら
                {
                    // Next stays off until Manu_Update selects a manual for the new model.
                    NextButton.Enabled = false;
                    Manu_Update(getSel);
                }
            }
        }

        //* [イベント] マウスがポートの一覧へ侵入した
        private void PortTV_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown fires before the TreeView moves its selection, so the node under the
            // pointer is selected here first. A click on empty space keeps the chosen node, so
            // the tree still shows the port that portName holds.
            PortTV.SelectedNode = PortTV.GetNodeAt(e.X, e.Y) ?? PortTV.SelectedNode;
            NowNode = PortTV.SelectedNode;

            int getSel = PrinterNameCB.SelectedIndex;
            Xmldata data = (Xmldata)XmlArray[getSel];
            // pnpDecision is refreshed from the selected model before a group click is judged.
            pnpDecision = data.PnpInst;

            if (PortTV.SelectedNode != null)
            {
                String getPort = PortTV.SelectedNode.Text;
                for (int i = 0; i < PortSt.Length; i++)
                {
                    // Choosing a group node clears portName and leaves NextButton as it was. Only
                    // a child node sets a real port, except for the fixed "USB001" of
                    // plug-and-play models.
                    if (getPort.CompareTo(PortSt[i]) == 0)
                    {
                        // Example: for a plug-and-play model, a click on the USB group sets
                        // portName to "USB001", while a click on the LPT group leaves portName
                        // null.
                        portName = null;
                        if (pnpDecision == "true")
                        {
                            if (getPort.CompareTo(PortSt[(int)PDLink.USB]) == 0)
                            {
                                portName = "USB001";
                                return;
                            }
                            else if (getPort.CompareTo(PortSt[(int)PDLink.PARA]) == 0)
                            {
                                return;
                            }
                            else if (getPort.CompareTo(PortSt[(int)PDLink.SERI]) == 0)
                            {
                                return;
                            }
                            else if (getPort.CompareTo(PortSt[(int)PDLink.WINTCP]) == 0)
                            {
                                return;
                            }
                        }
                        return;
                    }
                }

                // Any node whose text matches no PortSt entry is a concrete port, so its text
                // becomes portName and Next is enabled.
                NextButton.Enabled = true;
                portName = PortTV.SelectedNode.Text;
            }
        }

        //* [イベント] ポートの一覧の階層が開かれた
        private void PortTV_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // The selected node, not the node given in e, is examined; nothing happens unless it
            // is a group that has children.
            if (PortTV.SelectedNode != null)
            {
                String getPort = PortTV.SelectedNode.Text;
                for (int i = 0; i < PortSt.Length; i++)
                {
                    if (getPort.CompareTo(PortSt[i]) == 0)
                    {
                        // Expanding a group with children auto-selects one, so a port is chosen
                        // without a further click.
                        if (PortTV.SelectedNode.GetNodeCount(true) > 0)
                        {
                            NextButton.Enabled = true;
                            // This compares the literal "USB" rather than PortSt, so the
                            // last-child rule applies only where the localized USB group is named
                            // exactly "USB".
                            if (getPort.CompareTo("USB") == 0)
                            {
                                // On the USB group the last child, the last port in sort order, is
                                // chosen; other groups take their first child.
                                PortTV.SelectedNode = PortTV.SelectedNode.LastNode;
                            }
                            else
                            {
                                PortTV.SelectedNode = PortTV.SelectedNode.FirstNode;
                            }

                            portName = PortTV.SelectedNode.Text;
                            return;
                        }
                    }
                }
            }
        }

        //* [イベント] 上下左右キーが押され、ポートの一覧の階層が開かれた
        private void PortTV_KeyUp(object sender, KeyEventArgs e)
        {
            // Same rules as PortTV_MouseDown, applied after keyboard navigation. A node must
            // already be selected.
            String getPort = PortTV.SelectedNode.Text;
            for (int i = 0; i < PortSt.Length; i++)
            {
                if (getPort.CompareTo(PortSt[i]) == 0)
                {
                    portName = null;
                    // Unlike the mouse handler, this does not read pnpDecision again; it keeps the
                    // value from the last tree build or mouse press.
                    if (pnpDecision == "true")
                    {
                        if (getPort.CompareTo(PortSt[(int)PDLink.USB]) == 0)
                        {
                            portName = "USB001";
                            return;
                        }
                        else if (getPort.CompareTo(PortSt[(int)PDLink.PARA]) == 0)
                        {
                            return;
                        }
                        else if (getPort.CompareTo(PortSt[(int)PDLink.SERI]) == 0)
                        {
                            return;
                        }
                        else if (getPort.CompareTo(PortSt[(int)PDLink.WINTCP]) == 0)
                        {
                            return;
                        }
                    }
                    return;
                }
            }

            NextButton.Enabled = true;
            portName = PortTV.SelectedNode.Text;
        }

        //* マニュアルの一覧を設定する
        private void Manu_Update(int id)
        {
            int j = 0;
            int i;
            // Clearing drops the selection. A selection event raised with index -1 leaves
            // ManualPath alone.
            ManualLBox.Items.Clear();
            // ManuSt[0] is the explanation text and ManuSt[1] the Next caption, so manual names
            // start at index 2. data.Manual must follow ManuSt order.
            for (i = 2; i < ManuSt.Length; i++)
            {
                Xmldata data = (Xmldata)XmlArray[id];

                String[] manudata = data.Manual;
                if (manudata.Length != 0)
                {
                    // Example: with ManuSt = [text, caption, M1, M2, M3] and Manual = [M1, M3],
                    // the list shows M1 and M3.
                    if (manudata[j].CompareTo(ManuSt[i]) == 0)
                    {
                        ManualLBox.Items.Add(ManuSt[i]);
                        j++;
                    }

                    if (j >= manudata.Length)
                    {
                        break;
                    }
                }
            }
            // With no matching manual, Next stays disabled and ErrorSt[9] is shown.
            if (j == 0)
            {
                ExplainText2.Text = ErrorSt[9];
            }
            else
            {
                // Selecting the first row raises SelectedIndexChanged, which sets ManualPath and
                // enables Next.
                ManualLBox.SetSelected(0, true);
                ExplainText2.Text = ManuSt[0];
            }
            ManualLBox.Refresh();
        }

        //* [イベント] マニュアルの一覧が変更された
        private void ManualLBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Without a selected model, the list index cannot be mapped to a path, so nothing
            // changes.
            if (PrinterNameCB.SelectedIndex != -1)
            {
                int getSel = PrinterNameCB.SelectedIndex;
                int selCnt = ManualLBox.SelectedIndex;
                Xmldata data = (Xmldata)XmlArray[getSel];

                String[] manuPath = data.ManuFilePath;
                if (selCnt >= 0)
                {
                    NextButton.Enabled = true;
                    // The list row k maps to ManuFilePath[k], so ManuFilePath must list paths in
                    // the same order as the matched manuals.
                    ManualPath = manuPath[selCnt];
                }
            }
        }

        //* ポートの一覧を設定する
        private void setSel_Port(int nodeid, string PortName)
        {
            RegistryKey isKey;

            // Value names under this key are port names such as "LPT1:" or "COM1:". The match is a
            // substring test on "LPT" or "COM".
            isKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\Ports\\", false);

            // Only value names are read; the values themselves are not needed to fill the tree.
            string[] StringValues = isKey.GetValueNames();
            // The default string sort puts "COM10:" before "COM2:".
            Array.Sort<string>(StringValues);
            foreach (string pname in StringValues)
            {

                // The test is case-sensitive and matches anywhere in the name, so any value name
                // that contains "LPT" or "COM" is listed.
                if (pname.IndexOf(PortName) >= 0)
                {
                    PortTV.Nodes[nodeid].Nodes.Add(pname);
                }
            }

            isKey.Close();
        }

        //* USBポートリストを作る
        private void setUSBPort(int nodeid)
        {
            int i;
            // USB port names are collected first so they can be sorted before they are added.
            ArrayList sportArray = new ArrayList();

            // 必要なバッファサイズの取得
            EnumPorts(null, 1, IntPtr.Zero, 0, out pcbNeeded, out pcReturned);
            // EnumPorts is called twice: the first call, with a zero-size buffer, only reports the
            // size needed in pcbNeeded. The second call fills the buffer with pcReturned
            // PORT_INFO_1 records, followed by the strings they point to.
            outb = Marshal.AllocHGlobal(pcbNeeded + 1);
            // ポートの列挙
            EnumPorts(null, 1, outb, pcbNeeded, out pcbNeeded, out pcReturned);
            // pcReturned comes from the second call, so the array length always matches the
            // records actually written.
            PORT_INFO_1[] pinfo1 = new PORT_INFO_1[pcReturned]; // ポート情報

            IntPtr bp = outb;
            for (i = 0; i < pcReturned; i++)
            {
                pinfo1[i] = (PORT_INFO_1)Marshal.PtrToStructure(bp, typeof(PORT_INFO_1));
                // Each record holds one string pointer, so the step is 4 bytes in a 32-bit process
                // and 8 in a 64-bit one. ToInt64 keeps the address arithmetic valid in both.
                bp = new IntPtr(bp.ToInt64() + Marshal.SizeOf(typeof(PORT_INFO_1)));

                // A record without a name is skipped.
                if (pinfo1[i].pName != null)
                {
                    // Only names starting with "USB", such as USB001, are kept for the USB group.
                    if (pinfo1[i].pName.StartsWith("USB"))
                    {
                        sportArray.Add(pinfo1[i].pName);
                    }
                }
            }

            String[] sport = (string[])sportArray.ToArray(typeof(string));
            // A string sort; names of equal length, such as USB001 and USB002, come out in numeric
            // order.
            Array.Sort(sport);
            for (i = 0; i < sport.Length; i++)
            {
                PortTV.Nodes[nodeid].Nodes.Add(sport[i]);
            }

            // The buffer is allocated fresh on every call and freed here, so outb does not outlive
            // one enumeration.
            Marshal.FreeHGlobal(outb);
        }

        //* LANポートリストを作る
        private void setLANPort(int nodeid)
        {
            RegistryKey isKey;

            // Each subkey under Ports is one port registered with this monitor. If any level is
            // missing, the group keeps only the entry already added.
            isKey = Registry.LocalMachine.OpenSubKey("SYSTEM").OpenSubKey("CurrentControlSet").OpenSubKey("Control").OpenSubKey("Print").OpenSubKey("Monitors");
            if (isKey != null)
            {
                isKey = isKey.OpenSubKey("PR-PortManager Port");
                if (isKey != null)
                {
                    isKey = isKey.OpenSubKey("Ports");
                    if (isKey != null)
                    {
                        // Each subkey name becomes a child of the network group, after the
                        // InstallSt[8] entry that PortSelect_Update added.
                        foreach (string pname in isKey.GetSubKeyNames())
                        {
                            PortTV.Nodes[nodeid].Nodes.Add(pname);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bound to CanButton; cancelling from any screen returns to the start screen.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            Main_Load(sender, e);
        }

        /// <summary>
        /// A double-click acts as Next, which opens the selected manual.
        /// </summary>
        private void ManualLBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            NextButton.PerformClick();
        }

        //* ディレクトリが見つかりませんでしたエラー
        private DialogResult ErrorMsg(String msg)
        {
            DialogResult dr;
            // Every warning in this file goes through here, so the right-to-left choice is made in
            // one place; the callers ignore the returned result.
            if (Culture.StartsWith("ar"))
            {
                dr = MessageBox.Show(msg, TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            }
            else
            {
                dr = MessageBox.Show(msg, TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return dr;
        }

        //* [イベント] マニュアルのリストボックスでキーを押した
        private void ManualLBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key press in the list, including letters, acts as Next.
            NextButton.PerformClick();
        }

        //* 64bitチェック:32bitOSと64bitOSで処理を分ける
        private bool Is64bitOS()
        {
            // Platforms other than Windows NT count as 32-bit.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // The machine-level variable shows the OS architecture even when a 32-bit process
                // runs under WOW64, where the process-level value reads "x86". A missing variable
                // counts as 32-bit.
                String env = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE",
                                               EnvironmentVariableTarget.Machine);
                if (env == null || env == "x86")
                    return false;
                else
                    return true;
            }
            else

                return false;
        }

        //* [イベント] 詳細ボタンを押した
        private void DetailButton_Click(object sender, EventArgs e)
        {
            // The dialog gets the selected model's details through SendData before it opens, and
            // its result replaces SendData afterwards.
            Detail DetailBox = new Detail();
            DetailBox.StartPosition = FormStartPosition.CenterParent;
            SendData = (DetailData)DetailArray[PDid];
            DetailBox.ShowDialog(this);
            // SettingData replaces SendData however the dialog was closed; what it holds then
            // depends on Detail.
            SendData = DetailBox.SettingData;
        }

        //* LANソフトのインストールパスを取得する
        private String LAN_Install_Conf(String Name)
        {
            RegistryKey isKey;
            String keyStr, keyValue;

            // Under the Uninstall key each installed product has a subkey, and its InstallLocation
            // value is the folder read below.
            keyStr = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";

            // Any other Name leaves the key at the Uninstall root, which has no InstallLocation
            // value, so null is returned.
            if (Name.CompareTo(InstSelectSt[6]) == 0)	// PrPortManagerの場合
            {
                keyStr += "PR-PortManager";
            }
            else if (Name.CompareTo(InstSelectSt[7]) == 0)	// PrPrtMessengerの場合
            {
                keyStr += "PRLN1 AdminManager";
            }
            keyValue = "InstallLocation";
            // When this process runs as 32-bit on 64-bit Windows, the read goes to the 32-bit
            // registry view.
            isKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyStr, false);

            if (isKey == null)
            {
                // 見つからなかったらレジストリ環境が違うので無視
                return null;

            }

            // Returns null when the value is absent; the caller then falls back to
            // PrPortInstallerPath.
            String foundPos = (String)isKey.GetValue(keyValue, null);
            // The key is closed before the value is returned, since the string is already read.
            isKey.Close();

            return foundPos;
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox Title;
        private System.Windows.Forms.PictureBox PrinterPicture;
        private System.Windows.Forms.PictureBox LogoPicture;
        private System.Windows.Forms.Button InstallButton;
        private System.Windows.Forms.Button ManualButton;
        private System.Windows.Forms.Button EndButton;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox ExplainText1;
        private System.Windows.Forms.TextBox ExplainText2;
        private System.Windows.Forms.RichTextBox LicenseRichTestB;
        private System.Windows.Forms.CheckBox LicenseCheckB;
        private System.Windows.Forms.TextBox ExplainText3;
        private System.Windows.Forms.Button CanButton;
        private System.Windows.Forms.ComboBox PrinterNameCB;
        private System.Windows.Forms.Label PrNameText;
        private System.Windows.Forms.Panel InstallPanel1;
        private System.Windows.Forms.TextBox InstallTB1;
        private System.Windows.Forms.CheckBox InstallCB1;
        private System.Windows.Forms.Panel PortPanel1;
        private System.Windows.Forms.TreeView PortTV;
        private System.Windows.Forms.CheckBox InstallCB2;
        private System.Windows.Forms.CheckBox InstallCB5;
        private System.Windows.Forms.CheckBox InstallCB3;
        private System.Windows.Forms.CheckBox InstallCB4;
        private System.Windows.Forms.TextBox InstallTB3;
        private System.Windows.Forms.TextBox InstallTB5;
        private System.Windows.Forms.TextBox InstallTB4;
        private System.Windows.Forms.TextBox InstallTB2;
        private System.Windows.Forms.ListBox ManualLBox;
        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.Button DetailButton;
        private System.Windows.Forms.Label InstallLabel;
        private System.Windows.Forms.Label PortLabel;
        private System.Windows.Forms.TextBox InstallTB7;
        private System.Windows.Forms.CheckBox InstallCB7;
        private System.Windows.Forms.TextBox InstallTB6;
        private System.Windows.Forms.CheckBox InstallCB6;
        private System.Windows.Forms.TextBox InstallTB8;
        private System.Windows.Forms.CheckBox InstallCB8;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.TextBox InstallTB9;
        private System.Windows.Forms.CheckBox InstallCB9;
        private System.Windows.Forms.TextBox InstallTB10;
        private System.Windows.Forms.CheckBox InstallCB10;

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when one exists, then lets the base class dispose
            // the form and its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The install checkboxes start ticked here, but InstSelect_Update sets each one again
        /// before they are shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.Title = new System.Windows.Forms.TextBox();
            this.PrinterPicture = new System.Windows.Forms.PictureBox();
            this.LogoPicture = new System.Windows.Forms.PictureBox();
            this.InstallButton = new System.Windows.Forms.Button();
            this.ManualButton = new System.Windows.Forms.Button();
            this.EndButton = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ExplainText1 = new System.Windows.Forms.TextBox();
            this.ExplainText2 = new System.Windows.Forms.TextBox();
            this.LicenseRichTestB = new System.Windows.Forms.RichTextBox();
            this.LicenseCheckB = new System.Windows.Forms.CheckBox();
            this.ExplainText3 = new System.Windows.Forms.TextBox();
            this.CanButton = new System.Windows.Forms.Button();
            this.PrinterNameCB = new System.Windows.Forms.ComboBox();
            this.PrNameText = new System.Windows.Forms.Label();
            this.InstallPanel1 = new System.Windows.Forms.Panel();
            this.InstallTB10 = new System.Windows.Forms.TextBox();
            this.InstallCB10 = new System.Windows.Forms.CheckBox();
            this.InstallTB9 = new System.Windows.Forms.TextBox();
            this.InstallCB9 = new System.Windows.Forms.CheckBox();
            this.InstallTB8 = new System.Windows.Forms.TextBox();
            this.InstallCB8 = new System.Windows.Forms.CheckBox();
            this.InstallTB7 = new System.Windows.Forms.TextBox();
            this.InstallCB7 = new System.Windows.Forms.CheckBox();
            this.InstallTB6 = new System.Windows.Forms.TextBox();
            this.InstallCB6 = new System.Windows.Forms.CheckBox();
            this.DetailButton = new System.Windows.Forms.Button();
            this.InstallTB3 = new System.Windows.Forms.TextBox();
            this.InstallTB5 = new System.Windows.Forms.TextBox();
            this.InstallTB4 = new System.Windows.Forms.TextBox();
            this.InstallTB2 = new System.Windows.Forms.TextBox();
            this.InstallCB2 = new System.Windows.Forms.CheckBox();
            this.InstallCB5 = new System.Windows.Forms.CheckBox();
            this.InstallCB3 = new System.Windows.Forms.CheckBox();
            this.InstallCB4 = new System.Windows.Forms.CheckBox();
            this.InstallTB1 = new System.Windows.Forms.TextBox();
            this.InstallCB1 = new System.Windows.Forms.CheckBox();
            this.PortPanel1 = new System.Windows.Forms.Panel();
            this.PortTV = new System.Windows.Forms.TreeView();
            this.ManualLBox = new System.Windows.Forms.ListBox();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.InstallLabel = new System.Windows.Forms.Label();
            this.PortLabel = new System.Windows.Forms.Label();
            this.NextButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PrinterPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPicture)).BeginInit();
            this.panel1.SuspendLayout();
            this.InstallPanel1.SuspendLayout();
            this.PortPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.BackColor = System.Drawing.Color.Azure;
            this.Title.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.Title, "Title");
            this.Title.ForeColor = System.Drawing.Color.MidnightBlue;
            this.Title.Name = "Title";
            this.Title.ReadOnly = true;
            this.Title.TabStop = false;
            // 
            // PrinterPicture
            // 
            resources.ApplyResources(this.PrinterPicture, "PrinterPicture");
            this.PrinterPicture.Name = "PrinterPicture";
            this.PrinterPicture.TabStop = false;
            // 
            // LogoPicture
            // 
            resources.ApplyResources(this.LogoPicture, "LogoPicture");
            this.LogoPicture.Name = "LogoPicture";
            this.LogoPicture.TabStop = false;
            this.LogoPicture.Click += new System.EventHandler(this.LogoPicture_Click);
            // 
            // InstallButton
            // 
            this.InstallButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.InstallButton, "InstallButton");
            this.InstallButton.ForeColor = System.Drawing.Color.MidnightBlue;
            this.InstallButton.Name = "InstallButton";
            this.InstallButton.UseVisualStyleBackColor = false;
            this.InstallButton.MouseLeave += new System.EventHandler(this.InstallButton_MouseLeave);
            this.InstallButton.Click += new System.EventHandler(this.InstallButton_Click);
            this.InstallButton.MouseEnter += new System.EventHandler(this.InstallButton_MouseEnter);
            // 
            // ManualButton
            // 
            this.ManualButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.ManualButton, "ManualButton");
            this.ManualButton.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ManualButton.Name = "ManualButton";
            this.ManualButton.UseVisualStyleBackColor = false;
            this.ManualButton.MouseLeave += new System.EventHandler(this.ManualButton_MouseLeave);
            this.ManualButton.Click += new System.EventHandler(this.ManualButton_Click);
            this.ManualButton.MouseEnter += new System.EventHandler(this.ManualButton_MouseEnter);
            // 
            // EndButton
            // 
            this.EndButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.EndButton, "EndButton");
            this.EndButton.ForeColor = System.Drawing.Color.MidnightBlue;
            this.EndButton.Name = "EndButton";
            this.EndButton.UseVisualStyleBackColor = false;
            this.EndButton.MouseLeave += new System.EventHandler(this.EndButton_MouseLeave);
            this.EndButton.Click += new System.EventHandler(this.EndButton_Click);
            this.EndButton.MouseEnter += new System.EventHandler(this.EndButton_MouseEnter);
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.White;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.ForeColor = System.Drawing.Color.MidnightBlue;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.ManualButton);
            this.panel1.Controls.Add(this.EndButton);
            this.panel1.Controls.Add(this.LogoPicture);
            this.panel1.Controls.Add(this.InstallButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ExplainText1
            // 
            this.ExplainText1.BackColor = System.Drawing.Color.Azure;
            this.ExplainText1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ExplainText1, "ExplainText1");
            this.ExplainText1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ExplainText1.Name = "ExplainText1";
            this.ExplainText1.ReadOnly = true;
            this.ExplainText1.TabStop = false;
            // 
            // ExplainText2
            // 
            this.ExplainText2.BackColor = System.Drawing.Color.White;
            this.ExplainText2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ExplainText2, "ExplainText2");
            this.ExplainText2.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ExplainText2.Name = "ExplainText2";
            this.ExplainText2.ReadOnly = true;
            this.ExplainText2.TabStop = false;
            // 
            // LicenseRichTestB
            // 
            this.LicenseRichTestB.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.LicenseRichTestB, "LicenseRichTestB");
            this.LicenseRichTestB.Name = "LicenseRichTestB";
            this.LicenseRichTestB.ReadOnly = true;
            // 
            // LicenseCheckB
            // 
            resources.ApplyResources(this.LicenseCheckB, "LicenseCheckB");
            this.LicenseCheckB.ForeColor = System.Drawing.Color.MidnightBlue;
            this.LicenseCheckB.Name = "LicenseCheckB";
            this.LicenseCheckB.UseVisualStyleBackColor = true;
            this.LicenseCheckB.CheckedChanged += new System.EventHandler(this.LicenseCheckB_CheckedChanged);
            // 
            // ExplainText3
            // 
            this.ExplainText3.BackColor = System.Drawing.Color.Azure;
            this.ExplainText3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ExplainText3, "ExplainText3");
            this.ExplainText3.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ExplainText3.Name = "ExplainText3";
            this.ExplainText3.ReadOnly = true;
            this.ExplainText3.TabStop = false;
            // 
            // CanButton
            // 
            this.CanButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.CanButton, "CanButton");
            this.CanButton.ForeColor = System.Drawing.Color.MidnightBlue;
            this.CanButton.Name = "CanButton";
            this.CanButton.UseVisualStyleBackColor = false;
            this.CanButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // PrinterNameCB
            // 
            this.PrinterNameCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.PrinterNameCB, "PrinterNameCB");
            this.PrinterNameCB.FormattingEnabled = true;
            this.PrinterNameCB.Name = "PrinterNameCB";
            this.PrinterNameCB.SelectedIndexChanged += new System.EventHandler(this.PrinterNameCB_SelectedIndexChanged);
            // 
            // PrNameText
            // 
            resources.ApplyResources(this.PrNameText, "PrNameText");
            this.PrNameText.ForeColor = System.Drawing.Color.MidnightBlue;
            this.PrNameText.Name = "PrNameText";
            // 
            // InstallPanel1
            // 
            resources.ApplyResources(this.InstallPanel1, "InstallPanel1");
            this.InstallPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.InstallPanel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.InstallPanel1.Controls.Add(this.InstallTB10);
            this.InstallPanel1.Controls.Add(this.InstallCB10);
            this.InstallPanel1.Controls.Add(this.InstallTB9);
            this.InstallPanel1.Controls.Add(this.InstallCB9);
            this.InstallPanel1.Controls.Add(this.InstallTB8);
            this.InstallPanel1.Controls.Add(this.InstallCB8);
            this.InstallPanel1.Controls.Add(this.InstallTB7);
            this.InstallPanel1.Controls.Add(this.InstallCB7);
            this.InstallPanel1.Controls.Add(this.InstallTB6);
            this.InstallPanel1.Controls.Add(this.InstallCB6);
            this.InstallPanel1.Controls.Add(this.DetailButton);
            this.InstallPanel1.Controls.Add(this.InstallTB3);
            this.InstallPanel1.Controls.Add(this.InstallTB5);
            this.InstallPanel1.Controls.Add(this.InstallTB4);
            this.InstallPanel1.Controls.Add(this.InstallTB2);
            this.InstallPanel1.Controls.Add(this.InstallCB2);
            this.InstallPanel1.Controls.Add(this.InstallCB5);
            this.InstallPanel1.Controls.Add(this.InstallCB3);
            this.InstallPanel1.Controls.Add(this.InstallCB4);
            this.InstallPanel1.Controls.Add(this.InstallTB1);
            this.InstallPanel1.Controls.Add(this.InstallCB1);
            this.InstallPanel1.Name = "InstallPanel1";
            // 
            // InstallTB10
            // 
            this.InstallTB10.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB10.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB10, "InstallTB10");
            this.InstallTB10.Name = "InstallTB10";
            this.InstallTB10.ReadOnly = true;
            this.InstallTB10.TabStop = false;
            // 
            // InstallCB10
            // 
            resources.ApplyResources(this.InstallCB10, "InstallCB10");
            this.InstallCB10.Checked = true;
            this.InstallCB10.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB10.Name = "InstallCB10";
            this.InstallCB10.UseVisualStyleBackColor = true;
            // 
            // InstallTB9
            // 
            this.InstallTB9.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB9.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB9, "InstallTB9");
            this.InstallTB9.Name = "InstallTB9";
            this.InstallTB9.ReadOnly = true;
            this.InstallTB9.TabStop = false;
            // 
            // InstallCB9
            // 
            resources.ApplyResources(this.InstallCB9, "InstallCB9");
            this.InstallCB9.Checked = true;
            this.InstallCB9.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB9.Name = "InstallCB9";
            this.InstallCB9.UseVisualStyleBackColor = true;
            // 
            // InstallTB8
            // 
            this.InstallTB8.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB8.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB8, "InstallTB8");
            this.InstallTB8.Name = "InstallTB8";
            this.InstallTB8.ReadOnly = true;
            this.InstallTB8.TabStop = false;
            // 
            // InstallCB8
            // 
            resources.ApplyResources(this.InstallCB8, "InstallCB8");
            this.InstallCB8.Checked = true;
            this.InstallCB8.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB8.Name = "InstallCB8";
            this.InstallCB8.UseVisualStyleBackColor = true;
            // 
            // InstallTB7
            // 
            this.InstallTB7.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB7, "InstallTB7");
            this.InstallTB7.Name = "InstallTB7";
            this.InstallTB7.ReadOnly = true;
            this.InstallTB7.TabStop = false;
            // 
            // InstallCB7
            // 
            resources.ApplyResources(this.InstallCB7, "InstallCB7");
            this.InstallCB7.Checked = true;
            this.InstallCB7.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB7.Name = "InstallCB7";
            this.InstallCB7.UseVisualStyleBackColor = true;
            // 
            // InstallTB6
            // 
            this.InstallTB6.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB6, "InstallTB6");
            this.InstallTB6.Name = "InstallTB6";
            this.InstallTB6.ReadOnly = true;
            this.InstallTB6.TabStop = false;
            // 
            // InstallCB6
            // 
            resources.ApplyResources(this.InstallCB6, "InstallCB6");
            this.InstallCB6.Checked = true;
            this.InstallCB6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB6.Name = "InstallCB6";
            this.InstallCB6.UseVisualStyleBackColor = true;
            // 
            // DetailButton
            // 
            this.DetailButton.BackColor = System.Drawing.SystemColors.Control;
            this.DetailButton.ForeColor = System.Drawing.Color.MidnightBlue;
            resources.ApplyResources(this.DetailButton, "DetailButton");
            this.DetailButton.Name = "DetailButton";
            this.DetailButton.UseVisualStyleBackColor = false;
            this.DetailButton.Click += new System.EventHandler(this.DetailButton_Click);
            // 
            // InstallTB3
            // 
            this.InstallTB3.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB3, "InstallTB3");
            this.InstallTB3.Name = "InstallTB3";
            this.InstallTB3.ReadOnly = true;
            this.InstallTB3.TabStop = false;
            // 
            // InstallTB5
            // 
            this.InstallTB5.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB5, "InstallTB5");
            this.InstallTB5.Name = "InstallTB5";
            this.InstallTB5.ReadOnly = true;
            this.InstallTB5.TabStop = false;
            // 
            // InstallTB4
            // 
            this.InstallTB4.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB4, "InstallTB4");
            this.InstallTB4.Name = "InstallTB4";
            this.InstallTB4.ReadOnly = true;
            this.InstallTB4.TabStop = false;
            // 
            // InstallTB2
            // 
            this.InstallTB2.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB2, "InstallTB2");
            this.InstallTB2.Name = "InstallTB2";
            this.InstallTB2.ReadOnly = true;
            this.InstallTB2.TabStop = false;
            // 
            // InstallCB2
            // 
            resources.ApplyResources(this.InstallCB2, "InstallCB2");
            this.InstallCB2.Checked = true;
            this.InstallCB2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB2.Name = "InstallCB2";
            this.InstallCB2.UseVisualStyleBackColor = true;
            // 
            // InstallCB5
            // 
            resources.ApplyResources(this.InstallCB5, "InstallCB5");
            this.InstallCB5.Checked = true;
            this.InstallCB5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB5.Name = "InstallCB5";
            this.InstallCB5.UseVisualStyleBackColor = true;
            // 
            // InstallCB3
            // 
            resources.ApplyResources(this.InstallCB3, "InstallCB3");
            this.InstallCB3.Checked = true;
            this.InstallCB3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB3.Name = "InstallCB3";
            this.InstallCB3.UseVisualStyleBackColor = true;
            // 
            // InstallCB4
            // 
            resources.ApplyResources(this.InstallCB4, "InstallCB4");
            this.InstallCB4.Checked = true;
            this.InstallCB4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB4.Name = "InstallCB4";
            this.InstallCB4.UseVisualStyleBackColor = true;
            // 
            // InstallTB1
            // 
            this.InstallTB1.BackColor = System.Drawing.SystemColors.Window;
            this.InstallTB1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.InstallTB1, "InstallTB1");
            this.InstallTB1.Name = "InstallTB1";
            this.InstallTB1.ReadOnly = true;
            this.InstallTB1.TabStop = false;
            // 
            // InstallCB1
            // 
            resources.ApplyResources(this.InstallCB1, "InstallCB1");
            this.InstallCB1.Checked = true;
            this.InstallCB1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallCB1.Name = "InstallCB1";
            this.InstallCB1.UseVisualStyleBackColor = true;
            // 
            // PortPanel1
            // 
            this.PortPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.PortPanel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PortPanel1.Controls.Add(this.PortTV);
            resources.ApplyResources(this.PortPanel1, "PortPanel1");
            this.PortPanel1.Name = "PortPanel1";
            // 
            // PortTV
            // 
            this.PortTV.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.PortTV, "PortTV");
            this.PortTV.HideSelection = false;
            this.PortTV.Name = "PortTV";
            this.PortTV.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("PortTV.Nodes")))});
            this.PortTV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PortTV_MouseDown);
            this.PortTV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PortTV_KeyUp);
            this.PortTV.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.PortTV_AfterExpand);
            // 
            // ManualLBox
            // 
            resources.ApplyResources(this.ManualLBox, "ManualLBox");
            this.ManualLBox.FormattingEnabled = true;
            this.ManualLBox.Name = "ManualLBox";
            this.ManualLBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ManualLBox_MouseDoubleClick);
            this.ManualLBox.SelectedIndexChanged += new System.EventHandler(this.ManualLBox_SelectedIndexChanged);
            this.ManualLBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ManualLBox_KeyPress);
            // 
            // pictureBoxIcon
            // 
            resources.ApplyResources(this.pictureBoxIcon, "pictureBoxIcon");
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.TabStop = false;
            // 
            // InstallLabel
            // 
            resources.ApplyResources(this.InstallLabel, "InstallLabel");
            this.InstallLabel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.InstallLabel.Name = "InstallLabel";
            // 
            // PortLabel
            // 
            resources.ApplyResources(this.PortLabel, "PortLabel");
            this.PortLabel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.PortLabel.Name = "PortLabel";
            // 
            // NextButton
            // 
            this.NextButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.NextButton, "NextButton");
            this.NextButton.ForeColor = System.Drawing.Color.MidnightBlue;
            this.NextButton.Name = "NextButton";
            this.NextButton.UseVisualStyleBackColor = false;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Azure;
            this.Controls.Add(this.InstallPanel1);
            this.Controls.Add(this.PortLabel);
            this.Controls.Add(this.InstallLabel);
            this.Controls.Add(this.PortPanel1);
            this.Controls.Add(this.PrinterNameCB);
            this.Controls.Add(this.PrNameText);
            this.Controls.Add(this.CanButton);
            this.Controls.Add(this.ExplainText1);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.LicenseCheckB);
            this.Controls.Add(this.LicenseRichTestB);
            this.Controls.Add(this.ExplainText2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PrinterPicture);
            this.Controls.Add(this.ManualLBox);
            this.Controls.Add(this.pictureBoxIcon);
            this.Controls.Add(this.ExplainText3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Load += new System.EventHandler(this.Main_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.PrinterPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPicture)).EndInit();
            this.panel1.ResumeLayout(false);
            this.InstallPanel1.ResumeLayout(false);
            this.InstallPanel1.PerformLayout();
            this.PortPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
