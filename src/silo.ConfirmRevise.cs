/*
 * Handles the silo form's confirm button in one of two ways, chosen by the selected tab: adding
 * remarks on the acknowledged or noted tabs, or revising the downtime on any other tab. For the
 * Calamba branch, the silo grid's pending edit is committed and each row is checked, along with
 * the two shift combo boxes; any failures are marked through the error provider. After a Yes
 * answer, each value in c.id is sent as a delete. Then either every row is PUT and a history entry
 * is posted, or the downtime header is PUT to downtime/revise and each row is POSTed or PUT using
 * that call's response. Finally the form is cleared, the current tab is reloaded and a message is
 * shown, while any exception is displayed and the progress panel is closed in finally.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class silo : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Runs as an async void event handler, so every failure must be caught here: the try/catch
        /// shows it in a message box instead of letting it escape to the UI thread.
        /// </summary>
        private async void simpleButtonConfirmRevise_Click(object sender, EventArgs e)
        {
            // Stays null until the user confirms and the panel is shown, so the finally block
            // receives null on the validation-failure and No paths.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // Becomes true when the silo grid has no rows or any row is missing a required
                // cell; it blocks the save and later marks the grid with an error.
                bool validateslo = false;

                // Collects the grids to save; only the Calamba branch adds slo, and the later
                // loops work over whatever this list holds.
                List<create_downtime> cd = new List<create_downtime>();
                if (GlobalVariable.branch == "Calamba")
                {
                    // Clicking the navigator's EndEdit button commits the cell being edited, so
                    // the values read below include what the user just typed rather than the last
                    // posted value.
                    slo.gridControl.EmbeddedNavigator.Buttons.DoClick(slo.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    cd.Add(slo);
                    // An empty grid counts as invalid, which makes the else branch set
                    // validateslo.
                    if (slo.bandedGridView.DataRowCount > 0)
                    {
                        for (int i = 0; i < slo.bandedGridView.DataRowCount; i++)
                        {
                            // Converts the visible index into a row handle, because
                            // GetRowCellValue works on handles rather than on positions in the
                            // data source.
                            int rowhandle = slo.bandedGridView.GetRowHandle(i);
                            // Start, end, log details, involved department and status must all be
                            // non-empty for every row; one bad row is enough. A null cell value
                            // makes ToString throw, and the catch reports that as an error.
                            if (string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["start"]).ToString()) ||
                                string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["end"]).ToString()) ||
                                string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["log_details"]).ToString()) ||
                                string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["involved_dept"]).ToString()) ||
                                string.IsNullOrEmpty(slo.bandedGridView.GetRowCellValue(rowhandle, slo.bandedGridView.Columns["stat"]).ToString()) || slo.bandedGridView.DataRowCount == 0)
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
                else if (GlobalVariable.branch == "Calaca")
                {

                }

                // Clears the marks left by an earlier attempt, so only the current problems are
                // shown.
                dxErrorProvider1.ClearErrors();
                // Saving goes ahead only when the grid check passed and both the shift and shift
                // miller combo boxes have text; otherwise the else branch marks each failing
                // control.
                if (validateslo == false && string.IsNullOrEmpty(comboBoxEditShift.Text) == false && string.IsNullOrEmpty(comboBoxEditShiftMiller.Text) == false)
                {
                    DialogResult dialog;
                    // The same tab test appears again inside the save loop, where it picks the
                    // remarks path over the revise path; the wording here tells the user which of
                    // the two will run.
                    if (tabPaneSilo.SelectedPage == tabNavigationPageAck || tabPaneSilo.SelectedPage == tabNavigationPageNoted)
                    {
                        dialog = XtraMessageBox.Show("Are you sure you want to add remarks?", "",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    else
                    {
                        dialog = XtraMessageBox.Show("Are you sure you want to revise?", "",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    // Answering No leaves the form and server untouched; only the finally block
                    // runs.
                    if (dialog == DialogResult.Yes)
                    {
                        // The panel is shown just before the first request and is closed by the
                        // finally block whether the requests succeed or throw.
                        handle = ShowProgressPanel();
                        foreach (create_downtime c in cd)
                        {
                            // These deletes run before any row is written. Each response is
                            // checked with EnsureSuccessStatusCode, so a failed delete throws to
                            // the catch and stops all later requests, while deletes already sent
                            // stay done.
                            foreach (var id in c.id)
                            {
                                response = (await GlobalVariable.httpclient().DeleteAsync("downtimelogs?id=" + id)).EnsureSuccessStatusCode();
                            }
                            // Remarks path: only the existing rows are updated and a history entry
                            // is added; the downtime header is not sent again.
                            if (tabPaneSilo.SelectedPage == tabNavigationPageNoted || tabPaneSilo.SelectedPage == tabNavigationPageAck)
                            {
                                for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                {
                                    int rowhandle = c.bandedGridView.GetRowHandle(i);

                                    DowntimeLog downtimeLog = new DowntimeLog();
                                    // Every row here must already carry a numeric id, because an
                                    // empty or non-numeric id makes int.Parse throw a
                                    // FormatException and ends the save.
                                    downtimeLog.Id = int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString());            
                                    downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                    downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                    // An empty cell keeps the property's current value on the new
                                    // object. A filled cell must be a whole number: "2" gives 2,
                                    // while "2.5" throws. The next five numeric fields follow the
                                    // same rule.
                                    downtimeLog.DurationHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? downtimeLog.DurationHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString());
                                    downtimeLog.DurationMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? downtimeLog.DurationMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString());                                                                  
                                    downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                    downtimeLog.StdRefHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? downtimeLog.StdRefHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString());
                                    downtimeLog.StdRefMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? downtimeLog.StdRefMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString());
                                    downtimeLog.ExcessHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? downtimeLog.ExcessHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString());
                                    downtimeLog.ExcessMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? downtimeLog.ExcessMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString());                                    
                                    // Only the time part is kept: a cell reading 13:45 parses to a
                                    // DateTime and yields a TimeOfDay of 13:45:00.
                                    downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                    downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;  
                                    // Remarks is set only when the cell has text, so an empty
                                    // remarks cell sends the object's current value.
                                    downtimeLog.Remarks = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString()) ? downtimeLog.Remarks : c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString();
                                    downtimeLog.IsDeclined = downtimeLog.IsDeclined;
                                    (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();
                                }

                                // One history entry is posted per grid, after all of its rows have
                                // been updated, and it is tied to GlobalVariable.dt_id instead of
                                // a row id.
                                DowntimeHistory downtimeHistory = new DowntimeHistory();
                                downtimeHistory.DtId = GlobalVariable.dt_id;
                                downtimeHistory.Branch = GlobalVariable.branch;
                                downtimeHistory.Details = "Added Remarks";
                                downtimeHistory.Tby = GlobalVariable.userlogin;
                                (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/history", downtimeHistory)).EnsureSuccessStatusCode();
                            }
                            else
                            {
                                // Revise path: the header reuses GlobalVariable.dt_id, takes both
                                // shift values from the combo boxes, copies the total downtime
                                // text as-is and marks the status "DT Revised".
                                Downtime downtime = new Downtime();
                                downtime.Id = GlobalVariable.dt_id;
                                downtime.Category = c.category;
                                downtime.Location = "Silo";
                                downtime.Shift = comboBoxEditShift.Text;
                                downtime.ShiftMiller = comboBoxEditShiftMiller.Text;
                                downtime.TotalDt = c.textEditTD.Text;
                                downtime.Status = "DT Revised";
                                downtime.Branch = GlobalVariable.branch;
                                downtime.CreatedBy = GlobalVariable.userlogin;
                                // The response is kept in the form's response member.
                                // EnsureSuccessStatusCode throws on any non-success status, so
                                // none of the row writes below happen after a refused revise.
                                response = (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/revise", downtime)).EnsureSuccessStatusCode();
                                if (response.IsSuccessStatusCode)
                                {
                                    // The body is read as text and parsed with JObject.Parse, so a
                                    // body that is not a JSON object throws and is reported by the
                                    // catch.
                                    var json = await response.Content.ReadAsStringAsync();
                                    JObject obj = JObject.Parse(json);
                                    // Log rows are sent only when the revise call succeeds and its
                                    // body parses as a JSON object with at least one property. A
                                    // refused revise or row is shown as an error, before the form is
                                    // cleared.
                                    if (obj.Count > 0)
                                    {
                                        // Each row is either new or existing, based on its id
                                        // cell, and the id and logRefNo values from the revise
                                        // response are applied to each row.
                                        for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                        {
                                            int rowhandle = c.bandedGridView.GetRowHandle(i);

                                            // An empty id marks a row added during the revision;
                                            // it is created with POST, whereas rows with an id are
                                            // updated with PUT.
                                            if (string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString()))
                                            {
                                                DowntimeLog downtimeLog = new DowntimeLog();
                                                downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                                downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                                // New rows take DtId from the revise response's id
                                                // property rather than from GlobalVariable.dt_id,
                                                // linking them to the header the server returned.
                                                downtimeLog.DtId = int.Parse(obj["id"].ToString());
                                                downtimeLog.DurationHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? downtimeLog.DurationHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString());
                                                downtimeLog.DurationMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? downtimeLog.DurationMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString());
                                                downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                                downtimeLog.StdRefHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? downtimeLog.StdRefHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString());
                                                downtimeLog.StdRefMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? downtimeLog.StdRefMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString());
                                                downtimeLog.ExcessHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? downtimeLog.ExcessHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString());
                                                downtimeLog.ExcessMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? downtimeLog.ExcessMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString());
                                                // The reference number comes from the revise
                                                // response, so every row written in this pass gets
                                                // the same logRefNo.
                                                downtimeLog.LogRefNo = obj["logRefNo"].ToString();
                                                downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                                // New rows are posted without remarks; only the
                                                // update branch below copies the remarks cell.
                                                downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                                (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();
                                            }
                                            else
                                            {
                                                DowntimeLog downtimeLog = new DowntimeLog();
                                                // Existing rows keep their own id for the PUT, and,
                                                // unlike new rows, no DtId is set on them here.
                                                downtimeLog.Id = int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString());
                                                downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                                downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                                downtimeLog.DurationHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? downtimeLog.DurationHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString());
                                                downtimeLog.DurationMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? downtimeLog.DurationMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString());
                                                downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                                downtimeLog.StdRefHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? downtimeLog.StdRefHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString());
                                                downtimeLog.StdRefMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? downtimeLog.StdRefMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString());
                                                downtimeLog.ExcessHrs = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? downtimeLog.ExcessHrs : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString());
                                                downtimeLog.ExcessMins = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? downtimeLog.ExcessMins : int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString());
                                                // LogRefNo is replaced with the value from the
                                                // revise response even for rows that already
                                                // existed.
                                                downtimeLog.LogRefNo = obj["logRefNo"].ToString();
                                                downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                                downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                                // As in the remarks path, an empty remarks cell
                                                // leaves the property at its current value.
                                                downtimeLog.Remarks = string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString()) ? downtimeLog.Remarks : c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString();
                                                downtimeLog.IsDeclined = downtimeLog.IsDeclined;
                                                (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The form is cleared before the tab-specific reload, on both the remarks
                        // and revise paths.
                        clearall();
                        if (tabPaneSilo.SelectedPage == tabNavigationPageNoted)
                        {
                            // The noted list is reloaded first, and then the noted bar button is
                            // clicked, before the success message appears.
                            retrieve_noted();
                            barButtonItemNoted.PerformClick();
                            XtraMessageBox.Show("Remarks Added Successfully!", "",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        // Same steps for the acknowledged tab: reload, click its bar button, then
                        // confirm the remarks.
                        if (tabPaneSilo.SelectedPage == tabNavigationPageAck)
                        {
                            retrieve_acknowledged();
                            barButtonItemAcknowledge.PerformClick();
                            XtraMessageBox.Show("Remarks Added Successfully!", "",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (tabPaneSilo.SelectedPage == tabNavigationPageRevise)
                        {
                            // On the revise tab only the revised list is reloaded; no bar button
                            // is clicked.
                            retrieve_revised();
                            XtraMessageBox.Show("Revised Successfully!", "",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else
                {
                    // Each failed check marks its own control, so the grid and both combo boxes
                    // can show errors together, followed by a single summary message.
                    if (validateslo == true)
                    {
                        dxErrorProvider1.SetError(slo.gridControl, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(comboBoxEditShiftMiller.Text) == true)
                    {
                        dxErrorProvider1.SetError(comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(comboBoxEditShift.Text) == true)
                    {
                        dxErrorProvider1.SetError(comboBoxEditShift, "This field is required!");
                    }
                    XtraMessageBox.Show("Incomplete information!", "",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() shows the exception type, message and stack trace, including
                // HttpRequestException from any failed status check.
                XtraMessageBox.Show(ex.ToString(), "",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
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
