/*
 * Loads an existing downtime log into the form's create panel so remarks or a revision can be
 * added, moves the shared list grids between the line tab pages, and checks a newly chosen shift
 * against existing records. `addremarks` and the revise handler follow the same path. Each shows a
 * progress overlay and fetches the log header from "downtime/filter1" using the focused row's id.
 * It then fills the reference, shift and miller fields and picks the Line-1, C-Line-1 or C-Line-2
 * tab from the header's category. Finally it loads that log's detail rows into the chosen tab's
 * grid. Both write the shared `response` field and set `GlobalVariable.bp` to this form. The tab
 * handler uses `tabPaneBran`'s page to pick a loader and grid, and `tabPaneDataLine`'s page to
 * pick where that grid goes.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using System.Drawing.Drawing2D;

namespace Downtime_Logs_System
{
    public partial class bran_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Opens a log for remarks. `stat` "Remarks Noted" reads the focused row of
        /// `gridViewForNoted` with department "PROD". "Remarks Acknowledge" reads `gridViewForAck`
        /// and takes the department from that row's "involved_dept" cell. Any exception is shown in
        /// a message box, and `finally` closes the overlay. Because the method is async void,
        /// callers cannot await it or see its failures.
        /// </summary>
        public async void addremarks(string stat)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();
            try {
                // Fixes the first row of `tableLayoutPanel1` at 30 pixels and shows
                // `simpleButtonCreate`, whose text is replaced below once the header loads.
                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = true;

                string involved_dept = string.Empty;

                // Only a placeholder. Each of the two `stat` branches replaces it with one of the
                // form's grid views.
                DevExpress.XtraGrid.Views.Grid.GridView view = new DevExpress.XtraGrid.Views.Grid.GridView();
                if (stat == "Remarks Noted")
                {
                    view = gridViewForNoted;
                    involved_dept = "PROD";
                }

                if (stat == "Remarks Acknowledge")
                {
                    view = gridViewForAck;
                    // `ToString` on a null cell throws. The catch block then reports it, and no
                    // request is sent.
                    involved_dept = view.GetRowCellValue(view.FocusedRowHandle, "involved_dept").ToString();
                }


                // The focused row's "id" cell is concatenated into the query. A null cell becomes
                // an empty string in the concatenation.
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]));
                if (response.IsSuccessStatusCode)
                {
                    // Changes made before this success check, such as the row height and button
                    // visibility, stay in place even when the request fails.
                    splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                    // The shift handler further down acts only when this text contains "Creation"
                    // or "Updating". "Cancel Adding" contains neither, so neither of its checks
                    // applies in this flow.
                    simpleButtonCreate.Text = "Cancel Adding";
                    string JSONresult;
                    JSONresult = await response.Content.ReadAsStringAsync();
                    // Stores this form instance in a global so code outside this form can reach
                    // it.
                    GlobalVariable.bp = this;
                    JObject jsonresult;
                    // `JObject.Parse` throws if the body is not a JSON object, for example an
                    // array. The exception lands in the catch block.
                    jsonresult = JObject.Parse(JSONresult);
                    // An empty object `{}` skips all field filling. The panels above have already
                    // been switched and the button relabelled.
                    if (jsonresult.Count != 0)
                    {
                        // The `JObject` indexer returns null for a missing key, so a header
                        // without "logrefno", "shift", "shiftmiller" or "category" throws on
                        // `ToString` and is reported by the catch block.
                        labelControlRef.Text = jsonresult["logrefno"].ToString();
                        comboBoxEditShift.Text = jsonresult["shift"].ToString();
                        comboBoxEditShiftMiller.Text = jsonresult["shiftmiller"].ToString();
                        // Locks both shift fields so the loaded log keeps the shift and miller
                        // values it was saved with.
                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;
                        splitContainerControlActions.PanelVisibility = SplitPanelVisibility.Panel2;

                        // The three category checks are independent `if` statements on exact
                        // strings. A category other than "Line-1", "C-Line-1" or "C-Line-2"
                        // selects no tab and loads no detail rows. Each branch selects its own
                        // page and disables the other two pages.
                        if (jsonresult["category"].ToString() == "Line-1")
                        {
                            this.tabPaneCreate.SelectedPage = this.tabNavigationPageCreateLine1;
                            tabNavigationPageCreateCLine1.Enabled = false;
                            tabNavigationPageCreateCLine2.Enabled = false;
                            this.line1.textEditTD.Text = jsonresult["totaldt"].ToString();
                            this.line1.txttotaloutput.Text = jsonresult["totaloutput"].ToString();
                            // Total output is shown but locked while remarks are added. The revise
                            // flow leaves it editable.
                            this.line1.txttotaloutput.Enabled = false;


                            // Detail rows are filtered by both the header's own "id" and the
                            // department chosen above. For example, the Noted flow requests
                            // "downtimelogs/filter2?id=<id>&dept=PROD". A failed status leaves the
                            // grid's previous data source in place.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + jsonresult["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                JSONresult = await response.Content.ReadAsStringAsync();
                                // The JSON array is turned into a `DataTable`, whose columns
                                // follow the JSON property names, and bound to the Line-1 grid.
                                line1.gridControl.DataSource = JsonConvert.DeserializeObject(JSONresult, typeof(DataTable));
                                // Shows the remarks band and hides the navigator's Append and
                                // Remove buttons, so rows can be annotated but not added or
                                // deleted from the navigator.
                                line1.gridBandRemarks.Visible = true;
                                line1.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                line1.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;

                            }
                        }

                        // Same steps as the Line-1 branch, applied to the `cline1` editor and the
                        // C-Line-1 page.
                        if (jsonresult["category"].ToString() == "C-Line-1")
                        {
                            this.tabPaneCreate.SelectedPage = this.tabNavigationPageCreateCLine1;
                            tabNavigationPageCreateLine1.Enabled = false;
                            tabNavigationPageCreateCLine2.Enabled = false;
                            this.cline1.textEditTD.Text = jsonresult["totaldt"].ToString();
                            this.cline1.txttotaloutput.Text = jsonresult["totaloutput"].ToString();
                            this.cline1.txttotaloutput.Enabled = false;

                            // Uses the same id and department filter as the Line-1 request.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + jsonresult["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                JSONresult = await response.Content.ReadAsStringAsync();
                                cline1.gridControl.DataSource = JsonConvert.DeserializeObject(JSONresult, typeof(DataTable));
                                cline1.gridBandRemarks.Visible = true;
                                cline1.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                cline1.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }

                        // Same steps again for the `cline2` editor and the C-Line-2 page.
                        if (jsonresult["category"].ToString() == "C-Line-2")
                        {
                            this.tabPaneCreate.SelectedPage = this.tabNavigationPageCreateCLine2;
                            tabNavigationPageCreateLine1.Enabled = false;
                            tabNavigationPageCreateCLine1.Enabled = false;
                            this.cline2.textEditTD.Text = jsonresult["totaldt"].ToString();
                            this.cline2.txttotaloutput.Text = jsonresult["totaloutput"].ToString();
                            this.cline2.txttotaloutput.Enabled = false;

                            // Uses the same id and department filter as the other two lines.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + jsonresult["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                JSONresult = await response.Content.ReadAsStringAsync();
                                cline2.gridControl.DataSource = JsonConvert.DeserializeObject(JSONresult, typeof(DataTable));
                                cline2.gridBandRemarks.Visible = true;
                                cline2.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                cline2.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows `ex.ToString()`, so the message box includes the exception type and stack
                // trace as well as the message.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success, failure and early exit alike, so the overlay opened at the
                // start is always closed.
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// Opens the focused row of `gridViewForRevision` for revision. It mirrors `addremarks`,
        /// with four differences. The button reads "Cancel Revision". Detail rows come from
        /// "downtimelogs/filter1" by id alone, with no department filter. The status band is shown
        /// instead of the remarks band. Total output and the navigator buttons are left as they
        /// are.
        /// </summary>
        private async void barButtonItemRevise_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();
            try
            {
                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = true;
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForRevision;
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]));
                if (response.IsSuccessStatusCode)
                {
                    splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                    // Contains neither "Creation" nor "Updating", so the shift handler's checks do
                    // not apply during a revision.
                    simpleButtonCreate.Text = "Cancel Revision";
                    string JSONresult;
                    JSONresult = await response.Content.ReadAsStringAsync();
                    GlobalVariable.bp = this;
                    JObject jsonresult;
                    jsonresult = JObject.Parse(JSONresult);
                    // As in `addremarks`, an empty header object leaves the fields unfilled after
                    // the panels have switched.
                    if (jsonresult.Count != 0)
                    {
                        labelControlRef.Text = jsonresult["logrefno"].ToString();
                        comboBoxEditShift.Text = jsonresult["shift"].ToString();
                        comboBoxEditShiftMiller.Text = jsonresult["shiftmiller"].ToString();
                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;
                        splitContainerControlActions.PanelVisibility = SplitPanelVisibility.Panel2;

                        // Same exact-string category matching as in `addremarks`. An unmatched
                        // category leaves all three create pages enabled and no grid loaded.
                        if (jsonresult["category"].ToString() == "Line-1")
                        {
                            this.tabPaneCreate.SelectedPage = this.tabNavigationPageCreateLine1;
                            tabNavigationPageCreateCLine1.Enabled = false;
                            tabNavigationPageCreateCLine2.Enabled = false;
                            this.line1.textEditTD.Text = jsonresult["totaldt"].ToString();
                            this.line1.txttotaloutput.Text = jsonresult["totaloutput"].ToString();

                            // Requests every detail row of the log, with no department in the
                            // query, so a revision works on the whole log.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + jsonresult["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                JSONresult = await response.Content.ReadAsStringAsync();
                                line1.gridControl.DataSource = JsonConvert.DeserializeObject(JSONresult, typeof(DataTable));
                                // Shows the status band rather than the remarks band used by
                                // `addremarks`.
                                line1.gridBandStatus.Visible = true;
                            }
                        }

                        if (jsonresult["category"].ToString() == "C-Line-1")
                        {
                            this.tabPaneCreate.SelectedPage = this.tabNavigationPageCreateCLine1;
                            tabNavigationPageCreateLine1.Enabled = false;
                            tabNavigationPageCreateCLine2.Enabled = false;
                            this.cline1.textEditTD.Text = jsonresult["totaldt"].ToString();
                            this.cline1.txttotaloutput.Text = jsonresult["totaloutput"].ToString();

                            // Same id-only request for the C-Line-1 page.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + jsonresult["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                JSONresult = await response.Content.ReadAsStringAsync();
                                cline1.gridControl.DataSource = JsonConvert.DeserializeObject(JSONresult, typeof(DataTable));
                                cline1.gridBandStatus.Visible = true;
                            }
                        }

                        if (jsonresult["category"].ToString() == "C-Line-2")
                        {
                            this.tabPaneCreate.SelectedPage = this.tabNavigationPageCreateCLine2;
                            tabNavigationPageCreateLine1.Enabled = false;
                            tabNavigationPageCreateCLine1.Enabled = false;
                            this.cline2.textEditTD.Text = jsonresult["totaldt"].ToString();
                            this.cline2.txttotaloutput.Text = jsonresult["totaloutput"].ToString();

                            // Same id-only request for the C-Line-2 page.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + jsonresult["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                JSONresult = await response.Content.ReadAsStringAsync();
                                cline2.gridControl.DataSource = JsonConvert.DeserializeObject(JSONresult, typeof(DataTable));

                                cline2.gridBandStatus.Visible = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Runs whenever the line tab changes. It empties all three line pages and restores their
        /// captions. Then, based on the outer `tabPaneBran` page, it calls `retrieve_notif` with a
        /// status word (except on the List page) and the matching `retrieve_*` loader, and places
        /// that page's single shared grid on the selected line page. For example, Noted plus
        /// C-Line-1 calls `retrieve_notif("Noted")` and `retrieve_noted()`, then adds
        /// `gridControlForNoted` to `tabNavigationPageCLine1`. If the outer page matches none of
        /// the seven checks, all three line pages are left empty.
        /// </summary>
        private void tabPaneDataLine_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            // Clears all three pages first so that no page keeps a grid from an earlier selection.
            // `Controls.Clear` removes child controls without disposing them, so the same grid
            // instances can be added again below.
            this.tabNavigationPageLine1.Controls.Clear();
            this.tabNavigationPageCLine1.Controls.Clear();
            this.tabNavigationPageCLine2.Controls.Clear();

            // Captions are reset to the fixed line names on every tab change, before any loader
            // runs.
            this.tabNavigationPageLine1.Caption = "Line-1";
            this.tabNavigationPageCLine1.Caption = "C-Line-1";
            this.tabNavigationPageCLine2.Caption = "C-Line-2";

            // The List page is the only branch that does not call `retrieve_notif`.
            if (tabPaneBran.SelectedPage == tabNavigationPageList)
            {
                if (tabPaneDataLine.SelectedPage == tabNavigationPageLine1)
                {
                    retrieve_list();
                    // A WinForms control has only one parent, so this add places the single
                    // `gridControlList` on the chosen line page.
                    this.tabNavigationPageLine1.Controls.Add(this.gridControlList);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine1)
                {
                    retrieve_list();
                    this.tabNavigationPageCLine1.Controls.Add(this.gridControlList);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine2)
                {
                    retrieve_list();
                    this.tabNavigationPageCLine2.Controls.Add(this.gridControlList);
                }
            }

            if (tabPaneBran.SelectedPage == tabNavigationPageDrafts)
            {
                // `retrieve_notif` is called once, before the line is checked. The data loader is
                // then called inside whichever line branch matches.
                retrieve_notif("Drafts");
                if (tabPaneDataLine.SelectedPage == tabNavigationPageLine1)
                {
                    retrieve_drafts();
                    this.tabNavigationPageLine1.Controls.Add(this.gridControlForDrafts);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine1)
                {
                    retrieve_drafts();
                    this.tabNavigationPageCLine1.Controls.Add(this.gridControlForDrafts);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine2)
                {
                    retrieve_drafts();
                    this.tabNavigationPageCLine2.Controls.Add(this.gridControlForDrafts);
                }
            }

            if (tabPaneBran.SelectedPage == tabNavigationPageNoted)
            {
                retrieve_notif("Noted");
                if (tabPaneDataLine.SelectedPage == tabNavigationPageLine1)
                {
                    retrieve_noted();
                    this.tabNavigationPageLine1.Controls.Add(this.gridControlForNoted);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine1)
                {
                    retrieve_noted();
                    this.tabNavigationPageCLine1.Controls.Add(this.gridControlForNoted);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine2)
                {
                    retrieve_noted();
                    this.tabNavigationPageCLine2.Controls.Add(this.gridControlForNoted);
                }
            }

            if (tabPaneBran.SelectedPage == tabNavigationPageAck)
            {
                // Same pattern with the status word "Acknowledged" and `gridControlForAck`.
                retrieve_notif("Acknowledged");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageLine1)
                {
                    retrieve_acknowledged();
                    this.tabNavigationPageLine1.Controls.Add(this.gridControlForAck);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine1)
                {
                    retrieve_acknowledged();
                    this.tabNavigationPageCLine1.Controls.Add(this.gridControlForAck);
                }
                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine2)
                {
                    retrieve_acknowledged();
                    this.tabNavigationPageCLine2.Controls.Add(this.gridControlForAck);
                }
            }

            if (tabPaneBran.SelectedPage == tabNavigationPageReview)
            {
                // Same pattern with "Reviewed" and `gridControlForReview`.
                retrieve_notif("Reviewed");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageLine1)
                {
                    retrieve_reviewed();
                    this.tabNavigationPageLine1.Controls.Add(this.gridControlForReview);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine1)
                {
                    retrieve_reviewed();
                    this.tabNavigationPageCLine1.Controls.Add(this.gridControlForReview);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine2)
                {
                    retrieve_reviewed();
                    this.tabNavigationPageCLine2.Controls.Add(this.gridControlForReview);
                }

            }

            if (tabPaneBran.SelectedPage == tabNavigationPageApprove)
            {
                // Same pattern with "Approved" and `gridControlForApprove`.
                retrieve_notif("Approved");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageLine1)
                {
                    retrieve_approved();
                    this.tabNavigationPageLine1.Controls.Add(this.gridControlForApprove);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine1)
                {
                    retrieve_approved();
                    this.tabNavigationPageCLine1.Controls.Add(this.gridControlForApprove);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine2)
                {
                    retrieve_approved();
                    this.tabNavigationPageCLine2.Controls.Add(this.gridControlForApprove);
                }
            }

            if (tabPaneBran.SelectedPage == tabNavigationPageRevise)
            {
                // Same pattern with "Revised" and `gridControlForRevision`, the grid that
                // `barButtonItemRevise_ItemClick` reads its focused row from.
                retrieve_notif("Revised");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageLine1)
                {
                    retrieve_revised();
                    this.tabNavigationPageLine1.Controls.Add(this.gridControlForRevision);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine1)
                {
                    retrieve_revised();
                    this.tabNavigationPageCLine1.Controls.Add(this.gridControlForRevision);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLine2)
                {
                    retrieve_revised();
                    this.tabNavigationPageCLine2.Controls.Add(this.gridControlForRevision);
                }
            }

        }
        /// <summary>
        /// Stops a second log for the same shift at the same branch's Bran Packing location. Any
        /// success status from these endpoints counts as an existing record; the body is never
        /// read. A failed request is shown in a message box.
        /// </summary>
        private async void comboBoxEditShift_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The shift text and branch are concatenated into the query unencoded. The
                // location is fixed to "Bran Packing".
                this.response = await GlobalVariable.httpclient().GetAsync("downtime/filter2?shift=" + this.comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=Bran Packing");
                // This pending-transaction check applies only while the button text contains
                // "Creation" or "Updating". If it fires, it clears the shift and skips the drafts
                // check.
                if (this.response.IsSuccessStatusCode && (this.simpleButtonCreate.Text.Contains("Creation") || this.simpleButtonCreate.Text.Contains("Updating")))
                {
                    XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.comboBoxEditShift.Text = "";
                    return;
                }
                // The drafts check runs only when the pending check above did not return. It
                // applies only while the button text contains "Creation", so an "Updating" flow is
                // not stopped by existing drafts.
                this.response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter2?shift=" + this.comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=Bran Packing");
                if (this.response.IsSuccessStatusCode && this.simpleButtonCreate.Text.Contains("Creation"))
                {
                    XtraMessageBox.Show("There's already pending drafts in this shift that needs to be submitted first!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Clearing the shift makes the user pick another one before continuing. Unlike
                    // the pending check, this branch does not return early, but nothing follows
                    // it.
                    this.comboBoxEditShift.Text = "";
                }
            }
            catch (Exception ex)
            {
                // Request failures, such as an unreachable server, reach this handler. A
                // non-success status does not, because it simply fails both checks.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Standard form disposal. It disposes the designer's `components` container when it
        /// exists, and `base.Dispose` then releases the form and the controls it currently holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
