namespace FP_Printer_Installer
{
    /// <summary>
    /// A holder with public fields only; the arrays are null until whoever fills this object sets
    /// them.
    /// </summary>
    public class Xmldata
    {
		/// <summary>
		/// 機種名
		/// </summary>
		public string Name;
		/// <summary>
		/// ソフトウェア名
		/// </summary>
		public string[] Software;
		/// <summary>
		/// ポート
		/// </summary>
		public string[] Port;
		/// <summary>
		/// マニュアル名
		/// </summary>
		public string[] Manual;
		/// <summary>
		/// ドライバフォルダ名
		/// </summary>
		public string[] SoftFilePath;
		/// <summary>
		/// マニュアルフォルダ名
		/// </summary>
		public string[] ManuFilePath;
		/// <summary>
		/// プリンタドライバ名
		/// </summary>
		public string PrinterName;
        /// <summary>
        /// ドライバフォルダファイル名
        /// </summary>
        public string[] SoftDataFilePath;
        /// <summary>
        /// USBcopyファイル名
        /// </summary>
        public string UtyCopyPath;
        /// <summary>
        /// PnpInstall ("true" でプラグアンドプレイ)
        /// </summary>
        public string PnpInst;
    }
}
