/*
 * Turns the Silo downtime entry into server records, either as a final submission or as a draft.
 * Submit checks the grid cells and both shift combo boxes, then asks the server whether a Silo
 * record for the shift and branch is still pending. Only when that lookup returns NotFound does it
 * post a Downtime header, then one DowntimeLog per grid row using the id and logRefNo the header
 * post returns, and finally it deletes the shift's drafts and refreshes the form. Save as draft
 * deletes the drafts first, then posts a DowntimeDraft header and its log drafts. Both handlers
 * share the form's response field, slo and dxErrorProvider1, show a progress panel only after the
 * user confirms, and report any exception in a message box.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using Downtime_Logs_System;

namespace Downtime_Logs_System
{
    public partial class silo : DevExpress.XtraEditors.XtraForm
    {
        private async void simpleButtonSubmit_Click(object sender, EventArgs e)
        {
            // Stays null unless the user confirms and the panel is shown; the finally block passes
            // it to CloseProgressPanel on every path, including validation failures.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // Set to true when the grid is empty or any row lacks a required cell; it decides
                // whether the grid gets the error icon below.
                bool validateslo = false;

                // Only Calamba fills the grid checks and the submit list; for Calaca validateslo
                // stays false and no header or log is built.
                if(GlobalVariable.branch == "Calamba")
                {
                    // Clicking the navigator's EndEdit button commits the cell being edited, so a
                    // value typed but not yet left is seen by GetRowCellValue below.
                    slo.gridControl.EmbeddedNavigator.Buttons.DoClick(slo.gridControl.EmbeddedNavigator.Buttons.EndEdit);

                    // An empty grid counts as incomplete, so a submission always needs at least
                    // one row.
                    if (slo != null && slo.bandedGridView.DataRowCount > 0)
                    {
                        //validate if empty
                        for (int i = 0; i < (slo.bandedGridView.DataRowCount); i++)
                        {
                            // GetRowHandle turns the loop index into the row handle that
                            // GetRowCellValue needs.
                            int rowhandle = slo.bandedGridView.GetRowHandle(i);
                            // A row fails when any of start, end, log_details, involved_dept or
                            // stat is empty; hrs, mins, the std_ref columns and the excess columns
                            // may stay blank.
                            if (string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["start"]).ToString()) ||
                                string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["end"]).ToString()) ||
                                string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["log_details"]).ToString()) ||
                                string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["involved_dept"]).ToString()) ||
                                string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["stat"]).ToString())
                                || slo.bandedGridView.DataRowCount == 0)
                            {
                                validateslo = true;
                            }
                        }
                    }
                    else
                    {
                        validateslo = true;
                    }
                }
                else if(GlobalVariable.branch == "Calaca")
                {
                   
                }

                // Errors from an earlier attempt are cleared first, so only the fields that fail
                // this time keep an icon.
                dxErrorProvider1.ClearErrors();

                // All three checks run on their own, so several fields can be flagged at once
                // before the single warning is shown.
                if (validateslo || string.IsNullOrEmpty(comboBoxEditShift.Text) || string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                    
                {
                    if (validateslo)
                    {
                        // The error icon goes on the whole grid control, not on the offending
                        // cell.
                        dxErrorProvider1.SetError(slo.gridControl, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(comboBoxEditShiftMiller.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(comboBoxEditShift.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }

                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Nothing is sent to the server unless the user answers Yes.
                    DialogResult dialog = XtraMessageBox.Show("Are you sure you want to submit?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialog == DialogResult.Yes)
                    {
                        // The panel covers the form while the requests below are awaited.
                        handle = ShowProgressPanel();
                        // A success status means a record for this shift, branch and Silo is still
                        // pending. Only NotFound goes on to posting; any other status is shown as
                        // an error.
                        response = await GlobalVariable.httpclient().GetAsync("downtime/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location="+"Silo");
                        if (response.IsSuccessStatusCode)
                        {
                            XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (response.StatusCode == HttpStatusCode.NotFound)
                        {
                            // Holds the entry forms to submit; each one becomes one header with
                            // its own log rows.
                            List<create_downtime> cd = new List<create_downtime>();
                            if (GlobalVariable.branch == "Calamba")
                            {
                                cd.Add( slo );
                            }
                            else if (GlobalVariable.branch == "Calaca")
                            {
                                
                            }

                            // Each entry gets its header posted first, because its log rows need
                            // the id and logRefNo returned in that response.
                            foreach (create_downtime i in cd)
                            {
                                
                                //dt
                                Downtime dt = new Downtime();
                                dt.Category = i.category;
                                dt.CreatedBy = GlobalVariable.userlogin;
                                dt.Location = "Silo";
                                dt.Shift = comboBoxEditShift.Text;
                                dt.ShiftMiller = comboBoxEditShiftMiller.Text;
                                // Submitted headers carry the status "DT Created", while the draft
                                // handler uses "DT Draft".
                                dt.Status = "DT Created";
                                // TotalDt is sent as the text box's text, unparsed.
                                dt.TotalDt = i.textEditTD.Text;
                                dt.Branch = GlobalVariable.branch;
                                // EnsureSuccessStatusCode throws on a failed status, so the check
                                // below is reached only after a success.
                                response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/silo", dt)).EnsureSuccessStatusCode();
                                if (response.IsSuccessStatusCode)
                                    {
                                        var json = await response.Content.ReadAsStringAsync();
                                        // The response body is parsed as a JSON object, from which
                                        // the id and logRefNo fields are read for every log row.
                                        JObject obj = JObject.Parse(json);

                                        // An empty object skips the rows for this entry without
                                        // raising an error.
                                        if (obj.Count > 0)
                                        {

                                            for (int j = 0; j < i.bandedGridView.DataRowCount; j++)
                                            {
                                                int rowhandle = i.bandedGridView.GetRowHandle(j);
                                                //dt logs
                                                DowntimeLog dl = new DowntimeLog();
                                            dl.InvolvedDept = i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["involved_dept"]).ToString();
                                            dl.LogDetails = i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["log_details"]).ToString();
                                                // DtId ties each log row to the header just created.
                                                dl.DtId = int.Parse(obj["id"].ToString());
                                            // A blank hrs cell leaves the property as the new
                                            // DowntimeLog holds it; otherwise the text is parsed,
                                            // so "2" gives 2 and text that is not a whole number
                                            // throws into the catch.
                                            dl.DurationHrs = !string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["hrs"]).ToString()) ? (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["hrs"]).ToString()) : dl.DurationHrs;

                                            dl.DurationMins = !string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["mins"]).ToString()) ? (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["mins"]).ToString()) : dl.DurationMins;
                                            dl.Stat = i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["stat"]).ToString();
                                            dl.StdRefHrs = !string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["std_ref_hrs"]).ToString()) : dl.StdRefHrs;

                                            dl.StdRefMins = !string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["std_ref_mins"]).ToString()) ? (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["std_ref_mins"]).ToString()) : dl.StdRefMins;
                                                // Excess values are sent only when non-zero: a blank
                                                // cell or "0" leaves ExcessHrs as the new object
                                                // holds it, while "3" gives 3.
                                                dl.ExcessHrs = string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_hrs"]).ToString()) ? dl.ExcessHrs : int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_hrs"]).ToString()) == 0 ? dl.ExcessHrs : (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_hrs"]).ToString());

                                            dl.ExcessMins = string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_mins"]).ToString()) ? dl.ExcessMins : int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_mins"]).ToString()) == 0 ? dl.ExcessMins : (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_mins"]).ToString());
                                            dl.LogRefNo = obj["logRefNo"].ToString();
                                            // Only the time of day is kept from the parsed cell
                                            // text; a cell reading 8:30 AM gives 08:30:00. The
                                            // validation above already rejected blank start and
                                            // end cells.
                                            dl.TimeEnd = DateTime.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                                dl.TimeStart = DateTime.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                                // A failed row ends in the catch, before the drafts
                                                // are deleted.
                                                (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs", dl)).EnsureSuccessStatusCode();
                                            }
                                        }
                                    }

                            }
                            // Drafts are deleted only after every downtime and log post has
                            // succeeded. The query matches on shift and branch only, with no location.
                            (await GlobalVariable.httpclient().DeleteAsync("downtime/drafts?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();
                            // The form is cleared and the lists reloaded only on this success
                            // path; a failure leaves the entry in place.
                            clearall();
                            retrieve_list();
                            retrieve_drafts();
                            XtraMessageBox.Show("Submitted Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // For any status other than success or NotFound this throws, so the
                            // catch shows the failure.
                            response.EnsureSuccessStatusCode();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is shown; headers and logs posted
                // before the failure are not deleted here.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }

        /// <summary>
        /// Saves the Silo entry as a draft, with looser checks than Submit so that unfinished grid
        /// rows can be kept.
        /// </summary>
        private async void simpleButtonSAD_Click(object sender, EventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {

                // Clears icons left by an earlier attempt before this one is checked.
                dxErrorProvider1.ClearErrors();
                List<create_downtime> cd = new List<create_downtime>();
                // As in Submit, only Calamba adds slo, so for Calaca the list stays empty and the
                // check below fails.
                if (GlobalVariable.branch == "Calamba")
                {
                    // Commits the cell being edited so its value is included in the draft.
                    slo.gridControl.EmbeddedNavigator.Buttons.DoClick(slo.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cd.Add(slo);
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    
                }
                // Grid cells are not checked here, only the two combo boxes and a non-empty list.
                // Whitespace counts as missing here, while Submit rejects only empty text, so a
                // shift of only spaces passes Submit but not this check.
                if (!string.IsNullOrWhiteSpace(comboBoxEditShift.Text) && !string.IsNullOrWhiteSpace(comboBoxEditShiftMiller.Text) && cd.ToList().Count > 0)
                {
                    DialogResult dialog = XtraMessageBox.Show("Are you sure you want to save as draft?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialog == DialogResult.Yes)
                    {
                        handle = ShowProgressPanel();
                        // Existing drafts for this shift and branch are deleted before the new
                        // draft is posted, so saving replaces the draft instead of adding to it.
                        // If a later post fails, the earlier draft is already gone; the failure
                        // is shown and the entry stays in the form.
                        (await GlobalVariable.httpclient().DeleteAsync("downtime/drafts?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch)).EnsureSuccessStatusCode();
                        foreach (create_downtime i in cd)
                        {
                           
                            // Builds the draft header from the same fields as the submitted
                            // Downtime header.
                            DowntimeDraft dt = new DowntimeDraft();
                            //dt
                            dt.Category = i.category;
                            dt.CreatedBy = GlobalVariable.userlogin;
                            dt.Location = "Silo";
                            dt.Shift = comboBoxEditShift.Text;
                            dt.ShiftMiller = comboBoxEditShiftMiller.Text;
                            dt.Status = "DT Draft";
                            dt.TotalDt = i.textEditTD.Text;
                        dt.Branch = GlobalVariable.branch;
                        // Throws on a failed status, so the drafts deleted above stay deleted and
                        // the catch reports the failure.
                        response = (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/drafts", dt)).EnsureSuccessStatusCode();

                            if (response.IsSuccessStatusCode)
                            {
                                var json = await response.Content.ReadAsStringAsync();
                                JObject obj = JObject.Parse(json);

                                // An empty response object means no log drafts are posted for this
                                // entry.
                                if (obj.Count > 0)
                                {
                                    // With rows present, one log draft is posted per row; with
                                    // none, a single empty one is posted below.
                                    if (i.bandedGridView.DataRowCount > 0)
                                    {
                                        for (int j = 0; j < i.bandedGridView.DataRowCount; j++)
                                        {
                                            int rowhandle = i.bandedGridView.GetRowHandle(j);
                                            DowntimeLogsDraft dl = new DowntimeLogsDraft();
                                            dl.InvolvedDept = i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["involved_dept"]).ToString();
                                            dl.LogDetails = i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["log_details"]).ToString();
                                            // Each log draft is tied to the new header's id; no
                                            // logRefNo is read for drafts.
                                            dl.DtId = int.Parse(obj["id"].ToString());
                                            // A blank cell leaves the property as the new
                                            // DowntimeLogsDraft holds it, and any other text must
                                            // parse as a whole number or the save stops in the
                                            // catch.
                                            dl.DurationHrs = !string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["hrs"]).ToString()) ? (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["hrs"]).ToString()) : dl.DurationHrs;
                                            dl.DurationMins = !string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["mins"]).ToString()) ? (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["mins"]).ToString()) : dl.DurationMins;
                                            dl.Stat = i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["stat"]).ToString();
                                            dl.StdRefHrs = !string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["std_ref_hrs"]).ToString()) : dl.StdRefHrs;
                                            dl.StdRefMins = !string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["std_ref_mins"]).ToString()) ? (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["std_ref_mins"]).ToString()) : dl.StdRefMins;
                                            // As in Submit, a blank or zero excess cell is left
                                            // unset and only a non-zero value such as "2" is sent.
                                            dl.ExcessHrs = string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_hrs"]).ToString()) ? dl.ExcessHrs : int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_hrs"]).ToString()) == 0 ? dl.ExcessHrs : (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_hrs"]).ToString());
                                            dl.ExcessMins = string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_mins"]).ToString()) ? dl.ExcessMins : int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_mins"]).ToString()) == 0 ? dl.ExcessMins : (int?)int.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["excess_mins"]).ToString());
                                            // Unlike Submit, blank start or end cells are allowed
                                            // here and leave the time unset; filled cells keep
                                            // only the time of day.
                                            dl.TimeEnd = string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["end"]).ToString()) ? dl.TimeEnd : DateTime.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                            dl.TimeStart = string.IsNullOrEmpty(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["start"]).ToString()) ? dl.TimeStart : DateTime.Parse(i.bandedGridView.GetRowCellValue(rowhandle, i.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                            (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", dl)).EnsureSuccessStatusCode();
                                        }
                                    }
                                    else
                                    {
                                        // A header with an empty grid still gets one log draft
                                        // holding only its DtId, so every saved draft header has
                                        // at least one log draft.
                                        DowntimeLogsDraft dl = new DowntimeLogsDraft();
                                        dl.DtId = int.Parse(obj["id"].ToString());

                                        (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs/drafts", dl)).EnsureSuccessStatusCode();
                                    }

                                }
                            }

                        }
                        // Only the draft list is reloaded; the form keeps its entry after saving.
                        retrieve_drafts();
                        XtraMessageBox.Show("Save as Draft Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {

                    // The warning appears before the icons are set. With the list empty but both
                    // combo boxes filled, no field gets an icon.
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (string.IsNullOrWhiteSpace(comboBoxEditShift.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }
                    if (string.IsNullOrWhiteSpace(comboBoxEditShiftMiller.Text))
                    {
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }
    }
}
