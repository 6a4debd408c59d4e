/*
 * Part of the mill form that loads the Revised downtime list for the chosen mill line, moves one
 * shared line tab pane between the status pages, and handles grid clicks. A grid click fetches the
 * clicked record and sets which items of the single shared popupMenu1 are visible, then shows the
 * menu on a right click. Menu items open log or report forms after storing this form in
 * GlobalVariable.mill and disabling it, and Modify on a draft fills the create editors for its
 * shift. Handlers share the response field and GlobalVariable.dt_id or GlobalVariable.json, wrap
 * their work in the progress panel closed in finally, and show any exception's full text in an
 * error box.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;


namespace Downtime_Logs_System
{
    public partial class mill : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Declared async void, so callers cannot await it and may run on before the grid is
        /// filled. It refreshes the Revised notification through retrieve_notif, then requests
        /// Revised Mill records for the current branch plus the extra query string held in the
        /// query field. It keeps only rows whose category text equals the ControlName of the
        /// selected line page. For example, if that name is "Mill-B", only "Mill-B" rows are kept.
        /// The result is bound to gridControlForRevision, or the page is cleared and shows the
        /// nodata image.
        /// </summary>
        public async void retrieve_revised()
        {
            // Declared outside the try so finally can reach it; it stays null if ShowProgressPanel
            // itself throws.
            IOverlaySplashScreenHandle loadingPanel = null;
            try
            {
                loadingPanel = ShowProgressPanel();
                retrieve_notif("Revised");
                // Overwrites the shared response field that the click handlers also use. The
                // relative URL is resolved against the client's base address.
                response = await GlobalVariable.httpclient().GetAsync(@"downtime?stat=Revised&location=Mill&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    // Newtonsoft builds the table from a JSON array of objects, one column per
                    // property; any other body shape throws and ends in the error box.
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    // The line page is null right after a status switch, because
                    // tabPaneMill_SelectedPageChanged resets it. In that case the else branch only
                    // unbinds the grid, since its inner null check skips the page changes.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // The query is deferred, so the filter runs again for the count and again
                        // for the copy.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        // Guards CopyToDataTable, which throws on an empty sequence.
                        if (row.ToList().Count > 0)
                        {
                            gridControlForRevision.DataSource = row.CopyToDataTable();
                            // The grid is placed on the line page only while the Revise status
                            // page is active; adding it moves it from any earlier parent.
                            if (tabPaneMill.SelectedPage == tabNavigationPageRevise) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForRevision);
                        }
                        else
                        {
                            // Rows came back but none match the selected line.
                            gridControlForRevision.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageRevise)
                            {
                                // Clearing removes the shared grid from the page so the nodata
                                // background image is visible.
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the server returned no rows or no line page is selected.
                        gridControlForRevision.DataSource = null;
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
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(loadingPanel);
            }
        }

        /// <summary>
        /// tabPaneDataLine is a single control; adding it to a status page moves it there from the
        /// page it sat on before. The line selection is reset first, so each status page opens with
        /// no line chosen until the user picks one. The List page restores the three plain line
        /// captions. Every other page instead passes its status word to retrieve_notif.
        /// </summary>
        private void tabPaneMill_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            // With no line page selected, a retrieve_revised call that runs now leaves the pages
            // untouched.
            tabPaneDataLine.SelectedPage = null;
            if (e.Page == tabNavigationPageList)
            {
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
        /// Handles a click on a draft row. It reloads that draft by id and keeps the reply in
        /// GlobalVariable.json. It then shows Modify as the only action, hiding the other seven
        /// items of the shared menu.
        /// </summary>
        private async void gridViewForDrafts_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            var loadingPanel = ShowProgressPanel();
            try
            {
                // Convert.ToBoolean on an int is true for any non-zero count: 0 selected rows
                // gives false and skips everything, while 1 or more gives true.
                var selected = Convert.ToBoolean(gridViewForDrafts.SelectedRowsCount);
                if (selected)
                {
                    clearall();
                    // Makes sure the focused row is part of the selection before its id is read.
                    gridViewForDrafts.SelectRow(gridViewForDrafts.FocusedRowHandle);
                    // The id cell value is appended through string concatenation, so a null cell
                    // gives an empty id parameter.
                    response = await GlobalVariable.httpclient().GetAsync(@"downtime/drafts/filter1?id=" + gridViewForDrafts.GetRowCellValue(gridViewForDrafts.FocusedRowHandle, gridViewForDrafts.Columns["id"]));
                    if (response.IsSuccessStatusCode)
                    {
                        // This is the only click handler here that stores the reply in a global;
                        // the others parse it locally.
                        GlobalVariable.json = await response.Content.ReadAsStringAsync();
                        // Drafts offer only Modify.
                        barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        // Visibilities change on any click, but the menu opens only on a right
                        // click, at the cursor's screen position.
                        if (e.Button == MouseButtons.Right)
                            popupMenu1.ShowPopup(MousePosition);
                    }
                    else
                    {
                        // Shown when the draft request returns a non-success status.
                        DevExpress.XtraEditors.XtraMessageBox.Show("Drafts not Found!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(loadingPanel);
            }
        }

        /// <summary>
        /// Loads a draft for editing. The draft is found by the focused row's shift, the branch and
        /// Mill, not by its id. On success it shows only Panel1 and turns the create button into a
        /// cancel button. It then selects the create tab that matches the row's category and fills
        /// each mill's editor from the returned records. Each record triggers a further request for
        /// its detail rows.
        /// </summary>
        private async void barButtonItemModifyDrafts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var loadingPanel = ShowProgressPanel();
            try
            {
                response = await GlobalVariable.httpclient().GetAsync(@"downtime/drafts/filter2?shift=" + gridViewForDrafts.GetRowCellValue(gridViewForDrafts.FocusedRowHandle, gridViewForDrafts.Columns["shift"]) + @"&branch=" + GlobalVariable.branch + @"&location=Mill");
                if (response.IsSuccessStatusCode)
                {
                    // Shows only the first panel of the split container, hiding the second.
                    splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                    simpleButtonCreate.Text = "Cancel Updating";
                    simpleButtonCreate.ImageOptions.Image = Downtime_Logs_System.Properties.Resources.deletelist_16x16;

                    // Three independent checks; a category other than Mill-A, Mill-B or Mill-C
                    // leaves the create tab as it was.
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
                    // JArray.Parse throws if the body is not a JSON array, which ends in the error
                    // box.
                    JArray JsonResArr = JArray.Parse(json);
                    if (JsonResArr.Count > 0)
                    {
                        // The reference number, shift and shift miller come only from the first
                        // record.
                        labelControlRef.Text = JsonResArr[0]["logrefno"].ToString();
                        comboBoxEditShift.Text = JsonResArr[0]["shift"].ToString();
                        comboBoxEditShiftMiller.Text = JsonResArr[0]["shiftmiller"].ToString();
                        // Records are handled one after another, each awaiting its own detail
                        // request. For example, records for Mill-A and Mill-C fill milla and millc
                        // and leave millb untouched. After the loop, json and response hold the
                        // last detail reply.
                        foreach (var jsonResp in JsonResArr)
                        {
                            if (jsonResp["category"].ToString() == "Mill-A")
                            {
                                milla.textEditTD.Text = jsonResp["totaldt"].ToString();
                                // A failed detail request is skipped without a message, leaving
                                // that mill's grid as it was while its total is already updated.
                                response = await GlobalVariable.httpclient().GetAsync(@"downtimelogs/drafts/filter1?id=" + jsonResp["id"].ToString());
                                if (response.IsSuccessStatusCode)
                                {
                                    json = await response.Content.ReadAsStringAsync();
                                    milla.gridControl.DataSource = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                                }
                            }
                            if (jsonResp["category"].ToString() == "Mill-B")
                            {
                                millb.textEditTD.Text = jsonResp["totaldt"].ToString();
                                response = await GlobalVariable.httpclient().GetAsync(@"downtimelogs/drafts/filter1?id=" + jsonResp["id"].ToString());
                                if (response.IsSuccessStatusCode)
                                {
                                    json = await response.Content.ReadAsStringAsync();
                                    millb.gridControl.DataSource = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                                }
                            }
                            if (jsonResp["category"].ToString() == "Mill-C")
                            {
                                millc.textEditTD.Text = jsonResp["totaldt"].ToString();
                                response = await GlobalVariable.httpclient().GetAsync(@"downtimelogs/drafts/filter1?id=" + jsonResp["id"].ToString());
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
                CloseProgressPanel(loadingPanel);
            }
        }

        /// <summary>
        /// Handles a click on a row of the Noted page. It stores the row id in GlobalVariable.dt_id
        /// and fetches the record. If the record's status qualifies, the menu offers only Noted and
        /// Logs.
        /// </summary>
        private async void gridViewForNoted_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            var loadingPanel = ShowProgressPanel();
            try
            {
                var selected = Convert.ToBoolean(gridViewForNoted.SelectedRowsCount);
                if (selected)
                {
                    clearall();
                    gridViewForNoted.SelectRow(gridViewForNoted.FocusedRowHandle);
                    // int.Parse throws on a non-integer id, which ends in the error box. dt_id is
                    // set before the request, so it changes even when the request fails.
                    GlobalVariable.dt_id = int.Parse(gridViewForNoted.GetRowCellValue(gridViewForNoted.FocusedRowHandle, gridViewForNoted.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync(@"downtime/filter1?id=" + gridViewForNoted.GetRowCellValue(gridViewForNoted.FocusedRowHandle, gridViewForNoted.Columns["id"]));
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        JObject dataJobj = JObject.Parse(json);
                        // Contains is a case-sensitive substring test. A status such as "Revised"
                        // qualifies, while "Noted" matches none of the three words, so the menu is
                        // neither changed nor shown and no message appears.
                        if (dataJobj["status"].ToString().Contains("Acknowledged") || dataJobj["status"].ToString().Contains("Revised") || dataJobj["status"].ToString().Contains("Created"))
                        {
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(MousePosition);
                        }
                    }
                    else
                    {
                        // Shown when the record request returns a non-success status.
                        DevExpress.XtraEditors.XtraMessageBox.Show("Already Noted!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(loadingPanel);
            }
        }

        /// <summary>
        /// Handles a click on the List page. The status is not checked, so any fetched record
        /// offers View and Logs.
        /// </summary>
        private async void gridViewList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            var loadingPanel = ShowProgressPanel();
            try
            {
                var selected = Convert.ToBoolean(gridViewList.SelectedRowsCount);
                if (selected)
                {
                    clearall();
                    gridViewList.SelectRow(gridViewList.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, gridViewList.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync(@"downtime/filter1?id=" + gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, gridViewList.Columns["id"]));
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        // Parsing still throws for a body that is not a JSON object, which ends in
                        // the error box before the menu is changed.
                        JObject dataJobj = JObject.Parse(json);
                        
                        barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        if (e.Button == MouseButtons.Right)
                            popupMenu1.ShowPopup(MousePosition);
                    }
                    else
                    {
                        // Shown when the record request returns a non-success status.
                        DevExpress.XtraEditors.XtraMessageBox.Show("Downtime Logs not found!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(loadingPanel);
            }
        }

        /// <summary>
        /// Opens the Mill log history window without blocking. GlobalVariable.mill gets this form,
        /// and the form is disabled and stays so until other code sets Enabled back. The progress
        /// panel only covers building and showing the window, because the method returns as soon as
        /// Show does.
        /// </summary>
        private void barButtonItemLogs_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle loadingPanel = null;
            loadingPanel = ShowProgressPanel();
            try
            {
                GlobalVariable.mill = this;
                Enabled = false;
                log_history log = new log_history("Mill");

                log.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(loadingPanel); }

        }

        /// <summary>
        /// Opens the downtime report for Mill with this form as owner argument, setting the window
        /// title for the Noted action. It shares the storing of GlobalVariable.mill and the
        /// disabling of this form with the other report actions.
        /// </summary>
        private void barButtonItemNoted_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle loadingPanel = null;
            loadingPanel = ShowProgressPanel();
            try
            {
                GlobalVariable.mill = this;
                Enabled = false;
                downtime_report report = new downtime_report(this, "Mill");
                report.Text = "Noted Downtime Logs Report";
                report.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(loadingPanel); }
        }

        /// <summary>
        /// Same steps as the Noted action; only the window title differs.
        /// </summary>
        private void barButtonItemAcknowledge_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle loadingPanel = null;
            loadingPanel = ShowProgressPanel();
            try
            {
                GlobalVariable.mill = this;
                Enabled = false;
                downtime_report report = new downtime_report(this, "Mill");
                report.Text = "Acknowledge Downtime Logs Report";
                report.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(loadingPanel); }
        }

        /// <summary>
        /// Same steps as the Noted action, with the Review title.
        /// </summary>
        private void barButtonItemReview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle loadingPanel = null;
            loadingPanel = ShowProgressPanel();
            try
            {
                GlobalVariable.mill = this;
                Enabled = false;
                downtime_report report = new downtime_report(this, "Mill");
                report.Text = "Review Downtime Logs Report";
                report.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(loadingPanel); }
        }

        /// <summary>
        /// Same steps as the Noted action, with the Approve title.
        /// </summary>
        private void barButtonItemApprove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle loadingPanel = null;
            loadingPanel = ShowProgressPanel();
            try
            {
                GlobalVariable.mill = this;
                Enabled = false;
                downtime_report report = new downtime_report(this, "Mill");
                report.Text = "Approve Downtime Logs Report";
                report.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(loadingPanel); }
        }

        /// <summary>
        /// Same steps as the other report actions, but it leaves the report window's title at its
        /// default.
        /// </summary>
        private void barButtonItemView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle loadingPanel = null;
            loadingPanel = ShowProgressPanel();
            try
            {
                GlobalVariable.mill = this;
                Enabled = false;
                downtime_report report = new downtime_report(this, "Mill");

                report.Show();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(loadingPanel); }
        }

        /// <summary>
        /// Handles a click on a row of the Acknowledged page. It mirrors the Noted handler: it
        /// stores the id in dt_id and fetches the record. When the status contains Created,
        /// Acknowledged or Revised, the menu offers only Acknowledge and Logs. The order of the
        /// three tests does not change the outcome.
        /// </summary>
        private async void gridViewForAck_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            var loadingPanel = ShowProgressPanel();
            try
            {
                var selected = Convert.ToBoolean(gridViewForAck.SelectedRowsCount);
                if (selected)
                {
                    clearall();
                    gridViewForAck.SelectRow(gridViewForAck.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(gridViewForAck.GetRowCellValue(gridViewForAck.FocusedRowHandle, gridViewForAck.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync(@"downtime/filter1?id=" + gridViewForAck.GetRowCellValue(gridViewForAck.FocusedRowHandle, gridViewForAck.Columns["id"]));
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        JObject dataJobj = JObject.Parse(json);
                        if (dataJobj["status"].ToString().Contains("Created") || dataJobj["status"].ToString().Contains("Acknowledged") || dataJobj["status"].ToString().Contains("Revised"))
                        {
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(MousePosition);
                        }
                    }
                    else
                    {
                        // Shown when the record request returns a non-success status; a record
                        // whose status matches none of the three words shows nothing.
                        DevExpress.XtraEditors.XtraMessageBox.Show("Already Acknowledged!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(loadingPanel);
            }
        }
    }
}
