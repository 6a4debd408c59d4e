/*
 * Saves the bran packing entry for the current shift as a draft on the server, replacing whatever
 * draft is already stored for that shift and branch. The click handler collects the line editors
 * of the logged-in branch, checks that shift, shift miller and at least one line are present, and
 * asks for confirmation. It then deletes the stored drafts, posts one header per line and, using
 * the id the server returns for that header, posts each grid row of the line as a log draft. Each
 * request uses a client from GlobalVariable.httpclient(), and the progress panel opened before the
 * first request is closed in finally.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;

namespace Downtime_Logs_System
{
    public partial class bran_packing : DevExpress.XtraEditors.XtraForm
    {
        
        /// <summary>
        /// Runs as an async void event handler, so nothing awaits it; every failure has to be
        /// handled by the catch inside.
        /// </summary>
        private async void simpleButtonSAD_Click(object sender, EventArgs e)
        {
            // Starts as null so that finally can still pass it along when validation fails or the
            // user answers No and no panel was opened.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // Clears markers from an earlier attempt, so only fields that are still empty get
                // flagged this time.
                dxErrorProvider1.ClearErrors();
                // Holds the line editors to save: one for Calamba, two for Calaca, and none for
                // any other branch, which then fails validation below.
                var cd = new List<create_downtime>();
                if (GlobalVariable.branch == "Calamba")
                {
                    // Clicking the navigator's EndEdit button commits a cell that is still being
                    // edited, so its value is in the grid when the rows are read below.
                    line1.gridControl.EmbeddedNavigator.Buttons.DoClick(line1.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cd.Add(line1);
                } else if (GlobalVariable.branch == "Calaca")
                {
                    cline1.gridControl.EmbeddedNavigator.Buttons.DoClick(cline1.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cline2.gridControl.EmbeddedNavigator.Buttons.DoClick(cline2.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cd.Add(cline1);
                    cd.Add(cline2);
                }
                

                // The list is empty only when the branch is neither Calamba nor Calaca; in that
                // case the missing lines are marked on the tab pane.
                if (string.IsNullOrWhiteSpace(comboBoxEditShift.Text) ||
                    string.IsNullOrWhiteSpace(comboBoxEditShiftMiller.Text) || cd.ToList().Count == 0)
                {
                    // The message box is shown first; each check below then puts a marker on its
                    // own control, so several fields can be flagged at once.
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (string.IsNullOrWhiteSpace(comboBoxEditShift.Text))
                    {

                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }
                    if (string.IsNullOrWhiteSpace(comboBoxEditShiftMiller.Text))
                    {

                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (cd.ToList().Count == 0)
                    {
                        dxErrorProvider1.SetError(tabPaneCreate, "This field is required!");
                    }
                }
                else
                {
                    // Nothing is sent to the server unless the user answers Yes.
                    DialogResult dialog = XtraMessageBox.Show("Are you sure you want to save as draft?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialog == DialogResult.Yes)
                    {
                        // The panel is opened before the delete that follows, which removes every
                        // stored draft for this shift and branch; that delete must succeed before
                        // any header is posted.
                        handle = ShowProgressPanel();
                        (await GlobalVariable.httpclient().DeleteAsync("downtime/drafts?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();


                        // Lines are saved one after another, so a failure on the second Calaca
                        // line leaves the first one saved.
                        foreach (var c in cd)
                        {
                            DowntimeDraft downtimeDraft = new DowntimeDraft();
                            downtimeDraft.Category = c.category;
                            downtimeDraft.CreatedBy = GlobalVariable.userlogin;
                            // Location and Status are fixed values, the same for every line saved
                            // from this form.
                            downtimeDraft.Location = "Bran Packing";
                            downtimeDraft.Shift = comboBoxEditShift.Text;
                            downtimeDraft.ShiftMiller = comboBoxEditShiftMiller.Text;
                            downtimeDraft.Status = "DT Draft";
                            downtimeDraft.TotalDt = c.textEditTD.Text;
                            downtimeDraft.TotalOutput = c.txttotaloutput.Text;
                            downtimeDraft.Branch = GlobalVariable.branch;
                            // One header draft is posted per line. Its log rows are posted only
                            // when the header call succeeds and returns a non-empty JSON object; a
                            // refused header ends in the catch.
                            response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/drafts", downtimeDraft)).EnsureSuccessStatusCode();
                            if (response.IsSuccessStatusCode)
                            {


                                var json = await response.Content.ReadAsStringAsync();
                                JObject obj = JObject.Parse(json);


                                // Count is the number of properties in the returned object; an
                                // empty object means no log rows are posted for this line, and the
                                // loop goes on to the next line.
                                if (obj.Count > 0)
                                {
                                    if (c.bandedGridView.DataRowCount > 0)
                                    {
                                        // DataRowCount counts data rows only, and GetRowHandle
                                        // turns each visible index into the handle that
                                        // GetRowCellValue needs.
                                        for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                        {

                                            int rowhandle = c.bandedGridView.GetRowHandle(i);
                                            DowntimeLogsDraft downtimeLogsDraft = new DowntimeLogsDraft();


                                            downtimeLogsDraft.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                            downtimeLogsDraft.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                            // The header response must contain an id that parses
                                            // as an integer; every log row of this line is linked
                                            // to it.
                                            downtimeLogsDraft.DtId = int.Parse(obj["id"].ToString());
                                            // An empty cell leaves the duration at the value the
                                            // new object already holds; any other text must parse
                                            // as an integer, or int.Parse throws and the catch
                                            // reports it.
                                            downtimeLogsDraft.DurationHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? (int?)int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : downtimeLogsDraft.DurationHrs;
                                            downtimeLogsDraft.DurationMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? (int?)int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : downtimeLogsDraft.DurationMins;

                                            downtimeLogsDraft.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                            downtimeLogsDraft.StdRefHrs = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? (int?)int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : downtimeLogsDraft.StdRefHrs;
                                            downtimeLogsDraft.StdRefMins = !String.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? (int?)int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : downtimeLogsDraft.StdRefMins;
                                            // Excess values treat zero like an empty cell: "0"
                                            // leaves ExcessHrs at its initial value, while "2"
                                            // sets it to 2.
                                            downtimeLogsDraft.ExcessHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? downtimeLogsDraft.ExcessHrs :
                                                (int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) == 0 ? downtimeLogsDraft.ExcessHrs : (int?)int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()));
                                            downtimeLogsDraft.ExcessMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? downtimeLogsDraft.ExcessMins :
                                                (int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) == 0 ? downtimeLogsDraft.ExcessMins : (int?)int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()));
                                            // Only the time of day is kept, so a cell reading
                                            // 08:30 becomes 08:30:00 whatever date DateTime.Parse
                                            // puts with it.
                                            downtimeLogsDraft.TimeEnd = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()) ? downtimeLogsDraft.TimeEnd : DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                            downtimeLogsDraft.TimeStart = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()) ? downtimeLogsDraft.TimeStart : DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;

                                           // A refused row ends in the catch.
                                           (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", downtimeLogsDraft)).EnsureSuccessStatusCode();

                                        }
                                    }
                                    else
                                    {
                                        // A line with no grid rows still gets one log draft that
                                        // carries only the header id.
                                        DowntimeLogsDraft downtimeLogsDraft = new DowntimeLogsDraft();
                                        downtimeLogsDraft.DtId = int.Parse(obj["id"].ToString());
                                        (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", downtimeLogsDraft)).EnsureSuccessStatusCode();
                                    }

                                }



                            }
                        }
                        // Runs only after every line and its rows have been posted without an
                        // exception.
                        retrieve_drafts();
                        XtraMessageBox.Show("Save as Draft Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex )
            {
                // Deletes and posts made before the failure are not undone; the entry stays in the
                // form, to be saved again.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including validation failure and a No answer, when handle is
                // still null.
                CloseProgressPanel(handle);
            }

        }
    }
}
