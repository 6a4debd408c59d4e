/*
 * Saves the mill downtime entry as a server-side draft for the current shift and branch. The
 * branch decides which mill controls are gathered: milla and millb, or millc. Once the shift,
 * shift-miller and mill checks pass and the user confirms, the handler deletes that shift's
 * earlier drafts and posts one draft header per mill. It takes the id the server returns and posts
 * one draft log per grid row under that id. The form's shared response field holds each header
 * reply, the draft list is reloaded once all posts finish, and a progress overlay covers the
 * network work and is closed on every path.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraSplashScreen;
using System.Net.Http.Headers;
using dlsapi.Models;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

namespace Downtime_Logs_System
{
    public partial class mill : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The handler is async void, so the catch below is the only place its exceptions are
        /// handled.
        /// </summary>
        private async void simpleButtonSAD_Click(object sender, EventArgs e)
        {
            // Declared outside the try so the finally block can reach it; it stays null until the
            // user confirms the save.
            IOverlaySplashScreenHandle Handle = null;
            try
            {
                // Markers from an earlier failed attempt are removed first, so only the fields
                // that are still empty get marked below.
                dxErrorProvider1.ClearErrors();
                // Mills are posted in the order they are added here.
                List<create_downtime> cd = new List<create_downtime>();
                if (GlobalVariable.branch == "Calamba")
                {
                    // EndEdit commits any cell still being edited, so the row loop below reads the
                    // value the user last typed and not the old one.
                    milla.gridControl.EmbeddedNavigator.Buttons.DoClick(milla.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    // The second Calamba grid needs its own EndEdit, since each mill has its own
                    // grid control and pending cell.
                    millb.gridControl.EmbeddedNavigator.Buttons.DoClick(millb.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cd.Add(milla);
                    cd.Add(millb);
                }
                else if (GlobalVariable.branch == "Calaca")
                {

                    // Calaca has a single mill, so its draft save posts exactly one header.
                    millc.gridControl.EmbeddedNavigator.Buttons.DoClick(millc.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cd.Add(millc);
                }
                // The mill list stays empty for any branch other than the two named above, so such
                // a branch always lands here.
                if (string.IsNullOrWhiteSpace(comboBoxEditShift.Text) || string.IsNullOrWhiteSpace(comboBoxEditShiftMiller.Text) || cd.ToList().Count == 0)
                {
                    // The warning is shown once, then each failing check below sets its own
                    // marker, so a user missing both shift fields sees both marked.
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
                        // With no mill gathered there is no grid to mark, so the marker goes on
                        // the tab pane that holds the mill pages.
                        dxErrorProvider1.SetError(tabPaneCreate, "This field is required!");
                    }

                }
                else
                {
                    // Nothing is deleted or posted unless the user answers Yes; No leaves the form
                    // and the server untouched.
                    DialogResult dialog = XtraMessageBox.Show("Are you sure you want to save as draft?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialog == DialogResult.Yes)
                    {
                        // The overlay appears only after confirmation, so it never covers the
                        // dialog above.
                        Handle = ShowProgressPanel();
                        // Earlier drafts for this shift and branch are deleted before any new
                        // header is posted, so a save replaces them rather than adding to them.
                        // A refused delete ends in the catch.
                        (await GlobalVariable.httpclient().DeleteAsync($"downtime/drafts?shift={comboBoxEditShift.Text}&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();
                        // Each mill is posted header first, then its logs, before the next mill
                        // starts. If a later mill fails, the earlier mill's header and logs stay
                        // posted, and the old drafts are already gone.
                        foreach (var x in cd)
                        {
                            // Location and Status are fixed text for every mill draft. TotalDt is
                            // passed as the raw, unparsed text of the mill's total-downtime box.
                            DowntimeDraft downtimeDraft = new DowntimeDraft
                            {
                                Category = x.category,
                                CreatedBy = GlobalVariable.userlogin,
                                Location = "Mill",
                                Shift = comboBoxEditShift.Text,
                                ShiftMiller = comboBoxEditShiftMiller.Text,
                                Status = "DT Draft",
                                TotalDt = x.textEditTD.Text,
                                Branch = GlobalVariable.branch
                            };
                            // The reply goes into the form's shared response field rather than a
                            // local, so its body is read below before any later request overwrites
                            // that field.
                            response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/drafts", downtimeDraft)).EnsureSuccessStatusCode();
                            // A failed header post ends in the catch, with the entry still in the
                            // form.
                            if (response.IsSuccessStatusCode)
                            {
                                string json = await response.Content.ReadAsStringAsync();
                                // The body is read as a JSON object for the new header; its id
                                // property links every log posted for this mill.
                                JObject results = JObject.Parse(json);
                                // An empty object carries no id, so no logs are posted for this
                                // mill and the loop moves on to the next one.
                                if (results.Count > 0)
                                {
                                    if (x.bandedGridView.DataRowCount > 0)
                                    {
                                        for (int i = 0; i < x.bandedGridView.DataRowCount; i++)
                                        {
                                            // GetRowHandle maps the loop's row index to the handle
                                            // that GetRowCellValue expects.
                                            int rowhandle = x.bandedGridView.GetRowHandle(i);
                                            // DtId repeats the header id from the reply for every
                                            // row. Blank duration and standard-reference cells
                                            // become null, and other values go through int.Parse,
                                            // so "" gives null and "45" gives 45, while "4.5"
                                            // throws and ends in the catch. Excess cells also map
                                            // zero to null, so "0" gives null and "2" gives 2.
                                            // Start and end are parsed as date-time text and only
                                            // the time of day is kept, so "08:30" gives 08:30:00.
                                            DowntimeLogsDraft dl = new DowntimeLogsDraft
                                            {
                                                InvolvedDept = x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["involved_dept"]).ToString(),
                                                LogDetails = x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["log_details"]).ToString(),
                                                DtId = int.Parse(results["id"].ToString()),
                                                DurationHrs = String.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["hrs"]).ToString()) ? (int?)null : int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["hrs"]).ToString()),
                                                DurationMins = String.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["mins"]).ToString()) ? (int?)null : int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["mins"]).ToString()),
                                                Stat = x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["stat"]).ToString(),
                                                StdRefHrs = String.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_hrs"]).ToString())?(int?)null:int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_hrs"]).ToString()),
                                                StdRefMins = String.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_mins"]).ToString())?(int?)null:int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["std_ref_mins"]).ToString()),
                                                ExcessHrs = String.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_hrs"]).ToString()) || int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_hrs"]).ToString()) == 0?(int?)null:int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_hrs"]).ToString()),
                                                ExcessMins = String.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_mins"]).ToString()) || int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_mins"]).ToString()) == 0?(int?)null:int.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["excess_mins"]).ToString()),
                                                TimeEnd = String.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["end"]).ToString())?(TimeSpan?)null:(DateTime.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["end"]).ToString())).TimeOfDay,
                                                TimeStart = String.IsNullOrEmpty(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["start"]).ToString())?(TimeSpan?)null:(DateTime.Parse(x.bandedGridView.GetRowCellValue(rowhandle, x.bandedGridView.Columns["start"]).ToString())).TimeOfDay,
                                            };

                                            (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", dl)).EnsureSuccessStatusCode();
                                        }
                                    }
                                    else
                                    {
                                        // A mill with no grid rows still gets one log row that
                                        // carries only the header id, so every posted header has
                                        // at least one log.
                                        DowntimeLogsDraft downtimeLogsDraft = new DowntimeLogsDraft
                                        {
                                            DtId = int.Parse(results["id"].ToString())
                                        };
                                        (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", downtimeLogsDraft)).EnsureSuccessStatusCode();
                                    }
                                }
                            }
                        }
                        // Drafts are reloaded only after every post above has been awaited.
                        retrieve_drafts();
                        // Shown only after every post has succeeded; a failure anywhere above
                        // skips both the reload and this message.
                        XtraMessageBox.Show("Save as Draft Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is shown to the user.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                // This runs on every path. Handle is still null when validation fails or the user
                // declines.
                CloseProgressPanel(Handle);
            }
        }
    }
}
