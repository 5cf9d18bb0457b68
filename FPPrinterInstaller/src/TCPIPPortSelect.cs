/*
 * Shows a dialog that lists the port subkey names under the registry key
 * Print\Monitors\<name>\Ports, adds one extra entry at the end, and records the user's choice. All
 * visible text and the monitor key name come from the string array in the TcpipSelect setting.
 * Loading the form fills the list. Clicking OK sets TCPPortName and closes the form, so a caller
 * reads that field once the dialog has closed.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Forms;
using FP_Printer_Installer.Properties;

namespace FP_Printer_Installer
{
    public class TCPIPPortSelect : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private ListBox PortSelect_LB;
        private Label Description_LB;
        private Button OK_BT;
        private Settings appSettings = new Settings();
        /// <summary>
        /// Set only in OK_BT_Click, so it stays null until OK is clicked.
        /// </summary>
        public string TCPPortName;

        #region  Windows Form Designer generated code 

        public TCPIPPortSelect() : base()
        {

            //この呼び出しはデザイナで必要です。
            InitializeComponent();

        }

        //Form は dispose をオーバーライドしてコンポーネント一覧を
        //クリーンアップします。
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Windows フォーム デザイナで必要です。
        //メモ
        //Windows フォーム デザイナで必要です。修正するには 
        //Windows フォーム デザイナを使用してください。 
        //コード エディタでは修正しないでください。
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TCPIPPortSelect));
            this.PortSelect_LB = new System.Windows.Forms.ListBox();
            this.Description_LB = new System.Windows.Forms.Label();
            this.OK_BT = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // PortSelect_LB
            // 
            this.PortSelect_LB.AccessibleDescription = null;
            this.PortSelect_LB.AccessibleName = null;
            resources.ApplyResources(this.PortSelect_LB, "PortSelect_LB");
            this.PortSelect_LB.BackgroundImage = null;
            this.PortSelect_LB.Font = null;
            this.PortSelect_LB.FormattingEnabled = true;
            this.PortSelect_LB.Name = "PortSelect_LB";
            // 
            // Description_LB
            // 
            this.Description_LB.AccessibleDescription = null;
            this.Description_LB.AccessibleName = null;
            resources.ApplyResources(this.Description_LB, "Description_LB");
            this.Description_LB.ForeColor = System.Drawing.Color.MidnightBlue;
            this.Description_LB.Name = "Description_LB";
            // 
            // OK_BT
            // 
            this.OK_BT.AccessibleDescription = null;
            this.OK_BT.AccessibleName = null;
            resources.ApplyResources(this.OK_BT, "OK_BT");
            this.OK_BT.BackColor = System.Drawing.SystemColors.Control;
            this.OK_BT.BackgroundImage = null;
            this.OK_BT.Font = null;
            this.OK_BT.ForeColor = System.Drawing.Color.MidnightBlue;
            this.OK_BT.Name = "OK_BT";
            this.OK_BT.UseVisualStyleBackColor = false;
            this.OK_BT.Click += new System.EventHandler(this.OK_BT_Click);
            // 
            // TCPIPPortSelect
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Azure;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.OK_BT);
            this.Controls.Add(this.Description_LB);
            this.Controls.Add(this.PortSelect_LB);
            this.Font = null;
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TCPIPPortSelect";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.TCPIPPortSelect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Used at index 0 for the title, 1 for the description, 2 for the final list entry, 3 for
        /// the button text and 4 for the monitor key name, so it needs at least five entries.
        /// </summary>
        private string[] PortSelectSt;//配列変数の宣言

        private void TCPIPPortSelect_Load(System.Object sender, System.EventArgs e)
        {
            // appSettingsの設定内容を読み込み関数に代入
            PortSelectSt = appSettings.TcpipSelect;

            //アイコンと表示文字列の初期値
            this.Icon = Resources.CD;
            this.Text = PortSelectSt[0];
            Description_LB.Text = PortSelectSt[1];
            OK_BT.Text = PortSelectSt[3];

            GetPort();
        }

        private void OK_BT_Click(System.Object sender, System.EventArgs e)
        {
            TCPPortName = PortSelect_LB.Text;
            // The last item is always the entry appended after the registry ports. With two ports,
            // index 2 maps to "LPT1:". If the list is empty, both sides are -1, which also gives
            // "LPT1:".
            if (PortSelect_LB.SelectedIndex == (PortSelect_LB.Items.Count - 1))
            {
                TCPPortName = "LPT1:";
            }
            this.Close();
        }

        // TCP/IPポートの一覧を得る
        private void GetPort()
        {
            PortSelect_LB.Items.Clear();
            try
            {
                Thread.Sleep(500);
                // A missing key anywhere in this chain makes a later call throw, and the catch
                // below handles it.
                RegistryKey objSLM = Registry.LocalMachine.OpenSubKey("SYSTEM");
                RegistryKey objCCS = objSLM.OpenSubKey("CurrentControlSet");
                RegistryKey objCTL = objCCS.OpenSubKey("Control");
                RegistryKey objPRT = objCTL.OpenSubKey("Print");
                RegistryKey objMNT = objPRT.OpenSubKey("Monitors");
                if (objMNT != null)
                {
                    objMNT = objMNT.OpenSubKey(PortSelectSt[4]);
                    if (objMNT != null)
                    {
                        objMNT = objMNT.OpenSubKey("Ports");
                        if (objMNT != null)
                        {
                            string[] objName = objMNT.GetSubKeyNames();
                            foreach (string strTmp in objName)
                            {
                                PortSelect_LB.Items.Add(strTmp);
                            }
                        }
                    }
                }
                // This entry is appended even when the monitor key is absent, so SetSelected(0)
                // selects the first port, or this entry when no ports exist.
                PortSelect_LB.Items.Add(PortSelectSt[2]);
                PortSelect_LB.SetSelected(0, true);
            }
            catch
            {
                // If this runs, the list may be partly filled and have no selection.
                MessageBox.Show("Don't get port");
            }
        }



    }
}
