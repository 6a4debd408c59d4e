/*
 * Submits the flour packing downtime records when the submit button is clicked, in two stages:
 * checking the form, then posting to the server. Stage one commits pending grid edits, then checks
 * each production line's log rows and total output, along with the shift and shift miller boxes.
 * GlobalVariable.branch picks the lines: four for "Calamba", two for "Calaca", and none for any
 * other value, so then only the two boxes are checked and only the draft delete runs. Stage two
 * asks for confirmation and queries the server for an open record. On a 404 it posts one Downtime
 * record per line, then that line's log rows, then deletes the drafts and reloads the form. HTTP
 * results pass through the class member `response`, and every failure ends in one catch that shows
 * the exception text.
 */
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Downtime_Logs_System
{
    public partial class flour_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Async void handler, so each exception must be handled here; the catch below turns them
        /// into a message box instead of letting them reach the UI thread.
        /// </summary>
        private async void simpleButtonSubmit_Click(object sender, EventArgs e)
        {
            // Stays null unless the user confirms, and the finally block passes it to
            // CloseProgressPanel in every case.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // Each flag set to true marks a problem: the plain flags mark a line with missing
                // or incomplete log rows, and the TO flags mark an empty total output box. Flags
                // for lines outside the current branch stay false, so they never block submission.
                bool validateA1 = false, validateA1TO = false, validateA2 = false, validateA2TO = false, validateB1 = false, validateB1TO = false, validateB2 = false, validateB2TO = false, validateCA = false, validateCATO = false, validateCB = false, validateCBTO = false;

                // Exact, case-sensitive string comparison, so a branch value differing only in
                // case matches neither block.
                if(GlobalVariable.branch == "Calamba")
                {
                    // Clicking the navigator's EndEdit button posts any cell still being edited
                    // into its row, so the values read below include what the user just typed.
                    aline1.gridControl.EmbeddedNavigator.Buttons.DoClick(aline1.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    aline2.gridControl.EmbeddedNavigator.Buttons.DoClick(aline2.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    bline1.gridControl.EmbeddedNavigator.Buttons.DoClick(bline1.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    bline2.gridControl.EmbeddedNavigator.Buttons.DoClick(bline2.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    // Only null or empty text counts as missing; a box holding spaces passes.
                    if (String.IsNullOrEmpty(aline1.txttotaloutput.Text))
                    {
                        validateA1TO = true;
                    }

                    if (String.IsNullOrEmpty(aline2.txttotaloutput.Text))
                    {
                        validateA2TO = true;
                    }

                    if (String.IsNullOrEmpty(bline1.txttotaloutput.Text))
                    {
                        validateB1TO = true;
                    }

                    if (String.IsNullOrEmpty(bline2.txttotaloutput.Text))
                    {
                        validateB2TO = true;
                    }

                    // A line with no data rows counts as incomplete, so each line needs at least
                    // one row. Each row needs non-empty start, end, log_details, involved_dept and
                    // stat; one failing row is enough. For example, with two rows where the second
                    // has no stat, validateA1 becomes true.
                    if (aline1 != null && aline1.bandedGridView.DataRowCount > 0)
                    {
                        for (var i = 0; i < aline1.bandedGridView.DataRowCount; i++)
                        {
                            // GetRowHandle turns the loop's row index into the view's row handle,
                            // which the cell reads need.
                            var rowhandle = aline1.bandedGridView.GetRowHandle(i);
                            if ((!String.IsNullOrEmpty(aline1.bandedGridView.GetRowCellValue(rowhandle, aline1.bandedGridView.Columns["start"]).ToString()) && !String.IsNullOrEmpty(aline1.bandedGridView.GetRowCellValue(rowhandle, aline1.bandedGridView.Columns["end"]).ToString()) && !String.IsNullOrEmpty(aline1.bandedGridView.GetRowCellValue(rowhandle, aline1.bandedGridView.Columns["log_details"]).ToString()) && !String.IsNullOrEmpty(aline1.bandedGridView.GetRowCellValue(rowhandle, aline1.bandedGridView.Columns["involved_dept"]).ToString()) && !String.IsNullOrEmpty(aline1.bandedGridView.GetRowCellValue(rowhandle, aline1.bandedGridView.Columns["stat"]).ToString())) || (aline1.bandedGridView.DataRowCount == 0))
                            {

                            }
                            else
                            {
                                validateA1 = true;
                            }
                        }
                    }
                    else
                    {
                        validateA1 = true;
                    }
                    // Same row rule for the second A line.
                    if (aline2 != null && aline2.bandedGridView.DataRowCount > 0)
                    {
                        for (var i = 0; i < aline2.bandedGridView.DataRowCount; i++)
                        {
                            var rowhandle = aline2.bandedGridView.GetRowHandle(i);
                            if ((!String.IsNullOrEmpty(aline2.bandedGridView.GetRowCellValue(rowhandle, aline2.bandedGridView.Columns["start"]).ToString()) && !String.IsNullOrEmpty(aline2.bandedGridView.GetRowCellValue(rowhandle, aline2.bandedGridView.Columns["end"]).ToString()) && !String.IsNullOrEmpty(aline2.bandedGridView.GetRowCellValue(rowhandle, aline2.bandedGridView.Columns["log_details"]).ToString()) && !String.IsNullOrEmpty(aline2.bandedGridView.GetRowCellValue(rowhandle, aline2.bandedGridView.Columns["involved_dept"]).ToString()) && !String.IsNullOrEmpty(aline2.bandedGridView.GetRowCellValue(rowhandle, aline2.bandedGridView.Columns["stat"]).ToString())) || (aline2.bandedGridView.DataRowCount == 0))
                            {

                            }
                            else
                            {
                                validateA2 = true;
                            }
                        }
                    }
                    else
                    {
                        validateA2 = true;
                    }
                    // Same row rule for the first B line.
                    if (bline1 != null && bline1.bandedGridView.DataRowCount > 0)
                    {
                        for (var i = 0; i < bline1.bandedGridView.DataRowCount; i++)
                        {
                            var rowhandle = bline1.bandedGridView.GetRowHandle(i);
                            if ((!String.IsNullOrEmpty(bline1.bandedGridView.GetRowCellValue(rowhandle, bline1.bandedGridView.Columns["start"]).ToString()) && !String.IsNullOrEmpty(bline1.bandedGridView.GetRowCellValue(rowhandle, bline1.bandedGridView.Columns["end"]).ToString()) && !String.IsNullOrEmpty(bline1.bandedGridView.GetRowCellValue(rowhandle, bline1.bandedGridView.Columns["log_details"]).ToString()) && !String.IsNullOrEmpty(bline1.bandedGridView.GetRowCellValue(rowhandle, bline1.bandedGridView.Columns["involved_dept"]).ToString()) && !String.IsNullOrEmpty(bline1.bandedGridView.GetRowCellValue(rowhandle, bline1.bandedGridView.Columns["stat"]).ToString())) || (bline1.bandedGridView.DataRowCount == 0))
                            {

                            }
                            else
                            {
                                validateB1 = true;
                            }
                        }
                    }
                    else
                    {
                        validateB1 = true;
                    }
                    // Same row rule for the second B line.
                    if (bline2 != null && bline2.bandedGridView.DataRowCount > 0)
                    {
                        for (var i = 0; i < bline2.bandedGridView.DataRowCount; i++)
                        {
                            var rowhandle = bline2.bandedGridView.GetRowHandle(i);
                            if ((!String.IsNullOrEmpty(bline2.bandedGridView.GetRowCellValue(rowhandle, bline2.bandedGridView.Columns["start"]).ToString()) && !String.IsNullOrEmpty(bline2.bandedGridView.GetRowCellValue(rowhandle, bline2.bandedGridView.Columns["end"]).ToString()) && !String.IsNullOrEmpty(bline2.bandedGridView.GetRowCellValue(rowhandle, bline2.bandedGridView.Columns["log_details"]).ToString()) && !String.IsNullOrEmpty(bline2.bandedGridView.GetRowCellValue(rowhandle, bline2.bandedGridView.Columns["involved_dept"]).ToString()) && !String.IsNullOrEmpty(bline2.bandedGridView.GetRowCellValue(rowhandle, bline2.bandedGridView.Columns["stat"]).ToString())) || (bline2.bandedGridView.DataRowCount == 0))
                            {

                            }
                            else
                            {
                                validateB2 = true;
                            }
                        }
                    }
                    else
                    {
                        validateB2 = true;
                    }
                }
                else if(GlobalVariable.branch == "Calaca")
                {
                    // The two lines used when the branch is "Calaca" get the same commit, total
                    // output check and row checks as the Calamba lines.
                    clinea.gridControl.EmbeddedNavigator.Buttons.DoClick(clinea.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    clineb.gridControl.EmbeddedNavigator.Buttons.DoClick(clineb.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    if (String.IsNullOrEmpty(clinea.txttotaloutput.Text))
                    {
                        validateCATO = true;
                    }

                    if (String.IsNullOrEmpty(clineb.txttotaloutput.Text))
                    {
                        validateCBTO = true;
                    }

                    // Same row rule for line A of this branch.
                    if (clinea != null && clinea.bandedGridView.DataRowCount > 0)
                    {
                        for (var i = 0; i < clinea.bandedGridView.DataRowCount; i++)
                        {
                            var rowhandle = clinea.bandedGridView.GetRowHandle(i);
                            if ((!String.IsNullOrEmpty(clinea.bandedGridView.GetRowCellValue(rowhandle, clinea.bandedGridView.Columns["start"]).ToString()) && !String.IsNullOrEmpty(clinea.bandedGridView.GetRowCellValue(rowhandle, clinea.bandedGridView.Columns["end"]).ToString()) && !String.IsNullOrEmpty(clinea.bandedGridView.GetRowCellValue(rowhandle, clinea.bandedGridView.Columns["log_details"]).ToString()) && !String.IsNullOrEmpty(clinea.bandedGridView.GetRowCellValue(rowhandle, clinea.bandedGridView.Columns["involved_dept"]).ToString()) && !String.IsNullOrEmpty(clinea.bandedGridView.GetRowCellValue(rowhandle, clinea.bandedGridView.Columns["stat"]).ToString())) || (clinea.bandedGridView.DataRowCount == 0))
                            {

                            }
                            else
                            {
                                validateCA = true;
                            }
                        }
                    }
                    else
                    {
                        validateCA = true;
                    }
                    // Same row rule for line B of this branch.
                    if (clineb != null && clineb.bandedGridView.DataRowCount > 0)
                    {
                        for (var i = 0; i < clineb.bandedGridView.DataRowCount; i++)
                        {
                            var rowhandle = clineb.bandedGridView.GetRowHandle(i);
                            if ((!String.IsNullOrEmpty(clineb.bandedGridView.GetRowCellValue(rowhandle, clineb.bandedGridView.Columns["start"]).ToString()) && !String.IsNullOrEmpty(clineb.bandedGridView.GetRowCellValue(rowhandle, clineb.bandedGridView.Columns["end"]).ToString()) && !String.IsNullOrEmpty(clineb.bandedGridView.GetRowCellValue(rowhandle, clineb.bandedGridView.Columns["log_details"]).ToString()) && !String.IsNullOrEmpty(clineb.bandedGridView.GetRowCellValue(rowhandle, clineb.bandedGridView.Columns["involved_dept"]).ToString()) && !String.IsNullOrEmpty(clineb.bandedGridView.GetRowCellValue(rowhandle, clineb.bandedGridView.Columns["stat"]).ToString())) || (clineb.bandedGridView.DataRowCount == 0))
                            {

                            }
                            else
                            {
                                validateCB = true;
                            }
                        }
                    }
                    else
                    {
                        validateCB = true;
                    }
                }

                // Removes the marks from the previous attempt, so only problems found in this pass
                // are shown.
                dxErrorProvider1.ClearErrors();
                // Submission needs every flag false and both shift boxes non-empty; otherwise
                // control goes to the error-marking branch. The non-short-circuit & evaluates all
                // operands, but they are plain bools, so the result is the same as &&.
                if ((!validateA1 & !validateA2 & !validateB1 & !validateB2 & !validateCA & !validateCB & !validateA1TO & !validateA2TO & !validateB1TO & !validateB2TO & !validateCATO & !validateCBTO) & !String.IsNullOrEmpty(comboBoxEditShift.Text) & !String.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                {
                    // Answering No ends the handler without showing the progress panel or calling
                    // the server.
                    DialogResult dialog = DevExpress.XtraEditors.XtraMessageBox.Show("Are you sure you want to submit?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dialog == DialogResult.Yes)
                    {
                        // The panel is shown only after confirmation, and it stays up through all
                        // the awaited calls below.
                        handle = ShowProgressPanel();

                        // A success status means an open record already exists for this shift,
                        // branch and location, so nothing is posted. Only a 404 leads to posting.
                        // Any other status is shown as an error, with nothing posted.
                        response = await GlobalVariable.httpclient().GetAsync($"downtime/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=Flour Packing");

                        // In this case nothing is changed on the form, so the user can finish the
                        // open record and submit again.
                        if (response.IsSuccessStatusCode)
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if (response.StatusCode == HttpStatusCode.NotFound)
                        {
                            // Lines are posted in the order they are added here: A1, A2, B1, B2
                            // for Calamba, then A and B for Calaca.
                            var cd = new List<create_downtime>();
                            if(GlobalVariable.branch == "Calamba")
                            {
                                cd.Add(aline1);
                                cd.Add(aline2);
                                cd.Add(bline1);
                                cd.Add(bline2);
                            }
                            else if (GlobalVariable.branch == "Calaca")
                            {
                                cd.Add(clinea);
                                cd.Add(clineb);
                            }

                            // Each line produces exactly one downtime record, followed by its log
                            // rows, before the next line is posted.
                            foreach(var c in cd)
                            {
                                // Location and Status are fixed values. Shift, shift miller and
                                // branch are the same for every line, while category, total
                                // downtime and total output come from each line's own control.
                                var downtime = new dlsapi.Models.Downtime();
                                downtime.Category = c.category;
                                downtime.CreatedBy = GlobalVariable.userlogin;
                                downtime.Location = "Flour Packing";
                                downtime.Shift = comboBoxEditShift.Text;
                                downtime.ShiftMiller = comboBoxEditShiftMiller.Text;
                                downtime.Status = "DT Created";
                                // Total downtime is sent as the raw text of the line's box, with
                                // no parsing or check here.
                                downtime.TotalDt = c.textEditTD.Text;
                                downtime.TotalOutput = c.txttotaloutput.Text;
                                downtime.Branch = GlobalVariable.branch;
                                // A non-success status throws here and goes to the catch. Records
                                // and logs already posted for earlier lines stay on the server,
                                // and the drafts are kept.
                                response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/flourpacking", downtime)).EnsureSuccessStatusCode();

                                if (response.IsSuccessStatusCode)
                                {
                                    // The body must be a JSON object; JObject.Parse throws on
                                    // anything else, which also ends in the catch.
                                    var json = await response.Content.ReadAsStringAsync();
                                    var obj = JObject.Parse(json);

                                    // Log rows are posted only when the response object has
                                    // properties. A refused record post ends in the catch, and the
                                    // drafts are kept.
                                    if (obj.Count > 0)
                                    {
                                        // Each grid row becomes one DowntimeLog tied to the record
                                        // just created, through its id and logRefNo.
                                        for (var i = 0; i < c.bandedGridView.DataRowCount; i++)
                                        {
                                            var rowhandle = c.bandedGridView.GetRowHandle(i);
                                            var downtimeLog = new DowntimeLog();

                                            downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                            downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                            // The record id is read from the response for every
                                            // row, so all rows of this line share it; a
                                            // non-integer id makes int.Parse throw.
                                            downtimeLog.DtId = int.Parse(obj["id"].ToString());
                                            // An empty hrs cell leaves DurationHrs at the value
                                            // new DowntimeLog() gave it. Otherwise the text must
                                            // be a whole number: "2" gives 2, but "1.5" makes
                                            // int.Parse throw.
                                            downtimeLog.DurationHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : downtimeLog.DurationHrs;
                                            // Same rule for minutes: empty keeps the default,
                                            // otherwise the text must be a whole number.
                                            downtimeLog.DurationMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : downtimeLog.DurationMins;
                                            downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                            // Standard reference hours and minutes follow the same
                                            // empty-keeps-default rule.
                                            downtimeLog.StdRefHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : downtimeLog.StdRefHrs;
                                            downtimeLog.StdRefMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : downtimeLog.StdRefMins;
                                            // An empty cell or one parsing to 0 keeps the default,
                                            // and any other whole number is used. For example, "0"
                                            // keeps the default and "3" gives 3; non-numeric text
                                            // throws.
                                            downtimeLog.ExcessHrs = String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? downtimeLog.ExcessHrs : (int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) == 0 ? downtimeLog.ExcessHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()));
                                            // Same rule for excess minutes.
                                            downtimeLog.ExcessMins = String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? downtimeLog.ExcessMins : (int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) == 0 ? downtimeLog.ExcessMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()));
                                            // The reference number comes from the same record
                                            // response, so every row of the line carries it.
                                            downtimeLog.LogRefNo = obj["logRefNo"].ToString();
                                            // The cell text is parsed with DateTime.Parse under
                                            // the current culture and only the time of day is
                                            // kept. For example, "08:30" gives 08:30:00 and any
                                            // date part is dropped. Nothing here checks that end
                                            // comes after start.
                                            downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                            downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;

                                            // A rejected row ends in the catch, before the drafts
                                            // are deleted.
                                            (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();
                                        }
                                    }
                                }
                            }

                            // Drafts are removed by shift and branch only, once every line's posts
                            // have succeeded.
                            (await GlobalVariable.httpclient().DeleteAsync("downtime/drafts?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();

                            // Reached only when every record, every log row and the draft delete
                            // succeeded, because any failure above jumps to the catch.
                            clearall();
                            retrieve_list();
                            retrieve_drafts();
                            // The success message comes after the form is cleared and the lists
                            // are reloaded.
                            DevExpress.XtraEditors.XtraMessageBox.Show("Submitted Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            // Any status other than success or 404 makes this throw, so the catch
                            // shows the status as an error and nothing is posted.
                            response.EnsureSuccessStatusCode();
                        }

                    }

                }
                else
                {
                    // Error-marking path: each incomplete line gets a mark on its grid and its own
                    // message box. Several boxes can appear one after another, before the general
                    // message at the end.
                    if(validateA1)
                    {
                        dxErrorProvider1.SetError(aline1.gridControl, "This field is required!");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information in A-Line-1!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (validateA2)
                    {
                        dxErrorProvider1.SetError(aline2.gridControl, "This field is required!");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information in A-Line-2!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (validateB1)
                    {
                        dxErrorProvider1.SetError(bline1.gridControl, "This field is required!");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information in B-Line-1!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (validateB2)
                    {
                        dxErrorProvider1.SetError(bline2.gridControl, "This field is required!");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information in B-Line-2!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (validateCA)
                    {
                        dxErrorProvider1.SetError(clinea.gridControl, "This field is required!");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information in C-Line-A!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    if (validateCB)
                    {
                        dxErrorProvider1.SetError(clineb.gridControl, "This field is required!");
                        DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information in C-Line-B!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    // Empty total output boxes are only marked, with no message box of their own.
                    if (validateA1TO)
                    {
                        dxErrorProvider1.SetError(aline1.txttotaloutput, "This field is required!");
                    }
                    if (validateA2TO)
                    {
                        dxErrorProvider1.SetError(aline2.txttotaloutput, "This field is required!");
                    }
                    if (validateB1TO)
                    {
                        dxErrorProvider1.SetError(bline1.txttotaloutput, "This field is required!");
                    }
                    if (validateB2TO)
                    {
                        dxErrorProvider1.SetError(bline2.txttotaloutput, "This field is required!");
                    }
                    if (validateCATO)
                    {
                        dxErrorProvider1.SetError(clinea.txttotaloutput, "This field is required!");
                    }
                    if (validateCBTO)
                    {
                        dxErrorProvider1.SetError(clineb.txttotaloutput, "This field is required!");
                    }
                    // The shift boxes are marked here; their emptiness also blocked submission in
                    // the combined check above.
                    if (String.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (String.IsNullOrEmpty(comboBoxEditShift.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }

                    // Always shown on this path, after any per-line messages, as the last dialog.
                    DevExpress.XtraEditors.XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

              
            }
            catch (Exception ex)
            {
                // Shows the full exception text, stack trace included. It covers grid reads, parse
                // failures, HTTP errors and EnsureSuccessStatusCode failures from any step above.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including validation failure and a No answer, where handle
                // is still null.
                CloseProgressPanel(handle);
            }
        }
    }
}
