/*
 * Saves the RWB/CWB downtime entries as a server-side draft when the save-as-draft button is
 * clicked. The handler picks one or two create_downtime controls based on GlobalVariable.branch
 * and checks the shift and shift miller fields. After the user confirms, it deletes the existing
 * draft for that shift and branch. It then posts one DowntimeDraft header per control, reads the
 * id returned for it, and posts one DowntimeLogsDraft per grid row carrying that id. Any
 * exception, including a non-success HTTP status, is shown in a message box, and the progress
 * panel is closed in the finally block.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using dlsapi.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Downtime_Logs_System
{
    public partial class rwb_cwb : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Async void event handler; every awaited call sits inside the try, so failures surface in
        /// the catch's message box rather than escaping the handler.
        /// </summary>
        private async void simpleButtonSAD_Click(object sender, EventArgs e)
        {
            // Starts as null so the finally block can run even when validation fails or the user
            // answers No and no panel was ever shown.
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            try
            {
                // Clears the marks from a previous attempt so that only the fields missing now get
                // flagged.
                dxErrorProvider1.ClearErrors();
                List<create_downtime> cd = new List<create_downtime>();
                if (GlobalVariable.branch == "Calamba")
                {
                    // Clicking EndEdit commits a cell still being edited, so its value is present
                    // in the rows read from bandedGridView below.
                    milla.gridControl.EmbeddedNavigator.Buttons.DoClick(milla.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    millb.gridControl.EmbeddedNavigator.Buttons.DoClick(millb.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    // Calamba sends two headers, one per mill control, in the order milla then
                    // millb.
                    cd.Add(milla); cd.Add(millb);
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    // Calaca has a single mill control, so only one header is sent.
                    millc.gridControl.EmbeddedNavigator.Buttons.DoClick(millc.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cd.Add(millc);
                }
                // cd is empty when the branch is neither Calamba nor Calaca, so such a branch
                // always takes the incomplete-information path.
                if ((!string.IsNullOrWhiteSpace(comboBoxEditShift.Text)) && (!string.IsNullOrWhiteSpace(comboBoxEditShiftMiller.Text))
               && cd.ToList().Count > 0)
                {
                    DialogResult dialog = XtraMessageBox.Show("Are you sure you want to save as draft?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialog == DialogResult.Yes)
                    {
                        // The progress panel is shown only after the user answers Yes, which is
                        // why handle may still be null in the finally block.
                        handle = ShowProgressPanel();
                        // The old draft is removed before any post. A refused delete ends in the
                        // catch, before the posts below.
                        (await GlobalVariable.httpclient().DeleteAsync("downtime/drafts?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();

                        foreach (var c in cd)
                        {
                            // Each control becomes one header. Location and Status are fixed
                            // strings, and TotalDt is taken as raw text from textEditTD.
                            var downtimeDraft = new DowntimeDraft();
                            downtimeDraft.Category = c.category;
                            downtimeDraft.CreatedBy = GlobalVariable.userlogin;
                            downtimeDraft.Location = "RWB/CWB";
                            downtimeDraft.Shift = comboBoxEditShift.Text;
                            downtimeDraft.ShiftMiller = comboBoxEditShiftMiller.Text;
                            downtimeDraft.Status = "DT Draft";
                            downtimeDraft.TotalDt = c.textEditTD.Text;
                            downtimeDraft.Branch = GlobalVariable.branch;
                            // The reply is stored in the form's response member. Its body must be
                            // a JSON object, because JObject.Parse below throws on anything else.
                            response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/drafts", downtimeDraft)).EnsureSuccessStatusCode();

                            // On a non-success reply this line's rows are not sent, and the
                            // failure is shown by the catch.
                            if (response.IsSuccessStatusCode)
                            {
                                var json = await response.Content.ReadAsStringAsync();
                                JObject obj = JObject.Parse(json);
                                // An empty JSON object skips the rows for this control without
                                // raising an error, and the loop moves on to the next control.
                                if (obj.Count > 0)
                                {
                                    if (c.bandedGridView.DataRowCount > 0)
                                    {
                                        for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                        {
                                            // GetRowHandle converts the data row index into the
                                            // row handle that GetRowCellValue expects.
                                            int rowhandle = c.bandedGridView.GetRowHandle(i);
                                            var downtimeLogsDraft = new DowntimeLogsDraft();
                                            downtimeLogsDraft.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                            downtimeLogsDraft.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                            // Every row of this control is linked to the header
                                            // just created through the id the server returned.
                                            downtimeLogsDraft.DtId = int.Parse(obj["id"].ToString());
                                            // An empty cell leaves the property at its default
                                            // value. A cell reading "2" gives 2, while non-numeric
                                            // text throws FormatException and ends in the catch.
                                            downtimeLogsDraft.DurationHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : downtimeLogsDraft.DurationHrs;
                                            downtimeLogsDraft.DurationMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : downtimeLogsDraft.DurationMins;
                                            downtimeLogsDraft.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                            downtimeLogsDraft.StdRefHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : downtimeLogsDraft.StdRefHrs;
                                            downtimeLogsDraft.StdRefMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : downtimeLogsDraft.StdRefMins;
                                            // Unlike the duration fields, a value of 0 is treated
                                            // the same as an empty cell: both leave ExcessHrs at
                                            // its default.
                                            downtimeLogsDraft.ExcessHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) && int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) != 0 ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) : downtimeLogsDraft.ExcessHrs;
                                            downtimeLogsDraft.ExcessMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) && int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) != 0 ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) : downtimeLogsDraft.ExcessMins;
                                            // Only the time of day is kept, so a cell reading
                                            // "14:30" yields a TimeEnd of 14:30:00.
                                            downtimeLogsDraft.TimeEnd = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()) ? DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay : downtimeLogsDraft.TimeEnd;
                                            // When the start cell is empty, TimeStart takes the
                                            // TimeEnd value set on the line above.
                                            downtimeLogsDraft.TimeStart = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()) ? (DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay) : downtimeLogsDraft.TimeEnd;
                                            (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", downtimeLogsDraft)).EnsureSuccessStatusCode();
                                        }
                                    }
                                    else
                                    {
                                        // A control with no grid rows still gets one log draft
                                        // carrying only the header id, so each posted header has
                                        // at least one log.
                                        var downtimeLogsDraft = new DowntimeLogsDraft();
                                        downtimeLogsDraft.DtId = int.Parse(obj["id"].ToString());
                                        (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", downtimeLogsDraft)).EnsureSuccessStatusCode();
                                    }
                                }
                            }
                        }
                        // Reached only after every post has succeeded. If a later post fails, the
                        // old draft is already deleted and the headers and rows sent before the
                        // failure stay saved.
                        retrieve_drafts();
                        XtraMessageBox.Show("Save as Draft Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    // The warning is shown first, and then each missing input gets its own error
                    // mark.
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
                        // An empty mill list is flagged on the tab pane, because no single editor
                        // is at fault.
                        dxErrorProvider1.SetError(tabPaneCreate, "This field is required!");
                    }

                }
            }
            catch (Exception ex)
            {
                // ex.ToString() shows the exception type, message and stack trace, not just the
                // message.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including a No answer and failed validation, when handle is
                // still null.
                CloseProgressPanel(handle);
            }
        }
    }
}
