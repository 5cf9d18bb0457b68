/*
 * Shows a progress window whose label gains " ." on each 500 ms tick. Once it holds more than five
 * dots, it starts again from the title. The window and label texts are read from a Settings
 * instance at load.
 */
using System;
using System.Windows.Forms;
using FP_Printer_Installer;

namespace LANSettingTool
{
    /// <summary>
    /// IPアドレスの送信とPing確認の間、TempIPSet が表示する進行中ウィンドウ
    /// </summary>
    public partial class PrinterSend : Form
    {
        private Settings appSettings = new Settings();
        private string title;

        public PrinterSend()
        {
            InitializeComponent();
        }

        private void PrinterSend_Load(object sender, EventArgs e)
        {
            Text = appSettings.Title[0];
            title = appSettings.PrinterSend[0];
            Send_Title_LB.Text = title;

            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            Send_Title_LB.Text = Send_Title_LB.Text + " .";

            // Counts dots by comparing the length with and without them. With title "Sending", the
            // sixth tick gives six dots, which is more than 5, and the label resets to "Sending
            // .". Any dots in the title itself also count.
            if (Send_Title_LB.Text.Length - Send_Title_LB.Text.Replace(".", "").Length > 5)
                Send_Title_LB.Text = title + " .";
        }
    }
}
