/*
 * Loads an existing downtime record into the entry area of the rwb_cwb form, either to add remarks
 * or for revision. It also moves the list grids between the mill data-line tabs and checks a newly
 * picked shift against existing records and drafts. The remark and revision paths share one shape:
 * they read the focused row's id from a list grid, fetch the header, fill and lock the shift
 * fields, select the tab of the header's mill and disable the other two, then fetch the logs into
 * that mill's grid. Both paths and the shift check reuse the form's response field, and the
 * caption of simpleButtonCreate serves as the mode that the shift check reads.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Drawing.Printing;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    partial class rwb_cwb
    {
        /// <summary>
        /// Opens the focused record of the Noted or Acknowledge list for remarks, with the stat
        /// text choosing the grid and the department filter. "Remarks Noted" reads gridViewForNoted
        /// and always filters on PROD. "Remarks Acknowledge" reads gridViewForAck and takes the
        /// department from that row's involved_dept cell. Any other text leaves the new GridView
        /// created below and an empty department.
        /// </summary>
        public async void addremarks(string stat)
        {
            // The overlay is shown before the try, so the finally block always has a handle to
            // close.
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                //retrieve existing data in the database
                string involved_dept = string.Empty;
                GridView gridView = new GridView();

                // Row 0 of the layout is fixed at 30 pixels and the create button is shown before
                // any request, so these changes stay even when the fetch below fails.
                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = true;

                if (stat == "Remarks Noted")
                {
                    gridView = gridViewForNoted;
                    involved_dept = "PROD";
                }
                if (stat == "Remarks Acknowledge")
                {
                    gridView = gridViewForAck;
                    // The department is read from the focused row and passed to the log fetch for
                    // the record's mill.
                    involved_dept = gridView.GetRowCellValue(gridView.FocusedRowHandle, "involved_dept").ToString();
                }
                // The focused row's id is appended as it is. If the request returns a failure
                // status, nothing below changes and only the overlay closes.
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + gridView.GetRowCellValue(gridView.FocusedRowHandle, gridView.Columns["id"]));

                if (response.IsSuccessStatusCode)
                {
                    splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                    // This caption contains neither "Creation" nor "Updating", so while it shows,
                    // the shift check in comboBoxEditShift_SelectedValueChanged skips both
                    // warnings.
                    simpleButtonCreate.Text = "Cancel Adding";
                    string jsons = await response.Content.ReadAsStringAsync();
                    // Set only after a successful header fetch, so a failed fetch leaves any
                    // earlier value of the global in place.
                    GlobalVariable.rwb_cwb = this;

                    JObject jsonObj = JObject.Parse(jsons);
                    // An empty object leaves the fields as they were. A non-empty one must carry
                    // logrefno, shift, shiftmiller, category, totaldt and id, because a missing
                    // key makes the indexer return null and the ToString call throw into the
                    // catch.
                    if (jsonObj.Count > 0)
                    {
                        labelControlRef.Text = jsonObj["logrefno"].ToString();
                        comboBoxEditShift.Text = jsonObj["shift"].ToString();
                        comboBoxEditShiftMiller.Text = jsonObj["shiftmiller"].ToString();
                        // Both shift fields are disabled after being filled, so the loaded
                        // record's shift and miller cannot be changed here.
                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;

                        // For a loaded record the main splitter shows only its first panel and the
                        // action splitter only its second.
                        splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;

                        //transfer data to the controls / gridview
                        //MillA
                        if (jsonObj["category"].ToString() == "Mill-A")
                        {
                            // The category must equal "Mill-A", "Mill-B" or "Mill-C" exactly. Any
                            // other value leaves the header fields filled but selects no tab and
                            // loads no grid. For a match, the other two tabs are disabled, which
                            // keeps the user on the loaded mill.
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillA;
                            tabNavigationPageCreateMillB.Enabled = false;
                            tabNavigationPageCreateMillC.Enabled = false;
                            milla.textEditTD.Text = jsonObj["totaldt"].ToString();
                            // Here the total-output box is only disabled; the revision path hides
                            // it instead.
                            milla.txttotaloutput.Enabled = false;
                            // This fetch passes both the header id and the department chosen
                            // above, while the revision path asks for logs by id alone.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + jsonObj["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                jsons = await response.Content.ReadAsStringAsync();
                                // The JSON array is turned into a DataTable and bound as it comes,
                                // replacing whatever rows the grid held.
                                milla.gridControl.DataSource = JsonConvert.DeserializeObject(jsons, typeof(DataTable));
                                milla.gridBandRemarks.Visible = true;
                                // With Append and Remove hidden, the grid's navigator offers no
                                // way to add or remove rows while remarks are entered.
                                milla.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                milla.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }

                        //MillB
                        if (jsonObj["category"].ToString() == "Mill-B")
                        {
                            // Same steps as Mill-A, aimed at millb and its tab.
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillB;
                            tabNavigationPageCreateMillA.Enabled = false;
                            tabNavigationPageCreateMillC.Enabled = false;
                            millb.textEditTD.Text = jsonObj["totaldt"].ToString();
                            millb.txttotaloutput.Enabled = false;
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + jsonObj["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                jsons = await response.Content.ReadAsStringAsync();
                                millb.gridControl.DataSource = JsonConvert.DeserializeObject(jsons, typeof(DataTable));
                                millb.gridBandRemarks.Visible = true;
                                millb.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                millb.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }

                        //MillC
                        if (jsonObj["category"].ToString() == "Mill-C")
                        {
                            // Same steps again for millc, with tabs A and B disabled.
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillC;
                            tabNavigationPageCreateMillA.Enabled = false;
                            tabNavigationPageCreateMillB.Enabled = false;
                            millc.textEditTD.Text = jsonObj["totaldt"].ToString();
                            millc.txttotaloutput.Enabled = false;
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + jsonObj["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                jsons = await response.Content.ReadAsStringAsync();
                                millc.gridControl.DataSource = JsonConvert.DeserializeObject(jsons, typeof(DataTable));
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
                // A parse error or missing key shows the full exception text, and controls changed
                // before the failure keep their new state.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including an early failure, so the overlay is always closed.
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Opens the focused record of the revision list for editing, step for step like addremarks
        /// with three differences. The id comes from gridViewForRevision. The logs are fetched by
        /// header id alone through downtimelogs/filter1, with no department filter. The status band
        /// is shown instead of the remarks band, and the navigator's append and remove buttons are
        /// left as they were.
        /// </summary>
        private async void barButtonItemRevise_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                //retrieve existing data in the database
                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = true;
                GridView gridView = gridViewForRevision;
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + gridView.GetRowCellValue(gridView.FocusedRowHandle, gridView.Columns["id"]));

                if (response.IsSuccessStatusCode)
                {
                    splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                    // "Cancel Revision" likewise contains neither "Creation" nor "Updating", so
                    // the shift check stays silent in this mode.
                    simpleButtonCreate.Text = "Cancel Revision";
                    string jsons = await response.Content.ReadAsStringAsync();
                    GlobalVariable.rwb_cwb = this;

                    JObject jsonObj = JObject.Parse(jsons);
                    if (jsonObj.Count > 0)
                    {
                        labelControlRef.Text = jsonObj["logrefno"].ToString();
                        comboBoxEditShift.Text = jsonObj["shift"].ToString();
                        comboBoxEditShiftMiller.Text = jsonObj["shiftmiller"].ToString();
                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;
                        splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;

                        //transfer data to the controls / gridview
                        //MillA
                        if (jsonObj["category"].ToString() == "Mill-A")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillA;
                            tabNavigationPageCreateMillB.Enabled = false;
                            tabNavigationPageCreateMillC.Enabled = false;
                            milla.textEditTD.Text = jsonObj["totaldt"].ToString();
                            // The total-output box is hidden here, whereas addremarks only
                            // disables it.
                            milla.txttotaloutput.Visible = false;
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + jsonObj["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                jsons = await response.Content.ReadAsStringAsync();
                                milla.gridControl.DataSource = JsonConvert.DeserializeObject(jsons, typeof(DataTable));
                                // The status band makes the status columns visible for the revised
                                // rows.
                                milla.gridBandStatus.Visible = true;
                            }
                        }

                        //MillB
                        if (jsonObj["category"].ToString() == "Mill-B")
                        {
                            // Same steps as Mill-A, aimed at millb and its tab.
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillB;
                            tabNavigationPageCreateMillA.Enabled = false;
                            tabNavigationPageCreateMillC.Enabled = false;
                            millb.textEditTD.Text = jsonObj["totaldt"].ToString();
                            millb.txttotaloutput.Visible = false;
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + jsonObj["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                jsons = await response.Content.ReadAsStringAsync();
                                millb.gridControl.DataSource = JsonConvert.DeserializeObject(jsons, typeof(DataTable));
                                millb.gridBandStatus.Visible = true;
                            }
                        }

                        //MillC
                        if (jsonObj["category"].ToString() == "Mill-C")
                        {
                            // Same steps again for millc, with tabs A and B disabled.
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateMillC;
                            tabNavigationPageCreateMillA.Enabled = false;
                            tabNavigationPageCreateMillB.Enabled = false;
                            millc.textEditTD.Text = jsonObj["totaldt"].ToString();
                            millc.txttotaloutput.Visible = false;
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + jsonObj["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                jsons = await response.Content.ReadAsStringAsync();
                                millc.gridControl.DataSource = JsonConvert.DeserializeObject(jsons, typeof(DataTable));
                                millc.gridBandStatus.Visible = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same handling as addremarks: the full exception text is shown and earlier
                // control changes remain.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Moves the shared list grids whenever the data-line mill tab changes. All three mill
        /// pages are emptied first, so at most one grid sits on the selected page afterwards, and
        /// their captions are reset to the plain mill names. The outer tabPaneMill page decides
        /// which grid and retrieve call are used. The same retrieve call runs for any mill page,
        /// and only the page that receives the grid differs. The outer checks are separate ifs, but
        /// the pane has one selected page, so at most one block runs.
        /// </summary>
        private void tabPaneDataLine_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            tabNavigationPageMillA.Controls.Clear();
            tabNavigationPageMillB.Controls.Clear();
            tabNavigationPageMillC.Controls.Clear();

            tabNavigationPageMillA.Caption = "Mill-A";
            tabNavigationPageMillB.Caption = "Mill-B";
            tabNavigationPageMillC.Caption = "Mill-C";
            //LIST
            if (tabPaneMill.SelectedPage == tabNavigationPageList)
            {
                if (tabPaneDataLine.SelectedPage == tabNavigationPageMillA)
                {
                    retrieve_list();
                    // Adding the grid to this page makes the page its parent; the Clear calls
                    // above already took it off whichever page held it before.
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

            //DRAFTS
            if (tabPaneMill.SelectedPage == tabNavigationPageDrafts)
            {
                // Every status tab except the list first refreshes its notice under its own label
                // ("Drafts", "Noted", "Acknowledged", "Reviewed", "Approved", "Revised"). It does
                // so even when no mill page is selected, in which case no rows are loaded.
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

            //FOR NOTED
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

            //FOR ACKNOWLEDGE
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

            //FOR REVIEW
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

            //FOR APPROVE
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

            // FOR REVISE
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
        /// Warns when the picked shift already has records in this branch for the RWB/CWB location,
        /// counting a success status from either lookup as a match. The record check warns in
        /// creation and updating modes, then stops. The draft check warns only in creation mode.
        /// The mode is read from simpleButtonCreate's caption, so a caption such as "Cancel Adding"
        /// passes both checks silently. A warning clears the shift text, so the user must pick a
        /// shift again.
        /// </summary>
        private async void comboBoxEditShift_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                //check existing transaction for the selected shift
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=RWB/CWB");

                // A success status is taken to mean a record exists for this shift; a not-found or
                // other failure status falls through to the draft check.
                if (response.IsSuccessStatusCode)
                {
                    if (simpleButtonCreate.Text.Contains("Creation") || simpleButtonCreate.Text.Contains("Updating"))
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Clearing the text and returning skips the draft lookup, so one pick
                        // produces at most one warning.
                        comboBoxEditShift.Text = "";
                        return;
                    }
                }

                //check drafts for the selected shift
                response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=RWB/CWB");

                // This check looks only for "Creation", so while the caption holds "Updating", a
                // shift that has drafts is kept.
                if (response.IsSuccessStatusCode)
                {
                    if (simpleButtonCreate.Text.Contains("Creation"))
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show("There's already pending drafts in this shift that needs to be submitted first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        comboBoxEditShift.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // A network or other error shows the exception text and leaves the picked shift in
                // place.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true and the container was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form's cleanup runs whether or not disposing is true.
            base.Dispose(disposing);
        }
    }
}
