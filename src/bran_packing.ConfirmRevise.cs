/*
 * Validates the bran packing downtime entry for the line whose tab is open and, once the user
 * confirms, sends it to the web API either as remarks or as a revision. The handler first commits
 * pending grid edits, then checks the total output box, each grid row and the two shift combos,
 * marking each gap through dxErrorProvider1. On confirmation it deletes the ids held by each
 * queued line. It then either puts every row back and posts a history entry (Noted or Acknowledged
 * page), or puts a revised header and posts or puts each row using the id and logRefNo the server
 * returns. Finally it clears the form, reloads the list for the current page and reports the
 * outcome; an exception inside the try is shown in a message box, and the progress panel is closed
 * on every exit.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using dlsapi.Models;
using DevExpress.XtraBars;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json.Linq;

namespace Downtime_Logs_System
{
    public partial class bran_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// This is an async void handler, so each await hands control back to the form while a
        /// request is pending. Any exception raised inside the try ends in the catch below instead
        /// of escaping; this includes a non-success status turned into an exception by
        /// EnsureSuccessStatusCode.
        /// </summary>
        private async void simpleButtonConfirmRevise_Click(object sender, EventArgs e)
        {
            // Starts as null and is set only after the user answers Yes, so the finally block
            // passes null to CloseProgressPanel whenever validation fails or the user answers No.
            IOverlaySplashScreenHandle Splashhandle = null;
            try
            {
                // Each flag turns true when a required item of the matching line is missing; the
                // flags ending in TO track the total output text box, the others track the grid
                // rows.
                var validate1 = false;
                var validate1TO = false;
                var validateC1 = false;
                var validateC1TO = false;
                var validateC2 = false;
                var validateC2TO = false;
                // Holds the line controls whose category matches the open tab; only these are sent
                // later. If the branch is neither Calamba nor Calaca, or no category matches the
                // caption, the list stays empty. Validation then checks only the shifts, and a
                // confirmed click sends nothing but still runs the clear, reload and message steps
                // at the end.
                List<create_downtime> cd = new List<create_downtime>();
                if (GlobalVariable.branch == "Calamba")
                {
                    // Clicking the navigator's EndEdit button commits a cell that is still being
                    // edited, so the rows read below include the value the user typed last.
                    line1.gridControl.EmbeddedNavigator.Buttons.DoClick(line1.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    // The line is validated and queued only when its category equals the caption
                    // of the page open in tabPaneCreate.
                    if (tabPaneCreate.SelectedPage.Caption == line1.category)
                    {
                        cd.Add(line1);
                        if (string.IsNullOrEmpty(line1.txttotaloutput.Text))
                        {
                            validate1TO = true;
                        }

                        // A grid with no rows counts as incomplete through the else branch, so at
                        // least one row is required before anything can be sent.
                        if (line1.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < line1.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = line1.bandedGridView.GetRowHandle(i);
                                // A row fails if any of start, end, log_details, involved_dept or
                                // stat gives an empty string. One failing row is enough, and later
                                // complete rows cannot reset the flag. Example: three rows where
                                // only the second lacks stat still set validate1.
                                if ((string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["start"]).ToString())) ||
                                (string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["end"]).ToString())) ||
                                (string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["log_details"]).ToString())) ||
                                (string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["involved_dept"]).ToString())) ||
                                (string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["stat"]).ToString())) || line1.bandedGridView.DataRowCount == 0)
                                {
                                    validate1 = true;
                                }
                            }
                        }
                        else
                        {
                            validate1 = true;
                        }
                    }
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    // Calaca commits pending edits in both of its grids, whichever of the two tabs
                    // is open.
                    cline1.gridControl.EmbeddedNavigator.Buttons.DoClick(cline1.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cline2.gridControl.EmbeddedNavigator.Buttons.DoClick(cline2.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    if (tabPaneCreate.SelectedPage.Caption == cline1.category)
                    {
                        cd.Add(cline1);
                        if (string.IsNullOrEmpty(cline1.txttotaloutput.Text))
                        {
                            validateC1TO = true;
                        }

                        if (cline1.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < cline1.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = cline1.bandedGridView.GetRowHandle(i);
                                if ((string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["start"]).ToString())) ||
                                (string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["end"]).ToString())) ||
                                (string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["log_details"]).ToString())) ||
                                (string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["involved_dept"]).ToString())) ||
                                (string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["stat"]).ToString())) || cline1.bandedGridView.DataRowCount == 0)
                                {
                                    validateC1 = true;
                                }
                            }
                        }
                        else
                        {
                            validateC1 = true;
                        }
                    }
                    // This is a separate if, not else if, so cline2 is tested against the same
                    // caption whether or not cline1 matched.
                    if (tabPaneCreate.SelectedPage.Caption == cline2.category)
                    {
                        cd.Add(cline2);
                        if (string.IsNullOrEmpty(cline2.txttotaloutput.Text))
                        {
                            validateC2TO = true;
                        }

                        if (cline2.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < cline2.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = cline2.bandedGridView.GetRowHandle(i);
                                if ((string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["start"]).ToString())) ||
                                (string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["end"]).ToString())) ||
                                (string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["log_details"]).ToString())) ||
                                (string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["involved_dept"]).ToString())) ||
                                (string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["stat"]).ToString())) || cline2.bandedGridView.DataRowCount == 0)
                                {
                                    validateC2 = true;
                                }
                            }
                        }
                        else
                        {
                            validateC2 = true;
                        }
                    }
                }
                // Removes markers left by an earlier click first, so a field that is now filled
                // does not keep its error icon.
                dxErrorProvider1.ClearErrors();
                // The shift and shift miller combos are required for every branch and line. Any
                // single gap blocks the whole submission, and no request is sent.
                if (validate1TO || validateC1TO || validateC2TO || validate1 || validateC1 || validateC2 || string.IsNullOrEmpty(comboBoxEditShift.Text) || string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                {
                    // Grid gaps get their own message naming the line, shown before the general
                    // message at the end. Example: line1 with one row lacking stat shows
                    // "Incomplete information in Line-1!" and then "Incomplete information!".
                    if (validate1)
                    {
                        dxErrorProvider1.SetError(line1.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in Line-1!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (validateC1)
                    {
                        dxErrorProvider1.SetError(cline1.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in C-Line-1!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (validateC2)
                    {
                        dxErrorProvider1.SetError(cline2.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in C-Line-2!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    // Total output and shift gaps only get an error icon next to the control;
                    // their only message is the general one below.
                    if (validate1TO)
                    {
                        dxErrorProvider1.SetError(line1.txttotaloutput, "This field is required!");
                    }
                    if (validateC1TO)
                    {
                        dxErrorProvider1.SetError(cline1.txttotaloutput, "This field is required!");
                    }
                    if (validateC2TO)
                    {
                        dxErrorProvider1.SetError(cline2.txttotaloutput, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(comboBoxEditShift.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }
                    // Shown for every failed validation, after any line-specific message.
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    DialogResult dr;
                    // The wording follows tabPaneBran: the Noted and Acknowledged pages ask about
                    // remarks, and every other page asks about revising. This matches the two
                    // modes chosen inside the loop below.
                    if (tabPaneBran.SelectedPage == tabNavigationPageAck || tabPaneBran.SelectedPage == tabNavigationPageNoted)
                    {
                        dr = XtraMessageBox.Show("Are you sure you want to add remarks?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    }
                    else
                    {
                        dr = XtraMessageBox.Show("Are you sure you want to revise?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }

                // Answering No skips all requests and leaves the form as it is.
                if (dr == DialogResult.Yes)
                {
                    // The handle is kept in the outer variable so the finally block can close the
                    // panel even when a request throws.
                    Splashhandle = ShowProgressPanel();
                    // Lines are processed one at a time in the order they were queued. If a
                    // request fails, the requests already completed for earlier lines or rows stay
                    // done, because nothing here undoes them.
                    foreach (var x in cd)
                        {
                            // Every id held in x.id is deleted through downtimelogs before any row
                            // is rewritten, in both remarks and revise mode. A failed delete ends
                            // in the catch, before the rows below are sent.
                            foreach(var id in x.id)
                        {
                            // EnsureSuccessStatusCode throws HttpRequestException for a
                            // non-success status. The form's response member keeps the last delete
                            // response until the revise call replaces it.
                            response = (await GlobalVariable.httpclient().DeleteAsync("downtimelogs?id=" + id)).EnsureSuccessStatusCode();
                        }
                        // Remarks mode is picked by the same page test as the confirmation prompt
                        // above.
                        if (tabPaneBran.SelectedPage == tabNavigationPageNoted || tabPaneBran.SelectedPage == tabNavigationPageAck)
                        {
                            // Every row is sent as an update keyed by its id; rows are not split
                            // into new and existing ones here, unlike in revise mode.
                            for (int i = 0; i < x.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = x.bandedGridView.GetRowHandle(i);
                                DowntimeLog dlog = new DowntimeLog();
                                // int.Parse needs the id cell to hold a whole number. An empty or
                                // non-numeric id throws FormatException, which the catch reports
                                // after the rows before it have already been sent.
                                dlog.Id = int.Parse((x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["id"])).ToString());
                                dlog.InvolvedDept = (x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["involved_dept"])).ToString();
                                dlog.LogDetails = (x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["log_details"])).ToString();
                                // The numeric cells share one pattern: non-empty text is parsed
                                // with int.Parse, while empty text leaves the property at the
                                // value a new DowntimeLog starts with. Example: hrs "2" and mins
                                // "" send DurationHrs 2 and the default DurationMins; text such as
                                // "1.5" throws FormatException.
                                dlog.DurationHrs = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["hrs"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["hrs"]).ToString()) : dlog.DurationHrs);
                                dlog.DurationMins = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["mins"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["mins"]).ToString()) : dlog.DurationMins);
                                dlog.Stat = (x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["stat"])).ToString();
                                dlog.StdRefHrs = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_hrs"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_hrs"]).ToString()) : dlog.StdRefHrs);
                                dlog.StdRefMins = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_mins"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_mins"]).ToString()) : dlog.StdRefMins);
                                dlog.ExcessHrs = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_hrs"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_hrs"]).ToString()) : dlog.ExcessHrs);
                                dlog.ExcessMins = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_mins"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_mins"]).ToString()) : dlog.ExcessMins);
                                // Only the time of day is kept. DateTime.Parse reads the cell text
                                // using the current culture and TimeOfDay drops the date, so "2:15
                                // PM" becomes 14:15:00; text that cannot be parsed throws
                                // FormatException.
                                dlog.TimeEnd = DateTime.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                dlog.TimeStart = DateTime.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                // Remarks follows the same rule as the numeric cells: an empty
                                // cell keeps the new object's value.
                                dlog.Remarks = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["remarks"]).ToString())) ? x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["remarks"]).ToString() : dlog.Remarks);
                                dlog.IsDeclined = dlog.IsDeclined;
                                (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/logs", dlog)).EnsureSuccessStatusCode();
                            }
                            // One history entry is posted per queued line, after all of its rows.
                            // It uses the shared GlobalVariable.dt_id rather than any value taken
                            // from the rows.
                            DowntimeHistory dth = new DowntimeHistory();
                            dth.DtId = GlobalVariable.dt_id;
                            dth.Branch = GlobalVariable.branch;
                            dth.Details = "Added Remarks";
                            dth.Tby = GlobalVariable.userlogin;
                            (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/history",dth)).EnsureSuccessStatusCode();
                        }
                        else
                        {
                            // Revise mode first puts the header with status "DT Revised". Its rows
                            // are written only if that call succeeds; a refused call or row ends in
                            // the catch.
                            Downtime dt = new Downtime();
                            // The header reuses GlobalVariable.dt_id, so every queued line is
                            // revised under the same id. It takes the line's own category, the
                            // form's two shift combos and the fixed location "Bran Packing".
                            dt.Id = GlobalVariable.dt_id;
                            dt.Category = x.category;
                            dt.Location = "Bran Packing";
                            dt.Shift = comboBoxEditShift.Text;
                            dt.ShiftMiller = comboBoxEditShiftMiller.Text;
                            dt.TotalOutput = x.txttotaloutput.Text;
                            // TotalDt is sent as the raw text of textEditTD; only the total output
                            // box was checked for emptiness above.
                            dt.TotalDt = x.textEditTD.Text;
                            dt.Status = "DT Revised";
                            dt.Branch = GlobalVariable.branch;
                            dt.CreatedBy = GlobalVariable.userlogin;
                            // EnsureSuccessStatusCode returns the same response when it does not
                            // throw, so only a success response is stored here and reaches the
                            // body read below.
                            response = (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/revise", dt)).EnsureSuccessStatusCode();
                            if (response.IsSuccessStatusCode)
                            {
                                // The body must be a JSON object. Any other body makes
                                // JObject.Parse throw, which ends in the catch before any row of
                                // this line is written.
                                string json = await response.Content.ReadAsStringAsync();
                                JObject obj = JObject.Parse(json);
                                // An empty object, {}, writes no rows for this line, yet the loop
                                // goes on to the next line and the final success steps.
                                if (obj.Count > 0)
                                {
                                    for (int i = 0; i < x.bandedGridView.DataRowCount; i++)
                                    {
                                        var rowhandle = x.bandedGridView.GetRowHandle(i);
                                        // An empty id cell marks a row with no stored log yet.
                                        // Such rows are created with POST, and all other rows are
                                        // updated with PUT.
                                        if (string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["id"]).ToString()))
                                        {
                                            DowntimeLog dlog = new DowntimeLog();
                                            dlog.InvolvedDept = (x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["involved_dept"])).ToString();
                                            dlog.LogDetails = (x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["log_details"])).ToString();
                                            // New rows are tied to the header by the id returned
                                            // by the revise call, not by GlobalVariable.dt_id.
                                            // That value must be integer text, or int.Parse
                                            // throws.
                                            dlog.DtId = int.Parse((obj["id"]).ToString());
                                            dlog.DurationHrs = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["hrs"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["hrs"]).ToString()) : dlog.DurationHrs);
                                            dlog.DurationMins = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["mins"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["mins"]).ToString()) : dlog.DurationMins);
                                            dlog.Stat = (x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["stat"])).ToString();
                                            dlog.StdRefHrs = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_hrs"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_hrs"]).ToString()) : dlog.StdRefHrs);
                                            dlog.StdRefMins = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_mins"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_mins"]).ToString()) : dlog.StdRefMins);
                                            dlog.ExcessHrs = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_hrs"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_hrs"]).ToString()) : dlog.ExcessHrs);
                                            dlog.ExcessMins = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_mins"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_mins"]).ToString()) : dlog.ExcessMins);
                                            // Every row of this line, new or existing, takes the
                                            // same logRefNo from the revise response.
                                            dlog.LogRefNo = (obj["logRefNo"]).ToString();
                                            dlog.TimeEnd = DateTime.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                            dlog.TimeStart = DateTime.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                            (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs", dlog)).EnsureSuccessStatusCode();
                                        }
                                        else
                                        {
                                            // Updated rows carry their own id and remarks but no
                                            // DtId. New rows are the reverse: they carry DtId but
                                            // no id or remarks.
                                            DowntimeLog dlog = new DowntimeLog();
                                            dlog.Id = int.Parse((x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["id"])).ToString());
                                            dlog.InvolvedDept = (x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["involved_dept"])).ToString();
                                            dlog.LogDetails = (x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["log_details"])).ToString();
                                            dlog.DurationHrs = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["hrs"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["hrs"]).ToString()) : dlog.DurationHrs);
                                            dlog.DurationMins = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["mins"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["mins"]).ToString()) : dlog.DurationMins);
                                            dlog.Stat = (x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["stat"])).ToString();
                                            dlog.StdRefHrs = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_hrs"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_hrs"]).ToString()) : dlog.StdRefHrs);
                                            dlog.StdRefMins = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_mins"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_mins"]).ToString()) : dlog.StdRefMins);
                                            dlog.ExcessHrs = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_hrs"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_hrs"]).ToString()) : dlog.ExcessHrs);
                                            dlog.ExcessMins = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_mins"]).ToString())) ? int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_mins"]).ToString()) : dlog.ExcessMins);
                                            dlog.LogRefNo = (obj["logRefNo"]).ToString();
                                            dlog.TimeEnd = DateTime.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                            dlog.TimeStart = DateTime.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                            dlog.Remarks = ((!string.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["remarks"]).ToString())) ? x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["remarks"]).ToString() : dlog.Remarks);
                                            dlog.IsDeclined = dlog.IsDeclined;
                                            (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/logs", dlog)).EnsureSuccessStatusCode();
                                        }
                                    }
                                }
                            }
                        }
                    }
                        // Runs once, after every queued line has been sent without an exception.
                        clearall();
                        // These page tests read tabPaneBran after clearall() has run. The Noted
                        // page reloads its list and clicks its bar button before showing the
                        // message.
                        if (tabPaneBran.SelectedPage == tabNavigationPageNoted)
                        {
                            retrieve_noted();
                            barButtonItemNoted.PerformClick();
                            XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // This if starts a new chain, separate from the Noted test above. A page
                        // other than Noted, Acknowledged or Revise gets neither a reload nor a
                        // message, even though its data was sent in revise mode.
                        if (tabPaneBran.SelectedPage == tabNavigationPageAck)
                        {
                            retrieve_acknowledged();
                            barButtonItemAcknowledge.PerformClick();
                            XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (tabPaneBran.SelectedPage == tabNavigationPageRevise)
                        {
                            // The Revise page only reloads its list; unlike the other two pages,
                            // it does not click a bar button.
                            retrieve_revised();
                            XtraMessageBox.Show("Revised Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
               
                    }
                }
            }
            catch (Exception ec)
            {
                // Shows the full exception text, including its type and stack trace, and skips the
                // rest of the handler; requests already completed are not taken back.
                XtraMessageBox.Show(ec.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Runs on every exit path, including a validation failure or a No answer, when
                // Splashhandle is still null.
                CloseProgressPanel(Splashhandle);
            }
        }
    }
}
