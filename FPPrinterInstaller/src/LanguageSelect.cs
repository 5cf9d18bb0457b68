/*
 * Shows a dialog for picking the UI language and returns the choice in the public culture field.
 * On Load it reads caption and label strings from a Settings object and fills the combo box from a
 * three-row table: folder code, culture prefix and display name. It preselects the entry that
 * matches the current UI culture. It then briefly joins its input thread to the foreground
 * window's thread so that Activate can bring the dialog to the front. OK maps the chosen display
 * name back to a code and closes the form; Cancel closes it without setting culture.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace FP_Printer_Installer
{
    /// <summary>
    /// LanguageSelect の概要の説明です。
    /// </summary>
    public class LanguageSelect : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;       

        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox LanguageCBox;

        /// <summary>
        /// Stays null until OK is clicked, then holds a code from row 0 of LangFolder, such as "ja"
        /// or "zh-TW".
        /// </summary>
        public string culture;

        private string[] TitleName;
        private string[] LanguageSelectSt;

        /// <summary>
        /// These user32 imports are used only at the end of Load to pull the dialog in front of the
        /// foreground window.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);
        [DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageSelect));
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.LanguageCBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.BackColor = System.Drawing.SystemColors.Control;
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton
            // 
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = false;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label1.Name = "label1";
            // 
            // LanguageCBox
            // 
            resources.ApplyResources(this.LanguageCBox, "LanguageCBox");
            this.LanguageCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LanguageCBox.FormattingEnabled = true;
            this.LanguageCBox.Name = "LanguageCBox";
            // 
            // LanguageSelect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Azure;
            this.Controls.Add(this.LanguageCBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanguageSelect";
            this.Load += new System.EventHandler(this.LanguageSelect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// This Settings supplies the title and the LanguageSelect strings read on Load.
        /// </summary>
        Settings appSettings = new Settings();



        public LanguageSelect()
        {
            InitializeComponent();
        }



        private void LanguageSelect_Load(object sender, System.EventArgs e)
        {
            TitleName = appSettings.DisplayTitle;
            LanguageSelectSt = appSettings.LanguageSelect;
            
            //ウィンドウ表示時のアイコン設定
            Icon = Properties.Resources.CD;

            //実行プロファイルフォルダ設定
            string StartupFolder = System.Windows.Forms.Application.StartupPath;

            // The index in LanguageCBox.Items that the next added language will take. It lags
            // behind i whenever a folder is missing.
            int langCount = 0;
            // The combo box is emptied first, so langCount starts in step with Items.
            LanguageCBox.Items.Clear();
            //現在設定されている言語を取得
            string uiCulture = Convert.ToString(Thread.CurrentThread.CurrentUICulture);

            //open the UIData.xml file
            string[,] LangFolder = new string[3, 12] { {"en", "fr", "it", "de", "es", "pt", "ar", "ja", "zh-CN", "zh-TW", "ko", "th" },
                                                       {"en", "fr", "it", "de", "es", "pt", "ar", "ja", "zh-CN", "zh-TW", "ko", "th" },
                                                       {"English", "Française", "Italiano", "Deutsch", "Español", "Português", "العربية", "日本語", "简体中文", "繁體中文", "한국어", "ไทย" } };

            // GetLength(1) is the column count, 12. Row 0 builds the file path, row 1 is the
            // culture prefix and row 2 is the text shown.
            for (int i = 0; i < LangFolder.GetLength(1); i++)
            {
                // A language is offered only when its folder holds UIData.xml, so the list can be
                // shorter than the table.
                if (File.Exists(StartupFolder + "\\" + LangFolder[0, i] + "\\UIData.xml"))
                {
                    // Items are added as plain strings, so OKButton_Click can compare SelectedItem
                    // against string literals.
                    LanguageCBox.Items.Add(LangFolder[2, i]);

                    // Row 1 is matched by prefix against the current UI culture name, so "en-US"
                    // selects "English" and "zh-TW" selects "繁體中文".
                    if (uiCulture.StartsWith(LangFolder[1, i]))
                    {
                        // langCount counts only the languages added so far, so Items[langCount] is
                        // the entry just added, not column i.
                        LanguageCBox.Text = LanguageCBox.Items[langCount].ToString();
                    }
                    langCount++;
                }
            }
            
            // LanguageSelectSt needs at least three entries and TitleName at least one.
            label1.Text = LanguageSelectSt[0];
            // The caption comes from the title strings, not from LanguageSelectSt.
            this.Text = TitleName[0];

            OKButton.Text = LanguageSelectSt[1];
            CancelButton.Text = LanguageSelectSt[2];

            //別プロセスから起動した場合に、画面を見える場所に出す処理
            int foreThread = GetWindowThreadProcessId(GetForegroundWindow(), IntPtr.Zero);
            // AttachThreadInput takes native thread ids, which is the kind this call returns.
            // foreThread, from GetWindowThreadProcessId, is the same kind.
            int appThread = AppDomain.GetCurrentThreadId();

            // Activate is called only while the two threads share input state. Detaching right
            // after it gives each thread its own input queue again.
            AttachThreadInput(appThread, foreThread, true);
            Activate();
            AttachThreadInput(appThread, foreThread, false);
        }

        /// <summary>
        /// culture stays null here, so MyApplicationContext does not open Main and the setup ends.
        /// </summary>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Turns the display name back into a folder code. The names must match row 2 of LangFolder
        /// exactly; no choice, or any name not listed here, falls back to "en".
        /// </summary>
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            //LanguageMode設定保存
            if (LanguageCBox.SelectedItem == null)
            {
                // An empty list gives no selection, for example when no folder holds UIData.xml. A
                // current culture that matches no added language also leaves nothing selected.
                // Both cases give "en".
                culture = "en";
            }
            else if (LanguageCBox.SelectedItem.Equals("日本語"))
            {
                culture = "ja";
            }
            else if (LanguageCBox.SelectedItem.Equals("한국어"))
            {
                culture = "ko";
            }
            else if (LanguageCBox.SelectedItem.Equals("简体中文"))
            {
                culture = "zh-CN";
            }
            else if (LanguageCBox.SelectedItem.Equals("ไทย"))
            {
                culture = "th";
            }
            else if (LanguageCBox.SelectedItem.Equals("Française"))
            {
                culture = "fr";
            }
            else if (LanguageCBox.SelectedItem.Equals("Español"))
            {
                culture = "es";
            }
            else if (LanguageCBox.SelectedItem.Equals("Deutsch"))
            {
                culture = "de";
            }
            else if (LanguageCBox.SelectedItem.Equals("Italiano"))
            {
                culture = "it";
            }
            else if (LanguageCBox.SelectedItem.Equals("Português"))
            {
                culture = "pt";
            }
            else if (LanguageCBox.SelectedItem.Equals("العربية"))
            {
                culture = "ar";
            }
            else if (LanguageCBox.SelectedItem.Equals("繁體中文"))
            {
                culture = "zh-TW";
            }
            else
            {
                // "English" has no branch of its own and ends here, as does any display name not
                // tested above.
                culture = "en";
            }

            // No DialogResult is set, so the choice reaches the caller only through culture.
            this.Close();
        }
    }
}
