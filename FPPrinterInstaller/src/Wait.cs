/*
 * Shows a small waiting window that closes itself about one second after it opens. Wait_Load sets
 * the disc icon, the title and the label text from a Settings instance, then enables Close_timer,
 * whose 1000 ms interval is set in InitializeComponent. The first Tick stops the timer and closes
 * the form.
 */
using System;
using System.Windows.Forms;

namespace FP_Printer_Installer
{
    /// <summary>
    /// インストール選択画面を作成する間に表示する待機ダイアログ。タイマーで自ら閉じる
    /// </summary>
    public class Wait : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label WaitLbl;
        private System.Windows.Forms.Timer Close_timer;

        Settings appSettings = new Settings();

        public Wait()
        {
            InitializeComponent();
        }

        private void Wait_Load(object sender, System.EventArgs e)
        {
            Icon = FP_Printer_Installer.Properties.Resources.CD;
            this.Text = appSettings.DisplayTitle[0];
            WaitLbl.Text = appSettings.Install[15];     //お待ちください
            // The timer is enabled only after the texts are set, so the one-second count starts
            // once the window is filled.
            Close_timer.Enabled = true;
        }

        private void Close_timer_Tick(object sender, System.EventArgs e)
        {
            // Stopping the timer before Close makes this handler close the form once only.
            Close_timer.Enabled = false;
            this.Close();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components owns Close_timer, so disposing it also disposes the timer.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wait));
            this.WaitLbl = new System.Windows.Forms.Label();
            this.Close_timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // WaitLbl
            // 
            resources.ApplyResources(this.WaitLbl, "WaitLbl");
            this.WaitLbl.ForeColor = System.Drawing.Color.MidnightBlue;
            this.WaitLbl.Name = "WaitLbl";
            // 
            // Close_timer
            // 
            this.Close_timer.Interval = 1000;
            this.Close_timer.Tick += new System.EventHandler(this.Close_timer_Tick);
            // 
            // Wait
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Azure;
            this.ControlBox = false;
            this.Controls.Add(this.WaitLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Wait";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Wait_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
