/*
 * A dialog that lets the user edit a printer driver name and two check box options, then hands the
 * result back to the owning window. Detail_Load takes SettingData from the owner's SendData and
 * fills the captions from the language arrays in appSettings. It then shows the driver name with
 * its surrounding quotes removed. OKBtn_Click validates the edited name, writes it back quoted
 * together with both check box states, and closes. CancelBtn_Click closes without writing
 * anything.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace FP_Printer_Installer
{
    /// <summary>
    /// Detail の概要の説明です。
    /// </summary>
    public class Detail : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.CheckBox DefaultPrinter;
        private System.Windows.Forms.CheckBox OldPrinter;
        private System.Windows.Forms.TextBox PrDrvNameText;
        private System.Windows.Forms.Label PrDrvNameLbl;
        private System.Windows.Forms.TextBox ExplainText1;

        /// <summary>
        /// Indexes 0 to 6 are read in Detail_Load, so the array must hold at least seven entries.
        /// </summary>
        string[] DetailSt;
        /// <summary>
        /// Only indexes 17 to 20 are used, one for each validation failure in OKBtn_Click.
        /// </summary>
        string[] ErrorSt;
        /// <summary>
        /// Holds the name as shown at load, without quotes; OKBtn_Click puts it back when the field
        /// is left empty.
        /// </summary>
        string OldDrvName;
        private string[] TitleName;
        
        /// <summary>
        /// Set at the end of Detail_Load; ErrorMsg reads only its prefix to choose right-to-left
        /// display.
        /// </summary>
        private string Culture;
        
        Settings appSettings = new Settings();
        
        private Int32 LanguageIn = 1;
        /// <summary>
        /// Replaced in Detail_Load by the owner's object, so OKBtn_Click writes its values into
        /// that object.
        /// </summary>
        public DetailData SettingData = new DetailData();

        public Detail()
        {
            //
            // Windows フォーム デザイナ サポートに必要です
            //
            InitializeComponent();
        }

        private void Detail_Load(object sender, System.EventArgs e)
        {
            // Must run before the driver name is read below; the dialog must be shown with a Main
            // owner, or this cast or the SendData access throws.
            SettingData = ((Main)Owner).SendData;
            //ウィンドウ表示時のアイコン設定
            Icon = FP_Printer_Installer.Properties.Resources.CD;
            //言語ファイルの読み込み関数
            DetailSt = appSettings.Detail;
            //言語の取得
            LanguageIn = appSettings.Language;
            //エラーリソースの読み込み
            ErrorSt = appSettings.Error;
            //タイトルを読み込み
            TitleName = appSettings.DisplayTitle;
            this.Text = DetailSt[0];  //Detailウィンドウ
            PrDrvNameLbl.Text = DetailSt[1];  //プリンタドライバ名
            // Strips the first and last character, the surrounding quotes: "\"ABC\"" becomes
            // "ABC". The name must be at least two characters long. OldDrvName keeps the old name
            // so an empty entry can be restored.
            OldDrvName = SettingData.PrinterDriverName.Substring(1, SettingData.PrinterDriverName.Length - 2);
            PrDrvNameText.Text = OldDrvName;// プリンタドライバ名
            DefaultPrinter.Text = DetailSt[2];  //デフォルトプリンタ
            OldPrinter.Text = DetailSt[3];  //既存プリンタ
            OKBtn.Text = DetailSt[5];  //OK
            CancelBtn.Text = DetailSt[4];  //キャンセル
            ExplainText1.Text = DetailSt[6];  //説明
            
            DefaultPrinter.Checked = SettingData.DefaultPrinter;
            OldPrinter.Checked = SettingData.ExistPrinter;
            

            //カルチャ情報の保存
            Culture = Convert.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Detail));
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.DefaultPrinter = new System.Windows.Forms.CheckBox();
            this.OldPrinter = new System.Windows.Forms.CheckBox();
            this.PrDrvNameText = new System.Windows.Forms.TextBox();
            this.PrDrvNameLbl = new System.Windows.Forms.Label();
            this.ExplainText1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // OKBtn
            // 
            resources.ApplyResources(this.OKBtn, "OKBtn");
            this.OKBtn.BackColor = System.Drawing.SystemColors.Control;
            this.OKBtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.UseVisualStyleBackColor = false;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.BackColor = System.Drawing.SystemColors.Control;
            this.CancelBtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = false;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // DefaultPrinter
            // 
            resources.ApplyResources(this.DefaultPrinter, "DefaultPrinter");
            this.DefaultPrinter.ForeColor = System.Drawing.Color.MidnightBlue;
            this.DefaultPrinter.Name = "DefaultPrinter";
            this.DefaultPrinter.UseVisualStyleBackColor = true;
            // 
            // OldPrinter
            // 
            resources.ApplyResources(this.OldPrinter, "OldPrinter");
            this.OldPrinter.ForeColor = System.Drawing.Color.MidnightBlue;
            this.OldPrinter.Name = "OldPrinter";
            this.OldPrinter.UseVisualStyleBackColor = true;
            // 
            // PrDrvNameText
            // 
            resources.ApplyResources(this.PrDrvNameText, "PrDrvNameText");
            this.PrDrvNameText.Name = "PrDrvNameText";
            // 
            // PrDrvNameLbl
            // 
            resources.ApplyResources(this.PrDrvNameLbl, "PrDrvNameLbl");
            this.PrDrvNameLbl.ForeColor = System.Drawing.Color.MidnightBlue;
            this.PrDrvNameLbl.Name = "PrDrvNameLbl";
            // 
            // ExplainText1
            // 
            resources.ApplyResources(this.ExplainText1, "ExplainText1");
            this.ExplainText1.BackColor = System.Drawing.Color.Azure;
            this.ExplainText1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ExplainText1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ExplainText1.Name = "ExplainText1";
            this.ExplainText1.ReadOnly = true;
            this.ExplainText1.TabStop = false;
            // 
            // Detail
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Azure;
            this.Controls.Add(this.ExplainText1);
            this.Controls.Add(this.PrDrvNameLbl);
            this.Controls.Add(this.PrDrvNameText);
            this.Controls.Add(this.OldPrinter);
            this.Controls.Add(this.DefaultPrinter);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Detail";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Detail_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private void CancelBtn_Click(object sender, System.EventArgs e)
        {
            // Leaves SettingData untouched, so the owner keeps the values it passed in.
            this.Close();
        }


        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            // Shift_JIS counts a half-width character as one byte and a full-width one as two:
            // twelve full-width characters plus one half-width character give 25 and pass, while
            // thirteen full-width characters give 26 and fail.
            int byte_count = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(PrDrvNameText.Text);

            // The checks run in order, and the first failure shows its message and returns before
            // SettingData is changed.
            if (PrDrvNameText.Text.CompareTo("") == 0)
            {
                ErrorMsg(ErrorSt[17]);    //入力必須項目です。
                PrDrvNameText.Text = OldDrvName;
                PrDrvNameText.Focus();
                PrDrvNameText.SelectAll();
                return;
            }
            else if (CharCheck(PrDrvNameText.Text) == false)
            {
                ErrorMsg(ErrorSt[18]);    //入力不可能文字です。
                PrDrvNameText.Focus();
                PrDrvNameText.SelectAll();
                return;
            }

            else if (PrDrvNameText.Text.StartsWith(" ") || PrDrvNameText.Text.EndsWith(" ") || PrDrvNameText.Text.StartsWith("　") || PrDrvNameText.Text.EndsWith("　"))
            {
                ErrorMsg(ErrorSt[19]);    //スペースから始まるもしくはスペースで終わる文字は入力できません。
                PrDrvNameText.Focus();
                PrDrvNameText.SelectAll();
                return;
            }
            else if (byte_count > 25)   //登録できるプリンタドライバ名の最大データ長
            {
                ErrorMsg(ErrorSt[20]);    //入力できるのは半角25文字以内です。
                PrDrvNameText.Focus();
                PrDrvNameText.SelectAll();
                return;
            }

            // Puts back the quotes removed in Detail_Load, so "ABC" is stored as "\"ABC\"", the
            // form Detail_Load expects next time.
            SettingData.PrinterDriverName = "\"" + PrDrvNameText.Text + "\"";
            SettingData.DefaultPrinter = DefaultPrinter.Checked;
            SettingData.ExistPrinter = OldPrinter.Checked;

            this.Close();
        }


        /// <summary>
        /// ダイアログ表示
        /// </summary>
        /// <param name="msg">ダイアログ文字列</param>
        private void ErrorMsg(string msg)
        {
            //アラビア語用の表示
            if (Culture.StartsWith("ar"))
            {
                // Cultures whose name starts with "ar", such as "ar-SA", get right-to-left
                // reading; both branches take the title from TitleName[0].
                MessageBox.Show(msg, TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            }
            else
            {
                MessageBox.Show(msg, TitleName[0], MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }


        private bool CharCheck(string CheckChar)
        {
            //入力文字列チェック
            string[] rsvCharList = { "!", "\\", ",", "@", "\"" };

            // Returns false at the first reserved character found, so "A@B" fails; a string with
            // none of them, including an empty one, returns true.
            foreach (string rsvChar in rsvCharList)
            {
                if (CheckChar.IndexOf(rsvChar) >= 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
