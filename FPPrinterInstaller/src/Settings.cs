/*
 * Loads the installer's localized screen text and its per-printer install plan from XML files in
 * the executable's folder. The constructor picks a language index from the current UI culture. It
 * then fills each text array by scanning that language's UIData.xml for a numbered tag family. It
 * also calls Read, which walks the XML file named after the executable and, for each Printer
 * element, loads that printer's data file and _config file through getFilePath and
 * getDataFilePath. Read joins these lists by position: each enabled flag picks a caption, an
 * install path and a config value at fixed indexes, giving one Xmldata per printer.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Management;

//XMLファイルに組み込んだ設定項目を読み出すクラスの定義
namespace FP_Printer_Installer
{
//	タイトル・フィールドの定義
	public class Settings
	{
		private string[] _diptitle = null;				//ウィンドウのタイトル
		private string[] _title = null;					//画面のタイトル
		private string[] _titleExp = null;				//画面のタイトルの説明
		/// <summary>
		/// Row index into langStr, set once by the constructor; it picks the language folder for
		/// UIData.xml and for every printer's data and config file, so all text and paths come from
		/// the same language.
		/// </summary>
		private int _language = 0;
		private string[] _liceSt = null;				//看板・同意書の下位階層のコントロールのテキスト
		private string[] _insSt = null;					//インストール対象選択の下位階層のコントロールのテキスト
		private string[] _insSelectSt = null;			//インストール対象選択ソフト名の下位階層のテキスト
		private string[] _sofExp = null;				//ソフト説明の下位階層のコントロールのテキスト
		private string[] _portSt = null;				//ポート設定の下位階層のコントロールのテキスト
		private string[] _manSt = null;					//マニュアルの下位階層のテキスト
		private string[] _endSt = null;					//仕上げの下位階層のボタンテキスト
		private string[] _finSt = null;					//インストール完了の下位階層のコントロールのテキスト
		private string[] _detSt = null;					//詳細説明の下位階層のコントロールのテキスト
		private string[] _languageSelectSt = null;		//言語切替の下位階層のコントロールのテキスト
		private string[] _baudrateSt = null;			//ボーレート値の下位階層のコントロールのテキスト
		private string[] _TCPIPPortSt = null;			//TCPIPポート値の下位階層のコントロールのテキスト
		private string[] _portMonitorFile = null;		//LAN設定ツールが使用するファイル名とポートモニタ名
		private string[] _portAddingSt = null;			//LAN設定ツール ポート追加中のテキスト
		private string[] _lanSearchSt = null;			//LAN設定ツール 検索中のテキスト
		private string[] _portSearchSt = null;			//LAN設定ツール プリンタ検索画面のテキスト
		private string[] _lanTempIPSt = null;			//LAN設定ツール IPアドレス仮設定画面のテキスト
		private string[] _printerSendSt = null;			//LAN設定ツール IPアドレス送信中のテキスト
		private string[] _lanMainSt = null;				//LAN設定ツール メイン画面のテキスト
		private string _PrPortPath = null;						//プリンター設定のパス
		private string _PrPortInstallerPath = null;				//プリンター設定アプリケーションのパス
		private bool _ManualButton = false;						//マニュアルボタンの有無
		private bool _Logo = false;								//ロゴ表示の有無
		private bool _LanguageSelect = false;					//言語変更プルダウンの有無
		private bool _RegionLangSwitch = false;					//指定した地域以外のソフトウェア説明を表示するかどうか
		/// <summary>
		/// Read adds to this same list and returns it, and the constructor assigns the result back,
		/// so it becomes null when the executable-named XML file or any printer's data or config
		/// file is missing.
		/// </summary>
		private ArrayList _xmldata = new ArrayList();			//コンフィグファイルのデータリスト
	    private string[] _errSt = null;		                    //エラーのメッセージテキスト
		/// <summary>
		/// Each of these holds the last path built by Read, UIStRead, getFilePath or
		/// getDataFilePath, and every call overwrites it; Read and UIStRead share xmlfile, so after
		/// construction it holds the last UIData.xml path.
		/// </summary>
		private string xmlfilename = null;
		private string xmlfile = null;
		private string dataxml = null;
		private string confxml = null;
		/// <summary>
		/// Column 0 of each row is a language folder name under the startup folder; the row order
		/// must match the indexes the constructor assigns, for example index 7 reads files from the
		/// "ja" folder.
		/// </summary>
		private string[,] langStr ={{"en"},	// English
							        {"fr"},	// Français
                                    {"it"}, // Italiano
							        {"de"},	// Deutsch
									{"es"},	// Español
									{"pt"},	// Português
									{"ar"}, // Arabic
									{"ja"}, // Japanese
									{"zh-CN"},	// 簡体中文
									{"ko"},	// Korean
									{"th"},	// Thai
									{"zh-TW"},	// 繁體中文
								};				//使用言語定義

		//コンストラクタの定義
		public Settings()
		{
			//言語リソースのシステムに現在の言語を読み出す
			// Matching is by prefix, so "fr-CA" selects French. The index chosen here must match
			// the row order of langStr, because the same number selects the language folder.
			string uiCulture = Convert.ToString(Thread.CurrentThread.CurrentUICulture);
			if(uiCulture.StartsWith("fr"))
			{
				_language = 1;	//フランス語
			}
			else if(uiCulture.StartsWith("it"))
			{
				_language = 2;	//イタリア語
			}
			else if(uiCulture.StartsWith("de"))
			{
				_language = 3;	//ドイツ語
			}
			else if(uiCulture.StartsWith("es"))
			{
				_language = 4;	//スペイン語
			}
			else if(uiCulture.StartsWith("pt"))
			{
				_language = 5;	//ポルトガル語
			}
			else if(uiCulture.StartsWith("ar"))
			{
				_language = 6;	//アラビア語
			}
			else if(uiCulture.StartsWith("ja"))
			{
				_language = 7;	//日本語
			}
			else if(uiCulture.StartsWith("zh-CN"))
			{
				// Only cultures beginning "zh-CN" or "zh-TW" select Chinese; a culture such as
				// "zh-HK", "zh-Hans" or a bare "zh" matches no branch and falls through to
				// English.
				_language = 8;	//簡体中文
			}
			else if(uiCulture.StartsWith("ko"))
			{
				_language = 9;	//韓国語
			}
			else if(uiCulture.StartsWith("th"))
			{
				_language = 10;	//タイ語
			}
			else if(uiCulture.StartsWith("zh-TW"))
			{
				_language = 11;	//繁體中文
			}
			else
			{
				// Every culture not matched above uses row 0.
				_language = 0;	//英語（デフォルト）
			}

			//XMLファイル定義内からのフレームタイトルを読み込む
			_diptitle = UIStRead("DipTitle");
			// Every UIStRead call reopens and scans the whole UIData.xml of the chosen language; a
			// missing file leaves the array null, and a missing tag family leaves it empty.
			_title = UIStRead("Title");
			_titleExp = UIStRead("TitleExp");

			//XMLファイル定義内からの各エリアの下位階層のコントロールのテキストを読み込む
			_liceSt = UIStRead("LicenseSt");
			_insSt = UIStRead("InstallSelectSt");
			_insSelectSt = UIStRead("InstallSoftName");
			_sofExp = UIStRead("SoftExp");
			_portSt = UIStRead("PortSt");
			_manSt = UIStRead("ManualSt");
			_endSt = UIStRead("EndSt");
			_finSt = UIStRead("InstallFinishSt");
			_detSt = UIStRead("DetailSt");
            // Read must run after _insSelectSt, _portSt and _manSt are loaded, because it copies
            // captions out of them by index; called earlier, it would index null arrays. The
            // arrays loaded below are not used by Read.
            _xmldata = Read();
            _errSt = UIStRead("ErrorSt");
			_languageSelectSt = UIStRead("LanguageSt");
			_TCPIPPortSt = UIStRead("TcpipportSt");
			_baudrateSt = UIStRead("BoudrateSt");
			_portMonitorFile = UIStRead("PortMonitorFile");
			_portAddingSt = UIStRead("PortAdding");
			_lanSearchSt = UIStRead("LANSearch");
			_portSearchSt = UIStRead("PortSearch");
			_lanTempIPSt = UIStRead("LANTempIP");
			_printerSendSt = UIStRead("PrinterSend");
			_lanMainSt = UIStRead("LANMain");
		}

		//各エリアの下位階層のコントロールのテキストおよびフレームタイトルのゲッタ／セッタの定義
		public string[] DisplayTitle { get{ return _diptitle; } }
		public string[] Title { get{ return _title; } }
		public string[] License { get{ return _liceSt; } }
		public string[] Install { get{ return _insSt; } }
		public string[] InstSelect { get{ return _insSelectSt; } }
		public string[] SoftExplain { get{ return _sofExp; } }
		public string[] Port { get{ return _portSt; } }
		public string[] Manual { get{ return _manSt; } }
		/// <summary>
		/// Index into langStr; 0 means English.
		/// </summary>
		public int Language { get{ return _language; } }
        public string[] Error { get{ return _errSt; } }
        /// <summary>
        /// Null when the executable-named XML file or any listed printer's data or config file is
        /// missing; otherwise one Xmldata per closed Printer element, in file order.
        /// </summary>
        public ArrayList XmlData { get{ return _xmldata; } }
		public string[] End { get{ return _endSt; } }
		public string[] TitleExp { get{ return _titleExp; } }
		public string[] Finish { get{ return _finSt; } }
		public string[] Detail { get{ return _detSt; } }
		/// <summary>
		/// Set by getDataFilePath from each PrPort element it meets, so with several printers it
		/// holds the value from the last config file that has one.
		/// </summary>
		public string PrPortPath { get{ return _PrPortPath; } }
		public string[] LanguageSelect { get{ return _languageSelectSt; } }
		/// <summary>
		/// Folder name of the selected language, the same one used to build every XML path in this
		/// class.
		/// </summary>
		public string LanguageFileName { get{ return langStr[_language,0]; } }
		/// <summary>
		/// Full path from the last PrPort element in any printer's data file, after getInstallPath
		/// has resolved it.
		/// </summary>
		public string PrPortInstallerPath { get{ return _PrPortInstallerPath; } }
		public bool ManualControl { get{ return _ManualButton; } }
		public bool LogoControl { get{ return _Logo; } }
		public bool LanguageSelectControl { get{ return _LanguageSelect; } }
		public bool RegionControl { get{ return _RegionLangSwitch; } }
		public string[] TcpipSelect { get{ return _TCPIPPortSt; } }
		public string[] BaudrateValue { get{ return _baudrateSt; } }
		public string[] PortMonitorFile { get{ return _portMonitorFile; } }
		public string[] PortAdding { get{ return _portAddingSt; } }
		public string[] LANSearch { get{ return _lanSearchSt; } }
		public string[] PortSearch { get{ return _portSearchSt; } }
		public string[] LANTempIP { get{ return _lanTempIPSt; } }
		public string[] PrinterSend { get{ return _printerSendSt; } }
		public string[] LANMain { get{ return _lanMainSt; } }


		//ファイルパスをXMLから読み出しArrayListに保管する
		private ArrayList Read()
		{
			ArrayList arData = new ArrayList();
			ArrayList arWinDrvCaption = new ArrayList();
			ArrayList arPortCaption = new ArrayList();
			ArrayList arManualCaption = new ArrayList();
			ArrayList arTitle = new ArrayList();
			ArrayList arSoftFile = new ArrayList();
			ArrayList arManuFile = new ArrayList();
			ArrayList arSoftInst = new ArrayList();
			// Printer name taken from position 0 of the printer's data list; it is stored on the
			// Xmldata when its Printer element closes.
			string prName = "";

			// 現在実行中のアプリケーション（つまりインストーラ）のXMLファイル位置を調べる

			string appPath = Application.StartupPath;
			string appPathXml = null;
			string pnpInstall = null;

			// For an executable "Setup.exe" the settings file is "Setup.xml" in the same folder;
			// ChangeExtension with null removes the extension before ".xml" is added.
			string appFile = Application.ExecutablePath;
			string appName = Path.GetFileName(appFile);
			xmlfilename = Path.ChangeExtension(appName, null);
			xmlfilename = xmlfilename + ".xml";

			xmlfile = appPath + "\\" + xmlfilename;

			//指定ファイルの存在を確認(フレームタイトルを読み込む)
			if(!(File.Exists(xmlfile)))
			{
				// Returning null here makes XmlData null; the UI text arrays are not affected,
				// since they come from UIData.xml.
				return null;
			}
			
			//XMLファイルの読み出し
			XmlTextReader rd = new XmlTextReader(xmlfile);
			// With no resolver, the reader does not fetch external DTDs or entities named in the
			// file.
			rd.XmlResolver = null;
			Xmldata xmldata = null;
			// Placeholders until a Name element replaces them. Flags read before any Name index
			// into these 23 and 13 slots, so Name must come before the flags within each Printer.
			string[] ary = {null,null,null,null,null,null,null,null,null,null,null,
							null,null,null,null,null,null,null,null,null,null,
							null,null};
			string[] confdata = {null,null,null,null,null,null,null,null,
								 null,null,null,null,null};
			// One forward pass. The global flags ManualButton, Logo, LanguageSelect and
			// RegionLangSwitch may appear anywhere, and the last occurrence wins; the other
			// elements build the current printer.
			while(rd.Read())
			{
				
				//任意のプリンタドライバ名を取得し、指定のフォルダが存在するかを確認
				if(rd.NodeType == XmlNodeType.Element)
				{
					//プリンタドライバ名を読み込む

					if(rd.LocalName.Equals("Printer"))
					{
						// Only here is xmldata created, so Name and the per-printer flags must sit
						// inside a Printer. The lists and prName start fresh for each printer, but
						// ary, confdata and pnpInstall keep the previous printer's values until
						// the next Name.
						xmldata = new Xmldata();
						arTitle = new ArrayList();
						arWinDrvCaption = new ArrayList();
						arPortCaption = new ArrayList();
						arManualCaption = new ArrayList();
						arSoftFile = new ArrayList();
						arManuFile = new ArrayList();
						arSoftInst = new ArrayList();
						prName = "";
						appPathXml = null;
					}
					else if(rd.LocalName.Equals("ManualButton"))
					{
						// Only the exact text "true" turns a flag on; any other text, such as
						// "True" or an empty element, turns it off.
						if(rd.ReadString().CompareTo("true") == 0)
						{
							_ManualButton = true;
						}
						else
						{
							_ManualButton = false;
						}
					}
					else if(rd.LocalName.Equals("Logo"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							_Logo = true;
						}
						else
						{
							_Logo = false;
						}
					}
					else if(rd.LocalName.Equals("LanguageSelect"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							_LanguageSelect = true;
						}
						else
						{
							_LanguageSelect = false;
						}
					}
					else if(rd.LocalName.Equals("RegionLangSwitch"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							_RegionLangSwitch = true;
						}
						else
						{
							_RegionLangSwitch = false;
						}
					}
					else if (rd.LocalName.Equals("Name"))
					{
						// The Name text selects <lang>\<Name>.xml and <lang>\<Name>_config.xml,
						// and both are read whole here. If either is missing, the entire load
						// returns null, and printers already built are dropped.
						xmldata.Name = rd.ReadString();
						ary = getFilePath(xmldata.Name);
						confdata = getDataFilePath(xmldata.Name);
						if (ary == null || confdata == null)
						{
							rd.Close();
							return null;
						}

						// These positions assume that each data file and config file lists its
						// elements in one fixed order, since both lists are filled in document
						// order. Position 0 is the data file's first recognised element, and
						// positions 10 and 12 of the config list become UtyCopyPath and PnpInst.
						prName = ary[0];
						appPathXml = confdata[10];
						pnpInstall = confdata[12];
					}
					else if(rd.LocalName.Equals("LowLANTool"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							// Each enabled software flag adds to three lists together: a caption
							// from _insSelectSt, a path from the data list and a value from the
							// config list. Index i of Software, SoftFilePath and SoftDataFilePath
							// therefore describes one item, in the order the flags appear in the
							// file.
							arWinDrvCaption.Add(_insSelectSt[8]);
							arTitle.Add(ary[9]);
							arSoftInst.Add(confdata[8]);
						}
					}
					else if(rd.LocalName.Equals("WinDrv"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							// Every software flag except LowLANExecute uses a data index one above
							// its caption index and a config index equal to it, because data
							// position 0 holds the printer name; WinDrv uses caption 0, data 1 and
							// config 0.
							arWinDrvCaption.Add(_insSelectSt[0]);
							arTitle.Add(ary[1]);
							arSoftInst.Add(confdata[0]);
						}
					}
					else if(rd.LocalName.Equals("Opos"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arWinDrvCaption.Add(_insSelectSt[1]);
							arTitle.Add(ary[2]);
							arSoftInst.Add(confdata[1]);
						}
					}
					else if(rd.LocalName.Equals("OposLan"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arWinDrvCaption.Add(_insSelectSt[2]);
							arTitle.Add(ary[3]);
							arSoftInst.Add(confdata[2]);
						}
					}
					else if(rd.LocalName.Equals("Utility"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arWinDrvCaption.Add(_insSelectSt[3]);
							arTitle.Add(ary[4]);
							arSoftInst.Add(confdata[3]);
						}
					}
					else if(rd.LocalName.Equals("StMonitor"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arWinDrvCaption.Add(_insSelectSt[4]);
							arTitle.Add(ary[5]);
							arSoftInst.Add(confdata[4]);
						}
					}
					else if(rd.LocalName.Equals("PrPort"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arWinDrvCaption.Add(_insSelectSt[6]);
							arTitle.Add(ary[7]);
							arSoftInst.Add(confdata[6]);
						}
					}
					else if(rd.LocalName.Equals("Admin"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arWinDrvCaption.Add(_insSelectSt[7]);
							arTitle.Add(ary[8]);
							arSoftInst.Add(confdata[7]);
						}
					}
					else if(rd.LocalName.Equals("Quick"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arWinDrvCaption.Add(_insSelectSt[5]);
							arTitle.Add(ary[6]);
							arSoftInst.Add(confdata[5]);
						}
					}
					else if(rd.LocalName.Equals("Manual"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arWinDrvCaption.Add(_insSelectSt[9]);
							arTitle.Add(ary[10]);
							arSoftInst.Add(confdata[9]);
						}
					}
					else if(rd.LocalName.Equals("LowLANExecute"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							// LowLANExecute breaks that pattern, with caption 10, data 22 and
							// config 11, because other entries sit between them in those lists;
							// config 10 is the copy path.
							arWinDrvCaption.Add(_insSelectSt[10]);
							arTitle.Add(ary[22]);
							arSoftInst.Add(confdata[11]);
						}
					}
					
					//ポート設定XMLファイルからのポート設定名を読み込む
					else if(rd.LocalName.Equals("Serial"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							// Port captions come from _portSt at each port type's PDLink value;
							// only captions are kept, in the order the flags appear.
							arPortCaption.Add(_portSt[(int)PDLink.SERI]);
						}
					}
					else if(rd.LocalName.Equals("Parallel"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arPortCaption.Add(_portSt[(int)PDLink.PARA]);
						}
					}
					else if(rd.LocalName.Equals("USB"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arPortCaption.Add(_portSt[(int)PDLink.USB]);
						}
					}
					else if(rd.LocalName.Equals("LAN"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arPortCaption.Add(_portSt[(int)PDLink.WINTCP]);
						}
					}
					
					//ドキュメント定義XMLファイルからのドキュメント定義名を読み込む
					else if(rd.LocalName.Equals("SIMan"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							// Manual flags add a caption from _manSt and a file path from the data
							// list. The two lists stay parallel, but the caption indexes (2 to 13)
							// do not follow the data indexes (11 to 21 and 23).
							arManualCaption.Add(_manSt[3]);
							arManuFile.Add(ary[11]);
						}
					}
					else if(rd.LocalName.Equals("WDMan"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[5]);
							arManuFile.Add(ary[12]);
						}
					}
					else if(rd.LocalName.Equals("UTMan"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[6]);
							arManuFile.Add(ary[13]);
						}
					}
					else if(rd.LocalName.Equals("SMMan"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[7]);
							arManuFile.Add(ary[14]);
						}
					}
					else if(rd.LocalName.Equals("INMan"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[4]);
							arManuFile.Add(ary[15]);
						}
					}
					else if(rd.LocalName.Equals("OAPG"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[9]);
							arManuFile.Add(ary[16]);
						}
					}
					else if(rd.LocalName.Equals("JAPG"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[10]);
							arManuFile.Add(ary[17]);
						}
					}
					else if(rd.LocalName.Equals("APILib"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[8]);
							arManuFile.Add(ary[18]);
						}
					}
					else if(rd.LocalName.Equals("LANMan"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[11]);
							arManuFile.Add(ary[19]);
						}
					}
					else if(rd.LocalName.Equals("WLANMan"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[12]);
							arManuFile.Add(ary[20]);
						}
					}
					else if(rd.LocalName.Equals("LowLANMan"))
					{
						if(rd.ReadString().CompareTo("true") == 0)
						{
							arManualCaption.Add(_manSt[13]);
							arManuFile.Add(ary[21]);
						}
					}
					else if (rd.LocalName.Equals("Win8.1Info"))
					{
						if (rd.ReadString().CompareTo("true") == 0)
						{
							// Data index 23 needs at least 24 recognised elements in the printer's
							// data file.
							arManualCaption.Add(_manSt[2]);
							arManuFile.Add(ary[23]);
						}
					}
				}
				
				else if(rd.NodeType == XmlNodeType.EndElement)
				{
					//プリンタドライバ XMLファイルからのプリンタドライバ名を読み込む

					if(rd.LocalName.Equals("Printer"))
					{
						// The closing Printer tag is the only point where a record is stored.
						xmldata.PrinterName = prName;
						xmldata.Software = (string[])arWinDrvCaption.ToArray(typeof(string));
						xmldata.Port = (string[])arPortCaption.ToArray(typeof(string));
						xmldata.Manual = (string[])arManualCaption.ToArray(typeof(string));
						xmldata.SoftFilePath = (string[])arTitle.ToArray(typeof(string));
						xmldata.ManuFilePath = (string[])arManuFile.ToArray(typeof(string));
						xmldata.SoftDataFilePath = (string[])arSoftInst.ToArray(typeof(string));
						xmldata.UtyCopyPath = appPathXml;
						xmldata.PnpInst = pnpInstall;
						_xmldata.Add(xmldata);
					}
				}
			}
			rd.Close();
			// The returned list is the _xmldata field itself, which the constructor then assigns
			// back to _xmldata.
			return _xmldata;
		}
		
		//ドライバのタイトル等をXMLから読み出しArrayListに保管する
		private string[] UIStRead(string TagName)
		{
			// Collects the text of elements TagName0, TagName1 and so on, in order. Example: with
			// Title, Title0 "A", Title1 "B" and Title3 "C", the result is {"A","B"}; Title3 is
			// skipped because the counter still waits for Title2.
			ArrayList ar = new ArrayList();
			int ind = 0;

            //インストーラソフトウェア動作ディレクトリ
            string appPath = Application.StartupPath;

			// 使用言語のフォルダにあるXMLパスを設定する。
			xmlfile = appPath + "\\" + langStr[_language,0] + "\\UIData.xml";

			//指定ファイルの存在を確認(フレームタイトルを読み込む)
			if(!(File.Exists(xmlfile)))
			{
				// Null, not an empty array, when the language folder lacks UIData.xml; an existing
				// file without the tag gives an empty array.
				return null;
			}
			
			//指定XMLファイル定義よりタイトル等を読み込み
			XmlTextReader rd = new XmlTextReader(xmlfile);
			rd.XmlResolver = null;
			
			while(rd.Read())
			{
				//指定ファイルの存在を確認し、存在する場合のみドライバのタイトルを読み込む
				if(rd.NodeType == XmlNodeType.Element)
				{
					//DipTitleタグが見つかったかを確認
					if(rd.LocalName.Equals(TagName))
					{
						// Meeting the parent tag again restarts the list, so when a tag appears
						// twice the later group wins.
						ar = new ArrayList();
						ind = 0;
					}
					//指定エリアの各コントロールのテキスト定義読み込む
					else if(rd.LocalName.Equals(TagName + ind))
					{
						// ReadString returns the element's text and leaves the reader on its end
						// tag, so the loop continues after it.
						string str = rd.ReadString();
						ar.Add(str);
						ind++;
					}
				}
			}
			rd.Close();

			// ToArray keeps insertion order, so index n of the result is the text of TagName plus
			// n.
			return (string[])ar.ToArray(typeof(string));
		}

		//ドライバ XMLファイルからのドライバ名を指定のディレクトリが存在するか調べ
		//対象のプリンタが見つかったかを判断し、
		//見つかった場合はArrayListにインストール先を取得する
		private string[] getFilePath(string PrName)
		{
			// Values are returned in document order, not in the order of the branches below; Read
			// indexes this array by position.
			ArrayList arTitle = new ArrayList();

			string appPath = Application.StartupPath;
			// Example: language "fr" and printer "ABC" read <StartupPath>\fr\ABC.xml.
			dataxml = appPath + @"\" + langStr[_language,0] + @"\" + PrName + ".xml";

			//指定XMLファイルの存在を確認
			if(!(File.Exists(dataxml)))
			{
				// Read treats null as fatal and stops loading all printers.
				return null;
			}

			XmlTextReader rd = new XmlTextReader(dataxml);
			rd.XmlResolver = null;

			while(rd.Read())
			{

				if(rd.NodeType == XmlNodeType.Element)
				{
					//プリンタドライバフォルダ名が見つかったかを確認
					if(rd.LocalName.Equals("Data"))
					{
						// A Data element empties the list, so only entries after the last Data
						// element are returned.
						arTitle = new ArrayList();
					}
					//任意のプリンタドライバ名の名称を読み込む
					else if(rd.LocalName.Equals("WinDrvName"))
					{
						// The printer name is taken as written, without path resolution; Read
						// reads it at position 0.
						string str = rd.ReadString();
						arTitle.Add(str);
					}
					//任意のプリンタドライバインストール先の名称を読み込む
					else if(rd.LocalName.Equals("WinDrv"))
					{
						string str = rd.ReadString();
						// Relative values are resolved against the startup folder by
						// getInstallPath.
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のOPOSインストール先の名称を読み込む
					else if(rd.LocalName.Equals("Opos"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						//複数フォルダの場合、32/64 ビット分フォルダを追加する
						if(0 > str.IndexOf(".exe"))
						{
							// A value without ".exe" names a folder, optionally followed by ';'
							// items. The setup file for this machine's bitness is inserted before
							// the final ';' item. On 64-bit, "D:\OPOS;-s" becomes
							// "D:\OPOS\setup64.exe;-s".
							string[] parts = str.Split(new Char[] {';'});

							string tmpstr = parts[0];
							// When the last item contains a backslash, it is taken as a folder and
							// the setup file is appended to the whole string; "D:\OPOS" becomes
							// "D:\OPOS\setup64.exe".
							if(0 <= parts[parts.Length-1].IndexOf(@"\"))
							{
							   tmpstr = str + SetOPOSFile();
							}
							else
							{
								// Rejoins every item but the last, so "D:\A;x;y" becomes
								// "D:\A;x\setup64.exe;y" on 64-bit.
								for (int i = 1; i < (parts.Length - 1); i++)
								{
									tmpstr = tmpstr + ";" + parts[i];
								}
								tmpstr = tmpstr + SetOPOSFile()
								             + ";" + parts[parts.Length - 1];
							}
							str = tmpstr;
						}
						arTitle.Add(str);
					}
					//任意のOPOS LANインストール先の名称を読み込む
					else if(rd.LocalName.Equals("OposLan"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のユーティリティインストール先の名称を読み込む
					else if(rd.LocalName.Equals("Utility"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のステータスモニタインストール先の名称を読み込む
					else if(rd.LocalName.Equals("StMonitor"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のクイック印刷ツールインストール先の名称を読み込む
					else if(rd.LocalName.Equals("Quick"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のポートモニタ設定ツールインストール先の名称を読み込む
					else if(rd.LocalName.Equals("PrPort"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						// Also kept in _PrPortInstallerPath; a later printer's PrPort overwrites
						// it.
						_PrPortInstallerPath = str;
						arTitle.Add(str);
					}
					//任意のWindows管理者ツールインストール先の名称を読み込む
					else if(rd.LocalName.Equals("Admin"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のマニュアルインストール先の名称を読み込む
					else if(rd.LocalName.Equals("Manual"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のこれからマニュアルインストール先の名称を読み込む
					else if(rd.LocalName.Equals("SIMan"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のWindows製品マニュアルインストール先の名称を読み込む
					else if(rd.LocalName.Equals("WDMan"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意の取扱説明書インストール先の名称を読み込む
					else if(rd.LocalName.Equals("UTMan"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のセットアップインストール先の名称を読み込む
					else if(rd.LocalName.Equals("SMMan"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のインストールマニュアルインストール先の名称を読み込む
					else if(rd.LocalName.Equals("INMan"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のOPOS Pro.ギャラリーインストール先の名称を読み込む
					else if(rd.LocalName.Equals("OAPG"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のJavaPOS Pro.ギャラリーインストール先の名称を読み込む
					else if(rd.LocalName.Equals("JAPG"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のAPI LibraryーインストールインストールPGギャラリーインストール先の名称を読み込む
					else if(rd.LocalName.Equals("APILib"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のLANアダプタ設定ツールインストール先の名称を読み込む
					else if(rd.LocalName.Equals("LANMan"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意の無線LANアダプタ設定ツールインストール先の名称を読み込む
					else if(rd.LocalName.Equals("WLANMan"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のLow LAN TOOLインストール先の名称を読み込む
					else if(rd.LocalName.Equals("LowLANTool"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のLow LAN TOOL 取扱書インストール先の名称を読み込む
					else if(rd.LocalName.Equals("LowLANMan"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のLow LAN TOOL 実行インストール先の名称を読み込む
					else if(rd.LocalName.Equals("LowLANExecute"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
					//任意のWindows 8.1 情報インストール先の名称を読み込む
					else if (rd.LocalName.Equals("Win8.1Info"))
					{
						string str = rd.ReadString();
						str = getInstallPath(str);
						arTitle.Add(str);
					}
				}
			}
			rd.Close();

			return (string[])arTitle.ToArray(typeof(string));
		}

		//ドライバ定交設定 XMLファイルからのドライバ名を指定のディレクトリが存在するか調べ
		//対象のプリンタが見つかったかを判断し、
		//見つかった場合はArrayListにインストール先を取得する
		private string[] getDataFilePath(string PrName)
		{
			// Same positional contract as getFilePath: values come back in document order, and
			// some are prefixed with the Windows drive root, the Program Files folder or the
			// startup folder.
			ArrayList arConfigData = new ArrayList();
			string appPath = Application.StartupPath;
			confxml = appPath + @"\" + langStr[_language,0] + @"\" + PrName + "_config.xml";

            //Windowsがインストールされているドライブ名を取得
			string windowsDrive = System.Environment.GetEnvironmentVariable("windir");
			DriveInfo[] drives = DriveInfo.GetDrives();
			foreach(DriveInfo d in drives)
			{
				// windowsDrive is first the Windows folder, for example "C:\Windows". The first
				// drive whose root, such as "C:\", occurs in it becomes windowsDrive. The Opos
				// value is then appended to that root.
				if(0 <= windowsDrive.IndexOf(d.Name))
				{
					windowsDrive = d.Name;
					break;	// Windows ドライバ決定
				}
			}

            //OSビット数を調べて処理を分ける
            string programfoldername = SetProgramFile();

			//指定XMLファイルの存在を確認
			if(!(File.Exists(confxml)))
			{
				// Checked only after the Windows drive and the Program Files folder are worked
				// out; a missing config file makes Read stop with null.
				return null;
			}

			XmlTextReader rd = new XmlTextReader(confxml);
			rd.XmlResolver = null;

			while(rd.Read())
			{
				if(rd.NodeType == XmlNodeType.Element)
				{
					//プリンタドライバフォルダ名が見つかったかを確認
					if(rd.LocalName.Equals("Data"))
					{
						arConfigData = new ArrayList();
					}
					//プリンタドライバインストール状態の値を読み込む
					else if(rd.LocalName.Equals("WinDrv"))
					{
						string str = rd.ReadString();
						arConfigData.Add(str);
					}
					//OPOSインストール状態を取得
					else if(rd.LocalName.Equals("Opos"))
					{
						string str = rd.ReadString();
						// The drive root already ends in a backslash and none is added, so Opos
						// values must not start with one; "Program Files\X" gives "C:\Program
						// Files\X".
						arConfigData.Add(windowsDrive + str);
					}
					//OPOSのLAN対応インストール状態を取得
					else if(rd.LocalName.Equals("OposLan"))
					{
						string str = rd.ReadString();
						arConfigData.Add(str);
					}
					//ユーティリティインストール状態を取得
					else if(rd.LocalName.Equals("Utility"))
					{
						string str = rd.ReadString();
						// SetProgramFile's folder has no trailing backslash, so these values must
						// start with one; "\Tool" is joined straight onto it.
						arConfigData.Add(programfoldername + str);
					}
					//ステータスモニタインストール状態を取得
					else if(rd.LocalName.Equals("StMonitor"))
					{
						string str = rd.ReadString();
						arConfigData.Add(programfoldername + str);
					}
					//クイック印刷ツールインストール状態を取得
					else if(rd.LocalName.Equals("Quick"))
					{
						string str = rd.ReadString();
						arConfigData.Add(str);
					}
					//ポートモニター設定インストール状態を取得
					else if(rd.LocalName.Equals("PrPort"))
					{
						string str = rd.ReadString();
						// Also kept in _PrPortPath; a later printer's PrPort overwrites it.
						_PrPortPath = str;
						arConfigData.Add(str);
					}
					//Windows管理者ツールインストール状態を取得
					else if(rd.LocalName.Equals("Admin"))
					{
						string str = rd.ReadString();
						arConfigData.Add(str);
					}
					//マニュアルインストール状態を取得
					else if(rd.LocalName.Equals("Manual"))
					{
						string str = rd.ReadString();
						arConfigData.Add(programfoldername + str);
					}
					//ドライバ定交設定ユーティリティコピー状態を取得
					else if(rd.LocalName.Equals("Utycopy"))
					{
						string str = rd.ReadString();
						// The text "false" is stored unchanged; any other text is appended to the
						// startup folder with no separator, so it needs a leading backslash.
						if(str == null || str == "false"){
							arConfigData.Add(str);
						}
						else
						{
						arConfigData.Add(appPath + str);
					}
					}
					//任意のLow LAN TOOL インストール先の名称を読み込む
					else if(rd.LocalName.Equals("LowLANTool"))
					{
						string str = rd.ReadString();
						arConfigData.Add(programfoldername + str);
					}
					//任意のLow LAN TOOL 実行インストール先の名称を読み込む
					else if(rd.LocalName.Equals("LowLANExecute"))
					{
						string str = rd.ReadString();
						arConfigData.Add(str);
					}
                    //Install.exeを実行するフォルダ名
                    else if (rd.LocalName.Equals("PnpInstall"))
                    {
                        string str = rd.ReadString();
                        arConfigData.Add(str);
                    }
				}
			}
			rd.Close();

			return (string[])arConfigData.ToArray(typeof(string));
		}

		// 64ビットOSの場合、ファイルパスを64ビット用に返還する
		private string SetProgramFile()
		{
			// The bitness test is on the machine, not the running process; on a 64-bit machine "
			// (x86)" is appended to the Program Files path returned here.
			string file = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
			if(true == Is64bitOS())
			{
				file = file + " (x86)";
			}
			return file;
		}

		private string SetOPOSFile()
		{
            string str;
			if(true == Is64bitOS())
            {
                // The leading backslash lets the name be appended directly to a folder path.
                str = @"\setup64.exe";
            }
            else
            {
                str = @"\setup32.exe";
            }
            return str;
		}

		// 64ビットOS に該当する場合、真偽値='true'を返却する
		private bool Is64bitOS()
		{
			if(System.Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				// Read from the machine-level environment, so it reflects the installed Windows
				// rather than the process's own view.
				string archStr = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE",
				 									EnvironmentVariableTarget.Machine);
				// Any other value, such as "AMD64", counts as 64-bit; non-NT platforms always
				// count as 32-bit.
				if(archStr == null || archStr == "x86")
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// GetInstallPath
		//  インストールパスの"..\"を除外し，Windows認識可能なフルパスを作成
		/// </summary>
		/// <param name="path"></param>
		/// <returns>フルパス</returns>
		private string getInstallPath(string path)
		{
			string folder = Application.StartupPath;
			// Each leading "..\" moves one folder up from the startup folder. With startup
			// "D:\Setup\Bin", "..\..\Drv\a.inf" gives "D:\Drv\a.inf". A value without "..\" is
			// joined under the startup folder, and a rooted value such as "C:\x" comes back
			// unchanged from Path.Combine.
			while (path.StartsWith(@"..\"))
			{
				folder = Path.GetDirectoryName(folder);
				// Only the exact three characters "..\" at the start are stripped; "../", or "..\"
				// later in the path, is left as written.
				path = path.Remove(0,3);
			}
			return Path.Combine(folder, path);
		}
	}
}
