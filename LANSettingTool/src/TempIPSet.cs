/*
 * Registers a static ARP entry for a device from a typed IPv4 address and MAC address, then pings
 * the address to confirm it answers. On load it copies localized strings and the culture from its
 * owner, which must be a Main form. The first three MAC bytes come from a UI string, so the user
 * types only the last three. OK validates the boxes, starts a background worker that runs arp
 * through the command shell, and disables the form behind a PrinterSend window. After the worker,
 * pings are retried up to RetryMax times; a reply fills SetIPaddress and SetMACaddress and closes
 * the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Net.NetworkInformation;

namespace LANSettingTool
{
	public class TempIPSet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox[] TempIPaddress_TB;
		private System.Windows.Forms.TextBox[] MACaddress_TB;
		private System.Windows.Forms.Button TempIP_Cancel_BT;
		private System.Windows.Forms.Button TempIP_OK_BT;
		private System.Windows.Forms.Label TempIP_Exp_LB;
		private System.Windows.Forms.Label TempIP_MACName_LB;
		private System.Windows.Forms.Label TempIP_MACF_LB;
		private System.Windows.Forms.TextBox TempIP_MAC1_TB;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox TempIP_MAC2_TB;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox TempIP_MAC3_TB;
		private System.Windows.Forms.Label TempIP_IPName_LB;
		private System.Windows.Forms.TextBox TempIP_IP1_TB;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox TempIP_IP2_TB;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox TempIP_IP3_TB;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox TempIP_IP4_TB;
		private System.ComponentModel.BackgroundWorker TempIPSend_BGW;

		// タイトルバー
		public string[] DipTitleUI;
		// 「IPアドレスの仮設定を行います。」など画面の文字列
		public string[] LANTempIPUI;
		// 警告メッセージ
		public string[] ErrorUI;
		// 選択言語
		public string Culture;

		/// <summary>
		/// Rebuilt on every OK press from FrontMACaddress, which keeps only the fixed first three
		/// bytes.
		/// </summary>
		private string MACaddress;
		private string TempIPaddress;
		private string FrontMACaddress;

		private Main main;
		private PrinterSend ps;

		/// <summary>
		/// Counts pings sent for the current OK press; it is reset in OK and raised after each
		/// send.
		/// </summary>
		private int Retry;
		private int RetryMax = 3;		// 送信Retry数

		private System.Net.NetworkInformation.Ping mainPing = null;

		// IPアドレスの送受信結果をメインウィンドウへ送るための変数群
		public string SetIPaddress		= "";
		public string SetMACaddress		= "";

		/// <summary>
		/// Holds the name of the box last selected by a click, so a second click in that box places
		/// the caret instead of reselecting; MouseLeave clears it.
		/// </summary>
		private string TextFocusName = string.Empty;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TempIPSet()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		private void TempIPSet_Load(object sender, System.EventArgs e)
		{
			// The Owner cast means the form must be shown with a Main owner.
			DipTitleUI				= ((Main)Owner).DipTitleUI;
			LANTempIPUI				= ((Main)Owner).LANTempIPUI;
			ErrorUI					= ((Main)Owner).ErrorUI;
			Culture					= ((Main)Owner).Culture;

			// アイコンファイルはexeに内蔵する
			Icon					= Properties.Resources.LANTool;	

			SetIPaddress			= "";
			SetMACaddress			= "";
			this.Text				= DipTitleUI[0];
			TempIP_Exp_LB.Text		= LANTempIPUI[0];
			TempIP_MACName_LB.Text	= LANTempIPUI[1];
			TempIP_IPName_LB.Text	= LANTempIPUI[3];
			TempIP_Cancel_BT.Text	= LANTempIPUI[4];
			TempIP_OK_BT.Text		= LANTempIPUI[5];

			// Needs at least three colon-separated parts; "00:11:22" gives the label "00 : 11 : 22
			// : " and the prefix "00-11-22".
			string[] sArrayMAC		= LANTempIPUI[2].Split(':');
			TempIP_MACF_LB.Text		= sArrayMAC[0]+" : "+sArrayMAC[1]+" : "+sArrayMAC[2]+" : ";
			MACaddress				= sArrayMAC[0]+"-"+sArrayMAC[1]+"-"+sArrayMAC[2];
			FrontMACaddress			= MACaddress;

			TempIP_MAC1_TB.Text		= "";
			TempIP_MAC2_TB.Text		= "";
			TempIP_MAC3_TB.Text		= "";

			int i;

			TempIPaddress_TB		= new TextBox[4]; 
			TempIPaddress_TB[0]		= TempIP_IP1_TB;		TempIPaddress_TB[1]		= TempIP_IP2_TB;
			TempIPaddress_TB[2]		= TempIP_IP3_TB;		TempIPaddress_TB[3]		= TempIP_IP4_TB;
			for(i = 0; i < TempIPaddress_TB.Length; i++)
			{
				TempIPaddress_TB[i].KeyPress	+= new KeyPressEventHandler(TempIPaddress_TB_KeyPress);
				TempIPaddress_TB[i].Enter		+= new EventHandler(TempIPaddress_TB_Enter);
                TempIPaddress_TB[i].MouseDown += new MouseEventHandler(TempIPaddress_TB_MouseDown);
				TempIPaddress_TB[i].MouseLeave	+= new EventHandler(TempIPaddress_TB_MouseLeave);
			}

			MACaddress_TB			= new TextBox[3]; 
			MACaddress_TB[0]		= TempIP_MAC1_TB;		MACaddress_TB[1]		= TempIP_MAC2_TB;
			MACaddress_TB[2]		= TempIP_MAC3_TB;
			for(i = 0; i < MACaddress_TB.Length; i++)
			{
				MACaddress_TB[i].KeyPress		+= new KeyPressEventHandler(MACaddress_TB_KeyPress);
				MACaddress_TB[i].Enter			+= new EventHandler(MACaddress_TB_Enter);
                MACaddress_TB[i].MouseDown += new MouseEventHandler(MACaddress_TB_MouseDown);
				MACaddress_TB[i].MouseLeave		+= new EventHandler(MACaddress_TB_MouseLeave);
			}
        }

		private void TempIPaddress_TB_KeyPress(object sender, KeyPressEventArgs e)
		{

			// 数字(0-9)、Backspaceのみ入力を許可する。
			if(e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == '\b')
			{
				// A digit typed into a box already holding two characters also moves focus on, and
				// wrap is true, so focus cycles back after the last control.
				if(e.KeyChar != '\b' && this.ActiveControl.Text.Length == 2)
				{
					this.SelectNextControl(this.ActiveControl, true, true, true, true);
				}
			}
			else
			{
				// 入力データを無視する
				e.Handled = true;

				// 「.」が押されると次のコントロールへ移動し、「Enter」が押されるとOKボタンを押す。
				if(e.KeyChar == '.')
				{
                    // A "." typed in an empty box is ignored, so an octet cannot be skipped while
                    // blank.
                    if (ActiveControl.Text.Length != 0)
                    {
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                    }
				}
				else if(e.KeyChar == '\r')
				{
					TempIP_OK_BT.PerformClick();
				}
			}
		}

		private void TempIPaddress_TB_Enter(object sender, EventArgs e)
		{
            ((TextBox)this.ActiveControl).SelectAll();
		}

		private void TempIPaddress_TB_MouseDown(object sender, MouseEventArgs e)
		{
			if (TextFocusName != this.ActiveControl.Name)
			{
				((TextBox)this.ActiveControl).SelectAll();
				TextFocusName =  this.ActiveControl.Name;
			}
		}

		private void TempIPaddress_TB_MouseLeave(object sender, EventArgs e)
		{
			TextFocusName =  "";
		}
		
		private void MACaddress_TB_KeyPress(object sender, KeyPressEventArgs e)
		{

			// 数字(0-9)、アルファベット(a-zA-Z)、Backspaceのみ入力を許可する。
			if(e.KeyChar >= '0' && e.KeyChar <= '9' || 
				e.KeyChar >= 'a' && e.KeyChar <= 'z' ||
				e.KeyChar >= 'A' && e.KeyChar <= 'Z' ||
				e.KeyChar == '\b')
			{
				// Focus moves on when a second character is typed, giving two characters per MAC
				// box.
				if(e.KeyChar != '\b' && this.ActiveControl.Text.Length == 1)
				{
					this.SelectNextControl(this.ActiveControl, true, true, true, true);
				}
			}
			else
			{
				// 入力データを無視する
				e.Handled = true;
				// Enterが押されるとOKボタンを押す。
				if(e.KeyChar == '\r')
				{
					TempIP_OK_BT.PerformClick();
				}

			}
		}

		private void MACaddress_TB_Enter(object sender, EventArgs e)
		{
			((TextBox)this.ActiveControl).SelectAll();
		}

		private void MACaddress_TB_MouseDown(object sender, MouseEventArgs e)
		{
			if(TextFocusName != this.ActiveControl.Name)
			{
				((TextBox)this.ActiveControl).SelectAll();
				TextFocusName			= this.ActiveControl.Name;
			}
		}

		private void MACaddress_TB_MouseLeave(object sender, EventArgs e)
		{
			TextFocusName				= "";
		}


		/// <summary>
		/// キャンセルボタンを押したときに実行される処理です
		/// </summary>
		private void TempIP_Cancel_BT_Click(object sender, System.EventArgs e)
		{
			// ウィンドウを閉じる
			this.Close();
		}

		/// <summary>
		/// OKボタンを押したときに実行される処理です。
		/// </summary>
		private void TempIP_OK_BT_Click(object sender, System.EventArgs e)
		{
			// This Main instance serves only to show the localized message boxes; it is not the
			// owner.
			main = new Main();

			// 入力データチェック処理
			// MACアドレス
			MACaddress				= FrontMACaddress;
			// With prefix "00-11-22" and boxes "AA", "BB", "CC", the result is
			// "00-11-22-AA-BB-CC"; an empty box stops with Error[3] and focuses that box.
			for(int i = 0; i < MACaddress_TB.Length; i++)
			{
				MACaddress		   += "-";
				if(MACaddress_TB[i].Text.CompareTo("") == 0)
				{
					// 未入力エラー
					main.WarningMessage(ErrorUI[3], this.Text, Culture);
					MACaddress_TB[i].Focus();
					
					return;
				}
				MACaddress		   += MACaddress_TB[i].Text;
			}
			// IPアドレス
			for(int i = 0; i < TempIPaddress_TB.Length; i++)
			{
				if(TempIPaddress_TB[i].Text.CompareTo("") == 0)
				{
					// 未入力エラー
					main.WarningMessage(ErrorUI[3], this.Text, Culture);
					TempIPaddress_TB[i].Focus();
					
					return;
				}
				else
				{
					if(i == 0)
					{
						// The first octet must be 1 to 223 and the others 0 to 255, so "256" in
						// the second box gives Error[12].
						if(int.Parse(TempIPaddress_TB[i].Text) < 1 || int.Parse(TempIPaddress_TB[i].Text) > 223)
						{
							// IPアドレス(第1オクテット)：1～223以外は入力出来ない旨のエラー
							main.WarningMessage(ErrorUI[11], this.Text, Culture);
							TempIPaddress_TB[i].Focus();
							TempIPaddress_TB[i].SelectAll();

							return;
						}
					}
					else
					{
						if(int.Parse(TempIPaddress_TB[i].Text) < 0 || int.Parse(TempIPaddress_TB[i].Text) > 255)
						{
							// IPアドレス(第1オクテット以外)：00～255以外は入力出来ない旨のエラー
							main.WarningMessage(ErrorUI[12], this.Text, Culture);
							TempIPaddress_TB[i].Focus();
							TempIPaddress_TB[i].SelectAll();

							return;
						}
					}
				}
			}
			Retry					= 0;
			
			// 「005」の入力で、OKを押しても判定されない問題の対策
			for(int i = 0; i < TempIPaddress_TB.Length; i++)
			{
				// Strips up to two leading zeros: "005" becomes "05" and then "5", "000" becomes
				// "0", and "010" becomes "10". Testing three characters before two lets a single
				// pass handle both cases.
				if(TempIPaddress_TB[i].Text.Length == 3 && TempIPaddress_TB[i].Text.StartsWith("0"))
				{
					TempIPaddress_TB[i].Text = TempIPaddress_TB[i].Text.Remove(0,1);
				}
				if(TempIPaddress_TB[i].Text.Length == 2 && TempIPaddress_TB[i].Text.StartsWith("0"))
				{
					TempIPaddress_TB[i].Text = TempIPaddress_TB[i].Text.Remove(0,1);
				}
			}

			TempIPaddress			= TempIPaddress_TB[0].Text + "." + TempIPaddress_TB[1].Text + "." + TempIPaddress_TB[2].Text + "." + TempIPaddress_TB[3].Text;
			
			// Disabling the form keeps OK from starting a second run while arp and ping are in
			// progress.
			TempIPSend_BGW.RunWorkerAsync();
			ps						= new PrinterSend();
			ps.StartPosition		= System.Windows.Forms.FormStartPosition.Manual;
			// Centres the progress window over this form: Left 100, Width 400 and ps.Width 200
			// give 200.
			ps.Left					= this.Left + (this.Width - ps.Width)/2;
			ps.Top					= this.Top + (this.Height - ps.Height)/2;
			ps.Show(this);
			this.Enabled			= false;
		}

		/// <summary>
		/// Runs on a worker thread. If either string fails its pattern, no command runs, yet the
		/// completion handler still pings. Output is read to the end before WaitForExit, so a full
		/// pipe cannot stall the child.
		/// </summary>
		private void TempIPSend_BGW_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// コマンドに渡すアドレスに不正な文字が含まれる場合は実行しない
			if(!Regex.IsMatch(TempIPaddress, @"^[0-9.]+$") || !Regex.IsMatch(MACaddress, @"^[0-9A-Za-z\-]+$"))
			{
				return;
			}

			// /c コマンドの前に"を使うと動作しなくなった
			ProcessStartInfo info	= new ProcessStartInfo();
			info.FileName			= Environment.GetEnvironmentVariable("ComSpec");
			info.RedirectStandardInput	= false;
			info.RedirectStandardOutput	= true;
			info.UseShellExecute	= false;
			info.CreateNoWindow		= true;

			foreach(string cmd in new string[]{"/c arp -s " + TempIPaddress + " " + MACaddress,
												  "/c arp -a"})
			{
				info.Arguments			= cmd;

				using(Process p			= Process.Start(info))
				{
					p.StandardOutput.ReadToEnd();
					p.WaitForExit();
				}
			}
		}

		/// <summary>
		/// Raised on the UI thread after DoWork returns, so the ping starts from there.
		/// </summary>
		private void TempIPSend_BGW_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			PingSend();
		}

		/// <summary>
		/// Pingコマンド用処理
		/// </summary>
		private void PingSend()
		{
			// Ping送信の準備
			if(mainPing == null)
			{
				// Created once and reused for every retry, so the handler is attached only once.
				mainPing = new Ping();
				mainPing.PingCompleted += new PingCompletedEventHandler(Ping_PingCompleted);
			}

			// Pingパケットの設定
			// データバッファサイズ408。TTLは64。フラグメント不可。
			PingOptions opts		= new PingOptions(64, true);
			byte[] sendBuff			= System.Text.Encoding.ASCII.GetBytes(new string(' ', 408));

			// IPアドレスを引数にしてPingを送信
			mainPing.SendAsync(TempIPaddress, 5000, sendBuff, opts, null);
			// Counted after sending, so with RetryMax 3 the sends leave Retry at 1, 2 and 3, and
			// the third failure ends the attempts.
			Retry++;
		}
		/// <summary>
		/// Pingが結果を返却したときに発生するイベントハンドラ
		/// </summary>
		private void Ping_PingCompleted(object sender, PingCompletedEventArgs e)
		{
			// An exception and a non-Success reply both count as a failed attempt under the same
			// retry rule; after the last one, SetIPaddress stays empty.
			if(e.Error != null)
			{
				if(Retry < RetryMax)
				{
					PingSend();
				}
				else
				{
					ps.Close();
					this.Enabled		= true;

					main.WarningMessage(ErrorUI[16], this.Text, Culture);
					// Toggling TopMost brings this form back to the front after the message box.
					this.TopMost		= true;
					this.TopMost		= false;
					return;
				}
			}
			else
			{
				if(e.Reply.Status == IPStatus.Success)
				{
					ps.Close();
					this.Enabled		= true;

					main.InformationMessage_OK(LANTempIPUI[6], this.Text, Culture);
					this.TopMost		= true;
					this.TopMost		= false;
					// Set just before Close, so these are non-empty only after a successful reply;
					// Load clears them.
					SetIPaddress		= TempIPaddress;
					SetMACaddress		= MACaddress;
					this.Close();
					return;
				}
				else
				{
					if(Retry < RetryMax)
					{
						PingSend();
					}
					else
					{
						ps.Close();
						this.Enabled		= true;

						// 入力されたIPアドレスに対するPing応答はありませんでした。
						main.WarningMessage(ErrorUI[16], this.Text, Culture);
						this.TopMost		= true;
						this.TopMost		= false;
					}
				}
			}
		}

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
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
		/// The MAC boxes force upper case, and every entry box has shortcuts disabled, so keys such
		/// as Ctrl+V cannot bypass the KeyPress filters.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TempIPSet));
			this.TempIP_Cancel_BT = new System.Windows.Forms.Button();
			this.TempIP_OK_BT = new System.Windows.Forms.Button();
			this.TempIP_Exp_LB = new System.Windows.Forms.Label();
			this.TempIP_MACName_LB = new System.Windows.Forms.Label();
			this.TempIP_MACF_LB = new System.Windows.Forms.Label();
			this.TempIP_MAC1_TB = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.TempIP_MAC2_TB = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.TempIP_MAC3_TB = new System.Windows.Forms.TextBox();
			this.TempIP_IPName_LB = new System.Windows.Forms.Label();
			this.TempIP_IP1_TB = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.TempIP_IP2_TB = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.TempIP_IP3_TB = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.TempIP_IP4_TB = new System.Windows.Forms.TextBox();
			this.TempIPSend_BGW = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// TempIP_Cancel_BT
			// 
			resources.ApplyResources(this.TempIP_Cancel_BT, "TempIP_Cancel_BT");
			this.TempIP_Cancel_BT.Name = "TempIP_Cancel_BT";
			this.TempIP_Cancel_BT.UseVisualStyleBackColor = true;
			this.TempIP_Cancel_BT.Click += new System.EventHandler(this.TempIP_Cancel_BT_Click);
			// 
			// TempIP_OK_BT
			// 
			resources.ApplyResources(this.TempIP_OK_BT, "TempIP_OK_BT");
			this.TempIP_OK_BT.Name = "TempIP_OK_BT";
			this.TempIP_OK_BT.UseVisualStyleBackColor = true;
			this.TempIP_OK_BT.Click += new System.EventHandler(this.TempIP_OK_BT_Click);
			// 
			// TempIP_Exp_LB
			// 
			resources.ApplyResources(this.TempIP_Exp_LB, "TempIP_Exp_LB");
			this.TempIP_Exp_LB.Name = "TempIP_Exp_LB";
			// 
			// TempIP_MACName_LB
			// 
			resources.ApplyResources(this.TempIP_MACName_LB, "TempIP_MACName_LB");
			this.TempIP_MACName_LB.Name = "TempIP_MACName_LB";
			// 
			// TempIP_MACF_LB
			// 
			resources.ApplyResources(this.TempIP_MACF_LB, "TempIP_MACF_LB");
			this.TempIP_MACF_LB.Name = "TempIP_MACF_LB";
			// 
			// TempIP_MAC1_TB
			// 
			this.TempIP_MAC1_TB.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.TempIP_MAC1_TB, "TempIP_MAC1_TB");
			this.TempIP_MAC1_TB.Name = "TempIP_MAC1_TB";
			this.TempIP_MAC1_TB.ShortcutsEnabled = false;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// TempIP_MAC2_TB
			// 
			this.TempIP_MAC2_TB.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.TempIP_MAC2_TB, "TempIP_MAC2_TB");
			this.TempIP_MAC2_TB.Name = "TempIP_MAC2_TB";
			this.TempIP_MAC2_TB.ShortcutsEnabled = false;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// TempIP_MAC3_TB
			// 
			this.TempIP_MAC3_TB.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.TempIP_MAC3_TB, "TempIP_MAC3_TB");
			this.TempIP_MAC3_TB.Name = "TempIP_MAC3_TB";
			this.TempIP_MAC3_TB.ShortcutsEnabled = false;
			// 
			// TempIP_IPName_LB
			// 
			resources.ApplyResources(this.TempIP_IPName_LB, "TempIP_IPName_LB");
			this.TempIP_IPName_LB.Name = "TempIP_IPName_LB";
			// 
			// TempIP_IP1_TB
			// 
			resources.ApplyResources(this.TempIP_IP1_TB, "TempIP_IP1_TB");
			this.TempIP_IP1_TB.Name = "TempIP_IP1_TB";
			this.TempIP_IP1_TB.ShortcutsEnabled = false;
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// TempIP_IP2_TB
			// 
			resources.ApplyResources(this.TempIP_IP2_TB, "TempIP_IP2_TB");
			this.TempIP_IP2_TB.Name = "TempIP_IP2_TB";
			this.TempIP_IP2_TB.ShortcutsEnabled = false;
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// TempIP_IP3_TB
			// 
			resources.ApplyResources(this.TempIP_IP3_TB, "TempIP_IP3_TB");
			this.TempIP_IP3_TB.Name = "TempIP_IP3_TB";
			this.TempIP_IP3_TB.ShortcutsEnabled = false;
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// TempIP_IP4_TB
			// 
			resources.ApplyResources(this.TempIP_IP4_TB, "TempIP_IP4_TB");
			this.TempIP_IP4_TB.Name = "TempIP_IP4_TB";
			this.TempIP_IP4_TB.ShortcutsEnabled = false;
			// 
			// TempIPSend_BGW
			// 
			this.TempIPSend_BGW.DoWork += new System.ComponentModel.DoWorkEventHandler(this.TempIPSend_BGW_DoWork);
			this.TempIPSend_BGW.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.TempIPSend_BGW_RunWorkerCompleted);
			// 
			// TempIPSet
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TempIP_IP1_TB);
			this.Controls.Add(this.TempIP_IP2_TB);
			this.Controls.Add(this.TempIP_IP3_TB);
			this.Controls.Add(this.TempIP_IP4_TB);
			this.Controls.Add(this.TempIP_MAC3_TB);
			this.Controls.Add(this.TempIP_MAC2_TB);
			this.Controls.Add(this.TempIP_MAC1_TB);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.TempIP_IPName_LB);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.TempIP_MACF_LB);
			this.Controls.Add(this.TempIP_MACName_LB);
			this.Controls.Add(this.TempIP_Exp_LB);
			this.Controls.Add(this.TempIP_Cancel_BT);
			this.Controls.Add(this.TempIP_OK_BT);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TempIPSet";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.TempIPSet_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
