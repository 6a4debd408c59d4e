/*
 * Drives the silo downtime form's tab pages. When a tab is selected, the handler clears that page
 * and starts two requests: one for the tab caption's count and one for the tab's list. Both are
 * async void methods that run without being awaited. The list methods fetch downtime rows for the
 * Silo location, the current branch and the shared query string, and load them into a DataTable.
 * They then either bind the rows to the page's grid or show a no-data image, and for the approve
 * tab the rows are filtered by branch and access right. Clicking a draft row loads that draft and
 * offers a context menu; its Modify Drafts item fills the editing panel from the draft's shift.
 * Every request assigns the shared response field, and each method except the tab handler shows a
 * progress panel, closes it in finally and shows any exception text in a message box.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Downtime_Logs_System.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraGrid.Views.Grid;
using static Downtime_Logs_System.GlobalVariable;
using DevExpress.XtraSplashScreen;
using System.Net.Http.Headers;

namespace Downtime_Logs_System
{
    public partial class silo : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Fills the review tab with every row the server returns for status Reviewed, with no
        /// further filtering. A non-success status leaves the grid and page as they were. Because
        /// the method is async void, callers cannot await it or see its failures, so they are
        /// reported here instead.
        /// </summary>
        public async void retrieve_reviewed()
        {
            // Declared outside the try so that the finally block can reach it.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // Started without awaiting, so the caption request runs alongside the list request
                // below. retrieve_notif opens its own progress panel while it runs.
                retrieve_notif("Reviewed");
                // branch and query are concatenated into the URL as they stand, after the fixed
                // status and location.
                response = await httpclient().GetAsync("downtime?stat=Reviewed&location=Silo" + "&branch=" + branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // Json.NET's DataTable converter expects a JSON array of objects and builds
                    // one column per property.
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        // CopyToDataTable throws InvalidOperationException on a sequence with no
                        // rows, so the grid is bound only after the count is known to be positive.
                        if (row.ToList().Count > 0)
                        {
                            // CopyToDataTable builds a new table from the rows. Adding the grid
                            // back to the page restores it after the Controls.Clear done by the
                            // tab handler.
                            gridControlForReview.DataSource = row.CopyToDataTable();
                            tabNavigationPageReview.Controls.Add(gridControlForReview);
                        }
                        else
                        {
                            gridControlForReview.DataSource = null;
                            // Removing the grid exposes the page background, which then shows the
                            // no-data image.
                            tabNavigationPageReview.Controls.Clear();
                            tabNavigationPageReview.BackgroundImage = Properties.Resources.nodata;
                            tabNavigationPageReview.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                    else
                    {
                        gridControlForReview.DataSource = null;
                        tabNavigationPageReview.Controls.Clear();
                        tabNavigationPageReview.BackgroundImage = Properties.Resources.nodata;
                        tabNavigationPageReview.BackgroundImageLayout = ImageLayout.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a network error or a body that cannot become a DataTable,
                // is shown with its full exception text.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// Fills the approve tab. Which rows are bound depends on the branch and, in Calaca, on the
        /// user's access right. As in retrieve_reviewed, a non-success status changes nothing.
        /// </summary>
        public async void retrieve_approved()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Approved");
                response = await httpclient().GetAsync("downtime?stat=Approved&location=Silo" + "&branch=" + branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                    if (dt.Rows.Count > 0)
                    {
                        // Only Calaca and Calamba are handled. For any other branch, a non-empty
                        // result leaves the grid and page untouched.
                        if (branch == "Calaca") 
                        { 
                        // In Calaca a Plant Manager sees rows at 'DT Approved 1', an Assistant
                        // Plant Manager sees rows at 'DT Reviewed', and an Admin sees all rows.
                        // Example: of 5 rows, 3 at 'DT Reviewed' and 2 at 'DT Approved 1', these
                        // roles get 2, 3 and 5 rows. Any other access right leaves the grid as it
                        // was.
                        if (GlobalVariable.accessright == "Plant Manager")
                        {
                            // The table must have a status column, or the indexer throws and the
                            // error box is shown. Where is lazy, so ToList and CopyToDataTable
                            // each run the filter.
                            var row = dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Approved 1");
                            // The filtered count is checked first because CopyToDataTable throws
                            // when no row matches.
                            if (row.ToList().Count > 0)
                            {
                                gridControlForApprove.DataSource = row.CopyToDataTable();
                                tabNavigationPageApprove.Controls.Add(gridControlForApprove);
                            }
                            else
                            {
                                gridControlForApprove.DataSource = null;
                                tabNavigationPageApprove.Controls.Clear();
                                tabNavigationPageApprove.BackgroundImage = Properties.Resources.nodata;
                                tabNavigationPageApprove.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                        else if (GlobalVariable.accessright == "Assistant Plant Manager")
                        {
                            var row = dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed");
                            if (row.ToList().Count > 0)
                            {
                                gridControlForApprove.DataSource = row.CopyToDataTable();
                                tabNavigationPageApprove.Controls.Add(gridControlForApprove);
                            }
                            else
                            {
                                gridControlForApprove.DataSource = null;
                                tabNavigationPageApprove.Controls.Clear();
                                tabNavigationPageApprove.BackgroundImage = Properties.Resources.nodata;
                                tabNavigationPageApprove.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                        else if (GlobalVariable.accessright == "Admin")
                        {
                            var row = dt.AsEnumerable();
                             if (row.ToList().Count > 0)
                            {
                                gridControlForApprove.DataSource = row.CopyToDataTable();
                                tabNavigationPageApprove.Controls.Add(gridControlForApprove);
                            }
                            else
                            {
                                gridControlForApprove.DataSource = null;
                                tabNavigationPageApprove.Controls.Clear();
                                tabNavigationPageApprove.BackgroundImage = Properties.Resources.nodata;
                                tabNavigationPageApprove.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                            }
                        else if (branch == "Calamba")
                        {
                            // In Calamba every user gets only the 'DT Reviewed' rows, whatever the
                            // access right.
                            var row = dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed");
                            if (row.ToList().Count > 0)
                            {
                                gridControlForApprove.DataSource = row.CopyToDataTable();
                                tabNavigationPageApprove.Controls.Add(gridControlForApprove);
                            }
                            else
                            {
                                gridControlForApprove.DataSource = null;
                                tabNavigationPageApprove.Controls.Clear();
                                tabNavigationPageApprove.BackgroundImage = Properties.Resources.nodata;
                                tabNavigationPageApprove.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // An empty response clears the page the same way as an empty filter
                        // result.
                        gridControlForApprove.DataSource = null;
                        tabNavigationPageApprove.Controls.Clear();
                        tabNavigationPageApprove.BackgroundImage = Properties.Resources.nodata;
                        tabNavigationPageApprove.BackgroundImageLayout = ImageLayout.Center;
                    }
                }

            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
        //Retrieve count for notification in tab headers
        public async void retrieve_notif(string stat)
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                 // The blocks are separate ifs, but stat holds one value, so at most one block
                 // runs.
                 if (stat == "Drafts")
                {
                    response = await httpclient().GetAsync("downtime/notif?stat=Drafts&location=Silo" + "&branch=" + branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0)
                        {
                            tabNavigationPageDrafts.Caption = "Drafts(" + dt.Rows.Count.ToString() + ")";
                        }
                        else
                        {
                            tabNavigationPageDrafts.Caption = "Drafts";
                        }

                    }
                    
                }
                if (stat == "Revised")
                {
                    response = await httpclient().GetAsync("downtime/notif?stat=Revised&location=Silo" + "&branch=" + branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0)
                        {
                            tabNavigationPageRevise.Caption = "For Revision(" + dt.Rows.Count.ToString() + ")";
                        }
                        else
                        {
                            tabNavigationPageRevise.Caption = "For Revision";
                        }
                    }
                }
                if (stat == "Noted")
                {
                    response = await httpclient().GetAsync("downtime/notif?stat=Noted&location=Silo" + "&branch=" + branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0)
                        {
                            tabNavigationPageNoted.Caption = "For Noted(" + dt.Rows.Count.ToString() + ")";
                        }
                        else
                        {
                            tabNavigationPageNoted.Caption = "For Noted";
                        }
                    }
                }
                if (stat == "Acknowledged")
                {
                    response = await httpclient().GetAsync("downtime/notif?stat=Acknowledged&location=Silo" + "&branch=" + branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0)
                        {
                            tabNavigationPageAck.Caption = "For Acknowledge(" + dt.Rows.Count.ToString() + ")";
                        }
                        else
                        {
                            tabNavigationPageAck.Caption = "For Acknowledge";
                        }
                    }
                }
                if (stat == "Reviewed")
                {
                    response = await httpclient().GetAsync("downtime/notif?stat=Reviewed&location=Silo" + "&branch=" + branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0)
                        {
                            tabNavigationPageReview.Caption = "For Review(" + dt.Rows.Count.ToString() + ")";
                        }
                        else
                        {
                            tabNavigationPageReview.Caption = "For Review";
                        }
                    }
                }
                // Approved counting depends on the branch. Only Calaca and Calamba request
                // anything, so for other branches the caption is left as it is.
                if (stat == "Approved")
                {
                    if (branch == "Calaca") { 
                    response = await httpclient().GetAsync("downtime/notif?stat=Approved&location=Silo" + "&branch=" + branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0)
                        {
                            // The Calaca counts use the same role filters as retrieve_approved.
                            // Example: 4 returned rows with 1 at 'DT Approved 1' give a Plant
                            // Manager 'For Approve(1)'. Other access rights leave the caption
                            // unchanged when rows exist.
                            if(GlobalVariable.accessright == "Plant Manager")
                            {
                                var row = dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Approved 1");
                                if (row.ToList().Count > 0)
                                {
                                    // The filter is evaluated again to produce the count, rather
                                    // than reusing row.
                                    tabNavigationPageApprove.Caption = "For Approve(" + dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Approved 1").ToList().Count.ToString() + ")";
                                }
                                else
                                {
                                    tabNavigationPageApprove.Caption = "For Approve";
                                }
                            }
                            else if(GlobalVariable.accessright == "Assistant Plant Manager")
                            {
                                var row = dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed");
                                if (row.ToList().Count > 0)
                                {
                                    tabNavigationPageApprove.Caption = "For Approve(" + dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed").ToList().Count.ToString() + ")";
                                }
                                else
                                {
                                    tabNavigationPageApprove.Caption = "For Approve";
                                }
                            }
                            else if (GlobalVariable.accessright == "Admin")
                            {
                                var row = dt.AsEnumerable();
                                if (row.ToList().Count > 0)
                                {
                                    // An Admin's count is every returned row.
                                    tabNavigationPageApprove.Caption = "For Approve(" + dt.AsEnumerable().ToList().Count.ToString() + ")";
                                }
                                else
                                {
                                    tabNavigationPageApprove.Caption = "For Approve";
                                }
                            }

                        }
                        else
                        {
                            // With no rows the bare title is shown for every Calaca access right.
                            tabNavigationPageApprove.Caption = "For Approve";
                        }
                    }
                    }
                    // Calamba counts every row the notif endpoint returns, with no status filter.
                    if (branch == "Calamba")
                    {
                        response = await httpclient().GetAsync("downtime/notif?stat=Approved&location=Silo" + "&branch=" + branch + "&" + query);
                        if (response.IsSuccessStatusCode)
                        {
                            string json = await response.Content.ReadAsStringAsync();
                            DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                            if (dt.Rows.Count > 0)
                            {
                                tabNavigationPageApprove.Caption = "For Approve(" + dt.Rows.Count.ToString() + ")";
                            }
                            else
                            {
                                tabNavigationPageApprove.Caption = "For Approve";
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
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// Follows the same flow as retrieve_reviewed, for status Revised, binding
        /// gridControlForRevision on the revise tab.
        /// </summary>
        public async void retrieve_revised()
        {

            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // Like the other list methods, this starts its caption refresh without awaiting
                // it.
                retrieve_notif("Revised");
                response = await httpclient().GetAsync("downtime?stat=Revised&location=Silo" + "&branch=" + branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        if (row.ToList().Count > 0)
                        {
                            gridControlForRevision.DataSource = row.CopyToDataTable();
                            tabNavigationPageRevise.Controls.Add(gridControlForRevision);
                        }
                        else
                        {
                            gridControlForRevision.DataSource = null;
                            tabNavigationPageRevise.Controls.Clear();
                            tabNavigationPageRevise.BackgroundImage = Properties.Resources.nodata;
                            tabNavigationPageRevise.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                    else
                    {
                        // An empty response replaces the grid with the no-data image.
                        gridControlForRevision.DataSource = null;
                        tabNavigationPageRevise.Controls.Clear();
                        tabNavigationPageRevise.BackgroundImage = Properties.Resources.nodata;
                        tabNavigationPageRevise.BackgroundImageLayout = ImageLayout.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// This handler is not async. Each retrieve call returns at its first await, so the page
        /// change completes while the requests are still running.
        /// </summary>
        private  void tabPaneSilo_SelectedPageChanged(object sender, SelectedPageChangedEventArgs e)
        {
            if (e.Page == tabNavigationPageList)
            {
                // Clearing first removes the old grid. The list method adds it back once data
                // arrives.
                tabNavigationPageList.Controls.Clear();
                // 'List' matches no block in retrieve_notif, so this call fetches no count.
                retrieve_notif("List");
                retrieve_list();
            }
            if (e.Page == tabNavigationPageDrafts)
            {
                tabNavigationPageDrafts.Controls.Clear();
                retrieve_notif("Drafts");
                retrieve_drafts();
            }
            if (e.Page == tabNavigationPageNoted)
            {
                tabNavigationPageNoted.Controls.Clear();
                retrieve_notif("Noted");
                retrieve_noted();
            }
            if (e.Page == tabNavigationPageAck)
            {
                tabNavigationPageAck.Controls.Clear();
                retrieve_notif("Acknowledged");
                retrieve_acknowledged();
            }
            if (e.Page == tabNavigationPageReview)
            {
                tabNavigationPageReview.Controls.Clear();
                // retrieve_reviewed also calls retrieve_notif('Reviewed') itself, so this caption
                // is requested from both places. The approve and revise tabs do the same.
                retrieve_notif("Reviewed");
                retrieve_reviewed();
            }
            if (e.Page == tabNavigationPageApprove)
            {
                tabNavigationPageApprove.Controls.Clear();
                retrieve_notif("Approved");
                retrieve_approved();
            }
            if (e.Page == tabNavigationPageRevise)
            {
                tabNavigationPageRevise.Controls.Clear();
                retrieve_notif("Revised");
                retrieve_revised();
            }
        }

        /// <summary>
        /// On any click of a draft row, loads that draft's record, stores it and sets which context
        /// menu items are visible.
        /// </summary>
        private async void gridViewForDrafts_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // The panel is shown before the try, so finally only runs once it exists.
            IOverlaySplashScreenHandle handle = ShowProgressPanel();
            try
            {
                GridView view = gridViewForDrafts;
                // SelectedRowsCount converts to true for any nonzero count, so the handler acts
                // only when at least one row is selected.
                bool row = Convert.ToBoolean(view.SelectedRowsCount);
                if (row)
                {
                    // clearall runs before the request, so it runs even when the draft is then not
                    // found.
                    clearall();
                    // The focused row is the one both this request and the Modify Drafts handler
                    // read.
                    view.SelectRow(view.FocusedRowHandle);
                    // If the id cell is null, ?. yields a null string, which concatenates as
                    // nothing, so the request carries an empty id.
                    response = await httpclient().GetAsync("downtime/drafts/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                    if(response.IsSuccessStatusCode)
                    {
                        // The raw draft JSON is stored in GlobalVariable.json. This handler does
                        // not parse it.
                        GlobalVariable.json = await response.Content.ReadAsStringAsync();
                        barButtonItemModifyDrafts.Visibility = BarItemVisibility.Always;
                        barButtonItemNoted.Visibility = BarItemVisibility.Never;
                        barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                        barButtonItemReview.Visibility = BarItemVisibility.Never;
                        barButtonItemApprove.Visibility = BarItemVisibility.Never;
                        barButtonItemView.Visibility = BarItemVisibility.Never;
                        barButtonItemLogs.Visibility = BarItemVisibility.Never;
                        barButtonItemRevise.Visibility = BarItemVisibility.Never;
                        // The context menu opens only on a right click. The item visibilities
                        // above are set on every click, so only Modify Drafts is offered for a
                        // draft.
                        if (e.Button == MouseButtons.Right) popupMenu1.ShowPopup(Control.MousePosition);
                    }
                    else
                    {
                        // Any non-success status is reported as a missing draft.
                        XtraMessageBox.Show("Drafts not Found!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// Loads the draft for the focused row's shift into the editing panel and switches the form
        /// into update mode.
        /// </summary>
        private async void barButtonItemModifyDrafts_ItemClick(object sender, ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();
            try
            {
                GridView view = gridViewForDrafts;
                // The draft is looked up by shift, branch and the Silo location rather than by the
                // row id used in the click handler. It follows whichever row has focus when the
                // item is clicked.
                response = await httpclient().GetAsync("downtime/drafts/filter2?shift=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["shift"])?.ToString() + "&branch=" + GlobalVariable.branch +"&location=Silo");
                if (response.IsSuccessStatusCode)
                {
                    // The UI switches to editing before the body is parsed, so an empty array
                    // still opens the panel and shows Cancel Updating.
                    splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
                    simpleButtonCreate.Text = "Cancel Updating";
                    simpleButtonCreate.ImageOptions.Image = Properties.Resources.deletelist_16x16;
                    string json = await response.Content.ReadAsStringAsync();
                    // JArray.Parse throws if the body is not a JSON array, and the catch shows
                    // that error.
                    var items = JArray.Parse(json);
                    if (items.Count > 0)
                    {
                        // Header fields come only from the first item. A missing key makes the
                        // indexer return null, and ToString then throws into the catch.
                        labelControlRef.Text = items[0]["logrefno"].ToString();
                        comboBoxEditShift.Text = items[0]["shift"].ToString();
                        comboBoxEditShiftMiller.Text = items[0]["shiftmiller"].ToString();
                        // Items of other categories are skipped. Each 'Silo' item overwrites the
                        // total and the grid, so when there are several, the last one wins.
                        foreach (JToken category in items)
                        {
                            if (category["category"].ToString() == "Silo")
                            {
                                slo.textEditTD.Text = category["totaldt"].ToString();
                                // A second request per matching item loads its log lines by that
                                // item's id. It reassigns response, which the outer code no longer
                                // reads after this point.
                                response = await httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + category["id"].ToString());
                                if (response.IsSuccessStatusCode)
                                {
                                    json = await response.Content.ReadAsStringAsync();
                                    // If this request fails, the total is already set but slo's
                                    // grid keeps its previous data.
                                    slo.gridControl.DataSource = (DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from either request or from the JSON parsing end here, after the UI may
                // already have switched to editing.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
    }
}
