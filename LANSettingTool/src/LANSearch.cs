/*
 * Dialog for picking a networked printer by IP and MAC. Load copies strings and a module handle
 * from the owning Main form, and a one-shot timer then clicks Find. Find shows a SearchMessage
 * over the dialog and runs Main.PrinterLANSearch on a background worker that stores its rows in
 * LANItem; completion lists them and closes the message. OK hands the chosen row back through
 * SelectIP and SelectMac.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANSettingTool
{
    public partial class LANSearch : Form
    {
        /// <summary>
        /// Load sets this to empty and only OK fills it, so an empty value after closing means no
        /// row was chosen.
        /// </summary>
        public string SelectIP;
        public string SelectMac;
        private int hModule;
        public string[] DipTitleUI;
        public string[] PortSearchUI;
        public string[] LANSearchUI;
        public string[] ErrorUI;
        public string Culture;
        private string[][] LANItem;
        private SearchMessage sm;

        public LANSearch()
        {
            InitializeComponent();
        }

        private void LANSearch_Load(object sender, EventArgs e)
        {
            // Owner must be a Main form or these casts throw, so the dialog has to be shown with
            // that owner.
            hModule = ((Main)Owner).hModule;
            DipTitleUI = ((Main)Owner).DipTitleUI;
            PortSearchUI = ((Main)Owner).PortSearchUI;
            LANSearchUI = ((Main)Owner).LANSearchUI;
            ErrorUI = ((Main)Owner).ErrorUI;
            Culture = ((Main)Owner).Culture;

            Text = DipTitleUI[0];
            Search_Title_LB.Text = PortSearchUI[0];
            Result_GB.Text = PortSearchUI[1];
            cH_IP.Text = PortSearchUI[2];
            cH_Mac.Text = PortSearchUI[3];
            Search_Find_BT.Text = PortSearchUI[4];
            Search_Cancel_BT.Text = PortSearchUI[5];
            Search_OK_BT.Text = PortSearchUI[6];
            Icon = LANSettingTool.Properties.Resources.LANTool;
            SelectIP = "";

            // Starts the first search, through Search_Timer_Tick, shortly after Load returns.
            Search_Timer.Start();
        }

        private void Search_Find_BT_Click(object sender, EventArgs e)
        {
            Search_LANView_LV.Items.Clear();
            sm = new SearchMessage();
            sm.StartPosition = FormStartPosition.Manual;
            // Centers the message over this form: Left 100, Width 400 and message width 200 give
            // 100 + 100 = 200.
            sm.Left = (Left + (Width - sm.Width) / 2);
            sm.Top = (Top + (Height - sm.Height) / 2);
            sm.Show(this);
            
            // Disabling blocks another Find click while the worker is busy; RunWorkerCompleted
            // turns it back on.
            Enabled = false;
            Search_SPrinter_BGW.RunWorkerAsync();
        }

        private void Search_Cancel_BT_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Search_OK_BT_Click(object sender, EventArgs e)
        {
            Main main = new Main();

            if (Search_LANView_LV.SelectedItems.Count == 0)
            {
                main.WarningMessage(ErrorUI[2], Text, Culture);
                return;
            }

            // Cell 0 holds the IP and cell 1 the MAC, in column order.
            SelectIP = Search_LANView_LV.FocusedItem.SubItems[0].Text;
            SelectMac = Search_LANView_LV.FocusedItem.SubItems[1].Text;
            Close();
        }

        private void Search_SPrinter_BGW_DoWork(object sender, DoWorkEventArgs e)
        {
            Main main = new Main();
            // Cleared first so that if the search throws, completion sees null and adds no rows.
            LANItem = null;
            LANItem = main.PrinterLANSearch(hModule);
        }

        private void Search_SPrinter_BGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (LANItem != null)
            {
                // Every row is added, as the IP and MAC cells.
                for (int i = 0; i < LANItem.Length; i++)
                    Search_LANView_LV.Items.Add(new ListViewItem(LANItem[i]));
            }
            sm.timer1.Stop();
            sm.Close();
            Enabled = true;
            // Toggling TopMost brings the dialog to the front without keeping it on top.
            TopMost = true;
            TopMost = false;
        }

        private void Search_Timer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the automatic search runs only once.
            Search_Timer.Stop();
            Search_Find_BT.PerformClick();
        }
    }
}
