/*
 * Handles the confirm button on the mill form. It first commits pending grid edits, then checks
 * the grid that matches the selected create tab and both shift fields. GlobalVariable.branch picks
 * the grids: "Calamba" uses milla and millb, and "Calaca" uses millc. When tabNavigationPageAck or
 * tabNavigationPageNoted is open, it rewrites every log row with PUT and posts one history entry
 * per grid. On any other page it sends the downtime header to downtime/revise, then posts new rows
 * and updates existing ones under the id and reference number the server returns. In both modes
 * the ids in the grid's id collection are deleted first, and any exception ends in one error box
 * while the progress panel is closed in finally.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class mill : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The handler is async void, as a WinForms event handler must be, and no caller awaits it.
        /// Every exception, whether from parsing or from EnsureSuccessStatusCode, has to be handled
        /// inside, which the outer try does.
        /// </summary>
        private async void simpleButtonConfirmRevise_Click(object sender, EventArgs e)
        {
            // Stays null until a Yes answer shows the progress panel. The finally block therefore
            // passes null to CloseProgressPanel when validation fails, when the user answers No,
            // or when an exception comes before the panel appears.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // Each flag becomes true when its grid fails the check, so true means incomplete
                // and the later test negates it. A grid that is never checked keeps false and does
                // not block saving.
                bool validatemilla = false;
                bool validatemillb = false;
                bool validatemillc = false;
                // Holds only the grids whose category matches the selected create tab. Both save
                // loops walk this list, so a grid left out is neither deleted from nor written to
                // the server.
                List<create_downtime> cd = new List<create_downtime>();
                // Any other branch name leaves cd empty and every flag false. With both shift
                // fields filled, the confirm dialog still appears and the loops send nothing, and
                // then the form is cleared and refreshed.
                if (GlobalVariable.branch == "Calamba")
                {
                    // Clicking the navigator's EndEdit button commits a cell that is still being
                    // edited into the grid data. Without it, GetRowCellValue would miss the value
                    // the user just typed. Both Mill-A and Mill-B are committed even though only
                    // one of them may be checked.
                    milla.gridControl.EmbeddedNavigator.Buttons.DoClick(milla.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    millb.gridControl.EmbeddedNavigator.Buttons.DoClick(millb.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    // The tab caption is compared with the grid's category string, so the two must
                    // match exactly for the grid to be checked and saved.
                    if (tabPaneCreate.SelectedPage.Caption == milla.category)
                    {
                        cd.Add(milla);
                        // A grid with no rows counts as incomplete, so at least one row is needed
                        // to confirm.
                        if (milla.bandedGridView.DataRowCount > 0)
                        {
                            // The loop visits every row without stopping at the first bad one, and
                            // a single incomplete row is enough to set the flag. GetRowHandle
                            // turns the row index into the handle that GetRowCellValue expects.
                            for (int i = 0; i < milla.bandedGridView.DataRowCount; i++)
                            {
                                int rowhandle = milla.bandedGridView.GetRowHandle(i);
                                // All five of these columns must give a non-empty string. The hrs,
                                // mins, std_ref, excess and remarks columns are optional here.
                                // Example: a row with start and end times, details and department
                                // filled in, but an empty stat, fails this test.
                                if (!string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["start"]).ToString())
                                    && !string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["end"]).ToString())
                                    && !string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["log_details"]).ToString())
                                    && !string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["involved_dept"]).ToString())
                                    && !string.IsNullOrEmpty(milla.bandedGridView.GetRowCellValue(rowhandle, milla.bandedGridView.Columns["stat"]).ToString()))
                                {

                                }
                                else
                                {
                                    // The true branch above is empty, so a complete row changes
                                    // nothing and only this else sets state.
                                    validatemilla = true;
                                }
                            }
                        }
                        else
                        {
                            validatemilla = true;
                        }
                    }
                    // This is a separate if, not an else-if: if both grids carried the selected
                    // caption, both would be added and checked.
                    if (tabPaneCreate.SelectedPage.Caption == millb.category)
                    {
                        cd.Add(millb);
                        if (millb.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < millb.bandedGridView.DataRowCount; i++)
                            {
                                int rowhandle = millb.bandedGridView.GetRowHandle(i);
                                if (!string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["start"]).ToString())
                                    && !string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["end"]).ToString())
                                    && !string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["log_details"]).ToString())
                                    && !string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["involved_dept"]).ToString())
                                    && !string.IsNullOrEmpty(millb.bandedGridView.GetRowCellValue(rowhandle, millb.bandedGridView.Columns["stat"]).ToString()))
                                {

                                }
                                else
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
                    // Calaca has the single grid millc, so only its pending edit is committed.
                    millc.gridControl.EmbeddedNavigator.Buttons.DoClick(millc.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    // Same rule as for Mill-A: the caption must match, at least one row must
                    // exist, and all five required columns must be filled.
                    if (tabPaneCreate.SelectedPage.Caption == millc.category)
                    {
                        cd.Add(millc);
                        if (millc.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < millc.bandedGridView.DataRowCount; i++)
                            {
                                int rowhandle = millc.bandedGridView.GetRowHandle(i);
                                if (!string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["start"]).ToString())
                                    && !string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["end"]).ToString())
                                    && !string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["log_details"]).ToString())
                                    && !string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["involved_dept"]).ToString())
                                    && !string.IsNullOrEmpty(millc.bandedGridView.GetRowCellValue(rowhandle, millc.bandedGridView.Columns["stat"]).ToString()))
                                {

                                }
                                else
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

                // Clears the error icons left by an earlier attempt, so only this attempt's result
                // decides which controls are marked.
                dxErrorProvider1.ClearErrors();

                // The non-short-circuit & evaluates every operand, and for bools the result equals
                // &&. Saving needs every flag false and both shift combo boxes filled.
                if (!validatemilla & !validatemillb & !validatemillc & !string.IsNullOrEmpty(comboBoxEditShift.Text) & !string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                {
                    // The outer tab picks the mode. On tabNavigationPageAck or
                    // tabNavigationPageNoted only the log rows are rewritten; on any other page
                    // the downtime header is revised as well.
                    if (tabPaneMill.SelectedPage == tabNavigationPageAck || tabPaneMill.SelectedPage == tabNavigationPageNoted)
                    {
                        // Answering No ends the handler with nothing sent, and the form keeps its
                        // edits.
                        DialogResult dialog = XtraMessageBox.Show("Are you sure you want to add remarks?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialog == DialogResult.Yes)
                        {
                            // The panel is shown only after Yes, and the finally block closes it
                            // whatever happens next.
                            handle = ShowProgressPanel();

                            foreach (var c in cd)
                            {
                                // Each id in the grid's id collection is deleted before any row is
                                // written. The result goes into the form's response field.
                                // EnsureSuccessStatusCode throws on a non-success status, which
                                // skips the remaining deletes and every write.
                                foreach (var id in c.id)
                                {
                                    response = (await GlobalVariable.httpclient().DeleteAsync("downtimelogs?id=" + id)).EnsureSuccessStatusCode();
                                }

                                // Every row here is sent with PUT, so each row must already have
                                // an id. An empty id makes int.Parse throw and the catch reports
                                // it, but deletes and updates already sent stay on the server.
                                for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                {
                                    int rowhandle = c.bandedGridView.GetRowHandle(i);
                                    DowntimeLog downtimeLog = new DowntimeLog();
                                    downtimeLog.Id = int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString());
                                    downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                    downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                    // An empty optional numeric cell leaves the property at the
                                    // value the new DowntimeLog already holds; otherwise the text
                                    // is parsed as an int. Example: hrs "2" and mins "" give
                                    // DurationHrs 2 and leave DurationMins at its initial value.
                                    // Text such as "1.5" makes int.Parse throw.
                                    downtimeLog.DurationHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : downtimeLog.DurationHrs;
                                    downtimeLog.DurationMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : downtimeLog.DurationMins;
                                    downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                    downtimeLog.StdRefHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : downtimeLog.StdRefHrs;
                                    downtimeLog.StdRefMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : downtimeLog.StdRefMins;
                                    downtimeLog.ExcessHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) : downtimeLog.ExcessHrs;
                                    downtimeLog.ExcessMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) : downtimeLog.ExcessMins;
                                    // Only the time of day is kept: the cell text is parsed as a
                                    // DateTime and its date part is dropped. Under a culture that
                                    // reads it, "9:15 PM" becomes 21:15:00.
                                    downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                    downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                    // An empty remarks cell leaves Remarks at its initial value
                                    // instead of sending an empty string.
                                    downtimeLog.Remarks = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString()) ? c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString() : downtimeLog.Remarks;
                                    // Assigning IsDeclined to itself keeps whatever value the new
                                    // object was created with.
                                    downtimeLog.IsDeclined = downtimeLog.IsDeclined;
                                    // Each row is sent on its own request; a refused row ends in
                                    // the catch.
                                    (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();

                                }

                                // One history entry is posted per grid, after all of that grid's
                                // rows. It is tied to GlobalVariable.dt_id and the logged-in user,
                                // and its failure also ends in the catch.
                                DowntimeHistory dh = new DowntimeHistory();
                                dh.DtId = GlobalVariable.dt_id;
                                dh.Branch = GlobalVariable.branch;
                                dh.Details = "Added Remarks";
                                dh.Tby = GlobalVariable.userlogin;
                                (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/history",dh)).EnsureSuccessStatusCode();

                            }
                            // clearall is reached only when every call for every grid succeeded.
                            // An exception skips it and leaves the grids as the user edited them.
                            clearall();
                            // The reload follows the open page. retrieve_noted or
                            // retrieve_acknowledged reloads the list, and clicking the matching
                            // bar button shows it before the success message.
                            if (tabPaneMill.SelectedPage == tabNavigationPageNoted)
                            {
                                retrieve_noted();
                                this.barButtonItemNoted.PerformClick();
                                XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            if (tabPaneMill.SelectedPage == tabNavigationPageAck)
                            {
                                retrieve_acknowledged();
                                this.barButtonItemAcknowledge.PerformClick();
                                XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                    else
                    {
                        // Answering No ends the handler with nothing sent.
                        DialogResult dialog = XtraMessageBox.Show("Are you sure you want to revise?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialog == DialogResult.Yes)
                        {
                            handle = ShowProgressPanel();

                            foreach (var c in cd)
                            {
                                // As in the remarks path, each id in the grid's id collection is
                                // deleted first, and each delete is checked with
                                // EnsureSuccessStatusCode.
                                foreach (var id in c.id)
                                {
                                    response = (await GlobalVariable.httpclient().DeleteAsync("downtimelogs?id=" + id)).EnsureSuccessStatusCode();
                                }
                                // The header keeps the id in GlobalVariable.dt_id and takes shift,
                                // shift miller and total downtime from the form and this grid;
                                // Location and Status are fixed strings. When cd holds two grids,
                                // the header is sent once per grid with that grid's category and
                                // total.
                                Downtime downtime = new Downtime();
                                downtime.Id = GlobalVariable.dt_id;
                                downtime.Category = c.category;
                                downtime.Location = "Mill";
                                downtime.Shift = comboBoxEditShift.Text;
                                downtime.ShiftMiller = comboBoxEditShiftMiller.Text;
                                downtime.TotalDt = c.textEditTD.Text;
                                downtime.Status = "DT Revised";
                                downtime.Branch = GlobalVariable.branch;
                                downtime.CreatedBy = GlobalVariable.userlogin;
                                // The returned message is kept in the response field so that its
                                // body can be read below.
                                response = (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/revise", downtime)).EnsureSuccessStatusCode();
                                // Rows are written only when the revise call succeeds and returns
                                // a non-empty JSON object. A refused call or row ends in the catch,
                                // before the refresh and the message below.
                                if (response.IsSuccessStatusCode)
                                {
                                    // The body must be a JSON object, because JObject.Parse throws
                                    // on an array or on plain text and the catch then shows the
                                    // error. An object with no properties skips every row write
                                    // without any error.
                                    string json = await response.Content.ReadAsStringAsync();
                                    JObject obj = JObject.Parse(json);
                                    if (obj.Count > 0)
                                    {
                                        for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                        {
                                            int rowhandle = c.bandedGridView.GetRowHandle(i);
                                            // An empty id marks a row that is not yet on the
                                            // server, so it is posted as a new log. A row that
                                            // already has an id is updated with PUT instead, and
                                            // it keeps its remarks.
                                            if (string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString()))
                                            {
                                                DowntimeLog downtimeLog = new DowntimeLog();
                                                downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                                downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                                // DtId comes from the revise response, not from
                                                // GlobalVariable.dt_id. Example: a response with
                                                // "id": 42 gives DtId 42. A missing or non-numeric
                                                // id ends in the catch.
                                                downtimeLog.DtId = int.Parse(obj["id"].ToString());
                                                downtimeLog.DurationHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : downtimeLog.DurationHrs;
                                                downtimeLog.DurationMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : downtimeLog.DurationMins;
                                                downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                                downtimeLog.StdRefHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : downtimeLog.StdRefHrs;
                                                downtimeLog.StdRefMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : downtimeLog.StdRefMins;
                                                downtimeLog.ExcessHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) : downtimeLog.ExcessHrs;
                                                downtimeLog.ExcessMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) : downtimeLog.ExcessMins;
                                                // A new row takes logRefNo from the revise response
                                                // and gets no Id or Remarks.
                                                downtimeLog.LogRefNo = obj["logRefNo"].ToString();
                                                downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                                downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                                (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();
                                            }
                                            else
                                            {
                                                // Existing rows are built the same way as in the
                                                // remarks path, with Id parsed from the id cell.
                                                DowntimeLog downtimeLog = new DowntimeLog();
                                                downtimeLog.Id = int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString());
                                                downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                                downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                                downtimeLog.DurationHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : downtimeLog.DurationHrs;
                                                downtimeLog.DurationMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : downtimeLog.DurationMins;
                                                downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                                downtimeLog.StdRefHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : downtimeLog.StdRefHrs;
                                                downtimeLog.StdRefMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : downtimeLog.StdRefMins;
                                                downtimeLog.ExcessHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) : downtimeLog.ExcessHrs;
                                                downtimeLog.ExcessMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) : downtimeLog.ExcessMins;
                                                // Existing rows are also given the returned
                                                // logRefNo, so every row of this grid carries the
                                                // same reference after the revision. DtId is not set
                                                // on this path.
                                                downtimeLog.LogRefNo = obj["logRefNo"].ToString();
                                                downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                                downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                                downtimeLog.Remarks = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString()) ? c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString() : downtimeLog.Remarks;
                                                downtimeLog.IsDeclined = downtimeLog.IsDeclined;
                                                (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();
                                            }

                                        }
                                    }

                                }
                            }

                            // Reached only after every delete, revise and row call for every grid
                            // succeeded.
                            clearall();
                            if (tabPaneMill.SelectedPage == tabNavigationPageNoted)
                            {
                                retrieve_noted();
                                this.barButtonItemNoted.PerformClick();
                                XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            // This else-if is paired only with the tabNavigationPageAck check.
                            // This branch runs only when neither Ack nor Noted was open at the
                            // mode check, so tabNavigationPageRevise is the case that reloads with
                            // retrieve_revised and shows "Revised Successfully!". Any other open
                            // page gets no reload and no message.
                            if (tabPaneMill.SelectedPage == tabNavigationPageAck)
                            {
                                retrieve_acknowledged();
                                this.barButtonItemAcknowledge.PerformClick();
                                XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (tabPaneMill.SelectedPage == tabNavigationPageRevise)
                            {
                                retrieve_revised();
                                XtraMessageBox.Show("Revised Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                }
                else
                {
                    // Each flagged grid gets an error icon on its grid control and its own message
                    // box. The general message comes after these, so one click can show several
                    // boxes.
                    if (validatemilla)
                    {
                        dxErrorProvider1.SetError(milla.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Mill-A!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    }
                    if (validatemillb)
                    {
                        dxErrorProvider1.SetError(millb.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Mill-B!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    }
                    if (validatemillc)
                    {
                        dxErrorProvider1.SetError(millc.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Mill-C!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    }
                    // The shift fields get only an error icon, with no message of their own.
                    if (string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(comboBoxEditShift.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }

                    // Shown whenever validation fails, after any grid-specific messages.
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {

                // The full exception text, stack trace included, is shown. Server changes made
                // before the failure remain; only the form keeps its unsaved state, because
                // clearall was skipped.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after success, after failure and when nothing was sent, so the panel never
                // stays open. In the last case handle is still null.
                CloseProgressPanel(handle);
            }

        }

    }
}
