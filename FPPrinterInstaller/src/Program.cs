/*
 * Starts the setup by picking a UI language from the language folders next to the executable and
 * setting the thread culture to it. Only then is Settings created, so its string tables (errors,
 * titles, model data) are read in that culture. Before any window opens, a fixed chain of checks
 * runs, and each one can end Main with a warning or silently: OS version, administrator role, a
 * single running copy through a named mutex, folder path length, forbidden characters in the
 * folder, and presence of model data. When all checks pass, either Main opens directly, or
 * MyApplicationContext runs the language selection window first and then Main on the same message
 * loop.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;

namespace FP_Printer_Installer
{
    public class Program : Form
    {
        /// <summary>
        /// Static, so the mutex and the ownership taken by WaitOne last as long as the process; a
        /// second copy with the same exe name finds it owned and exits.
        /// </summary>
        private static Mutex mutex;

        [DllImport("user32.dll")]
        static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);
        [DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its windows, dialogs and clipboard,
        /// so the entry point is marked STAThread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // SetCompatibleTextRenderingDefault throws if any form has already been created, so
            // both calls come first in Main.
            Application.SetCompatibleTextRenderingDefault(false);

            //取得したフォルダの文字列長チェック(フォルダ*2:¥ >になった分)
            string currentDirePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.StartupPath);
            // StartupPath is the exe's own folder, so two GetDirectoryName calls give its
            // grandparent. For example, C:\Tools\Setup\bin gives C:\Tools, and only that part is
            // measured by the length check below.
            currentDirePath = System.IO.Path.GetDirectoryName(currentDirePath);

            // tmpLanguageMode keeps the last language folder found, selectLanguageMode keeps the
            // last one whose code is a prefix of the UI culture, and tmp_LangFlag records whether
            // any such match happened.
            string tmpLanguageMode = null;
            bool tmp_LangFlag;
            string selectLanguageMode = null;
            Int32 getFolderCount = 0;

            var tmp_StartupFolder = Application.StartupPath;
            tmp_LangFlag = false;

            //現在設定されている言語を取得
            string uiCulture = Convert.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture);

            //open the UIData.xml file
            if (File.Exists(tmp_StartupFolder + "\\th\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "th";
                // StartsWith compares against the culture name, so "th-TH" matches the "th"
                // folder.
                if (uiCulture.StartsWith("th"))
                {
                    selectLanguageMode = "th";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\ko\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "ko";
                if (uiCulture.StartsWith("ko"))
                {
                    selectLanguageMode = "ko";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\zh-TW\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "zh-TW";
                // The full "zh-TW" prefix is needed, because the neutral "zh" would match both
                // Chinese folders.
                if (uiCulture.StartsWith("zh-TW"))
                {
                    selectLanguageMode = "zh-TW";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\zh-CN\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "zh-CN";
                if (uiCulture.StartsWith("zh-CN"))
                {
                    selectLanguageMode = "zh-CN";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\ja\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "ja";
                if (uiCulture.StartsWith("ja"))
                {
                    selectLanguageMode = "ja";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\ar\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "ar";
                if (uiCulture.StartsWith("ar"))
                {
                    selectLanguageMode = "ar";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\pt\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "pt";
                if (uiCulture.StartsWith("pt"))
                {
                    selectLanguageMode = "pt";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\es\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "es";
                if (uiCulture.StartsWith("es"))
                {
                    selectLanguageMode = "es";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\de\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "de";
                if (uiCulture.StartsWith("de"))
                {
                    selectLanguageMode = "de";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\it\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "it";
                if (uiCulture.StartsWith("it"))
                {
                    selectLanguageMode = "it";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\fr\\UIData.xml"))
            {
                getFolderCount++;
                tmpLanguageMode = "fr";
                if (uiCulture.StartsWith("fr"))
                {
                    selectLanguageMode = "fr";
                    tmp_LangFlag = true;
                }
            }
            if (File.Exists(tmp_StartupFolder + "\\en\\UIData.xml"))
            {
                getFolderCount++;
                // English is probed last, so it wins whenever no folder matches. For example, UI
                // culture "de-DE" with only ja and en present selects "en", while "ja-JP" with the
                // same folders selects "ja".
                tmpLanguageMode = "en";
                if (uiCulture.StartsWith("en"))
                {
                    selectLanguageMode = "en";
                    tmp_LangFlag = true;
                }
            }

            // When no present folder matches the UI culture, the last one found is used. With no
            // folder at all, no language strings exist, so the warning is fixed English text.
            if (!tmp_LangFlag)
            {
                if (tmpLanguageMode != null)
                {
                    selectLanguageMode = tmpLanguageMode;
                }
                else
                {
                    // Main returns here before Settings or the mutex is created, so nothing else
                    // has been set up yet.
                    MessageBox.Show("Could not find UIData.xml", "ThermalPrinter Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
            }

            // CreateSpecificCulture turns a neutral code such as "ja" into a specific culture.
            // Both cultures are set before Settings and any form are created.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(selectLanguageMode);
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Settings is read after the culture switch, so Error, DisplayTitle and XmlData come
            // from the selected language. ErrorSt and TitleName are read at fixed positions below
            // (0, 2, 3, 11, 26).
            Settings appSettings = new Settings();
            string[] ErrorSt = appSettings.Error;
            Int32 LanguageIn = appSettings.Language;
            System.Collections.ArrayList alXmlData = appSettings.XmlData;
            string[] TitleName = appSettings.DisplayTitle;

            // Without the WindowsPrincipal policy, CurrentPrincipal is not a WindowsPrincipal and
            // the cast below throws.
            System.Threading.Thread.GetDomain().SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
            System.Security.Principal.WindowsPrincipal prncpl = (System.Security.Principal.WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;

            // Version.ToString gives "major.minor.build.revision", so the check below compares
            // text prefixes, not numbers.
            Version osVersion = Environment.OSVersion.Version;
            string osVersionSt = osVersion.ToString();

            string STR_ExeFileLocation = Application.ExecutablePath;
            string STR_ExeFileName = System.IO.Path.GetFileName(STR_ExeFileLocation);
            STR_ExeFileName = Path.ChangeExtension(STR_ExeFileName, null);
            // The mutex name comes from the exe name, e.g. "Setup.exe" gives "Printer_Setup".
            // Copies with the same file name block each other.
            STR_ExeFileName = "Printer_" + STR_ExeFileName;
            // Creating the mutex does not take it, because initiallyOwned is false. Ownership is
            // only tested later, after the OS and administrator checks have passed.
            mutex = new System.Threading.Mutex(false, STR_ExeFileName);

			// Counted in Shift_JIS bytes, so each full-width character in the path counts as 2
			// toward the limit of 80.
			int byte_count = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(currentDirePath);
		   
            const int MaxFolderPathBytes = 80;  //フォルダパスの最大データ長
			
			//OSバージョンが"4.9"で始まる場合
            if (osVersionSt.StartsWith("4.9"))
            {
                //アラビア語用の表示
                if (selectLanguageMode.StartsWith("ar"))
                {
                    // Every warning here has two forms: the Arabic branch adds RtlReading so the
                    // text reads right to left, and otherwise the two calls are identical.
                    System.Windows.Forms.MessageBox.Show(ErrorSt[0], TitleName[0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RtlReading);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(ErrorSt[0], TitleName[0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
                return;
            }

            //管理者権限以外の場合
            if (!(prncpl.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator)))
            {
                if (selectLanguageMode.StartsWith("ar"))
                {
                    System.Windows.Forms.MessageBox.Show(ErrorSt[11], TitleName[0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RtlReading);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(ErrorSt[11], TitleName[0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
                return;
            }

            //二重起動防止
            if (!mutex.WaitOne(0, false))
            {
                // WaitOne with timeout 0 only tests the mutex and never waits, so a second copy
                // exits at once without any message.
                return;
            }

			//パス長異常
            if (byte_count > MaxFolderPathBytes)
            {
                if (selectLanguageMode.StartsWith("ar"))
                {
                    System.Windows.Forms.MessageBox.Show(ErrorSt[2], TitleName[0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RtlReading);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(ErrorSt[2], TitleName[0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
                Application.Exit();
                return;
            }

            //無効文字をfolder名に含む場合
            if (tmp_StartupFolder.IndexOf("@") >= 0 || tmp_StartupFolder.IndexOf("%") >= 0 || tmp_StartupFolder.IndexOf(";") >= 0)
            {
                // Unlike the length check, this test looks at the full exe folder, so a forbidden
                // character anywhere in it, including its last folder, stops setup.
                if (selectLanguageMode.StartsWith("ar"))
                {
                    MessageBox.Show(ErrorSt[3], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[3], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                return;
            }

            //機種情報がnullの時の動作
            if (alXmlData == null)
            {
                if (selectLanguageMode.StartsWith("ar"))
                {
                    // At this point the mutex is already owned; returning ends the process, and
                    // the ownership ends with it.
                    MessageBox.Show(ErrorSt[26], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(ErrorSt[26], TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                return;
            }

            var LangSelectControl = appSettings.LanguageSelectControl;   //言語選択リソースの読み込み
            // When false, Main opens directly in the language chosen above; otherwise the language
            // selection window comes first.
            if (LangSelectControl == false)
            {
                //メインウィンドウの処理
                Application.Run(new Main());
            }
            else
            {
                //言語選択ウィンドウの表示
                Application.Run(new MyApplicationContext());            //言語選択ウィンドウ
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Program
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "Program";
            this.Load += new System.EventHandler(this.Program_Load);
            this.ResumeLayout(false);

        }

        private void Program_Load(object sender, EventArgs e)
        {
        }
    }

    /// <summary>
    /// Runs LanguageSelect first, then Main, on one message loop. The loop ends when the form held
    /// in MainForm closes.
    /// </summary>
    public class MyApplicationContext : ApplicationContext
    {
        public MyApplicationContext()
        {
            // Closed is hooked before the form becomes MainForm, so the handler runs when the user
            // closes the window.
            var languageSelect = new LanguageSelect();
            languageSelect.Closed += new EventHandler(LanguageSelect_Closed);
            // Application.Run shows the form held in MainForm when the loop starts.
            MainForm = languageSelect;
        }

        /// <summary>
        /// Closed is raised before the window handle is destroyed, so replacing MainForm here keeps
        /// the loop from ending with LanguageSelect. When culture is null, MainForm stays
        /// LanguageSelect and the application exits.
        /// </summary>
        void LanguageSelect_Closed(object sender, EventArgs e)
        {
            // culture is a field on LanguageSelect, read after its window has closed. The cast
            // relies on this handler being attached only to LanguageSelect, as the constructor
            // does.
            string culture = ((LanguageSelect)sender).culture;

            if (culture != null)
            {
                // The culture is set before Main is constructed so that Main picks up the chosen
                // language.
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(culture);
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

                var main = new Main();
                MainForm = main; // 次に表示されるFormクラスに置き換える
                // Assigning MainForm does not display the form, so Show is needed; from here on,
                // the loop ends when Main closes.
                main.Show();
            }
        }
    }
}
