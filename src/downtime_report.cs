using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    /// <summary>
    /// The record in GlobalVariable.dt_id: its header and log rows. The title, set by the dashboard
    /// after construction, picks the action: "Noted / Acknowledge / Review / Approve Downtime Logs
    /// Report", each with Decline (remarks required), and for Noted and Acknowledge also Add
    /// Remarks. Any other title only shows the record. An action puts the new status, records it in
    /// the history, reloads the dashboard's lists and counts, and closes the report. The dashboard
    /// disabled itself before opening this report, so closing it enables the dashboard again.
    /// </summary>
    public partial class downtime_report : DevExpress.XtraEditors.XtraForm
    {
        HttpResponseMessage response;
        Form owner;
        // "Flour Packing", "Bran Packing", "Mill", "RWB/CWB" or "Silo".
        string location;
        // The stage list the report acts for ("Noted", "Acknowledged", "Reviewed", "Approved"),
        // null when it only shows the record.
        string stage;
        // The header status as loaded; at Calaca, Approve takes DT Reviewed to DT Approved 1 and
        // DT Approved 1 to DT Approved.
        string status;
        // Acknowledge: the department of the dashboard's focused For Acknowledge row.
        string dept;
        // The dashboard members the report calls (bound in Load, see dashboard()).
        GridView gridViewForAck;
        Action<string> addremarks, retrieve_notif;
        Action retrieve_stage;

        public downtime_report(Form owner, string location)
        {
            InitializeComponent();
            this.owner = owner;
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
        /// The five dashboards have these public members in common but no common type, so the
        /// one of this location is reached through GlobalVariable and its members are kept.
        /// </summary>
        private void dashboard()
        {
            switch (location)
            {
                case "Flour Packing": var fp = GlobalVariable.fp; bind(fp.gridViewForAck, fp.addremarks, fp.retrieve_notif, fp.retrieve_noted, fp.retrieve_acknowledged, fp.retrieve_reviewed, fp.retrieve_approved); break;
                case "Bran Packing": var bp = GlobalVariable.bp; bind(bp.gridViewForAck, bp.addremarks, bp.retrieve_notif, bp.retrieve_noted, bp.retrieve_acknowledged, bp.retrieve_reviewed, bp.retrieve_approved); break;
                case "Mill": var ml = GlobalVariable.mill; bind(ml.gridViewForAck, ml.addremarks, ml.retrieve_notif, ml.retrieve_noted, ml.retrieve_acknowledged, ml.retrieve_reviewed, ml.retrieve_approved); break;
                case "RWB/CWB": var rc = GlobalVariable.rwb_cwb; bind(rc.gridViewForAck, rc.addremarks, rc.retrieve_notif, rc.retrieve_noted, rc.retrieve_acknowledged, rc.retrieve_reviewed, rc.retrieve_approved); break;
                case "Silo": var sl = GlobalVariable.silo; bind(sl.gridViewForAck, sl.addremarks, sl.retrieve_notif, sl.retrieve_noted, sl.retrieve_acknowledged, sl.retrieve_reviewed, sl.retrieve_approved); break;
            }
        }
        private void bind(GridView ack, Action<string> remarks, Action<string> notif, Action noted, Action acknowledged, Action reviewed, Action approved)
        {
            gridViewForAck = ack;
            addremarks = remarks;
            retrieve_notif = notif;
            retrieve_stage = stage == "Noted" ? noted : stage == "Acknowledged" ? acknowledged : stage == "Reviewed" ? reviewed : approved;
        }

        private async void downtime_report_Load(object sender, EventArgs e)
        {
            switch (Text)
            {
                case "Noted Downtime Logs Report": stage = "Noted"; break;
                case "Acknowledge Downtime Logs Report": stage = "Acknowledged"; break;
                case "Review Downtime Logs Report": stage = "Reviewed"; break;
                case "Approve Downtime Logs Report": stage = "Approved"; break;
            }
            simpleButtonNoted.Visible = stage == "Noted";
            simpleButtonAcknowledge.Visible = stage == "Acknowledged";
            simpleButtonReview.Visible = stage == "Reviewed";
            simpleButtonApprove.Visible = stage == "Approved";
            simpleButtonAddRemarks.Visible = stage == "Noted" || stage == "Acknowledged";
            if (stage == null)
            {
                // View: no remarks and no buttons.
                tableLayoutPanel1.RowStyles[2].Height = 0;
                tableLayoutPanelActions.Visible = false;
            }

            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                if (stage != null) dashboard();
                if (stage == "Acknowledged")
                {
                    // Read before the first await: the dashboard may reload its list meanwhile
                    // (Add Remarks' Confirm does, then opens this report again), which moves the
                    // focus to another row.
                    dept = gridViewForAck.GetRowCellValue(gridViewForAck.FocusedRowHandle, "involved_dept").ToString();
                }
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + GlobalVariable.dt_id);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    JObject obj = JObject.Parse(json);
                    labelControlRefNo.Text = obj["logrefno"]?.ToString();
                    labelControlCategory.Text = obj["category"]?.ToString();
                    labelControlShift.Text = obj["shift"]?.ToString();
                    labelControlShiftMiller.Text = obj["shiftmiller"]?.ToString();
                    labelControlTotalDT.Text = obj["totaldt"]?.ToString();
                    labelControlTotalOutput.Text = obj["totaloutput"]?.ToString();
                    labelControlStatus.Text = obj["status"]?.ToString();
                    labelControlCreatedBy.Text = obj["createdby"]?.ToString();
                    status = obj["status"]?.ToString();
                }
                else
                {
                    XtraMessageBox.Show("Downtime Logs not found!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + GlobalVariable.dt_id);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    gridControlLogs.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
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

        private void simpleButtonNoted_Click(object sender, EventArgs e)
        {
            update("note", "DT Noted", null, "Noted", "Noted");
        }

        private void simpleButtonAcknowledge_Click(object sender, EventArgs e)
        {
            update("acknowledge", "DT Acknowledged", null, "Acknowledged by " + dept, "Acknowledged");
        }

        private void simpleButtonReview_Click(object sender, EventArgs e)
        {
            update("review", "DT Reviewed", null, "Reviewed", "Reviewed");
        }

        private void simpleButtonApprove_Click(object sender, EventArgs e)
        {
            // Calaca approves twice (Assistant Plant Manager, then Plant Manager); Calamba once.
            update("approve", GlobalVariable.branch == "Calaca" && status == "DT Reviewed" ? "DT Approved 1" : "DT Approved", null, "Approved", "Approved");
        }

        private void simpleButtonDecline_Click(object sender, EventArgs e)
        {
            dxErrorProvider1.ClearErrors();
            if (String.IsNullOrWhiteSpace(memoEditRemarks.Text))
            {
                dxErrorProvider1.SetError(memoEditRemarks, "This field is required!");
                XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string remarks = memoEditRemarks.Text.Trim();
            update("decline", "DT Declined", remarks, "Declined: " + remarks, "Declined");
        }

        private void simpleButtonAddRemarks_Click(object sender, EventArgs e)
        {
            try
            {
                // The dashboard opens the record's rows with a remarks column; saving there posts
                // "Added Remarks" to the history and opens this report again.
                addremarks(stage == "Noted" ? "Remarks Noted" : "Remarks Acknowledge");
                Close();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks, then puts the new status (in Acknowledge mode for the department only), posts the
        /// history entry, reloads the dashboard's list of this stage and the other stages' counts,
        /// and closes. The service refuses a record that is no longer at this stage.
        /// </summary>
        private async void update(string verb, string newstatus, string remarks, string details, string done)
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                DialogResult dialog = XtraMessageBox.Show("Are you sure you want to " + verb + "?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialog == DialogResult.Yes)
                {
                    handle = ShowProgressPanel();
                    DowntimeStatus downtimeStatus = new DowntimeStatus();
                    downtimeStatus.Id = GlobalVariable.dt_id;
                    downtimeStatus.Status = newstatus;
                    downtimeStatus.Remarks = remarks;
                    response = await GlobalVariable.httpclient().PutAsJsonAsync("downtime/status" + (stage == "Acknowledged" ? "?dept=" + Uri.EscapeDataString(dept) : ""), downtimeStatus);
                    if (response.IsSuccessStatusCode)
                    {
                        DowntimeHistory dth = new DowntimeHistory();
                        dth.DtId = GlobalVariable.dt_id;
                        dth.Branch = GlobalVariable.branch;
                        dth.Details = details;
                        dth.Tby = GlobalVariable.userlogin;
                        await GlobalVariable.httpclient().PostAsJsonAsync("downtime/history", dth);

                        foreach (string s in new[] { "Revised", "Noted", "Acknowledged", "Reviewed", "Approved" })
                        {
                            if (s != stage) retrieve_notif(s);
                        }
                        retrieve_stage();
                        CloseProgressPanel(handle);
                        handle = null;
                        XtraMessageBox.Show(done + " Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Close();
                    }
                    else
                    {
                        XtraMessageBox.Show("Already " + done + "!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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

        private void downtime_report_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (owner != null) owner.Enabled = true;
        }
    }
}
