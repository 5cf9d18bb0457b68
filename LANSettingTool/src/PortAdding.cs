/*
 * Waiting window whose label shows a Settings title followed by a cycling row of dots; timer1 is
 * public so the caller can stop it.
 */
using System;
using System.Windows.Forms;
using FP_Printer_Installer;

namespace LANSettingTool
{
    public partial class PortAdding : Form
    {
        private Settings appSettings = new Settings();
        private string title;
        private string[] DipTitleUI;
        private string[] PortAddingUI;

        public PortAdding()
        {
            InitializeComponent();
        }

        private void PortAdding_Load(object sender, EventArgs e)
        {
            DipTitleUI = appSettings.Title;
            PortAddingUI = appSettings.PortAdding;

            Text = DipTitleUI[0];
            title = PortAddingUI[0];
            PA_Title_LB.Text = PortAddingUI[0];

            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            PA_Title_LB.Text = PA_Title_LB.Text + " .";

            // Dots are counted as the length lost by removing them; with a dot-free title, ticks
            // show one to five dots and the sixth resets to one.
            if (PA_Title_LB.Text.Length - PA_Title_LB.Text.Replace(".","").Length > 5)
                PA_Title_LB.Text = title + " .";
        }
    }
}
