/*
 * Checks the downtime log rows typed into the mill grid on the selected tab. After a yes/no prompt
 * it sends them to the web API, either as remark updates or as a full revision of the downtime
 * record. Which mill grids are checked depends on GlobalVariable.branch, and a mill is validated
 * and queued only when its category equals the selected tab caption. Submission first deletes each
 * queued id on the server, then writes the rows, then clears the form and reloads the list for the
 * page shown in tabPaneMill. GlobalVariable.dt_id, branch and userlogin supply the record id and
 * audit fields, and any exception is shown in a message box.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Downtime_Logs_System.Properties;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using DevExpress.XtraGrid.Columns;
using System.Media;
using System.Drawing.Printing;
using DevExpress.XtraEditors;

namespace Downtime_Logs_System
{
    public partial class rwb_cwb : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Works in two phases: a validation pass that only reads the grids and combo boxes, then,
        /// once the user confirms, a series of awaited HTTP calls. Because the handler is async
        /// void, the catch block is the only place where errors from those calls come out. Each
        /// EnsureSuccessStatusCode turns a refused request into an exception, and that exception
        /// stops every request still to be made for the queued mills.
        /// </summary>
        private async void simpleButtonConfirmRevise_Click(object sender, EventArgs e)
        {
            // Declared outside the try so that the finally block can reach it.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // Despite the names, each flag becomes true when its mill is incomplete, not when
                // it passes. A mill that is never checked keeps false and so never blocks
                // submission.
                bool validatemilla = false;
                bool validatemillb = false;
                bool validatemillc = false;
                // Holds the mills to submit. A mill is added only when its category matches the
                // selected tab caption, so with no match the list stays empty. A confirmed submit
                // then sends no requests but still clears and reloads the form.
                List<create_downtime> cd = new List<create_downtime>();
                // Calamba has two grids (milla and millb) and Calaca has one (millc). For any
                // other branch value no grid is checked or queued.
                if (GlobalVariable.branch == "Calamba")
                {
                    // Clicking the navigator's EndEdit button commits any cell still being edited.
                    // The values read below then include the user's last keystrokes rather than
                    // the value from before the edit.
                    milla.gridControl.EmbeddedNavigator.Buttons.DoClick(milla.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    millb.gridControl.EmbeddedNavigator.Buttons.DoClick(millb.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    // The selected tab's caption is compared with the mill's category string, so
                    // the two must match exactly for the mill to be validated and submitted.
                    if (tabPaneCreate.SelectedPage.Caption == milla.category)
                    {
                        cd.Add(milla);
                        // A grid with no rows counts as incomplete, so each queued mill needs at
                        // least one log row.
                        if (milla.bandedGridView.DataRowCount > 0)
                        {
                            // A row fails when any of start, end, log_details, involved_dept or
                            // stat is empty. Once the flag is true, no later row resets it. With
                            // three rows where only the second lacks stat, the flag turns true at
                            // i = 1 and stays true.
                            for (int i = 0; i < milla.bandedGridView.DataRowCount; i++)
                            {
                                // GetRowHandle turns the row index into the handle that
                                // GetRowCellValue needs.
                                int rowhandle = milla.bandedGridView.GetRowHandle(i);
                                if (!(!String.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["start"]).ToString()) &&
                                   !String.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["end"]).ToString()) &&
                                   !String.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["log_details"]).ToString()) &&
                                   !String.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["involved_dept"]).ToString()) &&
                                   !String.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["stat"]).ToString())) || milla.bandedGridView.DataRowCount == 0)
                                {
                                    validatemilla = true;
                                }
                            }
                        }
                        else
                        {
                            validatemilla = true;
                        }

                    }
                    // The same checks as for milla, applied to millb. If both categories equal the
                    // caption, both grids are queued and submitted in turn.
                    if (tabPaneCreate.SelectedPage.Caption == millb.category)
                    {
                        cd.Add(millb);
                        if (millb.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < millb.bandedGridView.DataRowCount; i++)
                            {
                                int rowhandle = millb.bandedGridView.GetRowHandle(i);
                                if (!(!String.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["start"]).ToString()) &&
                                   !String.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["end"]).ToString()) &&
                                   !String.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["log_details"]).ToString()) &&
                                   !String.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["involved_dept"]).ToString()) &&
                                   !String.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["stat"]).ToString())) || millb.bandedGridView.DataRowCount == 0)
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
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    // Calaca has only millc, which is committed and validated the same way as the
                    // Calamba grids.
                    millc.gridControl.EmbeddedNavigator.Buttons.DoClick(millc.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    if (tabPaneCreate.SelectedPage.Caption == millc.category)
                    {
                        cd.Add(millc);
                        if (millc.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < millc.bandedGridView.DataRowCount; i++)
                            {
                                int rowhandle = millc.bandedGridView.GetRowHandle(i);
                                if (!(!String.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["start"]).ToString()) &&
                                   !String.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["end"]).ToString()) &&
                                   !String.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["log_details"]).ToString()) &&
                                   !String.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["involved_dept"]).ToString()) &&
                                   !String.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["stat"]).ToString())) || millc.bandedGridView.DataRowCount == 0)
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
                }


                // Markers from an earlier attempt are cleared first, so only the problems found in
                // this pass are shown.
                dxErrorProvider1.ClearErrors();
                // Submission is blocked when any mill is incomplete or either shift combo box is
                // empty. Every problem is marked before one summary message, so the user may see a
                // mill-specific message followed by the general one.
                if (validatemilla == true || validatemillb == true || validatemillc == true || String.IsNullOrEmpty(comboBoxEditShift.Text) || String.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                {
                    // Each incomplete mill gets its own marker on the grid and its own message,
                    // shown one after another before the summary.
                    if (validatemilla == true)
                    {
                        dxErrorProvider1.SetError(milla.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Mill-A!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (validatemillb == true)
                    {
                        dxErrorProvider1.SetError(millb.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Mill-B!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (validatemillc == true)
                    {
                        dxErrorProvider1.SetError(millc.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Mill-C!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    // The combo boxes get an error marker but no message of their own; the summary
                    // message below covers them.
                    if (String.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (String.IsNullOrEmpty(comboBoxEditShift.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    DialogResult dialog;
                    // On the Ack and Noted pages the action adds remarks to existing rows; on any
                    // other page it counts as a revision. The same page test decides which write
                    // path runs below.
                    if (tabPaneMill.SelectedPage == tabNavigationPageAck || tabPaneMill.SelectedPage == tabNavigationPageNoted)
                    {
                        dialog = XtraMessageBox.Show("Are you sure you want to add remarks?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    else
                    {
                        dialog = XtraMessageBox.Show("Are you sure you want to revise?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    // Only an explicit Yes goes on; No leaves the grids as typed and sends
                    // nothing.
                    if (dialog == DialogResult.Yes)
                    {
                        // handle is set only after confirmation. It stays null when validation fails
                        // or the user declines, and the finally block passes it to
                        // CloseProgressPanel either way.
                        handle = ShowProgressPanel();

                        // Each queued mill is submitted in turn. If a request fails partway, the
                        // requests already completed for earlier mills or earlier rows stay in
                        // effect on the server.
                        foreach (var c in cd)
                        {
                            // Ids in c.id are deleted on the server before the grid rows are sent.
                            // A refused delete ends in the catch, and response is overwritten on
                            // each pass.
                            foreach (var id in c.id)
                            {
                                // The id is appended to the query string unchanged. The response
                                // goes into the class's response field, which the revise call
                                // later in the same pass overwrites.
                                response = (await GlobalVariable.httpclient().DeleteAsync("downtimelogs?id=" + id.ToString())).EnsureSuccessStatusCode();
                            }
                            // Remark path: every row is sent as an update to an existing log, and
                            // no new rows are created here.
                            if (tabPaneMill.SelectedPage == tabNavigationPageNoted || tabPaneMill.SelectedPage == tabNavigationPageAck)
                            {
                                for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                {
                                    int rowhandle = c.bandedGridView.GetRowHandle(i);

                                    DowntimeLog dl = new DowntimeLog();
                                    // The id cell must hold an integer. An empty or non-numeric id
                                    // makes int.Parse throw, and that ends in the catch with the
                                    // remaining rows unsent.
                                    dl.Id = int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString());
                                    dl.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                    dl.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                    // Optional numeric cells are parsed only when non-empty. An
                                    // empty cell leaves the property at whatever value the new
                                    // DowntimeLog already holds, while text such as 1.5 makes
                                    // int.Parse throw.
                                    dl.DurationHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : dl.DurationHrs;
                                    dl.DurationMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : dl.DurationMins;
                                    dl.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                    dl.StdRefHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : dl.StdRefHrs;
                                    dl.StdRefMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : dl.StdRefMins;
                                    dl.ExcessHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) : dl.ExcessHrs;
                                    dl.ExcessMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) : dl.ExcessMins;
                                    // Only the time of day is kept from end and start. A cell
                                    // whose text parses as 2:30 PM gives 14:30:00, and any date
                                    // part in the text is dropped.
                                    dl.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                    dl.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                    // Remarks follow the same rule: an empty cell keeps the new
                                    // object's own value instead of sending an empty string.
                                    dl.Remarks = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString()) ? c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString() : dl.Remarks;
                                    dl.IsDeclined = dl.IsDeclined;


                                    (await GlobalVariable.httpclient().PutAsJsonAsync<DowntimeLog>("downtime/logs", dl)).EnsureSuccessStatusCode();
                                }
                                // One history entry is posted per mill after all its rows are
                                // updated. It is tagged with the current record id, branch and
                                // user.
                                DowntimeHistory dh = new DowntimeHistory();
                                dh.DtId = GlobalVariable.dt_id;
                                dh.Branch = GlobalVariable.branch;
                                dh.Details = "Added Remarks";
                                dh.Tby = GlobalVariable.userlogin;
                                (await GlobalVariable.httpclient().PostAsJsonAsync<DowntimeHistory>("downtime/history", dh)).EnsureSuccessStatusCode();
                            }
                            else
                            {
                                // Revise path: the record header is updated first, and its
                                // response supplies the id and reference number used for the rows.
                                Downtime d = new Downtime();
                                // The record id comes from GlobalVariable.dt_id, not from the
                                // grid, so it must already point at the record being revised.
                                d.Id = GlobalVariable.dt_id;
                                d.Category = c.category;
                                d.Location = "RWB/CWB";
                                d.Shift = comboBoxEditShift.Text;
                                d.ShiftMiller = comboBoxEditShiftMiller.Text;
                                // Total downtime is sent as the text shown in the mill's
                                // textEditTD, without parsing.
                                d.TotalDt = c.textEditTD.Text;
                                d.Status = "DT Revised";
                                d.Branch = GlobalVariable.branch;
                                d.CreatedBy = GlobalVariable.userlogin;
                                response = (await GlobalVariable.httpclient().PutAsJsonAsync<Downtime>("downtime/revise", d)).EnsureSuccessStatusCode();

                                // Log rows are sent only when the revise call succeeds and returns
                                // a non-empty JSON object. A refused call or row ends in the catch.
                                if (response.IsSuccessStatusCode)
                                {
                                    // The body is parsed as a JSON object. Text that is not an
                                    // object makes JObject.Parse throw into the catch.
                                    string json = await response.Content.ReadAsStringAsync();
                                    JObject obj = JObject.Parse(json);
                                    // An empty object skips every row write for this mill without
                                    // an error, and the form is still cleared and reloaded after
                                    // the loop.
                                    if (obj.Count > 0)
                                    {
                                        for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                        {
                                            int rowhandle = c.bandedGridView.GetRowHandle(i);
                                            // An empty id cell marks a row added during this
                                            // revision, and it is posted as a new log. A row that
                                            // has an id is sent as an update instead.
                                            if (String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString()))
                                            {

                                                DowntimeLog dl = new DowntimeLog();
                                                dl.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                                dl.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                                // DtId and LogRefNo come from the revise response,
                                                // which links the new row to the record the server
                                                // returned. If the response lacks either key, the
                                                // indexer yields null and ToString throws into the
                                                // catch.
                                                dl.DtId = int.Parse(obj["id"].ToString());
                                                dl.DurationHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : dl.DurationHrs;
                                                dl.DurationMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : dl.DurationMins;
                                                dl.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                                dl.StdRefHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : dl.StdRefHrs;
                                                dl.StdRefMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : dl.StdRefMins;
                                                dl.ExcessHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) : dl.ExcessHrs;
                                                dl.ExcessMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) : dl.ExcessMins;
                                                dl.LogRefNo = obj["logRefNo"].ToString();
                                                dl.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                                dl.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;

                                                (await GlobalVariable.httpclient().PostAsJsonAsync<DowntimeLog>("downtime/logs", dl)).EnsureSuccessStatusCode();

                                            }
                                            else
                                            {
                                                // An existing row keeps its own id but takes
                                                // LogRefNo from the revise response. Unlike a new
                                                // row, it also sends remarks and sets no DtId.
                                                DowntimeLog dl = new DowntimeLog();
                                                dl.Id = int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString());
                                                dl.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                                dl.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                                dl.DurationHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : dl.DurationHrs;
                                                dl.DurationMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : dl.DurationMins;
                                                dl.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                                dl.StdRefHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : dl.StdRefHrs;
                                                dl.StdRefMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : dl.StdRefMins;
                                                dl.ExcessHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) : dl.ExcessHrs;
                                                dl.ExcessMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) : dl.ExcessMins;
                                                dl.LogRefNo = obj["logRefNo"].ToString();
                                                dl.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                                dl.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                                dl.Remarks = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString()) ? c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString() : dl.Remarks;
                                                dl.IsDeclined = dl.IsDeclined;

                                                (await GlobalVariable.httpclient().PutAsJsonAsync<DowntimeLog>("downtime/logs", dl)).EnsureSuccessStatusCode();

                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Runs only after every queued mill has been written: the inputs are
                        // cleared and the list for the current page is reloaded.
                        clearall();
                        // The Noted and Ack pages each reload their list, click their bar button
                        // and report that remarks were added.
                        if (tabPaneMill.SelectedPage == tabNavigationPageNoted)
                        {
                            retrieve_noted();
                            barButtonItemNoted.PerformClick();
                            XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // This is a separate if, so after the Noted block runs, the else-if for
                        // the Revise page is still tested. A page that is none of the three gets
                        // no reload and no success message, although its writes have already been
                        // sent.
                        if (tabPaneMill.SelectedPage == tabNavigationPageAck)
                        {
                            retrieve_acknowledged();
                            barButtonItemAcknowledge.PerformClick();
                            XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (tabPaneMill.SelectedPage == tabNavigationPageRevise)
                        {
                            // The Revise page reloads the revised list and reports success.
                            retrieve_revised();
                            XtraMessageBox.Show("Revised Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text, stack trace included. This covers refused HTTP
                // calls from EnsureSuccessStatusCode as well as parse errors from grid cells or
                // response values.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);

            }
        }
    }
}
