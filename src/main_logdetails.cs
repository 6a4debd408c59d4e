/*
 * Lists log detail entries from the logdetails endpoint in a grid and edits the location, details
 * and standard reference hours and minutes of one entry at a time. The id field ties grid and
 * buttons together: a row click copies the row's id and fields into the editors, Add and each
 * successful save or delete reset it to 0 through clearall, and Save and Delete branch on it. Save
 * checks all four editors before anything is sent, and after a successful change retrieve replaces
 * the grid's DataTable. Each request runs under an overlay that the finally block closes, and
 * exceptions appear in full in a message box.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    /// <summary>
    /// Log details maintenance (the entries a line's log rows pick, with their standard reference
    /// time): a clicked grid row fills the editors, Add clears them for a new row, Save posts a new
    /// row or puts the selected one, Delete removes the selected one.
    /// </summary>
    public partial class main_logdetails : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Shared by retrieve, Save and Delete; each awaited call overwrites it just before that
        /// same method reads it.
        /// </summary>
        HttpResponseMessage response;
        // Id of the selected row; 0 while a new row is being entered.
        int id;
        public main_logdetails()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The returned handle must reach CloseProgressPanel, which skips a null handle so a
        /// finally block can call it even when no overlay was shown.
        /// </summary>
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            if (handle != null) SplashScreenManager.CloseOverlayForm(handle);
        }
        // Marks the control when its value is missing and tells whether it was.
        private bool required(Control control, bool missing)
        {
            if (missing) dxErrorProvider1.SetError(control, "This field is required!");
            return missing;
        }

        /// <summary>
        /// The JSON array becomes a DataTable whose columns take the property names, so it must
        /// carry id, location, details, std_ref_hrs and std_ref_mins for the grid and the row
        /// click. A failed status leaves the old rows without a message, and as the method is async
        /// void, callers go on as soon as the request is sent.
        /// </summary>
        public async void retrieve()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                response = await GlobalVariable.httpclient().GetAsync("logdetails");
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    gridControlList.DataSource = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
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

        private void clearall()
        {
            id = 0;
            dxErrorProvider1.ClearErrors();
            // The location editor takes no typed text, so setting its Text in code is how the
            // choice is cleared.
            comboBoxEditLocation.Text = "";
            textEditDetails.Text = "";
            textEditStdRefHrs.Text = "";
            textEditStdRefMins.Text = "";
        }

        private void main_logdetails_Load(object sender, EventArgs e)
        {
            retrieve();
        }

        private void gridViewList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // Negative handles belong to rows that are not data rows and have none of these
            // columns.
            if (gridViewList.FocusedRowHandle >= 0)
            {
                clearall();
                id = int.Parse(gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "id").ToString());
                comboBoxEditLocation.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "location").ToString();
                textEditDetails.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "details").ToString();
                // The hour and minute values become text here and Save parses them again; a row
                // with 1 and 30 shows "1" and "30".
                textEditStdRefHrs.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "std_ref_hrs").ToString();
                textEditStdRefMins.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "std_ref_mins").ToString();
            }
        }

        private void simpleButtonAdd_Click(object sender, EventArgs e)
        {
            clearall();
        }

        private async void simpleButtonSave_Click(object sender, EventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                dxErrorProvider1.ClearErrors();
                // The standard reference hours and minutes must be whole numbers of zero or more.
                int hrs, mins;
                // The non-short-circuit | makes every required() run, so all bad editors are
                // marked at once rather than only the first, and it also guarantees both TryParse
                // calls run so hrs and mins are assigned for the save below. For example " 2 "
                // trims and parses to 2, "1.5" fails to parse and "-3" parses but is below zero,
                // so the last two are both marked.
                bool incomplete = required(comboBoxEditLocation, string.IsNullOrWhiteSpace(comboBoxEditLocation.Text))
                    | required(textEditDetails, string.IsNullOrWhiteSpace(textEditDetails.Text))
                    | required(textEditStdRefHrs, !int.TryParse(textEditStdRefHrs.Text.Trim(), out hrs) || hrs < 0)
                    | required(textEditStdRefMins, !int.TryParse(textEditStdRefMins.Text.Trim(), out mins) || mins < 0);
                if (incomplete)
                {
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (XtraMessageBox.Show("Are you sure you want to save?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    handle = ShowProgressPanel();
                    LogDetails logDetails = new LogDetails();
                    logDetails.Id = id;
                    // Location is sent as selected, without trimming, while Details is trimmed.
                    logDetails.Location = comboBoxEditLocation.Text;
                    logDetails.Details = textEditDetails.Text.Trim();
                    logDetails.StdRefHrs = hrs;
                    logDetails.StdRefMins = mins;
                    // A new row (id 0) is posted, the selected one is put by its Id.
                    response = id == 0 ? await GlobalVariable.httpclient().PostAsJsonAsync("logdetails", logDetails) : await GlobalVariable.httpclient().PutAsJsonAsync("logdetails", logDetails);
                    if (response.IsSuccessStatusCode)
                    {
                        // clearall runs before retrieve so id is 0 and the next Save posts; the
                        // reload is not awaited, so the message shows while the list is still
                        // loading.
                        clearall();
                        retrieve();
                        XtraMessageBox.Show("Saved Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        XtraMessageBox.Show("Not saved: " + response.ReasonPhrase, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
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

        private async void simpleButtonDelete_Click(object sender, EventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                if (id == 0)
                {
                    XtraMessageBox.Show("Please select a record!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (XtraMessageBox.Show("Are you sure you want to delete?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    handle = ShowProgressPanel();
                    // For id 12 the request goes to logdetails?id=12, carrying only the id.
                    response = await GlobalVariable.httpclient().DeleteAsync("logdetails?id=" + id);
                    if (response.IsSuccessStatusCode)
                    {
                        clearall();
                        retrieve();
                        XtraMessageBox.Show("Deleted Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        XtraMessageBox.Show("Not deleted: " + response.ReasonPhrase, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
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

        private void main_logdetails_FormClosed(object sender, FormClosedEventArgs e)
        {
            // main disabled itself before opening this screen.
            GlobalVariable.main.Enabled = true;
        }
    }
}
