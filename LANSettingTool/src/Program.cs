/*
 * Chooses the interface language from the language folders next to the executable, either by
 * matching the system UI culture or from command-line arguments, and sets it as the thread
 * culture. It then loads localized strings from Settings and runs a chain of start checks: Windows
 * version, administrator role, a named mutex against a second copy, the port monitor file and
 * interop DLL, and the executable path. Each failed check shows a warning, right-to-left for
 * Arabic, and returns. The Main form runs only when every check passes.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Security.Principal;
using System.IO;
using FP_Printer_Installer;

namespace LANSettingTool
{
	static class Program
	{
		/// <summary>
		/// Named after the executable file, so a second copy started under the same file name finds
		/// it already held and exits.
		/// </summary>
		static Mutex mutex;

		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );
			
			string LangStr			= null;
			bool Check				= false;

			string culture			= null;
			int CountUIdata			= 0;

			string CD				= System.Windows.Forms.Application.StartupPath;

			Check					= false;
			// Convert.ToString of a CultureInfo yields its name, such as "ja-JP", which the
			// StartsWith tests below compare against folder names; "ja-JP" selects "ja".
			string uiCulture		= Convert.ToString(Thread.CurrentThread.CurrentUICulture);

			// Without arguments every language folder holding UIData.xml is probed in this order.
			// culture gets the folder matching the system culture. LangStr ends as the last folder
			// found, so "en" is the fallback whenever its folder exists.
			if(args.Length == 0)
			{
				if(File.Exists(CD+"\\th\\UIData.xml"))
				{	// タイ語
					CountUIdata++;
					LangStr			= "th";
					if(uiCulture.StartsWith("th"))
					{
						culture		= "th";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\ko\\UIData.xml"))
				{	// 韓国語
					CountUIdata++;
					LangStr			= "ko";
					if(uiCulture.StartsWith("ko"))
					{
						culture		= "ko";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\zh-TW\\UIData.xml"))
				{	// 中国語
					CountUIdata++;
					LangStr			= "zh-TW";
					if(uiCulture.StartsWith("zh-TW"))
					{
						culture		= "zh-TW";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\zh-CN\\UIData.xml"))
				{	// 中国語
					CountUIdata++;
					LangStr			= "zh-CN";
					if(uiCulture.StartsWith("zh-CN"))
					{
						culture		= "zh-CN";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\ja\\UIData.xml"))
				{	// 日本語
					CountUIdata++;
					LangStr			= "ja";
					if(uiCulture.StartsWith("ja"))
					{
						culture		= "ja";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\ar\\UIData.xml"))
				{	// アラビア語
					CountUIdata++;
					LangStr			= "ar";
					if(uiCulture.StartsWith("ar"))
					{
						culture		= "ar";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\pt\\UIData.xml"))
				{	// ポルトガル語
					CountUIdata++;
					LangStr			= "pt";
					if(uiCulture.StartsWith("pt"))
					{
						culture		= "pt";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\es\\UIData.xml"))
				{	// スペイン語
					CountUIdata++;
					LangStr			= "es";
					if(uiCulture.StartsWith("es"))
					{
						culture		= "es";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\de\\UIData.xml"))
				{	// ドイツ語
					CountUIdata++;
					LangStr			= "de";
					if(uiCulture.StartsWith("de"))
					{
						culture		= "de";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\it\\UIData.xml"))
				{	// イタリア語
					CountUIdata++;
					LangStr			= "it";
					if(uiCulture.StartsWith("it"))
					{
						culture		= "it";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\fr\\UIData.xml"))
				{	// フランス語
					CountUIdata++;
					LangStr			= "fr";
					if(uiCulture.StartsWith("fr"))
					{
						culture		= "fr";
						Check		= true;
					}
				}
				if(File.Exists(CD+"\\en\\UIData.xml"))
				{	// 英語
					CountUIdata++;
					LangStr			= "en";
					if(uiCulture.StartsWith("en"))
					{
						culture		= "en";
						Check		= true;
					}
				}
			}
			else
			{
				// Each argument names a language folder with slashes removed, so "/ja" probes
				// ja\UIData.xml; when several arguments match, the last one wins.
				foreach (string arg in args)
				{
					// Reset on each pass, so if no argument names an existing folder, LangStr
					// stays "en", Check stays false and "en" becomes the culture below.
					LangStr			= "en";
					// "/" が来る事を考慮し、「/」を取り除く。
					string lang	= arg.Replace("/", "");
					
					if(File.Exists(CD+"\\"+lang+"\\UIData.xml"))
					{
						CountUIdata++;
						LangStr		= lang;
						culture		= lang;
						Check		= true;
					}
				}
			}
			// Check is false when no folder matched the system culture or no argument matched, and
			// LangStr then serves as the fallback. It is null only when no folder held UIData.xml
			// at all, which can happen only without arguments.
			if(Check == false)
			{
				if(LangStr != null)
				{
					culture			= LangStr;
				}
				else
				{
					MessageBox.Show("Could not find UIData.xml",
						"Printer LAN Setup Tool",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
					return;
				}
			}

			// CreateSpecificCulture accepts neutral names such as "ja". Both culture and UI
			// culture are set on this thread before Settings is created and the forms run.
			CultureInfo culInfo		= CultureInfo.CreateSpecificCulture(culture);
			System.Threading.Thread.CurrentThread.CurrentCulture	= culInfo;
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

			// エラーコードと対応した警告文
			Settings set = new Settings();
			string[] Error			= set.Error;

			// タイトルバーに固定されている文字列
			string[] Title			= set.Title;

			// ソフトが使用するファイルの名前
			string[] PortMonitorFile	= set.PortMonitorFile;

			
			// OSのバージョンチェック
			OperatingSystem osinfo	= System.Environment.OSVersion;

			// The first PortMonitorFile entry and the interop DLL must both sit next to the
			// executable; their presence is checked only after the version, administrator and
			// mutex checks pass.
			string bin				= PortMonitorFile[0];
			string monitorPath		= Path.Combine(CD, bin);
			string dll				= "Interop.NetFwTypeLib.dll";   
			string dllPath			= Path.Combine(CD, dll);   

			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			
			
			// セキュリティ機能。今の人がユーザーかどうか調べる
			Thread.GetDomain().SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
			// The cast holds only because SetPrincipalPolicy above makes CurrentPrincipal a
			// WindowsPrincipal, which the administrator check needs.
			WindowsPrincipal principal	= (WindowsPrincipal)Thread.CurrentPrincipal;

			// 多重起動防止のプログラムを作る
			// 1.プロセスに名前をつける
			// 1.1.アプリケーションの名前(拡張子なし)を取得しておく。
			
			string execPath			= System.Windows.Forms.Application.ExecutablePath;
			string execFileName		= System.IO.Path.GetFileName(execPath);
			// ChangeExtension with null strips the extension, so "LANSettingTool.exe" gives the
			// mutex name "LANSettingTool".
			string appName			= System.IO.Path.ChangeExtension(execFileName, null);
			
			// 2.Mutexオブジェクトを作る
			mutex					= new Mutex(false, appName);

			// OSのバージョンが5.1より小さかった場合
			if(osinfo.Version.Major < 5 || osinfo.Version.Major == 5 && osinfo.Version.Minor == 0)
			{
				// Windows versions below 5.1 are rejected, meaning any major version below 5 or
				// exactly 5.0. Arabic cultures get right-to-left text here and in each check
				// below.
				if(culture.StartsWith("ar"))
				{
					MessageBox.Show(Error[8], Title[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
				}
				else
				{
					MessageBox.Show(Error[8], Title[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				return;
			}
			// 管理者かどうかのチェック
			else if(!principal.IsInRole(WindowsBuiltInRole.Administrator))
			{
				if(culture.StartsWith("ar"))
				{
					MessageBox.Show(Error[0], Title[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
				}
				else
				{
					MessageBox.Show(Error[0], Title[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				return;
			}
			// 多重起動のチェック
			else if(!mutex.WaitOne(0, false))
			{
				// WaitOne with a zero timeout returns at once. False means another process holds
				// the mutex, and this copy exits without any message.
				return;
			}
			// dllやポートモニタファイルがない時
			else if(!File.Exists(monitorPath) || !File.Exists(dllPath))
			{
				if(culture.StartsWith("ar"))
				{
					MessageBox.Show(Error[1], Title[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
				}
				else
				{
					MessageBox.Show(Error[1], Title[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				return;
			}
			// アプリケーションのパスに環境変数記号が含まれるかどうか
			else if(execPath .IndexOf("%") >= 0 || execPath .IndexOf(";") >= 0)
			{
				if(culture.StartsWith("ar"))
				{
					MessageBox.Show(Error[20], Title[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
				}
				else
				{
					MessageBox.Show(Error[20], Title[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				return;
			}
			// その他、適正判定
			else
			{
				// .NET Framework1.1で作成されたアプリケーションをVistaで実行した時、
				// コントロールが崩れることがあったので、以下の行を追加した。
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				// The mutex acquired above stays held while this message loop runs.
				Application.Run(new Main());
			}
		}
	}
}
