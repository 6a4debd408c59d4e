/*
 * Loads revised downtime records for the Bran Packing location into a grid, moves one shared line
 * tab pane between status pages, and sets up one shared popup menu for each grid's row clicks.
 * Row-click handlers fetch the clicked record from the HTTP API by id, show only the menu items
 * that fit that grid, and open popupMenu1 on right click. Menu-item handlers store this form in
 * GlobalVariable.bp, disable the form and open a report or history window. The drafts modify
 * handler fills the create panel from a draft's per-line records. Every method except the
 * tab-change handler runs inside a progress panel that is closed in finally, and the handlers
 * share the form-level response field.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class bran_packing : DevExpress.XtraEditors.XtraForm
    {
         /// <summary>
         /// Fetches Revised records for the current branch, with the form's query string appended,
         /// then keeps only rows whose category equals the selected line tab's ControlName. For
         /// example, with the C-Line-1 tab selected, only rows with category "C-Line-1" reach
         /// gridControlForRevision. If nothing matches, the page shows the no-data image instead of
         /// the grid.
         /// </summary>
         public async void retrieve_revised()
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = this.ShowProgressPanel();
                retrieve_notif("Revised");
                // response is a form field that other handlers in this class also assign, so its
                // value is read right after each await.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Revised&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);

                // A failed status code leaves the grid and page unchanged and shows no message.
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    // Each JSON property becomes a column, so the "category" column used below
                    // must be present in the response.
                    DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                    // An empty result, or no selected line tab, goes to the else branch. With no
                    // tab selected, only the grid's data source is cleared.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // The query is deferred, so it is evaluated once for the count check and
                        // again by CopyToDataTable.
                        var row = dt.AsEnumerable().Where((x) => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        if (row.ToList().Count > 0)
                        {
                            // CopyToDataTable throws when the sequence is empty, which is why the
                            // count check comes first.
                            gridControlForRevision.DataSource = row.CopyToDataTable();
                            // The grid is attached only while the Revise status page is active. A
                            // control has a single parent, so adding it here moves it off any page
                            // it was on before.
                            if (tabPaneBran.SelectedPage == tabNavigationPageRevise) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForRevision);
                        }
                        else
                        {
                            gridControlForRevision.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageRevise)
                            {
                                // Clearing the page's controls lets the centered no-data image
                                // show; rows found later put the grid back.
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = global::Downtime_Logs_System.Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // Same no-data display as the no-match case above.
                        gridControlForRevision.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageRevise)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = global::Downtime_Logs_System.Properties.Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }

                }
            }
            catch(Exception ex)
            {
                // The full exception text, including the stack trace, is shown to the user.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
            

        }
        /// <summary>
        /// Runs whenever the top-level status tab changes and moves the shared tabPaneDataLine
        /// under the newly selected page.
        /// </summary>
        private void tabPaneBran_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            // Clearing the line selection first means the user has to pick a line again after each
            // status change.
            tabPaneDataLine.SelectedPage = null;
            if (e.Page == tabNavigationPageList)
            {
                // Adding the pane to another page's Controls takes it off its previous parent. The
                // List page also resets the three line captions and, unlike the status pages,
                // calls no retrieve_notif.
                tabNavigationPageList.Controls.Add(tabPaneDataLine);
                tabNavigationPageLine1.Caption = "Line-1";
                tabNavigationPageCLine1.Caption = "C-Line-1";
                tabNavigationPageCLine2.Caption = "C-Line-2";
            }
            if (e.Page == tabNavigationPageDrafts)
            {
                tabNavigationPageDrafts.Controls.Add(tabPaneDataLine);
                // Each status page passes its own status string to retrieve_notif.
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
        /// Handles a click on a drafts row by loading the draft by id and setting up the popup menu
        /// so that only Modify Drafts is visible.
        /// </summary>
        private async void gridViewForDrafts_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = this.ShowProgressPanel();
            try
            {
                GridView View = gridViewForDrafts;
                // Converting the selection count to bool is true for any non-zero count. With 0
                // selected rows nothing runs, but the progress panel still opens and closes.
                var valid = Convert.ToBoolean(View.SelectedRowsCount);
                if (valid)
                {
                    // clearall runs before the request, so it runs even when the request then
                    // fails.
                    clearall();
                    View.SelectRow(View.FocusedRowHandle);
                    // The id of the focused row is sent as the query parameter.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter1?id="
                          + View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]));
                    if (response.IsSuccessStatusCode)
                    {
                        // The raw draft JSON is kept in GlobalVariable.json rather than parsed
                        // here.
                        GlobalVariable.json = await response.Content.ReadAsStringAsync();
                        barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                        // The popup opens only on right click, but the menu visibility above is
                        // set on any click.
                        if (e.Button == MouseButtons.Right)
                            popupMenu1.ShowPopup(MousePosition);
                    }
                    else
                    {
                        // Shown only for a non-success HTTP status.
                        XtraMessageBox.Show("Drafts not Found!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception er)
            {
                XtraMessageBox.Show(er.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }

        }

        /// <summary>
        /// Opens the focused draft for editing. It queries the drafts by the row's shift plus
        /// branch and location, switches the layout to the create panel, and turns the create
        /// button into a cancel button. It then fills each line's totals and detail grid from the
        /// returned array.
        /// </summary>
        private async void barButtonItemModifyDrafts_ItemClick(object sender, ItemClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = this.ShowProgressPanel();
            try
            {
                GridView View = gridViewForDrafts;

                response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter2?shift="
                + View.GetRowCellValue(View.FocusedRowHandle, View.Columns["shift"])
                + "&branch=" + GlobalVariable.branch + "&location=Bran Packing");

                if (response.IsSuccessStatusCode)
                {
                    // Showing only Panel1 hides the other half of the split container while
                    // editing.
                    splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                    simpleButtonCreate.Text = "Cancel Updating";
                    simpleButtonCreate.ImageOptions.Image = global::Downtime_Logs_System.Properties.Resources.deletelist_16x16;
                    // The category picks the create tab. For example, "C-Line-2" selects
                    // tabNavigationPageCreateCLine2. Any other category leaves the current tab
                    // selected.
                    if (View.GetRowCellValue(View.FocusedRowHandle, View.Columns["category"]).ToString() == "Line-1")
                    {
                        tabPaneCreate.SelectedPage = tabNavigationPageCreateLine1;

                    }
                    if (View.GetRowCellValue(View.FocusedRowHandle, View.Columns["category"]).ToString() == "C-Line-1")
                    {
                        tabPaneCreate.SelectedPage = tabNavigationPageCreateCLine1;

                    }
                    if (View.GetRowCellValue(View.FocusedRowHandle, View.Columns["category"]).ToString() == "C-Line-2")
                    {
                        tabPaneCreate.SelectedPage = tabNavigationPageCreateCLine2;
                    }
                    var json = await response.Content.ReadAsStringAsync();
                    JArray result = JArray.Parse(json);
                    
                    // An empty array leaves the fields as they were, although the panel switch
                    // above has already happened.
                    if (result.Count > 0)
                    {
                        // The reference number and both shift fields come from the first element
                        // only.
                        labelControlRef.Text = result[0]["logrefno"].ToString();
                        comboBoxEditShift.Text = result[0]["shift"].ToString();
                        comboBoxEditShiftMiller.Text = result[0]["shiftmiller"].ToString();
                        // Each element is one line's record, matched by category to line1, cline1
                        // or cline2. For each match, a second request loads that record's detail
                        // rows by the element's id.
                        foreach (var item in result)
                        {
                            if (item["category"].ToString()=="Line-1")
                            {                               
                                line1.textEditTD.Text = item["totaldt"].ToString();
                                line1.txttotaloutput.Text = item["totaloutput"].ToString();
                                // This request overwrites response. If it fails, that line's grid
                                // keeps its old data and no message appears.
                                response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + item["id"].ToString());
                                if (response.IsSuccessStatusCode)
                                {
                                    json = await response.Content.ReadAsStringAsync();
                                    line1.gridControl.DataSource = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                                }
                            }
                            if (item["category"].ToString() == "C-Line-1")
                            {
                                cline1.textEditTD.Text = item["totaldt"].ToString();
                                cline1.txttotaloutput.Text = item["totaloutput"].ToString();
                                response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + item["id"].ToString());
                                if (response.IsSuccessStatusCode)
                                {
                                    json = await response.Content.ReadAsStringAsync();
                                    cline1.gridControl.DataSource = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                                }
                            }
                            if (item["category"].ToString() == "C-Line-2")
                            {
                                cline2.textEditTD.Text = item["totaldt"].ToString();
                                cline2.txttotaloutput.Text = item["totaloutput"].ToString();
                                response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + item["id"].ToString());
                                if (response.IsSuccessStatusCode)
                                {
                                    json = await response.Content.ReadAsStringAsync();
                                    cline2.gridControl.DataSource = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Handles a click on a row in the noted grid. It stores the row id in
        /// GlobalVariable.dt_id, fetches the record, and sets up the menu with Noted and Logs
        /// visible.
        /// </summary>
        private async void gridViewForNoted_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = this.ShowProgressPanel();
            try
            {
                GridView View = gridViewForNoted;
                var valid = Convert.ToBoolean(View.SelectedRowsCount);
                if (valid)
                {
                    clearall();
                    View.SelectRow(View.FocusedRowHandle);
                    // int.Parse throws if the id cell is not an integer. The catch below shows
                    // that error.
                    GlobalVariable.dt_id = int.Parse(View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id="
                          + View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]));
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        JObject result = JObject.Parse(json);
                        // Contains matches substrings, so any status text containing one of the
                        // three words qualifies. For any other status, no menu is set up and no
                        // message appears.
                        if (result["status"].ToString().Contains("Acknowledged") || result["status"].ToString().Contains("Revised") || result["status"].ToString().Contains("Created"))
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
                        // Appears only when the HTTP request fails, not when the status check
                        // above rejects the record.
                        XtraMessageBox.Show("Already Noted!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception er)
            {
                XtraMessageBox.Show(er.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Handles a click on a row in the general list grid. With no status check, it makes View
        /// and Logs the only visible menu items after a successful fetch.
        /// </summary>
        private async void gridViewList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = this.ShowProgressPanel();
            try
            {
                GridView View = gridViewList;
                var valid = Convert.ToBoolean(View.SelectedRowsCount);
                if (valid)
                {
                    clearall();
                    View.SelectRow(View.FocusedRowHandle);
                    // GlobalVariable.dt_id is set before the request, so it holds the new id even
                    // when the request fails.
                    GlobalVariable.dt_id = int.Parse(View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id="
                          + View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]));
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        JObject result = JObject.Parse(json);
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
                        XtraMessageBox.Show("Downtime Logs not found!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception er)
            {
                XtraMessageBox.Show(er.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Opens the log history window for Bran Packing. Show returns at once, so this form stays
        /// disabled after the method ends.
        /// </summary>
        private void barButtonItemLogs_ItemClick(object sender, ItemClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            handle = this.ShowProgressPanel();
            try
            {
                // GlobalVariable.bp holds this form so it is available once the form has been
                // disabled.
                GlobalVariable.bp = this;
                this.Enabled = false;
                log_history history = new log_history("Bran Packing");
                history.Show();
            }
            catch (Exception es)
            {
                XtraMessageBox.Show(es.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Opens a downtime_report for this form and location. Only the window caption differs from
        /// the Acknowledge, Review and Approve handlers.
        /// </summary>
        private void barButtonItemNoted_ItemClick(object sender, ItemClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            handle = this.ShowProgressPanel();
            try
            {
                GlobalVariable.bp = this;
                this.Enabled = false;
                // The report is shown modeless while this form stays disabled.
                downtime_report report = new downtime_report(this, "Bran Packing");
                report.Text = "Noted Downtime Logs Report";
                report.Show();
            }
            catch (Exception es)
            {
                XtraMessageBox.Show(es.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }

        private void barButtonItemAcknowledge_ItemClick(object sender, ItemClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            handle = this.ShowProgressPanel();
            try
            {
                GlobalVariable.bp = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "Bran Packing");
                report.Text = "Acknowledge Downtime Logs Report";
                report.Show();
            }
            catch (Exception es)
            {
                XtraMessageBox.Show(es.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }

        private void barButtonItemReview_ItemClick(object sender, ItemClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            handle = this.ShowProgressPanel();
            try
            {
                GlobalVariable.bp = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "Bran Packing");
                report.Text = "Review Downtime Logs Report";
                report.Show();
            }
            catch (Exception es)
            {
                XtraMessageBox.Show(es.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }

        private void barButtonItemApprove_ItemClick(object sender, ItemClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            handle = this.ShowProgressPanel();
            try
            {
                GlobalVariable.bp = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "Bran Packing");
                report.Text = "Approve Downtime Logs Report";
                report.Show();
            }
            catch (Exception es)
            {
                XtraMessageBox.Show(es.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Opens the same report type without setting a caption.
        /// </summary>
        private void barButtonItemView_ItemClick(object sender, ItemClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            handle = this.ShowProgressPanel();
            try
            {
                GlobalVariable.bp = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "Bran Packing");
                report.Show();
            }
            catch (Exception es)
            {
                XtraMessageBox.Show(es.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Handles a click on a row in the acknowledge grid. It mirrors the noted handler but
        /// leaves Acknowledge and Logs as the visible items.
        /// </summary>
        private async void gridViewForAck_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = this.ShowProgressPanel();
            try
            {
                GridView View = gridViewForAck;
                var valid = Convert.ToBoolean(View.SelectedRowsCount);
                if (valid)
                {
                    clearall();
                    View.SelectRow(View.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id="
                          + View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]));
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        JObject result = JObject.Parse(json);
                        // The same three status words as the noted handler are accepted, listed in
                        // a different order.
                        if (result["status"].ToString().Contains("Created") || result["status"].ToString().Contains("Acknowledged") || result["status"].ToString().Contains("Revised"))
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
                        // Appears only when the HTTP request fails, not when the status check
                        // rejects the record.
                        XtraMessageBox.Show("Already Acknowledged!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception er)
            {
                XtraMessageBox.Show(er.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close progress panel
                this.CloseProgressPanel(handle);
            }
        }
    }
}
