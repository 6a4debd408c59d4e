/*
 * Checks and saves the downtime entries of one flour packing line when the confirm button is
 * clicked. The line is the tab whose caption matches the selected page of tabPaneCreate, and the
 * branch in GlobalVariable.branch decides which line controls are looked at. If any required grid
 * cell, total output or shift field is empty, the empty fields are marked and warnings are shown.
 * Otherwise the user confirms, and the handler calls the HTTP service: it deletes the listed ids
 * and then writes either remarks only or a full revision, depending on the page shown in
 * tabPaneFlour. Finally it clears the form and reloads the matching list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using dlsapi.Models;

namespace Downtime_Logs_System
{
    public partial class flour_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Async void event handler, so any exception would be lost if it left the method. The
        /// try/catch/finally below turns every failure, including a non-success HTTP status, into
        /// an error box, and always closes the progress panel.
        /// </summary>
        private async void simpleButtonConfirmRevise_Click(object sender, EventArgs e)
        {
            // Stays null until the user confirms. It is then set to the progress panel handle so
            // that the finally block can close whatever was opened, including when validation
            // failed or the user chose No.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // Each line has two flags. One is set when the grid has no rows or any row lacks a
                // required cell. The TO flag is set when that line's total output text is empty.
                bool validateA1 = false;
                bool validateA1TO = false;
                bool validateA2 = false;
                bool validateA2TO = false;
                bool validateB1 = false;
                bool validateB1TO = false;
                bool validateB2 = false;
                bool validateB2TO = false;

                // Flags for the two lines checked when the branch is Calaca. They stay false when
                // the Calamba branch runs, and the A and B flags stay false when the Calaca branch
                // runs.
                bool validateCA = false;
                bool validateCATO = false;
                bool validateCB = false;
                bool validateCBTO = false;

                // Holds the lines to be sent to the service. At most one line of the current
                // branch is added, the one whose category equals the selected tab caption. This
                // happens only if the tab captions are distinct.
                List<create_downtime> cd = new List<create_downtime>();

                // Only the exact texts Calamba and Calaca select a set of lines. For any other
                // branch text, cd stays empty and no line flag is set. If both shift boxes are
                // filled, the handler then asks for confirmation, sends nothing, and still clears
                // and reloads the form.
                if (GlobalVariable.branch == "Calamba")
                {
                    // Clicking the navigator's EndEdit button commits any cell the user is still
                    // editing into the grid's data. Without it, a value typed but not yet
                    // committed could be missed by the emptiness checks and by the later reads of
                    // the same cells. All four grids are committed, even though only the selected
                    // one is checked.
                    this.aline1.gridControl.EmbeddedNavigator.Buttons.DoClick(this.aline1.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    this.aline2.gridControl.EmbeddedNavigator.Buttons.DoClick(this.aline2.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    this.bline1.gridControl.EmbeddedNavigator.Buttons.DoClick(this.bline1.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    this.bline2.gridControl.EmbeddedNavigator.Buttons.DoClick(this.bline2.gridControl.EmbeddedNavigator.Buttons.EndEdit);


                    if (this.tabPaneCreate.SelectedPage.Caption == aline1.category)
                    {
                        cd.Add(this.aline1);
                        // Only emptiness is checked here. Any non-empty text, numeric or not,
                        // passes, and it is later sent as TotalOutput without being parsed.
                        if (string.IsNullOrEmpty(this.aline1.txttotaloutput.Text))
                            validateA1TO = true;

                        // A grid with no data rows counts as incomplete. This is why the else
                        // branch below sets the flag. At least one downtime row is required before
                        // anything can be saved.
                        if (this.aline1.bandedGridView.DataRowCount > 0)
                        {
                            // The flag is only ever set to true inside the loop, never back to
                            // false. One bad row anywhere is enough. For example, with three rows
                            // where the second has an empty stat cell, validateA1 ends true, even
                            // if the third row is complete.
                            for (int i = 0; i < this.aline1.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = this.aline1.bandedGridView.GetRowHandle(i);
                                // A row passes only if all five cells are non-empty: start, end,
                                // log_details, involved_dept and stat. Hrs, mins, the reference
                                // and excess times, and remarks are not required here. Their empty
                                // cells are handled later by keeping the model's default.
                                if(!(
                                    !string.IsNullOrEmpty(this.aline1.bandedGridView.GetRowCellValue(rowhandle, this.aline1.bandedGridView.Columns["start"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.aline1.bandedGridView.GetRowCellValue(rowhandle, this.aline1.bandedGridView.Columns["end"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.aline1.bandedGridView.GetRowCellValue(rowhandle, this.aline1.bandedGridView.Columns["log_details"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.aline1.bandedGridView.GetRowCellValue(rowhandle, this.aline1.bandedGridView.Columns["involved_dept"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.aline1.bandedGridView.GetRowCellValue(rowhandle, this.aline1.bandedGridView.Columns["stat"]).ToString())
                                    ) || this.aline1.bandedGridView.DataRowCount == 0
                                   )
                                {
                                    validateA1 = true;
                                }

                                
                            }

                            
                        }
                        else
                        {
                            // An empty grid fails the check in the same way as a row with a
                            // missing cell.
                            validateA1 = true;
                        }
                    }

                    if (this.tabPaneCreate.SelectedPage.Caption == aline2.category)
                    {
                        cd.Add(this.aline2);
                        if (string.IsNullOrEmpty(this.aline2.txttotaloutput.Text))
                            validateA2TO = true;

                        if (this.aline2.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < this.aline2.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = this.aline2.bandedGridView.GetRowHandle(i);
                                if (!(
                                    !string.IsNullOrEmpty(this.aline2.bandedGridView.GetRowCellValue(rowhandle, this.aline2.bandedGridView.Columns["start"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.aline2.bandedGridView.GetRowCellValue(rowhandle, this.aline2.bandedGridView.Columns["end"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.aline2.bandedGridView.GetRowCellValue(rowhandle, this.aline2.bandedGridView.Columns["log_details"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.aline2.bandedGridView.GetRowCellValue(rowhandle, this.aline2.bandedGridView.Columns["involved_dept"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.aline2.bandedGridView.GetRowCellValue(rowhandle, this.aline2.bandedGridView.Columns["stat"]).ToString())
                                    ) || this.aline2.bandedGridView.DataRowCount == 0
                                   )
                                {
                                    validateA2 = true;
                                }


                            }


                        }
                        else
                        {
                            validateA2 = true;
                        }
                    }

                    if (this.tabPaneCreate.SelectedPage.Caption == bline1.category)
                    {
                        cd.Add(this.bline1);
                        if (string.IsNullOrEmpty(this.bline1.txttotaloutput.Text))
                            validateB1TO = true;

                        if (this.bline1.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < this.bline1.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = this.bline1.bandedGridView.GetRowHandle(i);
                                if (!(
                                    !string.IsNullOrEmpty(this.bline1.bandedGridView.GetRowCellValue(rowhandle, this.bline1.bandedGridView.Columns["start"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.bline1.bandedGridView.GetRowCellValue(rowhandle, this.bline1.bandedGridView.Columns["end"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.bline1.bandedGridView.GetRowCellValue(rowhandle, this.bline1.bandedGridView.Columns["log_details"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.bline1.bandedGridView.GetRowCellValue(rowhandle, this.bline1.bandedGridView.Columns["involved_dept"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.bline1.bandedGridView.GetRowCellValue(rowhandle, this.bline1.bandedGridView.Columns["stat"]).ToString())
                                    ) || this.bline1.bandedGridView.DataRowCount == 0
                                   )
                                {
                                    validateB1 = true;
                                }


                            }


                        }
                        else
                        {
                            validateB1 = true;
                        }
                    }

                    if (this.tabPaneCreate.SelectedPage.Caption == bline2.category)
                    {
                        cd.Add(this.bline2);
                        if (string.IsNullOrEmpty(this.bline2.txttotaloutput.Text))
                            validateB2TO = true;

                        if (this.bline2.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < this.bline2.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = this.bline2.bandedGridView.GetRowHandle(i);
                                if (!(
                                    !string.IsNullOrEmpty(this.bline2.bandedGridView.GetRowCellValue(rowhandle, this.bline2.bandedGridView.Columns["start"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.bline2.bandedGridView.GetRowCellValue(rowhandle, this.bline2.bandedGridView.Columns["end"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.bline2.bandedGridView.GetRowCellValue(rowhandle, this.bline2.bandedGridView.Columns["log_details"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.bline2.bandedGridView.GetRowCellValue(rowhandle, this.bline2.bandedGridView.Columns["involved_dept"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.bline2.bandedGridView.GetRowCellValue(rowhandle, this.bline2.bandedGridView.Columns["stat"]).ToString())
                                    ) || this.bline2.bandedGridView.DataRowCount == 0
                                   )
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
                }

                else if (GlobalVariable.branch == "Calaca")
                {
                    // The Calaca branch has only two lines. Both grids are committed before the
                    // selected one is checked, as in the Calamba branch.
                    this.clinea.gridControl.EmbeddedNavigator.Buttons.DoClick(this.clinea.gridControl.EmbeddedNavigator.Buttons.EndEdit);
                    this.clineb.gridControl.EmbeddedNavigator.Buttons.DoClick(this.clineb.gridControl.EmbeddedNavigator.Buttons.EndEdit);


                    // Checks the C line A grid and total output when its tab caption is the
                    // selected one, using the same five required columns.
                    if (this.tabPaneCreate.SelectedPage.Caption == clinea.category)
                    {
                        cd.Add(this.clinea);
                        if (string.IsNullOrEmpty(this.clinea.txttotaloutput.Text))
                            validateCATO = true;

                        if (this.clinea.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < this.clinea.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = this.clinea.bandedGridView.GetRowHandle(i);
                                if (!(
                                    !string.IsNullOrEmpty(this.clinea.bandedGridView.GetRowCellValue(rowhandle, this.clinea.bandedGridView.Columns["start"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.clinea.bandedGridView.GetRowCellValue(rowhandle, this.clinea.bandedGridView.Columns["end"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.clinea.bandedGridView.GetRowCellValue(rowhandle, this.clinea.bandedGridView.Columns["log_details"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.clinea.bandedGridView.GetRowCellValue(rowhandle, this.clinea.bandedGridView.Columns["involved_dept"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.clinea.bandedGridView.GetRowCellValue(rowhandle, this.clinea.bandedGridView.Columns["stat"]).ToString())
                                    ) || this.clinea.bandedGridView.DataRowCount == 0
                                   )
                                {
                                    validateCA = true;
                                }
                            }
                        }
                        else
                        {
                            validateCA = true;
                        }
                    }

                    // Checks the C line B grid and total output when its tab caption is the
                    // selected one.
                    if (this.tabPaneCreate.SelectedPage.Caption == clineb.category)
                    {
                        cd.Add(this.clineb);
                        if (string.IsNullOrEmpty(this.clineb.txttotaloutput.Text))
                            validateCBTO = true;

                        if (this.clineb.bandedGridView.DataRowCount > 0)
                        {
                            for (int i = 0; i < this.clineb.bandedGridView.DataRowCount; i++)
                            {
                                var rowhandle = this.clineb.bandedGridView.GetRowHandle(i);
                                if (!(
                                    !string.IsNullOrEmpty(this.clineb.bandedGridView.GetRowCellValue(rowhandle, this.clineb.bandedGridView.Columns["start"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.clineb.bandedGridView.GetRowCellValue(rowhandle, this.clineb.bandedGridView.Columns["end"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.clineb.bandedGridView.GetRowCellValue(rowhandle, this.clineb.bandedGridView.Columns["log_details"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.clineb.bandedGridView.GetRowCellValue(rowhandle, this.clineb.bandedGridView.Columns["involved_dept"]).ToString()) &&
                                    !string.IsNullOrEmpty(this.clineb.bandedGridView.GetRowCellValue(rowhandle, this.clineb.bandedGridView.Columns["stat"]).ToString())
                                    ) || this.clineb.bandedGridView.DataRowCount == 0
                                   )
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
                }

                // Error marks from an earlier click are removed first. Without this, a field that
                // has since been filled would still show the required mark.
                dxErrorProvider1.ClearErrors();

                // Any flag that is set, or an empty shift or shift miller box, stops the save. The
                // shift boxes are checked whatever the branch or tab, so both must be filled even
                // for a remarks-only save.
                if ((validateA1 == true || validateA1TO == true || validateA2 == true || validateA2TO == true
                    || validateB1 == true || validateB1TO == true || validateB2 == true || validateB2TO == true
                    || validateCA == true || validateCATO == true || validateCB == true || validateCBTO == true
                    || string.IsNullOrEmpty(this.comboBoxEditShift.Text))
                    || string.IsNullOrEmpty(this.comboBoxEditShiftMiller.Text))
                {
                    if (validateA1 == true)
                    {
                        dxErrorProvider1.SetError(this.aline1.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in A-Line-1!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    if (validateA2 == true)
                    {
                        dxErrorProvider1.SetError(this.aline2.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in A-Line-2!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    if (validateB1 == true)
                    {
                        dxErrorProvider1.SetError(this.bline1.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in B-Line-1!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    if (validateB2 == true)
                    {
                        dxErrorProvider1.SetError(this.bline2.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in B-Line-2!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    if (validateCA == true)
                    {
                        dxErrorProvider1.SetError(this.clinea.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in C-Line-A!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    if (validateCB == true)
                    {
                        dxErrorProvider1.SetError(this.clineb.gridControl, "This field is required!");
                        XtraMessageBox.Show("Incomplete information in C-Line-B!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // Total output problems only get an error mark on the text box, with no
                    // line-specific message. The user sees them through the general warning shown
                    // last.
                    if (validateA1TO == true)
                    {
                        dxErrorProvider1.SetError(this.aline1.txttotaloutput, "This field is required!");
                    }
                    if (validateA2TO == true)
                    {
                        dxErrorProvider1.SetError(this.aline2.txttotaloutput, "This field is required!");
                    }
                    if (validateB1TO == true)
                    {
                        dxErrorProvider1.SetError(this.bline1.txttotaloutput, "This field is required!");
                    }
                    if (validateB2TO == true)
                    {
                        dxErrorProvider1.SetError(this.bline2.txttotaloutput, "This field is required!");
                    }
                    if (validateCATO == true)
                    {
                        dxErrorProvider1.SetError(this.clinea.txttotaloutput, "This field is required!");
                    }
                    if (validateCBTO == true)
                    {
                        dxErrorProvider1.SetError(this.clineb.txttotaloutput, "This field is required!");
                    }
                    // The shift boxes are marked in the same way. The only message about them is
                    // the shared warning below.
                    if (string.IsNullOrEmpty(this.comboBoxEditShiftMiller.Text))
                    {
                        dxErrorProvider1.SetError(this.comboBoxEditShiftMiller, "This field is required!");
                    }
                    if (string.IsNullOrEmpty(this.comboBoxEditShift.Text))
                    {
                        dxErrorProvider1.SetError(this.comboBoxEditShift, "This field is required!");
                    }

                    // Shown once at the end of every failed validation, whatever the number of
                    // fields marked.
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    DialogResult dialog;
                    // The page shown in tabPaneFlour chooses the wording here. The same page test
                    // decides below whether rows are sent as remarks-only updates or as a full
                    // revision.
                    if (this.tabPaneFlour.SelectedPage == this.tabNavigationPageAck || this.tabPaneFlour.SelectedPage == this.tabNavigationPageNoted)
                    {
                        dialog = XtraMessageBox.Show("Are you sure you want to add remarks?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    else
                    {
                        dialog = XtraMessageBox.Show("Are you sure you want to revise?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }

                    // Choosing No ends the handler with nothing sent. The finally block still
                    // runs, with a null handle.
                    if (dialog == DialogResult.Yes)
                    {
                        // The panel is opened only after confirmation. Every awaited call from
                        // here on runs while it is shown.
                        handle = ShowProgressPanel();

                        foreach (var c in cd)
                        {
                            // Every id in c.id is deleted through the service before any row is
                            // written, in both the remarks path and the revise path. A refused
                            // delete ends in the catch.
                            foreach (var id in c.id)
                            {
                                // The delete calls are awaited one after another, in the order of
                                // c.id. If one fails, the later deletes and every write for the
                                // line are skipped.
                                response = (await GlobalVariable.httpclient().DeleteAsync("downtimelogs?id=" + id)).EnsureSuccessStatusCode();
                            }


                            // The same Noted or Acknowledged page test as the prompt above. On
                            // these pages, only the existing rows are rewritten, and one history
                            // entry is added per line.
                            if (this.tabPaneFlour.SelectedPage == this.tabNavigationPageNoted || this.tabPaneFlour.SelectedPage == this.tabNavigationPageAck)
                            {

                                // Every grid row is sent with a PUT. Rows in this path must
                                // already carry a numeric id. int.Parse on an empty or non-numeric
                                // id throws, and the catch then shows the error part way through
                                // the line.
                                for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                {

                                    var rowhandle = c.bandedGridView.GetRowHandle(i);
                                    DowntimeLog downtimeLog = new DowntimeLog();
                                    // The grid's id column is what ties each PUT to an existing
                                    // log record on the service side.
                                    downtimeLog.Id = int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString());
                                    downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                    downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                    // Optional numeric cells fall back to whatever a new
                                    // DowntimeLog already holds when empty. For example, an hrs
                                    // cell of 2 gives DurationHrs 2, and an empty cell leaves the
                                    // default untouched. Non-numeric text makes int.Parse throw.
                                    downtimeLog.DurationHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : downtimeLog.DurationHrs;
                                    downtimeLog.DurationMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : downtimeLog.DurationMins;
                                    downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                    downtimeLog.StdRefHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : downtimeLog.StdRefHrs;
                                    downtimeLog.StdRefMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : downtimeLog.StdRefMins;
                                    downtimeLog.ExcessHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) : downtimeLog.ExcessHrs;
                                    downtimeLog.ExcessMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) : downtimeLog.ExcessMins;
                                    // Only the time of day is kept from the parsed cell text. For
                                    // example, a cell reading 8:30 AM yields 08:30:00, and the
                                    // date part is dropped. Text that DateTime.Parse cannot read
                                    // throws.
                                    downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                    downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                    // Remarks are copied only when the cell has text. Otherwise
                                    // the model's own value is sent.
                                    downtimeLog.Remarks = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString()) ? c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["remarks"]).ToString() : downtimeLog.Remarks;
                                    downtimeLog.IsDeclined = downtimeLog.IsDeclined;

                                    (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();
                                }

                                // One history entry per line is posted after all its rows are
                                // updated. It is tied to GlobalVariable.dt_id and records the
                                // logged-in user as the one who added the remarks.
                                DowntimeHistory dth = new DowntimeHistory();
                                dth.DtId = GlobalVariable.dt_id;
                                dth.Branch = GlobalVariable.branch;
                                dth.Details = "Added Remarks";
                                dth.Tby = GlobalVariable.userlogin;

                                (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/history", dth)).EnsureSuccessStatusCode();

                            }
                            else
                            {

                                // Revise path: builds the downtime header from the form's shift
                                // boxes and this line's total output and total downtime boxes. The
                                // Id comes from GlobalVariable.dt_id, and the location and status
                                // are fixed texts.
                                Downtime downtime = new Downtime();
                                downtime.Id = GlobalVariable.dt_id;
                                downtime.Category = c.category;
                                downtime.Location = "Flour Packing";
                                // The shift boxes are shared by all lines. They were checked to be
                                // non-empty during validation.
                                downtime.Shift = this.comboBoxEditShift.Text;
                                downtime.ShiftMiller = this.comboBoxEditShiftMiller.Text;
                                downtime.TotalOutput = c.txttotaloutput.Text;
                                downtime.TotalDt = c.textEditTD.Text;
                                downtime.Status = "DT Revised";
                                downtime.Branch = GlobalVariable.branch;
                                downtime.CreatedBy = GlobalVariable.userlogin;

                                // The header is sent before any log row, because the reply
                                // supplies the id and logRefNo that the row writes need.
                                response = (await GlobalVariable.httpclient().PutAsJsonAsync("downtime/revise", downtime)).EnsureSuccessStatusCode();
                                // When the revise call does not return a success status, the log
                                // rows of this line are neither posted nor updated, and the
                                // failure is shown by the catch.
                                if (response.IsSuccessStatusCode)
                                {
                                    // The reply body is expected to be a JSON object.
                                    // JObject.Parse throws on an array or on non-JSON text, and
                                    // the catch then shows the error.
                                    string json = await response.Content.ReadAsStringAsync();
                                    JObject obj = JObject.Parse(json);

                                    // An empty JSON object means no row of this line is written,
                                    // with no message to the user.
                                    if (obj.Count > 0)
                                    {
                                        for (int i = 0; i < c.bandedGridView.DataRowCount; i++)
                                        {

                                            var rowhandle = c.bandedGridView.GetRowHandle(i);

                                            // The id cell decides between create and update. An
                                            // empty id means the row was added during this
                                            // revision and is posted as new. Any other value is
                                            // parsed and sent as an update of that log.
                                            if (string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["id"]).ToString()))
                                            {
                                                DowntimeLog downtimeLog = new DowntimeLog();
                                                downtimeLog.InvolvedDept = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["involved_dept"]).ToString();
                                                downtimeLog.LogDetails = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["log_details"]).ToString();
                                                // New rows are linked to the header through the id
                                                // returned by the revise call, not through
                                                // GlobalVariable.dt_id. A missing id key in the
                                                // reply makes this line throw.
                                                downtimeLog.DtId = int.Parse(obj["id"].ToString());
                                                downtimeLog.DurationHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["hrs"]).ToString()) : downtimeLog.DurationHrs;
                                                downtimeLog.DurationMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["mins"]).ToString()) : downtimeLog.DurationMins;
                                                downtimeLog.Stat = c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["stat"]).ToString();
                                                downtimeLog.StdRefHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_hrs"]).ToString()) : downtimeLog.StdRefHrs;
                                                downtimeLog.StdRefMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["std_ref_mins"]).ToString()) : downtimeLog.StdRefMins;
                                                downtimeLog.ExcessHrs = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_hrs"]).ToString()) : downtimeLog.ExcessHrs;
                                                downtimeLog.ExcessMins = !string.IsNullOrEmpty(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) ? int.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["excess_mins"]).ToString()) : downtimeLog.ExcessMins;
                                                // New rows take logRefNo from the revise reply.
                                                // Remarks are not copied for these rows.
                                                downtimeLog.LogRefNo = obj["logRefNo"].ToString();
                                                downtimeLog.TimeEnd = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["end"]).ToString()).TimeOfDay;
                                                downtimeLog.TimeStart = DateTime.Parse(c.bandedGridView.GetRowCellValue(rowhandle, c.bandedGridView.Columns["start"]).ToString()).TimeOfDay;
                                                (await GlobalVariable.httpclient().PostAsJsonAsync("downtime/logs", downtimeLog)).EnsureSuccessStatusCode();
                                            }
                                            else
                                            {
                                                // Existing rows are updated with all grid values,
                                                // including remarks. They also take the same
                                                // logRefNo from the reply as the new rows.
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
                                                // New and existing rows end with the same reference
                                                // number, the one the reply returned for this
                                                // revision.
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
                            
                        }

                        // Runs only after every line in cd has been sent without an exception. A
                        // failure jumps to the catch and leaves the form as it was.
                        clearall();

                        // After a remarks save, the matching list is reloaded and its bar button
                        // is clicked to show it again. This happens before the success message.
                        if (this.tabPaneFlour.SelectedPage == this.tabNavigationPageNoted)
                        {
                            retrieve_noted();

                            this.barButtonItemNoted.PerformClick();

                            XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // This test is separate from the Noted test above, but only one of the two
                        // can match, because the selected page has a single value. On a page other
                        // than Noted, Acknowledged or Revise, the form is cleared and no list is
                        // reloaded.
                        if (this.tabPaneFlour.SelectedPage == this.tabNavigationPageAck)
                        {
                            retrieve_acknowledged();

                            this.barButtonItemAcknowledge.PerformClick();

                            XtraMessageBox.Show("Remarks Added Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (this.tabPaneFlour.SelectedPage == this.tabNavigationPageRevise)
                        {
                            // A revision reloads the revised list and confirms success. There is
                            // no bar button click here.
                            retrieve_revised();
                            XtraMessageBox.Show("Revised Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is shown. This includes the stack trace and, for a
                // failed EnsureSuccessStatusCode, the HTTP status.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Always reached, whether or not the panel was opened. The handle is still null
                // when validation failed or the user declined.
                CloseProgressPanel(handle);
            }
        }
    }
}
