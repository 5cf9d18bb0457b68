namespace FP_Printer_Installer
{
    /// <summary>
    /// Holds the options edited in Detail. PrinterDriverName is kept wrapped in double quotes;
    /// Detail strips them for editing and adds them back on OK.
    /// </summary>
    public class DetailData
    {
        /// <summary>
        /// プリンタドライバ名
        /// </summary>
        public string PrinterDriverName;
        /// <summary>
        /// デフォルトプリンタ
        /// </summary>
        public bool DefaultPrinter;
        /// <summary>
        /// 既存プリンタの上書き
        /// </summary>
        public bool ExistPrinter;
    }
}
