/*
 * Fetches the history rows of the record whose id is in GlobalVariable.dt_id when the form loads,
 * then shows them in a read-only grid. The JSON reply is turned into a DataTable, and the grid
 * columns bind to its tby, details and datecreated fields. An overlay panel covers the form while
 * the request runs. When the form closes, it picks the dashboard by the location string given to
 * the constructor.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    /// <summary>
    /// The history of the record in GlobalVariable.dt_id (who did what, and when). The dashboard
    /// of the location disables itself before opening this window, so closing it enables that
    /// dashboard again.
    /// </summary>
    public partial class log_history : DevExpress.XtraEditors.XtraForm
    {
        HttpResponseMessage response;
        // "Flour Packing", "Bran Packing", "Mill", "RWB/CWB" or "Silo".
        string location;
        /// <summary>
        /// location must equal one of the case labels in log_history_FormClosed exactly, or closing
        /// re-enables no dashboard.
        /// </summary>
        public log_history(string location)
        {
            InitializeComponent();
            this.location = location;
        }
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            if (handle != null) SplashScreenManager.CloseOverlayForm(handle);
        }

        /// <summary>
        /// Nothing awaits this async void handler, so the catch block below is the only place
        /// errors from the request or the parsing are handled. A reply with a non-success status
        /// leaves the grid unbound and shows no message.
        /// </summary>
        private async void log_history_Load(object sender, EventArgs e)
        {
            // The handle starts as null so that finally closes a panel only when one was shown.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                response = await GlobalVariable.httpclient().GetAsync("downtime/history?id=" + GlobalVariable.dt_id);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // The DataTable's column names come from the JSON property names, and a grid
                    // column whose FieldName has no matching property shows empty cells.
                    gridControlHistory.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        private void log_history_FormClosed(object sender, FormClosedEventArgs e)
        {
            Form dashboard = null;
            // A C# switch on a string compares ordinally, so "mill" or "Silo " match no case.
            switch (location)
            {
                case "Flour Packing": dashboard = GlobalVariable.fp; break;
                case "Bran Packing": dashboard = GlobalVariable.bp; break;
                case "Mill": dashboard = GlobalVariable.mill; break;
                case "RWB/CWB": dashboard = GlobalVariable.rwb_cwb; break;
                case "Silo": dashboard = GlobalVariable.silo; break;
            }
            if (dashboard != null) dashboard.Enabled = true;
        }
    }
}
