/*
 * Handles the submit button of the bran packing form for a Calamba or Calaca branch. It first
 * checks each production line's downtime grid and total output box, plus the shift and shift
 * miller boxes, and marks every gap with the error provider. Once the user confirms, it asks the
 * API whether this shift already has a Bran Packing transaction. Only on a NotFound answer does it
 * post one downtime record per line, then one log per grid row tied to that record's returned id
 * and reference number. After that it deletes the shift's drafts and refreshes the form. Any
 * thrown exception is shown in a message box, and the progress panel is closed in every case.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Downtime_Logs_System
{
    public partial class bran_packing : XtraForm
    {
        /// <summary>
        /// Being async void, the handler returns to the UI loop at each await, so the form stays
        /// responsive during the HTTP calls. Every exception is caught here because none can reach
        /// a caller.
        /// </summary>
        private async void simpleButtonSubmit_Click(object sender, EventArgs e)
        {
            // Stays null on paths that end before the user confirms, such as a failed check or a
            // No answer. The finally block passes it to CloseProgressPanel on every path.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // The flags ending in TO mark an empty total output box; the others mark a grid
                // that is empty or has a row missing a required cell. The plain names belong to
                // the Calamba line, and the C1 and C2 names to the two Calaca lines.
                bool validate1 = false;
                bool validate1TO = false;
                bool validateC1 = false;
                bool validateC1TO = false;
                bool validateC2 = false;
                bool validateC2TO = false;
                // The branch decides which line panels are checked and later posted: line1 for
                // Calamba, cline1 and cline2 for Calaca. For any other branch no flag is set, so
                // only the two shift boxes are checked, and the list built later stays empty.
                if (GlobalVariable.branch == "Calamba")
                {
                    // Pressing the navigator's EndEdit button commits the cell still being edited.
                    // This puts its value into the grid data before the loop below reads it.
                    line1.gridControl.EmbeddedNavigator.Buttons.DoClick(line1.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    // Only emptiness is checked here; the text is sent later as TotalOutput
                    // without being parsed.
                    if (string.IsNullOrEmpty(line1.txttotaloutput.Text))
                        validate1TO = true;

                    // A grid with no data rows counts as incomplete through the else branch. A
                    // downtime record therefore needs at least one log row.
                    if (line1 != null && line1.bandedGridView.DataRowCount > 0)
                    {
                        // The loop does not stop at the first bad row, but once the flag is true
                        // it stays true. One bad row among five rows marks the whole line.
                        for (int i = 0; i < line1.bandedGridView.DataRowCount; ++i)
                        {
                            var rowhandle = line1.bandedGridView.GetRowHandle(i);
                            // The five required cells are start, end, log_details, involved_dept
                            // and stat. The hrs, mins, standard reference and excess cells are not
                            // checked here, because an empty one is skipped when the log is built.
                            if ((string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["start"]).ToString())
                                || string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["end"]).ToString())
                                || string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["log_details"]).ToString())
                                || string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["involved_dept"]).ToString())
                                || string.IsNullOrEmpty(line1.bandedGridView.GetRowCellValue(rowhandle, line1.bandedGridView.Columns["stat"]).ToString()))
                                || line1.bandedGridView.DataRowCount == 0)
                            {
                                validate1 = true;
                            }
                        }
                    }
                    else validate1 = true;
                }
                else if (GlobalVariable.branch == "Calaca")
                {

                    // Both Calaca grids are committed before either is read, the same way as line1
                    // above.
                    cline1.gridControl.EmbeddedNavigator.Buttons.DoClick(cline1.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cline2.gridControl.EmbeddedNavigator.Buttons.DoClick(cline2.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    // Each Calaca line keeps its own total output flag, so the error icon can go
                    // on the exact box.
                    if(string.IsNullOrEmpty(cline1.txttotaloutput.Text))
                        validateC1TO = true;

                    if (string.IsNullOrEmpty(cline2.txttotaloutput.Text))
                        validateC2TO = true;

                    // Same row check as for line1, applied to the first Calaca line.
                    if (cline1 != null && cline1.bandedGridView.DataRowCount > 0)
                    {
                        for (int i = 0; i < cline1.bandedGridView.DataRowCount; ++i)
                        {
                            var rowhandle = cline1.bandedGridView.GetRowHandle(i);
                            if ((string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["start"]).ToString())
                                || string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["end"]).ToString())
                                || string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["log_details"]).ToString())
                                || string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["involved_dept"]).ToString())
                                || string.IsNullOrEmpty(cline1.bandedGridView.GetRowCellValue(rowhandle, cline1.bandedGridView.Columns["stat"]).ToString()))
                                || cline1.bandedGridView.DataRowCount == 0)
                            {
                                validateC1 = true;
                            }
                        }
                    }
                    else validateC1 = true;

                    // Same row check again for the second Calaca line. Its result is independent
                    // of cline1's.
                    if (cline2 != null && cline2.bandedGridView.DataRowCount > 0)
                    {
                        for (int i = 0; i < cline2.bandedGridView.DataRowCount; ++i)
                        {
                            var rowhandle = cline2.bandedGridView.GetRowHandle(i);
                            if ((string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["start"]).ToString())
                                || string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["end"]).ToString())
                                || string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["log_details"]).ToString())
                                || string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["involved_dept"]).ToString())
                                || string.IsNullOrEmpty(cline2.bandedGridView.GetRowCellValue(rowhandle, cline2.bandedGridView.Columns["stat"]).ToString()))
                                || cline2.bandedGridView.DataRowCount == 0)
                            {
                                validateC2 = true;
                            }
                        }
                    }
                    else validateC2 = true;
                }

                // Removes the icons left by an earlier attempt, so only the gaps found this time
                // are marked.
                dxErrorProvider1.ClearErrors();
                // Submission goes ahead only when all six flags are false and both shift boxes
                // have text. Any single true flag or empty box sends control to the else branch.
                if (!(validate1TO || validateC1TO || validateC2TO || validate1 || validateC1 || validateC2 || string.IsNullOrEmpty(comboBoxEditShift.Text) || string.IsNullOrEmpty(comboBoxEditShiftMiller.Text)))
                {
                    // Any answer other than Yes leaves the method without a request, and nothing
                    // is posted.
                    DialogResult dialog = XtraMessageBox.Show("Are you sure you want to submit?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialog == DialogResult.Yes)
                    {
                        {
                            // The panel opens only after confirmation, so it covers just the
                            // network part of the submit.
                            handle = ShowProgressPanel();
                            // The shift check treats any success status as an existing pending
                            // transaction for this shift, branch and Bran Packing location. Only
                            // NotFound lets the submit go ahead. Any other status is shown as an
                            // error.
                            response = await GlobalVariable.httpclient().GetAsync("downtime/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=Bran Packing");
                            if (response.IsSuccessStatusCode)
                            {
                                XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else if (response.StatusCode == HttpStatusCode.NotFound)
                            {
                                // Lines are posted in list order. For Calaca, cline1 is fully
                                // posted, with its record and all its logs, before cline2 starts.
                                // Nothing here undoes cline1's posts if a later call throws.
                                List<create_downtime> cd = new List<create_downtime>();
                                if (GlobalVariable.branch == "Calamba") cd.Add(line1);
                                else if (GlobalVariable.branch == "Calaca")
                                {
                                    cd.Add(cline1);
                                    cd.Add(cline2);
                                }
                                foreach (create_downtime c in cd)
                                {
                                    // Builds one record per line. The shift, shift miller, branch,
                                    // location and creator values are the same for each line,
                                    // while category, total downtime and total output come from
                                    // that line's panel.
                                    dlsapi.Models.Downtime downtime = new dlsapi.Models.Downtime();
                                    downtime.Category = c.category;
                                    downtime.CreatedBy = GlobalVariable.userlogin;
                                    downtime.Location = "Bran Packing";
                                    downtime.Shift = comboBoxEditShift.Text;
                                    downtime.ShiftMiller = comboBoxEditShiftMiller.Text;
                                    downtime.Status = "DT Created";
                                    downtime.TotalDt = c.textEditTD.Text;
                                    downtime.TotalOutput = c.txttotaloutput.Text;
                                    downtime.Branch = GlobalVariable.branch;
                                    // EnsureSuccessStatusCode throws on a non-success status and
                                    // otherwise returns the same response. The body is therefore
                                    // read only after a successful post.
                                    response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/branpacking", downtime)).EnsureSuccessStatusCode();
                                    if (response.IsSuccessStatusCode)
                                    {
                                        string json = await response.Content.ReadAsStringAsync();
                                        // The body must be a JSON object. Its id and logRefNo
                                        // values link every log of this line to the record just
                                        // created.
                                        JObject obj = JObject.Parse(json);
                                        // An empty object posts no logs for this line, but the
                                        // loop still moves on to the next line.
                                        if (obj.Count > 0)
                                        {
                                            // One log is posted per data row, in grid order.
                                            for (int i = 0; i < c.bandedGridView.DataRowCount; ++i)
                                            {
                                                var rowhandle = c.bandedGridView.GetRowHandle(i);

                                                dlsapi.Models.DowntimeLog downtimeLog = new dlsapi.Models.DowntimeLog();
                                                downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                                downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                                // Int32.Parse throws if id is not an integer string,
                                                // and that ends in the catch before any log of this
                                                // line is posted.
                                                downtimeLog.DtId = Int32.Parse(obj["id"].ToString());
                                                // An empty hrs cell leaves the value that the new
                                                // DowntimeLog already holds. A cell of "3" gives 3.
                                                // Non-integer text makes Int32.Parse throw a
                                                // FormatException, which ends in the catch. The mins
                                                // and standard reference cells follow the same rule.
                                                downtimeLog.DurationHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? Int32.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : downtimeLog.DurationHrs;
                                                downtimeLog.DurationMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? Int32.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : downtimeLog.DurationMins;
                                                downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                                downtimeLog.StdRefHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? Int32.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : downtimeLog.StdRefHrs;
                                                downtimeLog.StdRefMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? Int32.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : downtimeLog.StdRefMins;
                                                // An empty cell or one that parses to 0 leaves the
                                                // value the new log already holds; only a nonzero
                                                // number is copied. For example, "0" keeps the
                                                // existing value and "2" sets 2. ExcessMins below
                                                // follows the same rule.
                                                downtimeLog.ExcessHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? downtimeLog.ExcessHrs : Int32.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString())==0? downtimeLog.ExcessHrs : Int32.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString());
                                                downtimeLog.ExcessMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? downtimeLog.ExcessMins : Int32.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) == 0 ? downtimeLog.ExcessMins : Int32.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString());
                                                downtimeLog.LogRefNo = obj["logRefNo"].ToString();
                                                // Only the time of day is kept. A cell reading "2:15
                                                // PM" parses to a DateTime whose TimeOfDay is
                                                // 14:15:00, and its date part is dropped.
                                                downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                                downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                                // Each row is posted separately; a refused row ends
                                                // in the catch, before the drafts are deleted.
                                                (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();
                                            }
                                        }
                                    }
                                }

                                // Drafts for the shift and branch are deleted once every record and
                                // log post has succeeded.
                                (await GlobalVariable.httpclient().DeleteAsync("downtime/drafts?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();

                                // These calls run only after every post and the drafts delete have
                                // succeeded. A failure earlier jumps to the catch and skips them,
                                // so the entered rows remain on the form.
                                clearall();
                                retrieve_list();
                                retrieve_drafts();
                                XtraMessageBox.Show("Submitted Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            else
                            {
                                // Here the status is neither a success nor NotFound, so this call
                                // throws. The catch then shows the exception text.
                                response.EnsureSuccessStatusCode();
                            }
                        }
                    }
                }
                else
                {
                    // Each incomplete grid gets an error icon and its own message box. The checks
                    // are independent, so two Calaca lines can produce two boxes before the
                    // general one.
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
                   
                    // Empty total output boxes get an icon only, without a separate message box.
                    if (validate1TO)
                        dxErrorProvider1.SetError(line1.txttotaloutput, "This field is required!");
                    if (validateC1TO)
                        dxErrorProvider1.SetError(cline1.txttotaloutput, "This field is required!");
                    if (validateC2TO)
                        dxErrorProvider1.SetError(cline2.txttotaloutput, "This field is required!");

                    // Shift and shift miller are shared by every line, so each is marked once on
                    // its own combo box.
                    if (string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    if (string.IsNullOrEmpty(comboBoxEditShift.Text))
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    // This general message is always shown on the failure path, after any per-line
                    // messages.
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex) {  XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            finally { CloseProgressPanel(handle); }
        }
    }
}
