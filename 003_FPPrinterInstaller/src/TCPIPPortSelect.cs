using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;

namespace FP_Printer_Installer
{
	public class TCPIPPortSelect : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private Settings appSettings = new Settings();
		
		private System.Windows.Forms.ListBox PortSelect_LB;

		private System.Windows.Forms.Label Description_LB;

		private System.Windows.Forms.Button OK_BT;
		public string TCPPortName;
		private string[] PortSelectSt;

		public TCPIPPortSelect()
		{
			InitializeComponent();
		}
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
			this.PortSelect_LB.FormattingEnabled = true;
			resources.ApplyResources(this.PortSelect_LB, "PortSelect_LB");
			this.PortSelect_LB.Name = "PortSelect_LB";
			// 
			// Description_LB
			// 
			resources.ApplyResources(this.Description_LB, "Description_LB");
			this.Description_LB.ForeColor = System.Drawing.Color.MidnightBlue;
			this.Description_LB.Name = "Description_LB";
			// 
			// OK_BT
			// 
			this.OK_BT.BackColor = System.Drawing.SystemColors.Control;
			this.OK_BT.ForeColor = System.Drawing.Color.MidnightBlue;
			resources.ApplyResources(this.OK_BT, "OK_BT");
			this.OK_BT.Name = "OK_BT";
			this.OK_BT.UseVisualStyleBackColor = false;
			this.OK_BT.Click += new System.EventHandler(this.OK_BT_Click);
			// 
			// TCPIPPortSelect
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Azure;
			this.ControlBox = false;
			this.Controls.Add(this.OK_BT);
			this.Controls.Add(this.Description_LB);
			this.Controls.Add(this.PortSelect_LB);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TCPIPPortSelect";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.TCPIPPortSelect_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void TCPIPPortSelect_Load(object sender, System.EventArgs e)
		{

			// Index 0 is the title, 1 the description, 2 the "other" text, 3 the button caption
			// and 4 the monitor key name.
			PortSelectSt = appSettings.TcpipSelect;

			this.Icon = Properties.Resources.CD;
			this.Text = PortSelectSt[0];
			Description_LB.Text = PortSelectSt[1];
			OK_BT.Text = PortSelectSt[3];
			GetPort();
		}

		private void OK_BT_Click(object sender, System.EventArgs e)
		{
			this.TCPPortName = PortSelect_LB.Text;
			// The last item is always the "other" entry added by GetPort, so choosing it returns
			// the local parallel port instead of its display text.
			if (PortSelect_LB.SelectedIndex == PortSelect_LB.Items.Count-1)
			{
				this.TCPPortName = "LPT1:";
			}
			this.Close();
		}
		private void GetPort()
		{
			PortSelect_LB.Items.Clear();

			try
			{
				Thread.Sleep(500);
				RegistryKey KeyHKLM = Registry.LocalMachine;
				RegistryKey SubKey = KeyHKLM.OpenSubKey("SYSTEM");
				SubKey = SubKey.OpenSubKey("CurrentControlSet");
				SubKey = SubKey.OpenSubKey("Control");
				SubKey = SubKey.OpenSubKey("Print");
				SubKey = SubKey.OpenSubKey("Monitors");
				if (SubKey != null)
				{
					SubKey = SubKey.OpenSubKey(PortSelectSt[4]);
					if (SubKey != null)
					{
						SubKey = SubKey.OpenSubKey("Ports");
						if (SubKey !=null)
						{
							string[] SubKeys1 = SubKey.GetSubKeyNames();
							foreach (string subKey in SubKeys1)
							{
								PortSelect_LB.Items.Add(subKey);
							}
						}
					}
				}
				// Added after the registry ports so it is always last. The list is therefore never
				// empty, and index 0 can be selected even when no ports are registered.
				PortSelect_LB.Items.Add(PortSelectSt[2]);
				PortSelect_LB.SetSelected(0, true);
			}
			catch
			{
				MessageBox.Show("Don't get port");
			}
		}
	}
}
