/*
 * Loads downtime records for the RWB/CWB location from a web API and shows them in the form's
 * grids, tab pages and right-click menu. Every network call goes through
 * GlobalVariable.httpclient() and stores its result in the form-level response field. Row-click
 * handlers read the focused row, query the API, and set which popup menu items are visible. They
 * also record the row in GlobalVariable.dt_id or GlobalVariable.json before a menu item opens a
 * report or log window. Those windows get this form through GlobalVariable.rwb_cwb and the
 * constructor, and each opening handler disables this form without re-enabling it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraSplashScreen;

namespace Downtime_Logs_System
{
    public partial class rwb_cwb : DevExpress.XtraEditors.XtraForm
    {

        /// <summary>
        /// Refreshes the grid on the Revise page. It calls retrieve_notif("Revised"), then fetches
        /// records with stat=Revised, this location, the current branch and the form's query string
        /// appended after "&amp;". It keeps only rows whose category matches the selected line
        /// page. Because it is async void, callers cannot await it, so all exceptions are handled
        /// inside.
        /// </summary>
        public async void retrieve_revised()
        {

            // Declared outside the try so the finally block can reach it; it stays null if
            // ShowProgressPanel itself throws.
            IOverlaySplashScreenHandle handle = null;

            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Revised");
                // response is a form field that the row-click and draft handlers also assign, so
                // its value after an await belongs to whichever request finished last.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Revised&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                // A non-success status skips every branch below: the grid keeps its previous data
                // and no message is shown.
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    // Newtonsoft's DataTable conversion expects a JSON array of objects and builds
                    // the columns from the properties of the records. An empty array yields zero
                    // rows and goes to the final else.
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0)
                    {
                        // SelectedPage is null right after tabPaneMill_SelectedPageChanged clears
                        // it, until a line tab is chosen again.
                        if (tabPaneDataLine.SelectedPage != null)
                        {
                            // The match is an exact, case-sensitive string comparison. For
                            // example, a row with category "Mill-B" is kept only when the selected
                            // line page's ControlName is "Mill-B".
                            var row = from r in dt.AsEnumerable()
                                      where r["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName
                                      select r;
                            // CopyToDataTable throws InvalidOperationException on an empty
                            // sequence, so the count is checked before it runs.
                            if (row.ToList().Count > 0)
                            {

                                gridControlForRevision.DataSource = row.CopyToDataTable();
                                // The grid is attached only while the Revise status page is
                                // showing. In WinForms, adding a control to a new parent removes
                                // it from the old one, so the single grid moves to whichever line
                                // page is current.
                                if (tabPaneMill.SelectedPage == tabNavigationPageRevise) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForRevision);
                            }
                            else
                            {
                                // Reached when the response has rows but none belong to the
                                // selected line.
                                this.gridControlForRevision.DataSource = null;
                                if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageRevise)
                                {
                                    // Clear removes every child control of the line page, not only
                                    // the grid's data. Rows found later put the grid back.
                                    tabPaneDataLine.SelectedPage.Controls.Clear();
                                    // The nodata image stays as the page background. Once the grid
                                    // is added back it covers the image.
                                    tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                    tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                }
                            }
                        }
                        else
                        {
                            // Reached when no line page is selected. Here only the data source is
                            // cleared.
                            this.gridControlForRevision.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageRevise)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        
                        // Reached when the API returns an empty array.
                        this.gridControlForRevision.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageRevise)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is shown and not rethrown, so the caller continues as if
                // the refresh ended.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after success, a non-success status, or an exception, so the overlay never
                // outlives the call.
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// One tabPaneDataLine instance is shared by all status pages. Each selection moves it into
        /// the new page via Controls.Add, which detaches it from the previous page. The handler
        /// then refreshes that status with retrieve_notif.
        /// </summary>
        private void tabPaneMill_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            // Cleared before the pane moves, so handlers that read SelectedPage see null until the
            // user picks a line again. With a null page, retrieve_revised only clears its grid's
            // data source.
            tabPaneDataLine.SelectedPage = null;

            // The conditions are separate ifs, but e.Page is a single page, so at most one branch
            // runs per change.
            if (e.Page == tabNavigationPageList)
            {
                // The List page calls no retrieve_notif. Instead it resets the three mill tab
                // captions to their plain names.
                tabNavigationPageList.Controls.Add(tabPaneDataLine);
                tabNavigationPageMillA.Caption = "Mill-A";
                tabNavigationPageMillB.Caption = "Mill-B";
                tabNavigationPageMillC.Caption = "Mill-C";

            }

            if (e.Page == tabNavigationPageDrafts)
            {
                tabNavigationPageDrafts.Controls.Add(tabPaneDataLine);
                retrieve_notif("Drafts");
            }

            if (e.Page == tabNavigationPageNoted)
            {
                tabNavigationPageNoted.Controls.Add(tabPaneDataLine);
                retrieve_notif("Noted");
            }

            if (e.Page == tabNavigationPageAck)
            {
                tabNavigationPageAck.Controls.Add(tabPaneDataLine);
                retrieve_notif("Acknowledged");
            }

            if (e.Page == tabNavigationPageReview)
            {
                tabNavigationPageReview.Controls.Add(tabPaneDataLine);
                retrieve_notif("Reviewed");
            }

            if (e.Page == tabNavigationPageApprove)
            {
                tabNavigationPageApprove.Controls.Add(tabPaneDataLine);
                retrieve_notif("Approved");
            }

            if (e.Page == tabNavigationPageRevise)
            {
                tabNavigationPageRevise.Controls.Add(tabPaneDataLine);
                retrieve_notif("Revised");
            }
        }

        /// <summary>
        /// Handles a click on a draft row. It fetches that draft by id and keeps the raw JSON in
        /// GlobalVariable.json, unlike the other row handlers, which set GlobalVariable.dt_id. It
        /// then shows only the Modify item in the popup menu.
        /// </summary>
        private async void gridViewForDrafts_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForDrafts;
                Boolean gridSelect;
                // Convert.ToBoolean on an int is true for any nonzero value. One selected row
                // gives true; zero gives false, and then nothing happens apart from the progress
                // panel opening and closing.
                gridSelect = Convert.ToBoolean(view.SelectedRowsCount);
                if (gridSelect == true)
                {
                    clearall();
                    // Marks the focused row as selected. The id below comes from the focused row,
                    // not from the selection set.
                    view.SelectRow(view.FocusedRowHandle);

                    // The ?. turns a missing id cell into an empty id parameter instead of
                    // throwing.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                    if (response.IsSuccessStatusCode)
                    {
                        GlobalVariable.json = await response.Content.ReadAsStringAsync();

                        barButtonItemModifyDrafts.Visibility = BarItemVisibility.Always;
                        barButtonItemNoted.Visibility = BarItemVisibility.Never;
                        barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                        barButtonItemReview.Visibility = BarItemVisibility.Never;
                        barButtonItemApprove.Visibility = BarItemVisibility.Never;
                        barButtonItemView.Visibility = BarItemVisibility.Never;
                        barButtonItemLogs.Visibility = BarItemVisibility.Never;
                        barButtonItemRevise.Visibility = BarItemVisibility.Never;
                        // Without braces, only ShowPopup depends on the right button. The
                        // visibility settings above run on every click, so the menu always
                        // reflects the stage of the last clicked row.
                        if (e.Button == System.Windows.Forms.MouseButtons.Right)
                            popupMenu1.ShowPopup(Control.MousePosition);
                    }
                    else
                    {
                        // Shown only when the request returns a non-success status.
                        XtraMessageBox.Show("Drafts not Found!",
                                       "",
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
        /// Opens the focused draft for editing. It fetches every draft for the focused row's shift,
        /// branch and location. It switches the layout to Panel1 with the create button reading
        /// "Cancel Updating", then fills each mill editor's total and log grid from the matching
        /// record.
        /// </summary>
        private async void barButtonItemModifyDrafts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                // Only the shift, branch and location narrow this request; the draft id is not
                // sent.
                response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter2?shift=" + gridViewForDrafts.GetRowCellValue(gridViewForDrafts.FocusedRowHandle, gridViewForDrafts.Columns["shift"])?.ToString() + "&branch=" + GlobalVariable.branch + "&location=RWB/CWB");
                if (response.IsSuccessStatusCode)
                {
                    // These layout changes happen before the body is parsed. If parsing later
                    // throws, the form is already in the updating layout.
                    splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
                    simpleButtonCreate.Text = "Cancel Updating";
                    simpleButtonCreate.ImageOptions.Image = Downtime_Logs_System.Properties.Resources.deletelist_16x16;
                    // The category cell is read without ?., so a missing value throws here and
                    // lands in the catch. Since the three checks are separate ifs, a category
                    // outside Mill-A/B/C leaves tabPaneCreate on its current page.
                    if (gridViewForDrafts.GetRowCellValue(gridViewForDrafts.FocusedRowHandle, gridViewForDrafts.Columns["category"]).ToString() == "Mill-A")
                    {
                        tabPaneCreate.SelectedPage = tabNavigationPageCreateMillA;
                    }
                    if (gridViewForDrafts.GetRowCellValue(gridViewForDrafts.FocusedRowHandle, gridViewForDrafts.Columns["category"]).ToString() == "Mill-B")
                    {
                        tabPaneCreate.SelectedPage = tabNavigationPageCreateMillB;
                    }
                    if (gridViewForDrafts.GetRowCellValue(gridViewForDrafts.FocusedRowHandle, gridViewForDrafts.Columns["category"]).ToString() == "Mill-C")
                    {
                        tabPaneCreate.SelectedPage = tabNavigationPageCreateMillC;
                    }
                    var json = await response.Content.ReadAsStringAsync();

                    // JArray.Parse throws if the body is not a JSON array; the catch below reports
                    // it.
                    JArray objects = JArray.Parse(json);

                    if (objects.Count > 0)
                    {

                        // Only the first record supplies the reference number, shift and shift
                        // miller. These fields from later records are not read.
                        labelControlRef.Text = objects[0]["logrefno"].ToString();
                        comboBoxEditShift.Text = objects[0]["shift"].ToString();
                        comboBoxEditShiftMiller.Text = objects[0]["shiftmiller"].ToString();

                        // The category picks the target editor: milla, millb or millc. For
                        // example, records [Mill-A id 5, Mill-C id 9] cause two log requests, and
                        // the Mill-B controls are not set. Two records with the same category
                        // leave the later one's values in place.
                        foreach (var data in objects)
                        {
                            if (data["category"].ToString() == "Mill-A")
                            {
                                milla.textEditTD.Text = data["totaldt"].ToString();

                                // Reuses the shared response and the local json variable. A failed
                                // log request leaves that mill's grid as it was, with no message.
                                response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + data["id"].ToString());
                                if (response.IsSuccessStatusCode)
                                {
                                    json = await response.Content.ReadAsStringAsync();
                                    milla.gridControl.DataSource = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                                }
                            }
                            if (data["category"].ToString() == "Mill-B")
                            {
                                millb.textEditTD.Text = data["totaldt"].ToString();

                                response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + data["id"].ToString());
                                if (response.IsSuccessStatusCode)
                                {
                                    json = await response.Content.ReadAsStringAsync();
                                    millb.gridControl.DataSource = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                                }
                            }
                            if (data["category"].ToString() == "Mill-C")
                            {
                                millc.textEditTD.Text = data["totaldt"].ToString();

                                response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + data["id"].ToString());
                                if (response.IsSuccessStatusCode)
                                {
                                    json = await response.Content.ReadAsStringAsync();
                                    millc.gridControl.DataSource = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                                }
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
        /// Handles a click on a row in the Noted list. It stores the row id in
        /// GlobalVariable.dt_id, fetches the record, and offers the Noted and Logs items only for
        /// certain statuses.
        /// </summary>
        private async void gridViewForNoted_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForNoted;
                Boolean gridSelect;
                gridSelect = Convert.ToBoolean(view.SelectedRowsCount);
                if (gridSelect == true)
                {
                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    // Int32.Parse throws on a missing or non-numeric id, and the catch reports it.
                    // dt_id is set before the request, so it changes even if the request fails.
                    GlobalVariable.dt_id = Int32.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        JObject status = JObject.Parse(json);
                        // Contains is a substring test, so any status text that includes one of
                        // the three words passes. For example, "Created" shows the menu. Any other
                        // status leaves the items with their previous visibility and opens no
                        // popup.
                        if (status["status"].ToString().Contains("Acknowledged") || status["status"].ToString().Contains("Revised") || status["status"].ToString().Contains("Created"))
                        {
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Always;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                            barButtonItemReview.Visibility = BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = BarItemVisibility.Never;
                            barButtonItemView.Visibility = BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = BarItemVisibility.Never;
                            if (e.Button == System.Windows.Forms.MouseButtons.Right)
                                popupMenu1.ShowPopup(Control.MousePosition);
                        }
                    }
                    else
                    {
                        // This warning appears only for a non-success response. A status that
                        // fails the check above shows nothing.
                        XtraMessageBox.Show("Already Noted!",
                                       "",
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
        /// Handles a click on a row in the main list. It sets GlobalVariable.dt_id and fetches the
        /// record, then shows only View and Logs whatever the status is.
        /// </summary>
        private async void gridViewList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewList;
                Boolean gridSelect;
                gridSelect = Convert.ToBoolean(view.SelectedRowsCount);
                if (gridSelect == true)
                {
                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    GlobalVariable.dt_id = Int32.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        // The parsed result decides nothing here, but parsing still runs, so a
                        // body that is not a JSON object lands in the catch before the menu
                        // changes.
                        JObject status = JObject.Parse(json);
                        barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                        barButtonItemNoted.Visibility = BarItemVisibility.Never;
                        barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                        barButtonItemReview.Visibility = BarItemVisibility.Never;
                        barButtonItemApprove.Visibility = BarItemVisibility.Never;
                        barButtonItemView.Visibility = BarItemVisibility.Always;
                        barButtonItemLogs.Visibility = BarItemVisibility.Always;
                        barButtonItemRevise.Visibility = BarItemVisibility.Never;
                        if (e.Button == System.Windows.Forms.MouseButtons.Right)
                            popupMenu1.ShowPopup(Control.MousePosition);
                    }
                    else
                    {
                        XtraMessageBox.Show("Downtime Logs not found!",
                                       "",
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
        /// Opens the log history window for this location. It publishes this form in
        /// GlobalVariable.rwb_cwb and disables it first.
        /// </summary>
        private void barButtonItemLogs_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;

            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.rwb_cwb = this;
                this.Enabled = false;
                log_history lh = new log_history("RWB/CWB");
                // Show is modeless and returns at once, so the finally block closes the progress
                // panel as soon as the window appears.
                lh.Show();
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
        /// Opens downtime_report for noting the record chosen by the last row click. It passes this
        /// form and the location, and only the window title differs from the other report handlers.
        /// </summary>
        private void barButtonItemNoted_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;

            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.rwb_cwb = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "RWB/CWB");
                report.Text = "Noted Downtime Logs Report";
                report.Show();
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
        /// Same flow as the Noted handler, with the acknowledge title on the report window.
        /// </summary>
        private void barButtonItemAcknowledge_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;

            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.rwb_cwb = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "RWB/CWB");
                report.Text = "Acknowledge Downtime Logs Report";
                report.Show();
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
        /// Same flow as the Noted handler, with the review title on the report window.
        /// </summary>
        private void barButtonItemReview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;

            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.rwb_cwb = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "RWB/CWB");
                report.Text = "Review Downtime Logs Report";
                report.Show();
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
        /// Same flow as the Noted handler, with the approve title on the report window.
        /// </summary>
        private void barButtonItemApprove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;

            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.rwb_cwb = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "RWB/CWB");
                report.Text = "Approve Downtime Logs Report";
                report.Show();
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
        /// Opens the report without setting Text, so the window keeps whatever title
        /// downtime_report gives itself.
        /// </summary>
        private void barButtonItemView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;

            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.rwb_cwb = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "RWB/CWB");
                report.Show();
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
        /// Handles a click on a row in the Acknowledge list. It follows the Noted row handler's
        /// flow, except that a matching status reveals the Acknowledge item instead of Noted.
        /// </summary>
        private async void gridViewForAck_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForAck;
                Boolean gridSelect;
                gridSelect = Convert.ToBoolean(view.SelectedRowsCount);
                if (gridSelect == true)
                {
                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    // As in the other row handlers, dt_id is set from the focused row before the
                    // request, and a non-integer id throws into the catch.
                    GlobalVariable.dt_id = Int32.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        JObject status = JObject.Parse(json);
                        if (status["status"].ToString().Contains("Created") || status["status"].ToString().Contains("Acknowledged") || status["status"].ToString().Contains("Revised"))
                        {
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Always;
                            barButtonItemReview.Visibility = BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = BarItemVisibility.Never;
                            barButtonItemView.Visibility = BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = BarItemVisibility.Never;
                            if (e.Button == System.Windows.Forms.MouseButtons.Right)
                                popupMenu1.ShowPopup(Control.MousePosition);
                        }
                    }
                    else
                    {
                        // Shown only when the request fails. A status outside Created,
                        // Acknowledged or Revised produces no message and no popup.
                        XtraMessageBox.Show("Already Acknowledged!",
                                       "",
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
    }
}
