namespace LANSettingTool
{
    partial class LANSearch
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LANSearch));
            this.Search_Title_LB = new System.Windows.Forms.Label();
            this.Search_LANView_LV = new System.Windows.Forms.ListView();
            this.cH_IP = new System.Windows.Forms.ColumnHeader();
            this.cH_Mac = new System.Windows.Forms.ColumnHeader();
            this.Search_Find_BT = new System.Windows.Forms.Button();
            this.Search_OK_BT = new System.Windows.Forms.Button();
            this.Search_Cancel_BT = new System.Windows.Forms.Button();
            this.Result_GB = new System.Windows.Forms.GroupBox();
            this.Search_SPrinter_BGW = new System.ComponentModel.BackgroundWorker();
            this.Search_Timer = new System.Windows.Forms.Timer(this.components);
            this.Result_GB.SuspendLayout();
            this.SuspendLayout();
            // 
            // Search_Title_LB
            // 
            resources.ApplyResources(this.Search_Title_LB, "Search_Title_LB");
            this.Search_Title_LB.Name = "Search_Title_LB";
            // 
            // Search_LANView_LV
            // 
            this.Search_LANView_LV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cH_IP,
            this.cH_Mac});
            this.Search_LANView_LV.FullRowSelect = true;
            this.Search_LANView_LV.HideSelection = false;
            resources.ApplyResources(this.Search_LANView_LV, "Search_LANView_LV");
            this.Search_LANView_LV.MultiSelect = false;
            this.Search_LANView_LV.Name = "Search_LANView_LV";
            this.Search_LANView_LV.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.Search_LANView_LV.UseCompatibleStateImageBehavior = false;
            this.Search_LANView_LV.View = System.Windows.Forms.View.Details;
            // 
            // cH_IP
            // 
            resources.ApplyResources(this.cH_IP, "cH_IP");
            // 
            // cH_Mac
            // 
            resources.ApplyResources(this.cH_Mac, "cH_Mac");
            // 
            // Search_Find_BT
            // 
            resources.ApplyResources(this.Search_Find_BT, "Search_Find_BT");
            this.Search_Find_BT.Name = "Search_Find_BT";
            this.Search_Find_BT.UseVisualStyleBackColor = true;
            this.Search_Find_BT.Click += new System.EventHandler(this.Search_Find_BT_Click);
            // 
            // Search_OK_BT
            // 
            resources.ApplyResources(this.Search_OK_BT, "Search_OK_BT");
            this.Search_OK_BT.Name = "Search_OK_BT";
            this.Search_OK_BT.UseVisualStyleBackColor = true;
            this.Search_OK_BT.Click += new System.EventHandler(this.Search_OK_BT_Click);
            // 
            // Search_Cancel_BT
            // 
            resources.ApplyResources(this.Search_Cancel_BT, "Search_Cancel_BT");
            this.Search_Cancel_BT.Name = "Search_Cancel_BT";
            this.Search_Cancel_BT.UseVisualStyleBackColor = true;
            this.Search_Cancel_BT.Click += new System.EventHandler(this.Search_Cancel_BT_Click);
            // 
            // Result_GB
            // 
            this.Result_GB.Controls.Add(this.Search_LANView_LV);
            this.Result_GB.Controls.Add(this.Search_Find_BT);
            resources.ApplyResources(this.Result_GB, "Result_GB");
            this.Result_GB.Name = "Result_GB";
            this.Result_GB.TabStop = false;
            // 
            // Search_SPrinter_BGW
            // 
            this.Search_SPrinter_BGW.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Search_SPrinter_BGW_DoWork);
            this.Search_SPrinter_BGW.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Search_SPrinter_BGW_RunWorkerCompleted);
            // 
            // Search_Timer
            // 
            this.Search_Timer.Interval = 10;
            this.Search_Timer.Tick += new System.EventHandler(this.Search_Timer_Tick);
            // 
            // LANSearch
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Search_Cancel_BT);
            this.Controls.Add(this.Search_OK_BT);
            this.Controls.Add(this.Search_Title_LB);
            this.Controls.Add(this.Result_GB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LANSearch";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LANSearch_Load);
            this.Result_GB.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label Search_Title_LB;
        private System.Windows.Forms.ListView Search_LANView_LV;
        private System.Windows.Forms.ColumnHeader cH_Mac;
        private System.Windows.Forms.ColumnHeader cH_IP;
        private System.Windows.Forms.Button Search_Find_BT;
        private System.Windows.Forms.Button Search_OK_BT;
        private System.Windows.Forms.Button Search_Cancel_BT;
        private System.Windows.Forms.GroupBox Result_GB;
        private System.ComponentModel.BackgroundWorker Search_SPrinter_BGW;
        private System.Windows.Forms.Timer Search_Timer;
    }
}
