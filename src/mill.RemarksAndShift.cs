/*
 * Loads an existing downtime log into the create panel so remarks can be added or a revision made,
 * rebuilds the list tab for the chosen status and mill line, and checks a newly chosen shift for
 * unfinished work. addremarks and the Revise click handler take the same path: they show a
 * progress panel, fetch the header record by the id in a status grid's focused row, and fill and
 * lock the reference and shift fields. They then select the matching mill tab, disable the other
 * two, and load that mill control's detail rows into its grid. Both write to the form's shared
 * response field and set GlobalVariable.mill to this form before reading the header.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace Downtime_Logs_System
{
    public partial class mill : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The stat argument picks the source grid and the department filter: "Remarks Noted" reads
        /// gridViewForNoted with the dept fixed to "PROD", and "Remarks Acknowledge" reads
        /// gridViewForAck with the dept taken from the focused row.
        /// </summary>
        public async void addremarks(string stat)
        {
            // The handle is closed in the finally block, so the panel goes away on success, on a
            // failed status code and after an exception alike.
            var handle = ShowProgressPanel();
            try
            {
                // Pins the first layout row at 30 pixels and shows the create button before any
                // request. These changes stay even when the header request fails.
                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = true;

                // Passed as the dept query value to downtimelogs/filter2. It stays empty when stat
                // matches neither known value.
                string involved_dept = string.Empty;

                DevExpress.XtraGrid.Views.Grid.GridView view = new DevExpress.XtraGrid.Views.Grid.GridView();

                if (stat == "Remarks Noted")
                {
                    view = gridViewForNoted;
                    involved_dept = "PROD";
                }

                if (stat == "Remarks Acknowledge")
                {
                    view = gridViewForAck;
                    // ToString on a null cell value throws NullReferenceException, which the catch
                    // below reports in a message box.
                    involved_dept = view.GetRowCellValue(view.FocusedRowHandle, "involved_dept").ToString();
                }

                // The null-conditional yields null when the id cell is empty, and string
                // concatenation turns that into nothing, so the request ends in "id=". The result
                // goes into the shared response field, which the detail request later overwrites.
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());

                if (response.IsSuccessStatusCode)
                {
                    // Sets the button to "Cancel Adding", which contains neither "Creation" nor
                    // "Updating". As a result, comboBoxEditShift_SelectedValueChanged raises no
                    // warning while in this mode.
                    splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
                    simpleButtonCreate.Text = "Cancel Adding";
                    var json = await response.Content.ReadAsStringAsync();

                    // Set before parsing, so any code that reads GlobalVariable.mill sees this
                    // form even if parsing then fails.
                    GlobalVariable.mill = this;
                    // JObject.Parse throws when the body is not a JSON object, for example an
                    // array. The catch below shows that exception.
                    JObject obj = JObject.Parse(json);

                    // An empty object such as {} skips all filling, but the panel and button
                    // changes above have already been applied.
                    if (obj.Count > 0)
                    {
                        // Indexing a missing key returns null, and the ToString that follows
                        // throws. The header must therefore carry logrefno, shift, shiftmiller,
                        // category, totaldt and id.
                        labelControlRef.Text = obj["logrefno"].ToString();
                        comboBoxEditShift.Text = obj["shift"].ToString();
                        comboBoxEditShiftMiller.Text = obj["shiftmiller"].ToString();

                        // The shift and miller values come from the stored log and are locked so
                        // they cannot differ from it.
                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;
                        splitContainerControlActions.PanelVisibility = SplitPanelVisibility.Panel2;

                        // The category must match "Mill-A", "Mill-B" or "Mill-C" exactly. Any
                        // other value fills the header fields but selects no tab and loads no
                        // rows.
                        if (obj["category"].ToString() == "Mill-A")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillA;
                            tabNavigationPageCreateMillB.Enabled = false;
                            tabNavigationPageCreateMillC.Enabled = false;

                            // Total downtime is copied as text. The output field is disabled here,
                            // whereas the Revise handler hides it instead.
                            milla.textEditTD.Text = obj["totaldt"].ToString();
                            milla.txttotaloutput.Enabled = false;

                            // Fetches detail rows by header id and department, so only that
                            // department's rows come back.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + obj["id"].ToString() +"&dept="+ involved_dept);

                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                // Newtonsoft builds the DataTable's columns from the properties of
                                // the JSON array's objects. The result replaces the grid's
                                // previous data source.
                                milla.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));

                                // Shows the remarks band and hides the navigator's append and
                                // remove buttons, so no rows can be added or deleted from the
                                // navigator in this mode.
                                milla.gridBandRemarks.Visible = true;
                                milla.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                milla.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }

                        // Same steps as the Mill-A branch, applied to millb and page B.
                        if (obj["category"].ToString() == "Mill-B")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillB;
                            tabNavigationPageCreateMillA.Enabled = false;
                            tabNavigationPageCreateMillC.Enabled = false;

                            millb.textEditTD.Text = obj["totaldt"].ToString();
                            millb.txttotaloutput.Enabled = false;

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + obj["id"].ToString()+"&dept="+involved_dept);

                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                millb.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));

                                millb.gridBandRemarks.Visible = true;
                                millb.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                millb.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }

                        // Same steps as the Mill-A branch, applied to millc and page C.
                        if (obj["category"].ToString() == "Mill-C")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillC;
                            tabNavigationPageCreateMillA.Enabled = false;
                            tabNavigationPageCreateMillB.Enabled = false;

                            millc.textEditTD.Text = obj["totaldt"].ToString();
                            millc.txttotaloutput.Enabled = false;

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + obj["id"].ToString() + "&dept=" + involved_dept);

                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                millc.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));

                                millc.gridBandRemarks.Visible = true;
                                millc.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                millc.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // ex.ToString includes the exception type and stack trace, not just the message.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }

        /// <summary>
        /// Follows the same path as addremarks, with these differences: the source is always
        /// gridViewForRevision and there is no department filter. The output field is hidden rather
        /// than disabled. Rows come from downtimelogs/filter1, and the status band is shown in
        /// place of the remarks band. The navigator buttons are left as they are.
        /// </summary>
        private async void barButtonItemRevise_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var handle = ShowProgressPanel();
            try
            {
                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = true;

                // An empty id cell produces a request ending in "id=", as in addremarks.
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + gridViewForRevision.GetRowCellValue(gridViewForRevision.FocusedRowHandle, gridViewForRevision.Columns["id"])?.ToString());

                if (response.IsSuccessStatusCode)
                {
                    splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
                    // "Cancel Revision" also contains neither "Creation" nor "Updating", so shift
                    // changes raise no warning in this mode.
                    simpleButtonCreate.Text = "Cancel Revision";
                    var json = await response.Content.ReadAsStringAsync();

                    GlobalVariable.mill = this;
                    JObject obj = JObject.Parse(json);

                    if (obj.Count > 0)
                    {
                        labelControlRef.Text = obj["logrefno"].ToString();
                        comboBoxEditShift.Text = obj["shift"].ToString();
                        comboBoxEditShiftMiller.Text = obj["shiftmiller"].ToString();

                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;
                        splitContainerControlActions.PanelVisibility = SplitPanelVisibility.Panel2;

                        if (obj["category"].ToString() == "Mill-A")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillA;
                            tabNavigationPageCreateMillB.Enabled = false;
                            tabNavigationPageCreateMillC.Enabled = false;

                            milla.textEditTD.Text = obj["totaldt"].ToString();
                            // Hidden here, whereas addremarks only disables it.
                            milla.txttotaloutput.Visible = false;

                            // Queries by header id alone, so rows for every department are loaded.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + obj["id"].ToString());

                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                milla.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));

                                // Only the status band is changed here. The remarks band's
                                // visibility is not set by this handler.
                                milla.gridBandStatus.Visible = true;
                            }
                        }

                        // Same steps as the Mill-A branch, applied to millb and page B.
                        if (obj["category"].ToString() == "Mill-B")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillB;
                            tabNavigationPageCreateMillA.Enabled = false;
                            tabNavigationPageCreateMillC.Enabled = false;

                            millb.textEditTD.Text = obj["totaldt"].ToString();
                            millb.txttotaloutput.Visible = false;

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + obj["id"].ToString());

                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                millb.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));

                                millb.gridBandStatus.Visible = true;
                            }
                        }

                        // Same steps as the Mill-A branch, applied to millc and page C.
                        if (obj["category"].ToString() == "Mill-C")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillC;
                            tabNavigationPageCreateMillA.Enabled = false;
                            tabNavigationPageCreateMillB.Enabled = false;

                            millc.textEditTD.Text = obj["totaldt"].ToString();
                            millc.txttotaloutput.Visible = false;

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + obj["id"].ToString());

                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                millc.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));

                                millc.gridBandStatus.Visible = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text, stack trace included.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }

        /// <summary>
        /// Each status tab owns one grid control, and tabPaneDataLine chooses which of the three
        /// line pages hosts it. A control has a single parent, so Controls.Add moves the grid.
        /// Clearing all three pages first removes whatever grid was shown before.
        /// </summary>
        private void tabPaneDataLine_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            tabNavigationPageMillA.Controls.Clear();
            tabNavigationPageMillB.Controls.Clear();
            tabNavigationPageMillC.Controls.Clear();

            // Captions are reset on every change, which undoes any caption set elsewhere.
            tabNavigationPageMillA.Caption = "Mill-A";
            tabNavigationPageMillB.Caption = "Mill-B";
            tabNavigationPageMillC.Caption = "Mill-C";

            // The outer tabPaneMill page decides which retrieve method runs and which grid is
            // used. The line page only decides where the grid is placed. For example, with List
            // selected and line Mill-B active, retrieve_list runs once and gridControlList moves
            // into the Mill-B page.
            if (tabPaneMill.SelectedPage == tabNavigationPageList)
            {
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillA)
                {
                    // None of these retrieve calls receives the line, so any per-line filtering
                    // must come from state they read themselves.
                    retrieve_list();
                    tabNavigationPageMillA.Controls.Add(gridControlList);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillB)
                {
                    retrieve_list();
                    tabNavigationPageMillB.Controls.Add(gridControlList);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillC)
                {
                    retrieve_list();
                    tabNavigationPageMillC.Controls.Add(gridControlList);
                }
            }

            // retrieve_notif runs before the line check, so it is called even when no line page
            // matches. The List branch above never calls it.
            if (tabPaneMill.SelectedPage == tabNavigationPageDrafts)
            {
                retrieve_notif("Drafts");
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillA)
                {
                    retrieve_drafts();
                    tabNavigationPageMillA.Controls.Add(gridControlForDrafts);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillB)
                {
                    retrieve_drafts();
                    tabNavigationPageMillB.Controls.Add(gridControlForDrafts);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillC)
                {
                    retrieve_drafts();
                    tabNavigationPageMillC.Controls.Add(gridControlForDrafts);
                }
            }

            // Noted status: retrieve_notif("Noted") runs, then retrieve_noted fills
            // gridControlForNoted for the active line page.
            if (tabPaneMill.SelectedPage == tabNavigationPageNoted)
            {
                retrieve_notif("Noted");
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillA)
                {
                    retrieve_noted();
                    tabNavigationPageMillA.Controls.Add(gridControlForNoted);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillB)
                {
                    retrieve_noted();
                    tabNavigationPageMillB.Controls.Add(gridControlForNoted);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillC)
                {
                    retrieve_noted();
                    tabNavigationPageMillC.Controls.Add(gridControlForNoted);
                }
            }

            // The notification key here is "Acknowledged", while addremarks compares against
            // "Remarks Acknowledge". The two strings are not the same.
            if (tabPaneMill.SelectedPage == tabNavigationPageAck)
            {
                retrieve_notif("Acknowledged");
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillA)
                {
                    retrieve_acknowledged();
                    tabNavigationPageMillA.Controls.Add(gridControlForAck);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillB)
                {
                    retrieve_acknowledged();
                    tabNavigationPageMillB.Controls.Add(gridControlForAck);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillC)
                {
                    retrieve_acknowledged();
                    tabNavigationPageMillC.Controls.Add(gridControlForAck);
                }
            }

            // Reviewed status: retrieve_notif("Reviewed") runs, then retrieve_reviewed fills
            // gridControlForReview for the active line page.
            if (tabPaneMill.SelectedPage == tabNavigationPageReview)
            {
                retrieve_notif("Reviewed");
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillA)
                {
                    retrieve_reviewed();
                    tabNavigationPageMillA.Controls.Add(gridControlForReview);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillB)
                {
                    retrieve_reviewed();
                    tabNavigationPageMillB.Controls.Add(gridControlForReview);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillC)
                {
                    retrieve_reviewed();
                    tabNavigationPageMillC.Controls.Add(gridControlForReview);
                }
            }

            // Approved status: retrieve_notif("Approved") runs, then retrieve_approved fills
            // gridControlForApprove for the active line page.
            if (tabPaneMill.SelectedPage == tabNavigationPageApprove)
            {
                retrieve_notif("Approved");
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillA)
                {
                    retrieve_approved();
                    tabNavigationPageMillA.Controls.Add(gridControlForApprove);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillB)
                {
                    retrieve_approved();
                    tabNavigationPageMillB.Controls.Add(gridControlForApprove);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillC)
                {
                    retrieve_approved();
                    tabNavigationPageMillC.Controls.Add(gridControlForApprove);
                }
            }

            // The revision grid placed here is the one the Revise click handler reads its focused
            // row from.
            if (tabPaneMill.SelectedPage == tabNavigationPageRevise)
            {
                retrieve_notif("Revised");
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillA)
                {
                    retrieve_revised();
                    tabNavigationPageMillA.Controls.Add(gridControlForRevision);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillB)
                {
                    retrieve_revised();
                    tabNavigationPageMillB.Controls.Add(gridControlForRevision);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillC)
                {
                    retrieve_revised();
                    tabNavigationPageMillC.Controls.Add(gridControlForRevision);
                }
            }
        }

        /// <summary>
        /// Runs two checks in order: first against existing logs for the shift, then against drafts
        /// for it. The shift and branch are concatenated into the query without encoding, and the
        /// location is always "Mill".
        /// </summary>
        private async void comboBoxEditShift_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // No progress panel is shown here, unlike the other handlers.
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=Mill");

                if (response.IsSuccessStatusCode)
                {
                    // The warning depends only on a success status code and the button text; the
                    // response body is never read. For example, a 2xx reply while the button text
                    // contains "Updating" clears the shift.
                    if (simpleButtonCreate.Text.Contains("Creation") || simpleButtonCreate.Text.Contains("Updating"))
                    {
                        XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Clearing the text rejects the chosen shift, and the drafts check below
                        // is skipped.
                        comboBoxEditShift.Text = "";
                        return;
                    }
                }

                // Runs only when the first check did not return early, whether its request
                // succeeded or not.
                response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=Mill");

                if (response.IsSuccessStatusCode)
                {
                    // Only "Creation" is checked here, so in a mode whose button text contains
                    // "Updating", existing drafts do not reject the shift.
                    if (simpleButtonCreate.Text.Contains("Creation"))
                    {
                        XtraMessageBox.Show("There's already pending drafts in this shift that needs to be submitted first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Unlike the first check, there is no return here, but nothing follows the
                        // clear anyway.
                        comboBoxEditShift.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown by either request or by reading the combo text ends up
                // here, and the shift text is left as chosen.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on an explicit dispose and only when it was
            // created. base.Dispose always runs, after that.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
