/*
 * Loads Mill downtime records for one workflow status from the HTTP API and shows them in that
 * status's grid, limited to the line tab that is currently selected. Each of the four methods
 * shows the progress overlay, calls retrieve_notif with its status word, fetches JSON for that
 * status, the branch and the form's query field, turns it into a DataTable, and keeps rows whose
 * category equals the selected line page's ControlName. The grid is placed on the selected line
 * page only while the outer mill tab shows the same status; when nothing matches, the page is
 * emptied and a centered no-data picture is shown. The approved list also narrows rows by branch
 * and access right. All four methods write the form's shared response field and use the same two
 * tab panes, and because they are async void, callers cannot await them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using System.Net.Http;
using System.Data.SqlTypes;
using DevExpress.XtraBars.Navigation;

namespace Downtime_Logs_System
{
    public partial class mill : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Fire-and-forget loader for the Noted list. Every exception is caught here and shown in a
        /// message box, so nothing reaches the caller, which cannot await the method anyway.
        /// </summary>
        public async void retrieve_noted()
        {
            // Declared outside the try so the finally block can reach it. If ShowProgressPanel
            // throws, the finally block still runs with null.
            IOverlaySplashScreenHandle splash = null;
            try
            {
                // The overlay goes up before any work starts, so it covers both the notification
                // call and the HTTP fetch.
                splash = ShowProgressPanel();
                // Passes the same status word that the query sends as stat, so the notification
                // and the list refer to the same stage.
                retrieve_notif("Noted");
                // Builds a relative request from the status, the fixed location Mill, the global
                // branch and the query field, appended raw after an ampersand. For example, branch
                // Calamba gives downtime?stat=Noted&location=Mill&branch=Calamba& followed by the
                // query text.
                response = await GlobalVariable.httpclient().GetAsync($"downtime?stat=Noted&location=Mill&branch={GlobalVariable.branch}&{query}");
                // On a non-success status code none of the branches below runs, so the grid and
                // the page keep whatever they showed before; only the overlay is closed.
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // The DataTable's columns come from the JSON itself. The filter below then
                    // needs a category column, and a missing one throws into the catch block.
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    // The filter reads SelectedPage.ControlName, so both an empty result and
                    // having no line page selected lead to the else branch at the bottom.
                    if(dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Matching is an exact, case-sensitive string comparison. For example, 5
                        // returned rows of which 2 have a category equal to the page's ControlName
                        // give a 2-row table.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        // The count check must come first because CopyToDataTable throws on an
                        // empty sequence. The filter is enumerated once here and again on the next
                        // line.
                        if (row.ToList().Count > 0)
                        {
                            // A fresh table replaces the grid's previous source even when the
                            // Noted tab is not showing, so switching to it later shows current
                            // rows.
                            gridControlForNoted.DataSource = row.CopyToDataTable();
                            // The grid is attached only while the outer tab is Noted. A WinForms
                            // control has a single parent, so Add moves the grid off any line page
                            // it sat on before.
                            if (tabPaneMill.SelectedPage == tabNavigationPageNoted) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForNoted);
                        }
                        else
                        {
                            // Clearing the source keeps rows of a different category from staying
                            // bound when the current category has none.
                            gridControlForNoted.DataSource = null;
                            if(tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageNoted)
                            {
                                // Removes every child control of the selected page so the centered
                                // no-data picture is visible. A later fetch that finds rows puts
                                // the grid back.
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the API returned no rows or no line page is selected. The
                        // null check here matters for the second case.
                        gridControlForNoted.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageNoted)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }                                
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text, including the stack trace. This covers network
                // failures, JSON that cannot become a table, and a missing category column.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success, failure and non-success status codes alike, so the overlay
                // never stays up.
                CloseProgressPanel(splash);
            }
        }

        /// <summary>
        /// Same flow as the Noted loader, using the Acknowledged status, gridControlForAck and
        /// tabNavigationPageAck.
        /// </summary>
        public async void retrieve_acknowledged()
        {
            IOverlaySplashScreenHandle splash = null;
            try
            {
                splash = ShowProgressPanel();
                retrieve_notif("Acknowledged");
                response = await GlobalVariable.httpclient().GetAsync($"downtime?stat=Acknowledged&location=Mill&branch={GlobalVariable.branch}&{query}");
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        if (row.ToList().Count > 0)
                        {
                            gridControlForAck.DataSource = row.CopyToDataTable();
                            // The grid moves onto the line page only when the outer tab is the
                            // Acknowledged page; otherwise just its data is refreshed.
                            if (tabPaneMill.SelectedPage == tabNavigationPageAck) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForAck);
                        }
                        else
                        {
                            gridControlForAck.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageAck)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // Empty result or no selected line page: the source is cleared, and the
                        // page is emptied only when it is visible under the Acknowledged tab.
                        gridControlForAck.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageAck)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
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
                CloseProgressPanel(splash);
            }
        }

        /// <summary>
        /// Same flow as the Noted loader, using the Reviewed status, gridControlForReview and
        /// tabNavigationPageReview.
        /// </summary>
        public async void retrieve_reviewed()
        {
            IOverlaySplashScreenHandle splash = null;
            try
            {
                splash = ShowProgressPanel();
                retrieve_notif("Reviewed");
                response = await GlobalVariable.httpclient().GetAsync($"downtime?stat=Reviewed&location=Mill&branch={GlobalVariable.branch}&{query}");
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        if (row.ToList().Count > 0)
                        {
                            gridControlForReview.DataSource = row.CopyToDataTable();
                            // The grid is attached only under the Reviewed outer tab, so a refresh
                            // started from another tab leaves the line page's controls alone.
                            if (tabPaneMill.SelectedPage == tabNavigationPageReview) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForReview);
                        }
                        else
                        {
                            gridControlForReview.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageReview)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // Covers both an empty API result and a missing line selection, as in the
                        // other loaders.
                        gridControlForReview.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageReview)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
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
                CloseProgressPanel(splash);
            }
        }

        /// <summary>
        /// Approved loader. It adds a second filter on the row's status column, chosen by branch
        /// and, at Calaca, by access right, on top of the category match the other loaders use.
        /// </summary>
        public async void retrieve_approved()
        {
            IOverlaySplashScreenHandle splash = null;
            try
            {
                splash = ShowProgressPanel();
                retrieve_notif("Approved");
                response = await GlobalVariable.httpclient().GetAsync($"downtime?stat=Approved&location=Mill&branch={GlobalVariable.branch}&{query}");
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Only Calaca and Calamba are handled. For any other branch, neither block
                        // runs and the grid and page keep their earlier state even though rows
                        // were returned.
                        if (GlobalVariable.branch == "Calaca")
                        {
                            // At Calaca a Plant Manager sees only rows whose status is exactly DT
                            // Approved 1. An access right other than the three tested here changes
                            // nothing on screen.
                            if (GlobalVariable.accessright == "Plant Manager")
                            {
                                // Both conditions must hold. A row of the right category but with
                                // status DT Reviewed is left out for this role.
                                var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Approved 1");
                                if (row.ToList().Count > 0)
                                {
                                    gridControlForApprove.DataSource = row.CopyToDataTable();
                                    if (tabPaneMill.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                                }
                                else
                                {
                                    gridControlForApprove.DataSource = null;
                                    if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabPaneDataLine.SelectedPage.Controls.Clear();
                                        tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                        tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                    }
                                }
                            }
                            else if (GlobalVariable.accessright == "Assistant Plant Manager")
                            {
                                // An Assistant Plant Manager at Calaca sees only rows still at DT
                                // Reviewed, so the two Calaca roles get disjoint lists from the
                                // same API result.
                                var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Reviewed");
                                if (row.ToList().Count > 0)
                                {
                                    gridControlForApprove.DataSource = row.CopyToDataTable();
                                    if (tabPaneMill.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                                }
                                else
                                {
                                    gridControlForApprove.DataSource = null;
                                    if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabPaneDataLine.SelectedPage.Controls.Clear();
                                        tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                        tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                    }
                                }
                            }
                            else if (GlobalVariable.accessright == "Admin")
                            {
                                // Admin gets the category filter alone, so every status value the
                                // API returned for that category is shown.
                                var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                                if (row.ToList().Count > 0)
                                {
                                    gridControlForApprove.DataSource = row.CopyToDataTable();
                                    if (tabPaneMill.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                                }
                                else
                                {
                                    gridControlForApprove.DataSource = null;
                                    if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabPaneDataLine.SelectedPage.Controls.Clear();
                                        tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                        tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                    }
                                }
                            }
                        }
                        else if (GlobalVariable.branch == "Calamba")
                        {
                            // At Calamba the DT Reviewed filter applies to every user, whatever
                            // the access right.
                            var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Reviewed");
                            if (row.ToList().Count > 0)
                            {
                                gridControlForApprove.DataSource = row.CopyToDataTable();
                                // Attaches the grid only under the Approve outer tab, as in the
                                // other role branches.
                                if (tabPaneMill.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                            }
                            else
                            {
                                gridControlForApprove.DataSource = null;
                                if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                {
                                    tabPaneDataLine.SelectedPage.Controls.Clear();
                                    tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                    tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                }
                            }
                        }                       
                    }
                    else
                    {
                        // Empty API result or no selected line page. When rows exist but the role
                        // filter leaves none, the inner else branches handle it instead.
                        gridControlForApprove.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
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
                // Closes the overlay on every path, including branches that made no visible
                // change.
                CloseProgressPanel(splash);
            }
        }
    }
}
