/*
 * Saves the flour packing downtime entry as a server-side draft when the draft button is clicked.
 * The handler picks the line controls for the current branch, commits their pending grid edits,
 * and checks that shift, shift miller and at least one line are present. After a confirmation it
 * deletes the drafts already stored for that shift and branch. It then posts one draft header per
 * line and, using the id returned for that header, one log draft per grid row. The draft list is
 * reloaded afterwards, and a progress panel covers the network calls.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class flour_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Declared async void, so an exception from any awaited request lands in the catch below
        /// instead of reaching the caller.
        /// </summary>
        private async void simpleButtonSAD_Click(object sender, EventArgs e)
        {
            // Stays null unless the user confirms, so the finally block receives null on the
            // validation and cancel paths.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // Clears marks from a previous click so that only fields still failing this time
                // are flagged.
                dxErrorProvider1.ClearErrors();
                List<create_downtime> cd = new List<create_downtime>();

                if (GlobalVariable.branch == "Calamba")
                {
                    // Pressing EndEdit commits the cell currently being typed in, so the values
                    // read from each grid later include it rather than the old cell value.
                    this.aline1.gridControl.EmbeddedNavigator.Buttons.DoClick(this.aline1.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    this.aline2.gridControl.EmbeddedNavigator.Buttons.DoClick(this.aline2.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    this.bline1.gridControl.EmbeddedNavigator.Buttons.DoClick(this.bline1.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    this.bline2.gridControl.EmbeddedNavigator.Buttons.DoClick(this.bline2.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    // The order of adds sets the order in which headers are posted. Any branch
                    // value other than the two checked adds nothing, so the list stays empty and
                    // the check below rejects the save.
                    cd.Add(aline1); cd.Add(aline2); cd.Add(bline1); cd.Add(bline2);
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    this.clinea.gridControl.EmbeddedNavigator.Buttons.DoClick(this.clinea.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    this.clineb.gridControl.EmbeddedNavigator.Buttons.DoClick(this.clineb.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    cd.Add(clinea); cd.Add(clineb);
                }

                // Every failing check is flagged after a single warning, so the user sees all
                // missing fields at once; nothing is sent to the server on this path.
                if (string.IsNullOrWhiteSpace(this.comboBoxEditShift.Text) || string.IsNullOrWhiteSpace(this.comboBoxEditShiftMiller.Text) || cd.ToList().Count == 0)
                {
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                    if (string.IsNullOrWhiteSpace(this.comboBoxEditShift.Text)) { dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!"); }

                    if (string.IsNullOrWhiteSpace(this.comboBoxEditShiftMiller.Text)) { dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!"); }

                    // An empty line list is flagged on the tab pane because no single editor
                    // stands for it.
                    if (cd.ToList().Count == 0) { dxErrorProvider1.SetError(tabPaneCreate, "This field is required!"); }
                }
                else
                {
                    DialogResult dialog = XtraMessageBox.Show("Are you sure you want to save as draft?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dialog == DialogResult.Yes)
                    {
                        handle = ShowProgressPanel();

                        //delete
                        (await GlobalVariable.httpclient().DeleteAsync("downtime/drafts?shift=" + this.comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();

                        // The delete ran first so that the posts below replace, rather than add
                        // to, the drafts for this shift and branch. If a later request throws, the
                        // old drafts are already gone and only the lines posted so far remain.
                        foreach (var lines in cd)
                        {
                            // One header per line. Location and status are fixed strings, while
                            // the totals are copied as the raw text of the line's editors.
                            dlsapi.Models.DowntimeDraft insertDTDraft = new dlsapi.Models.DowntimeDraft();
                            insertDTDraft.Category = lines.category;
                            insertDTDraft.CreatedBy = GlobalVariable.userlogin;
                            insertDTDraft.Location = "Flour Packing";
                            insertDTDraft.Shift = this.comboBoxEditShift.Text;
                            insertDTDraft.ShiftMiller = this.comboBoxEditShiftMiller.Text;
                            insertDTDraft.Status = "DT Draft";
                            insertDTDraft.TotalDt = lines.textEditTD.Text;
                            insertDTDraft.TotalOutput = lines.txttotaloutput.Text;
                            insertDTDraft.Branch = GlobalVariable.branch;
                            // EnsureSuccessStatusCode throws on a non-success status, which ends
                            // the loop and goes straight to the catch.
                            response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/drafts", insertDTDraft)).EnsureSuccessStatusCode();
                            if (response.IsSuccessStatusCode)
                            {
                                string responses = await response.Content.ReadAsStringAsync();
                                // The body must parse as a JSON object; its "id" value ties every
                                // log draft posted below to this header.
                                JObject jobject = JObject.Parse(responses);

                                // An empty object posts no logs for this line.
                                if (jobject.Count > 0)
                                {
                                    // With no data rows, the else branch still posts one log that
                                    // carries only the header id.
                                    if (lines.bandedGridView.DataRowCount > 0)
                                    {
                                        for (int i = 0; i < lines.bandedGridView.DataRowCount; i++)
                                        {
                                            //savedraftlogs
                                            int rowhandle = lines.bandedGridView.GetRowHandle(i);
                                            // Each visible data row is read through its row
                                            // handle. Cells are taken as text and then parsed, so
                                            // text that is not a whole number or a time throws and
                                            // aborts the save.
                                            dlsapi.Models.DowntimeLogsDraft savelogsDTLogsDrafts = new dlsapi.Models.DowntimeLogsDraft();
                                            savelogsDTLogsDrafts.InvolvedDept = lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["involved_dept"]).ToString();
                                            savelogsDTLogsDrafts.LogDetails = lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["log_details"]).ToString();
                                            savelogsDTLogsDrafts.DtId = int.Parse(jobject["id"].ToString());
                                            // An empty cell leaves the model's default in place;
                                            // otherwise the text is parsed, so "2" stores 2.
                                            savelogsDTLogsDrafts.DurationHrs = !string.IsNullOrEmpty(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["hrs"]).ToString()) : savelogsDTLogsDrafts.DurationHrs;
                                            savelogsDTLogsDrafts.DurationMins = !string.IsNullOrEmpty(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["mins"]).ToString()) : savelogsDTLogsDrafts.DurationMins;
                                            savelogsDTLogsDrafts.Stat = lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["stat"]).ToString();
                                            savelogsDTLogsDrafts.StdRefHrs = !string.IsNullOrEmpty(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["std_ref_hrs"]).ToString()) : savelogsDTLogsDrafts.StdRefHrs;
                                            savelogsDTLogsDrafts.StdRefMins = !string.IsNullOrEmpty(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["std_ref_mins"]).ToString()) : savelogsDTLogsDrafts.StdRefMins;
                                            // Excess values treat zero like empty: "0" and "" both
                                            // keep the model's default, while "3" stores 3.
                                            savelogsDTLogsDrafts.ExcessHrs = string.IsNullOrEmpty(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["excess_hrs"]).ToString()) ? savelogsDTLogsDrafts.ExcessHrs : int.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["excess_hrs"]).ToString()) == 0 ? savelogsDTLogsDrafts.ExcessHrs : int.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["excess_hrs"]).ToString());
                                            savelogsDTLogsDrafts.ExcessMins = string.IsNullOrEmpty(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["excess_mins"]).ToString()) ? savelogsDTLogsDrafts.ExcessMins : int.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["excess_mins"]).ToString()) == 0 ? savelogsDTLogsDrafts.ExcessMins : int.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["excess_mins"]).ToString());
                                            // Only the time of day is kept from the parsed text,
                                            // so a cell reading "08:30 AM" stores 08:30:00 and any
                                            // date part is dropped.
                                            savelogsDTLogsDrafts.TimeEnd = string.IsNullOrEmpty(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["end"]).ToString()) ? savelogsDTLogsDrafts.TimeEnd : (DateTime.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["end"]).ToString()).TimeOfDay);
                                            savelogsDTLogsDrafts.TimeStart = string.IsNullOrEmpty(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["start"]).ToString()) ? savelogsDTLogsDrafts.TimeStart : (DateTime.Parse(lines.bandedGridView.GetRowCellValue(rowhandle, lines.bandedGridView.Columns["start"]).ToString()).TimeOfDay);
                                            (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", savelogsDTLogsDrafts)).EnsureSuccessStatusCode();
                                        }
                                    }
                                    else
                                    {
                                        // Placeholder log for a line without rows; every field
                                        // except DtId keeps its default.
                                        dlsapi.Models.DowntimeLogsDraft savelogsDTLogsDrafts = new dlsapi.Models.DowntimeLogsDraft();
                                        savelogsDTLogsDrafts.DtId = int.Parse(jobject["id"].ToString());
                                        (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", savelogsDTLogsDrafts)).EnsureSuccessStatusCode();
                                    }
                                }
                            }
                        }

                        // The draft list is reloaded only after every line and its logs were
                        // posted, since any failure jumps to the catch first.
                        retrieve_drafts();

                        XtraMessageBox.Show("Save as Draft Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed int.Parse or DateTime.Parse on a cell or a
                // refused request, is shown with its full text; the entry stays in the form.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including validation failure, a declined confirmation and
                // exceptions.
                this.CloseProgressPanel(handle);
            }
        }
    }
}
