/*
 * Handles the mill downtime form's clicks on the review, approval and revision grids and its
 * Submit button. Each row click fetches the clicked record by id and stores the id in
 * GlobalVariable.dt_id. When the record's status fits that grid, it shows only the matching action
 * and Logs in the shared popup menu, opening it on a right click. Submit checks that every mill
 * grid used by the user's branch has rows with all required cells and that both shift fields are
 * set, asks for confirmation, then asks the server whether the shift already has a pending record.
 * If there is none, it posts one downtime header per mill, then one log line per grid row tied to
 * that header, and finally deletes the shift's drafts and reloads the lists. All handlers share
 * the form's response field, show a progress overlay while the server is called and show any
 * exception in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Windows.Forms;
using dlsapi.Models;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Downtime_Logs_System
{
    public partial class mill : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// This handler opens the reviewer's context menu for records whose status contains
        /// "Noted", with Review and Logs.
        /// </summary>
        private async void gridViewForReview_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {

            // The overlay goes up before any work. The finally block closes it on every path,
            // including when no row is selected and when an exception is thrown.
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                // SelectedRowsCount is converted to bool, so any nonzero count passes. With no
                // selected rows the handler only shows and closes the overlay.
                if (Convert.ToBoolean(gridViewForReview.SelectedRowsCount))
                {
                    // clearall runs before the record is fetched, so the form is reset even when
                    // the status turns out not to match and no menu opens.
                    clearall();
                    gridViewForReview.SelectRow(gridViewForReview.FocusedRowHandle);
                    // The record id is kept in GlobalVariable.dt_id for the menu actions. The id
                    // cell must hold integer text, or int.Parse throws and the catch shows the
                    // exception. The same cell is read again below to build the request path.
                    GlobalVariable.dt_id = int.Parse(gridViewForReview.GetRowCellValue(gridViewForReview.FocusedRowHandle, gridViewForReview.Columns["id"]).ToString());

                    // The result goes into the form's shared response field, which every handler
                    // here overwrites. For an id of 57 the request path is downtime/filter1?id=57.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + gridViewForReview.GetRowCellValue(gridViewForReview.FocusedRowHandle, gridViewForReview.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        JObject jsonObject = JObject.Parse(json);

                        // Contains is a substring test, so any status text that includes the word
                        // matches. On no match nothing further happens: no menu item changes and
                        // no popup opens, though dt_id has already been set.
                        if (jsonObject["status"].ToString().Contains("Noted"))
                        {
                            // All eight items are set on each click because popupMenu1 is shared
                            // by the three grids. Setting only the wanted ones would leave items
                            // that an earlier click on another grid switched on.
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            // Visibility is set for any mouse button, but the popup opens only on
                            // a right click, at the cursor's screen position.
                            if (e.Button == MouseButtons.Right) popupMenu1.ShowPopup(Control.MousePosition);

                        }
                    }
                    else
                    {
                        // Every non-success status from the lookup, whether 404 or another code,
                        // shows this same warning.
                        DevExpress.XtraEditors.XtraMessageBox.Show("Already Reviewed!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

            }
            catch (Exception ex)
            {
                // ex.ToString() shows the full exception text, with its type and stack trace. A
                // missing status property or a bad id surfaces here.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// This handler opens the approver's context menu, with Approve and Logs.
        /// </summary>
        private async void gridViewForApprove_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {

            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                // Same steps as the review handler: reset the form, select the focused row, keep
                // its id in dt_id and fetch the record.
                if (Convert.ToBoolean(gridViewForApprove.SelectedRowsCount))
                {
                    clearall();
                    gridViewForApprove.SelectRow(gridViewForApprove.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(gridViewForApprove.GetRowCellValue(gridViewForApprove.FocusedRowHandle, gridViewForApprove.Columns["id"]).ToString());

                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + gridViewForApprove.GetRowCellValue(gridViewForApprove.FocusedRowHandle, gridViewForApprove.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        JObject jsonObject = JObject.Parse(json);

                        // Either status opens the Approve menu, for example Reviewed or Approved
                        // 1. A status such as Noted or Declined leaves the menu as it was and
                        // opens nothing.
                        if (jsonObject["status"].ToString().Contains("Reviewed") || jsonObject["status"].ToString().Contains("Approved 1"))
                        {
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            // On a left click the items are set, but no menu is shown.
                            if ( e.Button == MouseButtons.Right ) popupMenu1.ShowPopup(Control.MousePosition);

                        }
                    }
                    else
                    {
                        // Shown for any non-success status from the lookup.
                        DevExpress.XtraEditors.XtraMessageBox.Show("Already Approved!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Handles a click on the revision grid with the same steps as the other two row handlers:
        /// reset the form, keep the record id in dt_id, fetch the record and, for a matching
        /// status, set up the shared menu.
        /// </summary>
        private async void gridViewForRevision_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {

            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                if (Convert.ToBoolean(gridViewForRevision.SelectedRowsCount))
                {
                    clearall();
                    gridViewForRevision.SelectRow(gridViewForRevision.FocusedRowHandle);
                    // The id cell must parse as an integer, or the catch shows the exception.
                    GlobalVariable.dt_id = int.Parse(gridViewForRevision.GetRowCellValue(gridViewForRevision.FocusedRowHandle, gridViewForRevision.Columns["id"]).ToString());

                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + gridViewForRevision.GetRowCellValue(gridViewForRevision.FocusedRowHandle, gridViewForRevision.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        JObject jsonObject = JObject.Parse(json);

                        // Only a status containing "Declined" opens the revision menu, with Revise
                        // and Logs.
                        if (jsonObject["status"].ToString().Contains("Declined"))
                        {
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            // Besides Logs, Revise is the only action left visible here.
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            if (e.Button == MouseButtons.Right) popupMenu1.ShowPopup(Control.MousePosition);

                        }
                    }
                    else
                    {
                        // Every non-success status from the lookup shows this warning.
                        DevExpress.XtraEditors.XtraMessageBox.Show("Already Revised!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        private async void simpleButtonSubmit_Click(object sender, EventArgs e)
        {
            // The handle stays null unless the user confirms. The finally block passes it to
            // CloseProgressPanel in either case.
            IOverlaySplashScreenHandle handle = null;
            try
            {

                #region Loop thru each row
                // Each flag is true when its mill grid is incomplete, so false means ready to
                // send. Flags for mills the branch doesn't use stay false and never block
                // submission.
                bool validatemilla = false, validatemillb = false, validatemillc = false;
                // Calamba uses Mill-A and Mill-B, and Calaca uses Mill-C. For any other branch
                // value all three flags stay false, so only the two shift fields are checked and
                // the mill list built below stays empty.
                if (GlobalVariable.branch == "Calamba")
                {
                    // Ending the edit commits a cell still being typed in. The checks below and
                    // the later posts then read the value the user sees.
                    milla.gridControl.EmbeddedNavigator.Buttons.DoClick(milla.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    millb.gridControl.EmbeddedNavigator.Buttons.DoClick(millb.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    // A null control or a grid with no rows sets the flag through the else branch,
                    // so each mill the branch uses needs at least one row.
                    if (milla != null && milla.bandedGridView.DataRowCount > 0)
                    {
                        for (int i = 0; i < milla.bandedGridView.DataRowCount; i++)
                        {
                            int rowHandle = milla.bandedGridView.GetRowHandle(i);
                            
                            // A row fails when any of start, end, log_details, involved_dept or
                            // stat is empty. One failing row is enough, and later rows can't clear
                            // the flag. For example, with three rows where only the second lacks
                            // stat, the flag ends true.
                            if ( !(!string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowHandle, milla.bandedGridView.Columns["start"]).ToString())
                                && !string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowHandle, milla.bandedGridView.Columns["end"]).ToString())
                                && !string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowHandle, milla.bandedGridView.Columns["log_details"]).ToString())
                                && !string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowHandle, milla.bandedGridView.Columns["involved_dept"]).ToString())
                                && !string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowHandle, milla.bandedGridView.Columns["stat"]).ToString()))
                            || milla.bandedGridView.DataRowCount == 0)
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
                            int rowHandle = millb.bandedGridView.GetRowHandle(i);

                            if (!(!string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowHandle, millb.bandedGridView.Columns["start"]).ToString())
                                && !string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowHandle, millb.bandedGridView.Columns["end"]).ToString())
                                && !string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowHandle, millb.bandedGridView.Columns["log_details"]).ToString())
                                && !string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowHandle, millb.bandedGridView.Columns["involved_dept"]).ToString())
                                && !string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowHandle, millb.bandedGridView.Columns["stat"]).ToString()))
                            || millb.bandedGridView.DataRowCount == 0)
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
                    // Calaca's single mill grid is committed and checked by the same rules as the
                    // Calamba grids.
                    millc.gridControl.EmbeddedNavigator.Buttons.DoClick(millc.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    if (millc != null && millc.bandedGridView.DataRowCount > 0)
                    {
                        for (int i = 0; i < millc.bandedGridView.DataRowCount; i++)
                        {
                            int rowHandle = millc.bandedGridView.GetRowHandle(i);

                            if (!(!string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowHandle, millc.bandedGridView.Columns["start"]).ToString())
                                && !string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowHandle, millc.bandedGridView.Columns["end"]).ToString())
                                && !string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowHandle, millc.bandedGridView.Columns["log_details"]).ToString())
                                && !string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowHandle, millc.bandedGridView.Columns["involved_dept"]).ToString())
                                && !string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowHandle, millc.bandedGridView.Columns["stat"]).ToString()))
                            || millc.bandedGridView.DataRowCount == 0)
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
                #endregion

                #region Validate if its completely filled and submit
                #region Data Validation
                // Old error markers are cleared first, so a field fixed since the last attempt
                // loses its marker. The else branch sets new ones.
                dxErrorProvider1.ClearErrors();
                // Submission needs every mill grid the branch uses to be complete and both shift
                // combos filled. For example, Calamba with complete Mill-A and Mill-B but an empty
                // shift miller goes to the else branch.
                if (!validatemilla && !validatemillb && !validatemillc && !string.IsNullOrEmpty(comboBoxEditShift.Text)  && !string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                {
                    DialogResult dialog = DevExpress.XtraEditors.XtraMessageBox.Show("Are you sure you want to submit?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Choosing No ends the handler with no request sent and no overlay shown.
                    if (dialog == DialogResult.Yes)
                    #region Press Yes
                    {
                        handle = ShowProgressPanel();
                        // A success status here means the shift already has a pending record, so
                        // nothing is sent. Only a 404 lets the submission go ahead. Any other
                        // status is shown as an error.
                        response = await GlobalVariable.httpclient().GetAsync("downtime/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=Mill");

                        if (response.IsSuccessStatusCode)
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                        {
                            // The order of this list sets the posting order: Mill-A's header and
                            // lines go before Mill-B's.
                            List<create_downtime> cd = new List<create_downtime>();
                            if (GlobalVariable.branch == "Calamba")
                            {
                                cd.Add(milla);
                                cd.Add(millb);
                            }
                            else if (GlobalVariable.branch == "Calaca")
                            {
                                cd.Add(millc);
                            }

                            // Each mill control supplies its own category, total downtime text and
                            // grid rows, and gets its own header.
                            foreach (create_downtime c in cd)
                            #region For save Downtime
                            {

                                // Every header starts with status DT Created and location Mill.
                                // Shift and shift miller come from the form's combos and are the
                                // same for all mills in one submission.
                                Downtime downtime = new Downtime()
                                {
                                    Category = c.category,
                                    CreatedBy = GlobalVariable.userlogin,
                                    Location = "Mill",
                                    Shift = comboBoxEditShift.Text,
                                    ShiftMiller = comboBoxEditShiftMiller.Text,
                                    Status = "DT Created",
                                    TotalDt = c.textEditTD.Text,
                                    Branch = GlobalVariable.branch
                                };
                                // Mills are posted one at a time. If Mill-B's header fails after
                                // Mill-A's went through, Mill-A's header and lines stay posted.
                                response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/mill", downtime)).EnsureSuccessStatusCode();

                                if (response.IsSuccessStatusCode)
                                {
                                    // The header response is parsed once and reused for every log
                                    // line of this mill.
                                    string json = await response.Content.ReadAsStringAsync();
                                    JObject jsonObject = JObject.Parse(json);
                                    // Log lines are posted only when the header response body has
                                    // at least one property. A failed header post ends in the catch,
                                    // and the drafts are kept.
                                    if (jsonObject.Count > 0)
                                    #region For save Downtime Logs
                                    {
                                        for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                        {
                                            int rowHandle = c.bandedGridView.GetRowHandle(i);

                                            DowntimeLog dl = new DowntimeLog();
                                            dl.InvolvedDept = c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                            dl.LogDetails = c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["log_details"]).ToString();
                                            // Each line is tied to the header just created through
                                            // the id here and the logRefNo below, both read from
                                            // the header response. If either property is missing,
                                            // ToString throws and the catch takes over.
                                            dl.DtId = int.Parse(jsonObject["id"].ToString());
                                            // An empty hrs or mins cell keeps the value the new
                                            // DowntimeLog already holds. Otherwise the text is
                                            // parsed as an integer. For example, hrs 2 with mins
                                            // empty sends DurationHrs 2 and leaves DurationMins as
                                            // it was. Non-integer text makes int.Parse throw.
                                            dl.DurationHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["hrs"]).ToString()):dl.DurationHrs;
                                            dl.DurationMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["mins"]).ToString()):dl.DurationMins;
                                            dl.Stat = c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["stat"]).ToString();
                                            // Standard reference hours and minutes follow the same
                                            // rule: an empty cell keeps the existing value, and
                                            // any other text is parsed.
                                            dl.StdRefHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()): dl.StdRefHrs;
                                            dl.StdRefMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()):dl.StdRefMins;
                                            // Excess values treat zero like empty: an empty cell
                                            // or 0 keeps the existing value, and only a nonzero
                                            // number is written. For example, excess_hrs 0 and
                                            // excess_mins 15 leave ExcessHrs as it was and give
                                            // ExcessMins 15.
                                            dl.ExcessHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? dl.ExcessHrs : (int.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) == 0 ? dl.ExcessHrs:int.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["excess_hrs"]).ToString()));
                                            dl.ExcessMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? dl.ExcessMins : (int.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["excess_mins"]).ToString()) == 0 ? dl.ExcessMins : int.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["excess_mins"]).ToString()));
                                            dl.LogRefNo = jsonObject["logRefNo"].ToString();
                                            // Start and end are parsed as date-times under the
                                            // current culture, and only the time of day is kept. A
                                            // cell reading 6:30 PM becomes 18:30:00, and any date
                                            // part is dropped.
                                            dl.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                            dl.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowHandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                            // A rejected line ends in the catch, before the
                                            // drafts are deleted.
                                            (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs", dl)).EnsureSuccessStatusCode();
                                        }
                                    }
                                    #endregion

                                }
                            }
                            #endregion

                            // The drafts for this shift and branch are deleted once every mill's
                            // header and log posts have succeeded.
                            (await GlobalVariable.httpclient().DeleteAsync("downtime/drafts?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();


                            // The form is reset and the record and draft lists are reloaded only
                            // after the drafts are deleted, so the drafts list no longer shows
                            // this shift.
                            clearall();
                            retrieve_list();
                            retrieve_drafts();
                            DevExpress.XtraEditors.XtraMessageBox.Show("Submitted Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // EnsureSuccessStatusCode raises an HttpRequestException that carries
                            // the status code, and the catch below shows it.
                            response.EnsureSuccessStatusCode();
                        }


                    }
                    #endregion
                }
                else
                {
                    #region Validate every field

                    // Each incomplete mill gets its own marker and warning box, so a Calamba user
                    // with both grids incomplete sees two boxes before the general one.
                    if (validatemilla)
                    {
                        dxErrorProvider1.SetError(milla.gridControl, "This field is required!");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information in Mill-A!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                    if (validatemillb)
                    {
                        dxErrorProvider1.SetError(millb.gridControl, "This field is required!");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information in Mill-B!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                    if (validatemillc)
                    {
                        dxErrorProvider1.SetError(millc.gridControl, "This field is required!");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information in Mill-C!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                    // The shift fields are only marked and get no message of their own. The
                    // general warning below covers them.
                    if (string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(comboBoxEditShift.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }
                    // This warning shows on every failed validation, after any mill-specific
                    // boxes. For example, an empty Mill-A first shows Incomplete information in
                    // Mill-A and then this one.
                    DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    #endregion
                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // Errors from the server calls, JSON and number parsing, and
                // EnsureSuccessStatusCode all land here. The handler stops where it failed, so
                // later steps such as the draft delete don't run.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }


        }

    }
}
