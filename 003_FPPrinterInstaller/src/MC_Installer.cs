using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;

namespace FP_Printer_Installer
{
	/// <summary>
	/// Program
	/// </summary>
	public class Program : System.Windows.Forms.Form
	{
		private static Mutex mutex;
		[DllImport("user32.dll")]static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);
		[DllImport("user32.dll")]static extern IntPtr GetForegroundWindow();
		[DllImport("user32.dll")]static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);

		[STAThread]
		static void Main()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

			// Get setup path
			string Path = System.Windows.Forms.Application.StartupPath;
			string SetupPath    = System.IO.Path.GetDirectoryName(Path);
			// SetupPath is two folder levels above the startup folder, so "C:\Disk\Setup\Bin"
			// becomes "C:\Disk". Only this value is length-checked below.
			SetupPath = System.IO.Path.GetDirectoryName(SetupPath);

			string fileCulture = null;
			bool cultureFind = false;
			string culture = null;
			int searchNum = 0;
			// The thread UI culture name (for example "ja-JP") is matched by prefix against each
			// folder name below.
			object cr = System.Threading.Thread.CurrentThread.CurrentUICulture;
			// Get Data folder
			if (System.IO.File.Exists(Path + "\\th\\UIData.xml"))
			{
				// searchNum counts the installed language folders but is not read afterwards.
				searchNum++;
				fileCulture = "th";
				if (Convert.ToString(cr).StartsWith("th"))
				{
					culture = "th";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\ko\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "ko";
				if (Convert.ToString(cr).StartsWith("ko"))
				{
					culture = "ko";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\zh-TW\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "zh-TW";
				if (Convert.ToString(cr).StartsWith("zh-TW"))
				{
					culture = "zh-TW";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\zh-CN\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "zh-CN";
				if (Convert.ToString(cr).StartsWith("zh-CN"))
				{
					culture = "zh-CN";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\ja\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "ja";
				if (Convert.ToString(cr).StartsWith("ja"))
				{
					culture = "ja";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\ar\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "ar";
				if (Convert.ToString(cr).StartsWith("ar"))
				{
					culture = "ar";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\pt\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "pt";
				if (Convert.ToString(cr).StartsWith("pt"))
				{
					culture = "pt";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\es\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "es";
				if (Convert.ToString(cr).StartsWith("es"))
				{
					culture = "es";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\de\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "de";
				if (Convert.ToString(cr).StartsWith("de"))
				{
					culture = "de";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\it\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "it";
				if (Convert.ToString(cr).StartsWith("it"))
				{
					culture = "it";
					cultureFind = true;
				}
			}
			if (System.IO.File.Exists(Path + "\\fr\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "fr";
				if (Convert.ToString(cr).StartsWith("fr"))
				{
					culture = "fr";
					cultureFind = true;
				}
			}
			// The checks run in a fixed order and each found file overwrites fileCulture, so the
			// last language found wins the fallback. When "en" exists it is always the fallback;
			// reordering these blocks changes which language appears on an unmatched system.
			if (System.IO.File.Exists(Path + "\\en\\UIData.xml"))
			{
				searchNum++;
				fileCulture = "en";
				if (Convert.ToString(cr).StartsWith("en"))
				{
					culture = "en";
					cultureFind = true;
				}
			}
			// Error
			if (cultureFind == false)
			{
				// If the system can not decide culture other than the language file
				if (fileCulture != null)
				{
					// No installed language matches the system, so the last one found is used
					// instead.
					culture = fileCulture;
				}
				else
				{
					// This message is hard-coded in English because no language file exists to
					// take text from.
					System.Windows.Forms.MessageBox.Show("Could not find UIData.xml", "ThermalPrinter Setup", 
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1);
					return;
				}
			}

			// Specify culture information
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(culture);
			// UI culture and formatting culture are kept identical.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

			// Settings is created only after the thread cultures are set, and its error texts and
			// titles index the dialogs below.
			Settings settings = new Settings();
			string[] err = settings.Error;
			string lan = settings.Language;
			ArrayList XmlData = settings.XmlData;
			string[] DisplayTitle = settings.DisplayTitle;

			// Get Administrators authority
			System.Threading.Thread.GetDomain().SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal)
				;
			System.Security.Principal.WindowsPrincipal wp = (System.Security.Principal.WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;

			// OS version
			System.OperatingSystem osInfo = System.Environment.OSVersion;
			string osStrInfo = osInfo.Version.ToString();
			// mutex name
			string mutexName = Application.ExecutablePath;
			mutexName = System.IO.Path.GetFileName(mutexName);
			mutexName = System.IO.Path.ChangeExtension(mutexName,null);
			// The mutex name comes from the executable file name without its extension, so
			// "Setup.exe" gives "Printer_Setup". Copies with the same file name block each other
			// wherever they are started.
			mutexName =  "Printer_" + mutexName;

			// Single starting process check
			mutex = new Mutex(false,mutexName);

			// The path length limit checking
			int checkSJISLen = Encoding.GetEncoding("Shift_JIS").GetByteCount(SetupPath);
			int limitMaxLen = 80;
			if(osStrInfo.IndexOf("4.9") > 0)
			{
				// Arabic dialogs are shown with right-to-left reading. The same rule repeats for
				// each error below.
				if((culture.StartsWith("ar")))
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_OS_NOT_SUPPORT], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RtlReading);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_OS_NOT_SUPPORT], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1);
				}
			}
			// Whether it started with administrator authority
			else if (!(wp.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator)))
			{
				if((culture.StartsWith("ar")))
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_NO_ADMINISTRATOR_AUTHORITY], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RtlReading);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_NO_ADMINISTRATOR_AUTHORITY], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1);
				}
			}
			// Whether process is unique
			else if (!mutex.WaitOne(0,false))
			{
				return;
			}
			// Whether setup path is over the limit(80byte)
			else if(checkSJISLen > limitMaxLen)
			{
				if((culture.StartsWith("ar")))
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_OVER_80BYTE_ERROR], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RtlReading);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_OVER_80BYTE_ERROR], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1);
				}


				System.Windows.Forms.Application.Exit();
			}
			// '@' '%' ';' characters are not allowed
			else if (Path.IndexOf("@") >= 0 || Path.IndexOf("%") >= 0 || Path.IndexOf(";") >= 0)
			{
				if((culture.StartsWith("ar")))
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_CHECK_SETUP_PATH], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RtlReading);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_CHECK_SETUP_PATH], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1);
				}
			}
			// XML data null
			else if (XmlData == null)
			{
				if((culture.StartsWith("ar")))
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_XMLDATA_EMPTY], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RtlReading);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(err[(int)EnumMessage.MESSAGE_XMLDATA_EMPTY], DisplayTitle[(int)EnumDisplayTitle.TITLE_ERROR_DIALOG],
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Exclamation, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1);
				}
			}
			else
			{
				// The setting decides whether the user picks a language first or goes straight to
				// setup in the culture chosen above.
				bool langSelect = settings.LanguageSelectControl;

				if (langSelect == false)
				{
					System.Windows.Forms.Application.Run(new Main());
				}
				else
				{
					System.Windows.Forms.Application.Run(new MyApplicationContext());
				}

			}
			return;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{			
			this.SuspendLayout();
			// 
			// Program
			// 
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "Program";
			this.Load += new System.EventHandler(this.Program_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void Program_Load(object sender, System.EventArgs e)
		{
		}
	}

	/// <summary>
	/// MyApplicationContext
	/// </summary>
	public class MyApplicationContext : System.Windows.Forms.ApplicationContext
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MyApplicationContext()
		{
			// The language form is the first main form. Its close handler is attached before it
			// becomes MainForm.
			LanguageSelect newForm = new LanguageSelect();
			newForm.Closed += new System.EventHandler(f1_Closed);
			this.MainForm = newForm;
		}
		/// <summary>
		/// Event handler for close event of LanguageSelect
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void f1_Closed(object sender, System.EventArgs e)
		{
			// A null culture means no language was chosen. No new form is shown, and the
			// application ends with the closed form.
			string culture = ((LanguageSelect)sender).culture;
			if(null != culture)
			{
				// The chosen language replaces the startup culture before Main is built, so Main
				// is created under that culture.
				Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(culture);
				Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
				Main newForm = new Main();
				// Replacing MainForm before the old form is gone keeps the message loop running
				// for Main.
				this.MainForm = newForm;
				newForm.Show();
			}
		}
	}
}
