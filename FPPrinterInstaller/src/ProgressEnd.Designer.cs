namespace FP_Printer_Installer
{
    partial class ProgressEnd
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressEnd));
            this.Title2 = new System.Windows.Forms.TextBox();
            this.ExplainTest5 = new System.Windows.Forms.TextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.FinButton = new System.Windows.Forms.Button();
            this.ProgPanel = new System.Windows.Forms.Panel();
            this.ProgTB10 = new System.Windows.Forms.TextBox();
            this.ProgTB9 = new System.Windows.Forms.TextBox();
            this.ProgTB8 = new System.Windows.Forms.TextBox();
            this.ProgTB7 = new System.Windows.Forms.TextBox();
            this.ProgTB6 = new System.Windows.Forms.TextBox();
            this.ProgTB5 = new System.Windows.Forms.TextBox();
            this.ProgTB4 = new System.Windows.Forms.TextBox();
            this.ProgTB3 = new System.Windows.Forms.TextBox();
            this.ProgTB2 = new System.Windows.Forms.TextBox();
            this.ProgTB1 = new System.Windows.Forms.TextBox();
            this.ProgCB2 = new System.Windows.Forms.CheckBox();
            this.ProgCB5 = new System.Windows.Forms.CheckBox();
            this.ProgCB3 = new System.Windows.Forms.CheckBox();
            this.ProgCB4 = new System.Windows.Forms.CheckBox();
            this.ProgCB1 = new System.Windows.Forms.CheckBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.Progress_timer = new System.Windows.Forms.Timer(this.components);
            this.ProgressView_timer = new System.Windows.Forms.Timer(this.components);
            this.FinDisplay_timer = new System.Windows.Forms.Timer(this.components);
            this.EndView_timer = new System.Windows.Forms.Timer(this.components);
            this.Wait_Drv_timer = new System.Windows.Forms.Timer(this.components);
            this.SuccessWin_timer = new System.Windows.Forms.Timer(this.components);
            this.PrsetupExcute_timer = new System.Windows.Forms.Timer(this.components);
            this.WinInst_timer = new System.Windows.Forms.Timer(this.components);
            this.ProcessExe_timer = new System.Windows.Forms.Timer(this.components);
            this.WinDrv_backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.ProgPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Title2
            // 
            this.Title2.BackColor = System.Drawing.Color.Azure;
            this.Title2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.Title2, "Title2");
            this.Title2.ForeColor = System.Drawing.Color.MidnightBlue;
            this.Title2.Name = "Title2";
            this.Title2.ReadOnly = true;
            this.Title2.TabStop = false;
            // 
            // ExplainTest5
            // 
            resources.ApplyResources(this.ExplainTest5, "ExplainTest5");
            this.ExplainTest5.BackColor = System.Drawing.Color.Azure;
            this.ExplainTest5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ExplainTest5.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ExplainTest5.Name = "ExplainTest5";
            this.ExplainTest5.ReadOnly = true;
            this.ExplainTest5.TabStop = false;
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.ForeColor = System.Drawing.Color.MidnightBlue;
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = false;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // FinButton
            // 
            this.FinButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.FinButton, "FinButton");
            this.FinButton.ForeColor = System.Drawing.Color.MidnightBlue;
            this.FinButton.Name = "FinButton";
            this.FinButton.UseVisualStyleBackColor = false;
            this.FinButton.Click += new System.EventHandler(this.FinButton_Click);
            // 
            // ProgPanel
            // 
            resources.ApplyResources(this.ProgPanel, "ProgPanel");
            this.ProgPanel.BackColor = System.Drawing.SystemColors.Window;
            this.ProgPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ProgPanel.Controls.Add(this.ProgTB10);
            this.ProgPanel.Controls.Add(this.ProgTB9);
            this.ProgPanel.Controls.Add(this.ProgTB8);
            this.ProgPanel.Controls.Add(this.ProgTB7);
            this.ProgPanel.Controls.Add(this.ProgTB6);
            this.ProgPanel.Controls.Add(this.ProgTB5);
            this.ProgPanel.Controls.Add(this.ProgTB4);
            this.ProgPanel.Controls.Add(this.ProgTB3);
            this.ProgPanel.Controls.Add(this.ProgTB2);
            this.ProgPanel.Controls.Add(this.ProgTB1);
            this.ProgPanel.Controls.Add(this.ProgCB2);
            this.ProgPanel.Controls.Add(this.ProgCB5);
            this.ProgPanel.Controls.Add(this.ProgCB3);
            this.ProgPanel.Controls.Add(this.ProgCB4);
            this.ProgPanel.Controls.Add(this.ProgCB1);
            this.ProgPanel.Name = "ProgPanel";
            // 
            // ProgTB10
            // 
            this.ProgTB10.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB10.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB10, "ProgTB10");
            this.ProgTB10.Name = "ProgTB10";
            this.ProgTB10.ReadOnly = true;
            this.ProgTB10.TabStop = false;
            // 
            // ProgTB9
            // 
            this.ProgTB9.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB9.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB9, "ProgTB9");
            this.ProgTB9.Name = "ProgTB9";
            this.ProgTB9.ReadOnly = true;
            this.ProgTB9.TabStop = false;
            // 
            // ProgTB8
            // 
            this.ProgTB8.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB8.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB8, "ProgTB8");
            this.ProgTB8.Name = "ProgTB8";
            this.ProgTB8.ReadOnly = true;
            this.ProgTB8.TabStop = false;
            // 
            // ProgTB7
            // 
            this.ProgTB7.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB7, "ProgTB7");
            this.ProgTB7.Name = "ProgTB7";
            this.ProgTB7.ReadOnly = true;
            this.ProgTB7.TabStop = false;
            // 
            // ProgTB6
            // 
            this.ProgTB6.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB6, "ProgTB6");
            this.ProgTB6.Name = "ProgTB6";
            this.ProgTB6.ReadOnly = true;
            this.ProgTB6.TabStop = false;
            // 
            // ProgTB5
            // 
            this.ProgTB5.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB5, "ProgTB5");
            this.ProgTB5.Name = "ProgTB5";
            this.ProgTB5.ReadOnly = true;
            this.ProgTB5.TabStop = false;
            // 
            // ProgTB4
            // 
            this.ProgTB4.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB4, "ProgTB4");
            this.ProgTB4.Name = "ProgTB4";
            this.ProgTB4.ReadOnly = true;
            this.ProgTB4.TabStop = false;
            // 
            // ProgTB3
            // 
            this.ProgTB3.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB3, "ProgTB3");
            this.ProgTB3.Name = "ProgTB3";
            this.ProgTB3.ReadOnly = true;
            this.ProgTB3.TabStop = false;
            // 
            // ProgTB2
            // 
            this.ProgTB2.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB2, "ProgTB2");
            this.ProgTB2.Name = "ProgTB2";
            this.ProgTB2.ReadOnly = true;
            this.ProgTB2.TabStop = false;
            // 
            // ProgTB1
            // 
            this.ProgTB1.BackColor = System.Drawing.SystemColors.Window;
            this.ProgTB1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ProgTB1, "ProgTB1");
            this.ProgTB1.Name = "ProgTB1";
            this.ProgTB1.ReadOnly = true;
            this.ProgTB1.TabStop = false;
            // 
            // ProgCB2
            // 
            this.ProgCB2.AutoCheck = false;
            resources.ApplyResources(this.ProgCB2, "ProgCB2");
            this.ProgCB2.BackColor = System.Drawing.SystemColors.Window;
            this.ProgCB2.Checked = true;
            this.ProgCB2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProgCB2.Name = "ProgCB2";
            this.ProgCB2.TabStop = false;
            this.ProgCB2.UseVisualStyleBackColor = false;
            // 
            // ProgCB5
            // 
            this.ProgCB5.AutoCheck = false;
            resources.ApplyResources(this.ProgCB5, "ProgCB5");
            this.ProgCB5.BackColor = System.Drawing.SystemColors.Window;
            this.ProgCB5.Checked = true;
            this.ProgCB5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProgCB5.Name = "ProgCB5";
            this.ProgCB5.TabStop = false;
            this.ProgCB5.UseVisualStyleBackColor = false;
            // 
            // ProgCB3
            // 
            this.ProgCB3.AutoCheck = false;
            resources.ApplyResources(this.ProgCB3, "ProgCB3");
            this.ProgCB3.BackColor = System.Drawing.SystemColors.Window;
            this.ProgCB3.Checked = true;
            this.ProgCB3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProgCB3.Name = "ProgCB3";
            this.ProgCB3.TabStop = false;
            this.ProgCB3.UseVisualStyleBackColor = false;
            // 
            // ProgCB4
            // 
            this.ProgCB4.AutoCheck = false;
            resources.ApplyResources(this.ProgCB4, "ProgCB4");
            this.ProgCB4.BackColor = System.Drawing.SystemColors.Window;
            this.ProgCB4.Checked = true;
            this.ProgCB4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProgCB4.Name = "ProgCB4";
            this.ProgCB4.TabStop = false;
            this.ProgCB4.UseVisualStyleBackColor = false;
            // 
            // ProgCB1
            // 
            this.ProgCB1.AutoCheck = false;
            resources.ApplyResources(this.ProgCB1, "ProgCB1");
            this.ProgCB1.BackColor = System.Drawing.SystemColors.Window;
            this.ProgCB1.Checked = true;
            this.ProgCB1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProgCB1.Name = "ProgCB1";
            this.ProgCB1.TabStop = false;
            this.ProgCB1.UseVisualStyleBackColor = false;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.Azure;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.ForeColor = System.Drawing.Color.MidnightBlue;
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Step = 20;
            // 
            // Progress_timer
            // 
            this.Progress_timer.Interval = 500;
            this.Progress_timer.Tick += new System.EventHandler(this.Progress_timer_Tick);
            // 
            // ProgressView_timer
            // 
            this.ProgressView_timer.Interval = 1000;
            this.ProgressView_timer.Tick += new System.EventHandler(this.ProgressView_timer_Tick);
            // 
            // FinDisplay_timer
            // 
            this.FinDisplay_timer.Interval = 500;
            this.FinDisplay_timer.Tick += new System.EventHandler(this.FinDisplay_timer_Tick);
            // 
            // EndView_timer
            // 
            this.EndView_timer.Interval = 3000;
            this.EndView_timer.Tick += new System.EventHandler(this.EndView_timer_Tick);
            // 
            // Wait_Drv_timer
            // 
            this.Wait_Drv_timer.Interval = 1000;
            this.Wait_Drv_timer.Tick += new System.EventHandler(this.Wait_Drv_timer_Tick);
            // 
            // SuccessWin_timer
            // 
            this.SuccessWin_timer.Interval = 1000;
            this.SuccessWin_timer.Tick += new System.EventHandler(this.SuccessWin_timer_Tick);
            // 
            // PrsetupExcute_timer
            // 
            this.PrsetupExcute_timer.Interval = 1000;
            this.PrsetupExcute_timer.Tick += new System.EventHandler(this.PrsetupExcute_timer_Tick);
            // 
            // WinInst_timer
            // 
            this.WinInst_timer.Tick += new System.EventHandler(this.WinInst_timer_Tick);
            // 
            // ProcessExe_timer
            // 
            this.ProcessExe_timer.Tick += new System.EventHandler(this.ProcessExe_timer_Tick);
            // 
            // WinDrv_backgroundWorker
            // 
            this.WinDrv_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.WinDrv_backgroundWorker_DoWork);
            this.WinDrv_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.WinDrv_backgroundWorker_RunWorkerCompleted);
            // 
            // ProgressEnd
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Azure;
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.ProgPanel);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.FinButton);
            this.Controls.Add(this.ExplainTest5);
            this.Controls.Add(this.Title2);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressEnd";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ProgressEnd_Load);
            this.ProgPanel.ResumeLayout(false);
            this.ProgPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox Title2;
        private System.Windows.Forms.TextBox ExplainTest5;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button FinButton;
        private System.Windows.Forms.Panel ProgPanel;
        private System.Windows.Forms.CheckBox ProgCB2;
        private System.Windows.Forms.CheckBox ProgCB5;
        private System.Windows.Forms.CheckBox ProgCB3;
        private System.Windows.Forms.CheckBox ProgCB4;
        private System.Windows.Forms.CheckBox ProgCB1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer Progress_timer;
        private System.Windows.Forms.Timer ProgressView_timer;
        private System.Windows.Forms.TextBox ProgTB1;
        private System.Windows.Forms.TextBox ProgTB5;
        private System.Windows.Forms.TextBox ProgTB4;
        private System.Windows.Forms.TextBox ProgTB3;
        private System.Windows.Forms.TextBox ProgTB2;
        private System.Windows.Forms.Timer FinDisplay_timer;
        private System.Windows.Forms.Timer EndView_timer;
        private System.Windows.Forms.Timer Wait_Drv_timer;
        private System.Windows.Forms.Timer SuccessWin_timer;
        private System.Windows.Forms.TextBox ProgTB7;
        private System.Windows.Forms.TextBox ProgTB6;
        private System.Windows.Forms.TextBox ProgTB8;
        private System.Windows.Forms.Timer PrsetupExcute_timer;
        private System.Windows.Forms.TextBox ProgTB10;
        private System.Windows.Forms.TextBox ProgTB9;
        private System.Windows.Forms.Timer WinInst_timer;
        private System.Windows.Forms.Timer ProcessExe_timer;
        private System.ComponentModel.BackgroundWorker WinDrv_backgroundWorker;
    }
}
