namespace LANSettingTool
{
    partial class Main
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.Main_Exp_LB = new System.Windows.Forms.Label();
            this.Main_IPName_LB = new System.Windows.Forms.Label();
            this.Main_IP_LB = new System.Windows.Forms.Label();
            this.Main_MACName_LB = new System.Windows.Forms.Label();
            this.Main_MAC_LB = new System.Windows.Forms.Label();
            this.Main_Search_BT = new System.Windows.Forms.Button();
            this.Main_TempIP_BT = new System.Windows.Forms.Button();
            this.Main_AddPort_BT = new System.Windows.Forms.Button();
            this.Main_Close_BT = new System.Windows.Forms.Button();
            this.Main_PortAdd_BGW = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // Main_Exp_LB
            // 
            resources.ApplyResources(this.Main_Exp_LB, "Main_Exp_LB");
            this.Main_Exp_LB.Name = "Main_Exp_LB";
            // 
            // Main_IPName_LB
            // 
            resources.ApplyResources(this.Main_IPName_LB, "Main_IPName_LB");
            this.Main_IPName_LB.Name = "Main_IPName_LB";
            // 
            // Main_IP_LB
            // 
            resources.ApplyResources(this.Main_IP_LB, "Main_IP_LB");
            this.Main_IP_LB.Name = "Main_IP_LB";
            // 
            // Main_MACName_LB
            // 
            resources.ApplyResources(this.Main_MACName_LB, "Main_MACName_LB");
            this.Main_MACName_LB.Name = "Main_MACName_LB";
            // 
            // Main_MAC_LB
            // 
            resources.ApplyResources(this.Main_MAC_LB, "Main_MAC_LB");
            this.Main_MAC_LB.Name = "Main_MAC_LB";
            // 
            // Main_Search_BT
            // 
            resources.ApplyResources(this.Main_Search_BT, "Main_Search_BT");
            this.Main_Search_BT.Name = "Main_Search_BT";
            this.Main_Search_BT.UseVisualStyleBackColor = true;
            this.Main_Search_BT.Click += new System.EventHandler(this.Main_Search_BT_Click);
            // 
            // Main_TempIP_BT
            // 
            resources.ApplyResources(this.Main_TempIP_BT, "Main_TempIP_BT");
            this.Main_TempIP_BT.Name = "Main_TempIP_BT";
            this.Main_TempIP_BT.UseVisualStyleBackColor = true;
            this.Main_TempIP_BT.Click += new System.EventHandler(this.Main_TempIP_BT_Click);
            // 
            // Main_AddPort_BT
            // 
            resources.ApplyResources(this.Main_AddPort_BT, "Main_AddPort_BT");
            this.Main_AddPort_BT.Name = "Main_AddPort_BT";
            this.Main_AddPort_BT.UseVisualStyleBackColor = true;
            this.Main_AddPort_BT.Click += new System.EventHandler(this.Main_AddPort_BT_Click);
            // 
            // Main_Close_BT
            // 
            resources.ApplyResources(this.Main_Close_BT, "Main_Close_BT");
            this.Main_Close_BT.Name = "Main_Close_BT";
            this.Main_Close_BT.UseVisualStyleBackColor = true;
            this.Main_Close_BT.Click += new System.EventHandler(this.Main_Close_BT_Click);
            // 
            // Main_PortAdd_BGW
            // 
            this.Main_PortAdd_BGW.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Main_PortAdd_BGW_DoWork);
            this.Main_PortAdd_BGW.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Main_PortAdd_BGW_RunWorkerCompleted);
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Main_Close_BT);
            this.Controls.Add(this.Main_AddPort_BT);
            this.Controls.Add(this.Main_TempIP_BT);
            this.Controls.Add(this.Main_Search_BT);
            this.Controls.Add(this.Main_MAC_LB);
            this.Controls.Add(this.Main_MACName_LB);
            this.Controls.Add(this.Main_IP_LB);
            this.Controls.Add(this.Main_IPName_LB);
            this.Controls.Add(this.Main_Exp_LB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Load += new System.EventHandler(this.Main_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label Main_Exp_LB;
        private System.Windows.Forms.Label Main_IPName_LB;
        private System.Windows.Forms.Label Main_IP_LB;
        private System.Windows.Forms.Label Main_MACName_LB;
        private System.Windows.Forms.Label Main_MAC_LB;
        private System.Windows.Forms.Button Main_Search_BT;
        private System.Windows.Forms.Button Main_TempIP_BT;
        private System.Windows.Forms.Button Main_AddPort_BT;
        private System.Windows.Forms.Button Main_Close_BT;
        private System.ComponentModel.BackgroundWorker Main_PortAdd_BGW;
    }
}
