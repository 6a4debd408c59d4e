/*
 * Handles the form's right-click approval menus and the submission of new downtime records for the
 * RWB/CWB location. Each of the three row-click handlers reads the focused row's id, stores it in
 * GlobalVariable.dt_id, fetches that record's status from the API and, if the status matches the
 * handler's stage, shows only the matching bar items before opening popupMenu1. The submit handler
 * checks that the mill grids for the current branch and both shift fields are filled, asks the API
 * whether the shift still has a pending record, then posts one downtime header per mill followed
 * by one log per grid row. It finally deletes the shift's drafts and reloads the lists. All
 * handlers share the form-level response field and report any exception in an error box while the
 * progress panel is closed in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Serialization;
using System.Net;
using System.Media;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;

namespace Downtime_Logs_System
{
    public partial class rwb_cwb : XtraForm
    {
        /// <summary>
        /// Prepares the context menu for a record awaiting review: a status containing Noted
        /// exposes only Review and Logs.
        /// </summary>
        private async void gridViewForReview_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            // The panel is opened before the try so the finally block can always close it,
            // including when the request or parsing throws.
            var handle = ShowProgressPanel();
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForReview;

                // Convert.ToBoolean on the selection count is true for any nonzero count, for
                // example 0 gives false and 2 gives true, so nothing happens when no row is
                // selected.
                if (Convert.ToBoolean(view.SelectedRowsCount) == true)
                {

                    clearall();
                    // Selecting the focused row makes the row that was clicked the highlighted one
                    // before its id is read.
                    view.SelectRow(view.FocusedRowHandle);
                    // The id is kept in shared global state. int.Parse throws on a cell that is
                    // not a whole number, and that exception is shown by the catch.
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());
                    // The response is stored in the form-level field that the other handlers also
                    // assign, and the same id cell is sent to the filter1 lookup.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        JObject obj = JObject.Parse(json);
                        // Contains is a case-sensitive substring test, so any status text
                        // containing Noted matches. For any other status, visibility is left as it
                        // was and no menu appears.
                        if (obj["status"].ToString().Contains("Noted"))
                        {
                            // All eight bar items are set every time, so leftovers from a previous
                            // row's menu never remain visible.
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            // The lookup and visibility changes happen on any click, but the popup
                            // opens only for the right mouse button, at the current cursor
                            // position.
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(Control.MousePosition);
                        }
                    }
                    else
                    {
                        // Every non-success status from the lookup, not only one kind, is reported
                        // with this warning.
                        XtraMessageBox.Show("Already Reviewed!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }


            }
            catch (Exception ex)
            {
                // ex.ToString() puts the exception type, message and stack trace in the box.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// Same flow as the review handler, but a status containing Reviewed or Approved 1 exposes
        /// only Approve and Logs.
        /// </summary>
        private async void gridViewForApprove_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            var handle = ShowProgressPanel();
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForApprove;

                // A selection count of zero skips the whole lookup.
                if (Convert.ToBoolean(view.SelectedRowsCount) == true)
                {

                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());
                    // Shares the form-level response field with the other handlers.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        JObject obj = JObject.Parse(json);
                        // Either substring matches. A status matching neither leaves the menu
                        // items untouched and shows no popup.
                        if (obj["status"].ToString().Contains("Reviewed") || obj["status"].ToString().Contains("Approved 1"))
                        {
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            // Approve and Logs are the only items left visible at this stage.
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            // The popup requires a right click, while a left click still performs
                            // the lookup.
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(Control.MousePosition);
                        }
                    }
                    else
                    {
                        // Shown for any failed status code from filter1.
                        XtraMessageBox.Show("Already Approved!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // Request, parse and missing-column failures all end here.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after both success and failure, so the panel opened at the start is always
                // closed.
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Same flow for rows shown for revision, where a status containing Declined exposes only
        /// Revise and Logs.
        /// </summary>
        private async void gridViewForRevision_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            var handle = ShowProgressPanel();
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForRevision;

                // Nonzero selection counts convert to true.
                if (Convert.ToBoolean(view.SelectedRowsCount) == true)
                {

                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());
                    // Fetches the record so the menu reflects its current server-side status
                    // rather than the grid's copy.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        JObject obj = JObject.Parse(json);
                        // Case-sensitive substring match on the returned status field.
                        if (obj["status"].ToString().Contains("Declined"))
                        {
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            // Logs and Revise are the only items set to Always here.
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            // Menu opens only on a right click.
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(Control.MousePosition);
                        }
                    }
                    else
                    {
                        // Any non-success status from the lookup leads to this warning.
                        XtraMessageBox.Show("Already Revised!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closes the panel in every outcome.
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Validates the current branch's mill grids and shift fields, then posts headers and logs
        /// and clears drafts.
        /// </summary>
        private async void simpleButtonSubmit_Click(object sender, EventArgs e)
        {
            // The handle stays null unless the user confirms the submission, because the panel is
            // opened only after the Yes answer.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // Each of these flags becomes true when its mill is incomplete, meaning it has no
                // rows or a row with an empty required cell, so true blocks submission.
                bool validatemilla = false;
                bool validatemillb = false;
                bool validatemillc = false;
                // The branch decides which mills are checked: Calamba uses milla and millb, Calaca
                // uses millc. Any other branch value skips the grid checks and leaves all three
                // flags false.
                if (GlobalVariable.branch == "Calamba")
                {
                    // Clicking the navigator's EndEdit commits any cell still being edited, so the
                    // checks below read the committed values.
                    milla.gridControl.EmbeddedNavigator.Buttons.DoClick(milla.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    millb.gridControl.EmbeddedNavigator.Buttons.DoClick(millb.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    // A mill grid with zero data rows counts as incomplete.
                    if (milla != null && milla.bandedGridView.DataRowCount > 0)
                    {
                        for (int i = 0; i < milla.bandedGridView.DataRowCount; i++)
                        {
                            // GetRowHandle converts the loop index into the row handle that
                            // GetRowCellValue expects.
                            int rowhandle = milla.bandedGridView.GetRowHandle(i);
                            // The five required columns are start, end, log_details, involved_dept
                            // and stat. One empty cell in any row is enough to mark the mill, and
                            // the loop keeps scanning without stopping early.
                            if (string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["start"]).ToString())
                                    || string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["end"]).ToString())
                                    || string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["log_details"]).ToString())
                                    || string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["involved_dept"]).ToString())
                                    || string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["stat"]).ToString()))
                            {
                                validatemilla = true;

                            }
                        }
                    }
                    else
                    {
                        validatemilla = true;
                    }
                    // Mill-B is checked by the same rules, independently of Mill-A.
                    if (millb != null && millb.bandedGridView.DataRowCount > 0)
                    {
                        for (int i = 0; i < millb.bandedGridView.DataRowCount; i++)
                        {
                            int rowhandle = millb.bandedGridView.GetRowHandle(i);
                            // The same five columns are required as for Mill-A.
                            if (string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["start"]).ToString())
                                    || string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["end"]).ToString())
                                    || string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["log_details"]).ToString())
                                    || string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["involved_dept"]).ToString())
                                    || string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["stat"]).ToString()))
                            {
                                validatemillb = true;

                            }
                        }
                    }
                    else
                    {
                        validatemillb = true;
                    }
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    // Commits pending edits in the Mill-C grid before reading it.
                    millc.gridControl.EmbeddedNavigator.Buttons.DoClick(millc.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    // Zero rows in Mill-C also block submission.
                    if (millc != null && millc.bandedGridView.DataRowCount > 0)
                    {
                        for (int i = 0; i < millc.bandedGridView.DataRowCount; i++)
                        {
                            int rowhandle = millc.bandedGridView.GetRowHandle(i);
                            // Uses the same five required columns as the other mills.
                            if (string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["start"]).ToString())
                                    || string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["end"]).ToString())
                                    || string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["log_details"]).ToString())
                                    || string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["involved_dept"]).ToString())
                                    || string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["stat"]).ToString()))
                            {
                                validatemillc = true;

                            }
                        }
                    }
                    else
                    {
                        validatemillc = true;
                    }
                }


                // Clears error markers from the previous attempt so only the fields failing this
                // check are marked.
                dxErrorProvider1.ClearErrors();
                // Submission proceeds only when no mill flag is set and both shift combo boxes
                // have text. For example, on Calamba with a complete Mill-A and an empty Mill-B,
                // validatemillb is true and the else branch runs.
                if (!(validatemilla || validatemillb || validatemillc || string.IsNullOrEmpty(comboBoxEditShift.Text) || string.IsNullOrEmpty(comboBoxEditShiftMiller.Text)))
                {
                    // Nothing is sent unless the user answers Yes, and No simply ends the handler.
                    DialogResult dialog = DevExpress.XtraEditors.XtraMessageBox.Show("Are you sure you want to submit?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialog == DialogResult.Yes)
                    {
                        handle = ShowProgressPanel();
                        // Asks filter2 whether this shift, branch and location already has a
                        // record. A success status means one exists, and a 404 means the shift is
                        // free.
                        response = await GlobalVariable.httpclient().GetAsync("downtime/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=RWB/CWB");
                        if (response.IsSuccessStatusCode)
                        {
                            // Submission stops here, so the grids and drafts are left unchanged.
                            XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (response.StatusCode == HttpStatusCode.NotFound)
                        {
                            // Only a 404 from the pending check lets submission go ahead. Any
                            // other status is shown as an error, with nothing posted.
                            List<create_downtime> cd = new List<create_downtime>();
                            // The order in which mills are added is the order in which their
                            // headers and logs are posted.
                            if (GlobalVariable.branch == "Calamba")
                            {
                                cd.Add(milla);
                                cd.Add(millb);
                            }
                            else if (GlobalVariable.branch == "Calaca")
                            {
                                cd.Add(millc);
                            }

                            foreach (create_downtime c in cd)
                            {
                                // Each mill gets its own header, starting in DT Created status,
                                // with its category and the total from that mill's textEditTD.
                                dlsapi.Models.Downtime dt = new dlsapi.Models.Downtime();
                                dt.Category = c.category;
                                dt.CreatedBy = GlobalVariable.userlogin;
                                dt.Location = "RWB/CWB";
                                dt.Shift = comboBoxEditShift.Text;
                                dt.ShiftMiller = comboBoxEditShiftMiller.Text;
                                dt.Status = "DT Created";
                                dt.TotalDt = c.textEditTD.Text;
                                dt.Branch = GlobalVariable.branch;
                                // EnsureSuccessStatusCode throws on a failed post and otherwise
                                // returns the same response. A failure jumps to the catch, and
                                // posts already sent for earlier mills are not undone here.
                                response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/rwb_cwb", dt)).EnsureSuccessStatusCode();
                                if (response.IsSuccessStatusCode)
                                {
                                    string json = await response.Content.ReadAsStringAsync();
                                    JObject obj = JObject.Parse(json);
                                    // The logs are posted only if the returned JSON object has at
                                    // least one property, since they read id and logRefNo from it.
                                    if (obj.Count > 0)
                                    {

                                        // One DowntimeLog is posted for each data row in this
                                        // mill's grid.
                                        for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                        {
                                            int rowhandle = c.bandedGridView.GetRowHandle(i);
                                            dlsapi.Models.DowntimeLog dlog = new dlsapi.Models.DowntimeLog();
                                            dlog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                            dlog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                            // DtId ties the log to the header id the server just
                                            // returned.
                                            dlog.DtId = int.Parse(obj["id"].ToString());
                                            // An empty hrs cell keeps the model's default value,
                                            // while text such as 2 is parsed to 2. Non-numeric
                                            // text makes int.Parse throw, and the catch shows the
                                            // exception.
                                            dlog.DurationHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? dlog.DurationHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString());
                                            dlog.DurationMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? dlog.DurationMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString());
                                            dlog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                            // Standard reference hours and minutes follow the same
                                            // rule: empty keeps the default, otherwise the cell is
                                            // parsed.
                                            dlog.StdRefHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? dlog.StdRefHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString());
                                            dlog.StdRefMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? dlog.StdRefMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString());
                                            // Nested conditional: an empty cell or a cell parsed
                                            // as 0 keeps the default, and any other number is
                                            // used. For example 0 keeps the default while 3 gives
                                            // 3.
                                            dlog.ExcessHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? dlog.ExcessHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) == 0 ? dlog.ExcessHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString());
                                            // Same rule as for excess hours: 0 or empty keeps the
                                            // default value.
                                            dlog.ExcessMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? dlog.ExcessMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) == 0 ? dlog.ExcessMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString());
                                            // Each log carries the reference number from its own
                                            // mill's header response.
                                            dlog.LogRefNo = obj["logRefNo"].ToString();
                                            // Only the time of day is kept from the parsed end
                                            // cell, for example 14:05 becomes a TimeSpan of
                                            // 14:05:00.
                                            dlog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                            // The start time is reduced to a TimeOfDay in the same
                                            // way.
                                            dlog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                            (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs", dlog)).EnsureSuccessStatusCode();
                                        }
                                    }

                                }
                            }
                            // Drafts for this shift and branch are deleted only after every mill's
                            // posts have succeeded (a refused one ends in the catch), then the
                            // lists are reloaded.
                            (await GlobalVariable.httpclient().DeleteAsync("downtime/drafts?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();
                            // The form is reset and both lists are reloaded after the drafts are
                            // deleted, so the reloaded lists include the new records and no longer
                            // show this shift's drafts.
                            clearall();
                            retrieve_list();
                            retrieve_drafts();
                            // Reached only when every post and the delete succeeded.
                            XtraMessageBox.Show("Submitted Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            response.EnsureSuccessStatusCode();
                        }
                    }

                }
                else
                {
                    // Each incomplete mill gets an error marker on its grid and its own warning
                    // box.
                    if (validatemilla)
                    {
                        dxErrorProvider1.SetError(milla.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Mill-A!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (validatemillb)
                    {
                        dxErrorProvider1.SetError(millb.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Mill-B!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (validatemillc)
                    {
                        dxErrorProvider1.SetError(millc.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Mill-C!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // The shift fields are only marked with an error icon, with no separate box of
                    // their own.
                    if (string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(comboBoxEditShift.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }

                    // This general warning always follows the specific ones. For example, with
                    // both Calamba mills incomplete the user sees three boxes in turn.
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            catch (Exception ex)
            {
                // Covers failed HTTP calls, parse errors and missing JSON properties from anywhere
                // in the submission.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs in every outcome, passing the handle, which may still be null if the panel
                // was never opened.
                CloseProgressPanel(handle);
            }

        }



    }
}
