/*
 * Waiting window shown by LANSearch during a search; its label animates trailing dots until
 * LANSearch stops timer1 and closes it.
 */
using System;
using System.Windows.Forms;
using FP_Printer_Installer;
using LANSettingTool.Properties;

namespace LANSettingTool
{
    public partial class SearchMessage : Form
    {
        private Settings appSettings = new Settings();
        private string title;
        private string[] LANSearchUI;
        public string[] DipTitleUI;

        public SearchMessage()
        {
            InitializeComponent();
        }

        private void SearchMessage_Load(object sender, EventArgs e)
        {
            LANSearchUI = appSettings.LANSearch;
            DipTitleUI = appSettings.Title;

            Search_Title_LB.Text = LANSearchUI[0];
            Text = DipTitleUI[0];
            // Kept so each tick can rebuild the label from the bare title.
            title = LANSearchUI[0];

            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            Search_Title_LB.Text = Search_Title_LB.Text + " .";

            // Dots are counted as the length lost by removing them, including any in the title; a
            // dot-free title cycles through one to five dots.
            if (Search_Title_LB.Text.Length - Search_Title_LB.Text.Replace(".","").Length > 5)
                Search_Title_LB.Text = title + " .";
        }
    }
}
