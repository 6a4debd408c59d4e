/*
 * Loads downtime records for the Flour Packing location from a web API, with one method per
 * workflow stage, and shows them in that stage's grid on the selected line tab. Each method shows
 * a progress panel and calls retrieve_notif with its stage name. It then sends a GET built from
 * the stage, GlobalVariable.branch and the shared query field, and turns the JSON body into a
 * DataTable. Rows are kept only when their category equals the selected line page's ControlName,
 * and the Approved stage also filters by status according to branch and role. A match binds the
 * stage grid and, if that stage's tab is selected in tabPaneFlour, places the grid on the line
 * page; an empty result clears the page and shows the no-data image. Errors appear in a message
 * box, and the panel is closed in every case.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Downtime_Logs_System.Properties;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class flour_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Shared by all six retrieve methods, so overlapping calls overwrite it; each method reads
        /// it only right after its own GetAsync and before its next await.
        /// </summary>
        HttpResponseMessage response;
        /// <summary>
        /// Appended after a literal "&amp;", so it must hold extra query-string pairs with no
        /// leading "&amp;". A null value concatenates as empty and leaves a trailing "&amp;".
        /// </summary>
        public string query;

        /// <summary>
        /// Loads the "List" stage for the selected line tab. It is async void, so callers cannot
        /// await it or see its errors; every exception is shown in a message box here instead.
        /// </summary>
        public async void retrieve_list()
        {
            // Stays null if ShowProgressPanel throws, and the finally block still passes it to
            // CloseProgressPanel.
            IOverlaySplashScreenHandle handle = null;
            // Every step from showing the panel through binding sits in one try, so a failure at
            // any point is reported below and the finally still runs.
            try
            {
                // The panel goes up before any network work. The finally closes it on every exit
                // path: success, a non-success status that changes nothing, or a caught exception.
                handle = ShowProgressPanel();
                // Called without await, so this method moves on to the GET as soon as the call
                // returns. Anything it throws before returning is caught below, and the request is
                // then never sent.
                retrieve_notif("List");
                // Relative path resolved against the client's base address. For example, branch
                // "Calamba" with query "a=1" gives "downtime?stat=List&location=Flour
                // Packing&branch=Calamba&a=1".
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=List&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                // On a non-success status nothing is changed, so the grid keeps whatever it showed
                // before.
                if (response.IsSuccessStatusCode)
                {
                    // The whole body is read into one string before parsing. Json.NET's DataTable
                    // conversion expects a JSON array of objects, makes each object a row, and
                    // infers column types from the values in the first object.
                    string json = await response.Content.ReadAsStringAsync();
                    // A JSON body of "null" yields a null table, and the Rows access below then
                    // throws into the catch.
                    DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                    // The tab check guards the filter below, which reads SelectedPage.ControlName.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Keeps only rows whose category equals the tab's ControlName exactly,
                        // with an ordinal, case-sensitive comparison. The response must therefore
                        // carry a "category" column whenever it has rows.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);

                        // CopyToDataTable throws on an empty sequence, so emptiness is checked
                        // first. The filter runs once here and again in the copy.
                        if (row.ToList().Count > 0)
                        {
                            // When the method is started on the UI thread, the code after each
                            // await resumes there, which these control updates depend on.
                            // CopyToDataTable builds a new table with dt's schema holding copies
                            // of the matched rows, so every load replaces the grid's source with a
                            // fresh table.
                            gridControlList.DataSource = row.CopyToDataTable();
                            // Both tab panes are read after the awaits, so the page used is the
                            // one selected when the response arrives, not when the request went
                            // out. A WinForms control has one parent, so adding the grid here
                            // moves it off any page it sat on before.
                            if (tabPaneFlour.SelectedPage == tabNavigationPageList) tabPaneDataLine.SelectedPage.Controls.Add(gridControlList);
                        }
                        else
                        {
                            // The grid is emptied whether or not the List stage is on screen; only
                            // the page changes below depend on which stage tab is selected.
                            gridControlList.DataSource = null;
                            // The stage test stops a late List response from clearing a line page
                            // while another stage is being viewed.
                            if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageList)
                            {
                                // Removes every child control of the page so the no-data image is
                                // visible, while this stage is selected. Rows found later put the
                                // grid back.
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                // The image is drawn behind the page's controls. Nothing in this
                                // file clears it, so it stays set when a later load adds the grid
                                // back.
                                tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                                // Centered so the image keeps its size instead of tiling, which is
                                // the default layout for a control's background image.
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the response has no rows or when no line tab is selected.
                        // The grid is emptied either way.
                        gridControlList.DataSource = null;
                        // With no selected page there is no page to clear, so only the data source
                        // is reset.
                        if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageList)
                        {
                            // Same no-data display as the filtered-empty case above, so an empty
                            // response and an empty filter result look the same to the user.
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // e.ToString() includes the exception type, message and stack trace. HTTP
                // failures, an HttpClient timeout (a TaskCanceledException), malformed JSON and a
                // missing category column all end up here.
                XtraMessageBox.Show(e.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }
        /// <summary>
        /// Same flow as retrieve_list for the "Drafts" stage, bound to gridControlForDrafts.
        /// </summary>
        public async void retrieve_drafts()
        {
            // Starts null for the same reason as in retrieve_list, so the finally can always run.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // The stage name passed here matches the stat value in the request below.
                retrieve_notif("Drafts");
                // Only the stat value differs from the other stage requests. Branch and query are
                // appended the same way.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Drafts&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                // A failed status leaves gridControlForDrafts and the page as they were.
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // Deserialized the same way as in retrieve_list, so the same JSON shape and
                    // null-body behavior apply.
                    DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Uses the line page selected at the moment the response is processed, so
                        // switching lines during the request filters for the new line.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);

                        if (row.ToList().Count > 0)
                        {
                            gridControlForDrafts.DataSource = row.CopyToDataTable();
                            // Attached only when Drafts is the selected stage tab, so a late
                            // Drafts response does not put its grid on the page while another
                            // stage is being viewed.
                            if (tabPaneFlour.SelectedPage == tabNavigationPageDrafts) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForDrafts);
                        }
                        else
                        {
                            // The data source is cleared even while another stage tab is selected.
                            gridControlForDrafts.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageDrafts)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // No rows or no selected line tab: the Drafts grid is emptied.
                        gridControlForDrafts.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageDrafts)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are reported here, so the method never throws to its caller.
                XtraMessageBox.Show(e.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }
        /// <summary>
        /// Same flow as retrieve_list for the "Noted" stage, bound to gridControlForNoted.
        /// </summary>
        public async void retrieve_noted()
        {
            // Starts null for the same reason as in retrieve_list.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // The stage name passed here matches the stat value in the request below.
                retrieve_notif("Noted");
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Noted&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // A "null" body gives a null table, and the Rows access then throws into the
                    // catch.
                    DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {

                        // Rows need a category column. A missing one throws when the query is
                        // first enumerated by ToList below.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);

                        if (row.ToList().Count > 0)
                        {
                            gridControlForNoted.DataSource = row.CopyToDataTable();
                            // Attached only when Noted is the selected stage tab in tabPaneFlour.
                            if (tabPaneFlour.SelectedPage == tabNavigationPageNoted) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForNoted);
                        }
                        else
                        {
                            // Emptied even when another stage tab is on screen. Only the page
                            // display below depends on the stage selection.
                            gridControlForNoted.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageNoted)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // No rows or no selected line tab: the Noted grid is emptied.
                        gridControlForNoted.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageNoted)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are reported here, so the method never throws to its caller.
                XtraMessageBox.Show(e.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }
        /// <summary>
        /// Same flow as retrieve_list for the "Acknowledged" stage, bound to gridControlForAck.
        /// </summary>
        public async void retrieve_acknowledged()
        {
            // Starts null for the same reason as in retrieve_list.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // The stage name passed here matches the stat value in the request below.
                retrieve_notif("Acknowledged");
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Acknowledged&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // Deserialized like the other stages, so the same JSON shape is expected.
                    DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Filtered against the line page selected when the response arrives.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);

                        if (row.ToList().Count > 0)
                        {
                            gridControlForAck.DataSource = row.CopyToDataTable();
                            // Attached only when the Acknowledged stage tab is selected, so
                            // responses for a hidden stage bind data without changing the page.
                            if (tabPaneFlour.SelectedPage == tabNavigationPageAck) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForAck);
                        }
                        else
                        {
                            // The grid is cleared regardless of which stage tab is selected.
                            gridControlForAck.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageAck)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // No rows or no selected line tab: the Acknowledged grid is emptied.
                        gridControlForAck.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageAck)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are reported here, so the method never throws to its caller.
                XtraMessageBox.Show(e.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }
        /// <summary>
        /// Same flow as retrieve_list for the "Reviewed" stage, bound to gridControlForReview.
        /// </summary>
        public async void retrieve_reviewed()
        {
            // Starts null for the same reason as in retrieve_list.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // The stage name passed here matches the stat value in the request below.
                retrieve_notif("Reviewed");
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Reviewed&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                    // The same guard as the other stages: rows must exist and a line tab must be
                    // selected before filtering.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {

                        // Filtered against the line page selected when the response arrives.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);

                        if (row.ToList().Count > 0)
                        {
                            gridControlForReview.DataSource = row.CopyToDataTable();
                            // Attached only when the Reviewed stage tab is selected in
                            // tabPaneFlour.
                            if (tabPaneFlour.SelectedPage == tabNavigationPageReview) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForReview);
                        }
                        else
                        {
                            // Cleared whether or not Reviewed is the stage on screen.
                            gridControlForReview.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageReview)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // No rows or no selected line tab: the Reviewed grid is emptied.
                        gridControlForReview.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageReview)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are reported here, so the method never throws to its caller.
                XtraMessageBox.Show(e.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }
        /// <summary>
        /// Loads the "Approved" stage. Beyond the tab filter, which rows appear depends on branch
        /// and role.
        /// </summary>
        public async void retrieve_approved()
        {
            // Starts null for the same reason as in retrieve_list.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // The stage name passed here matches the stat value in the request below.
                retrieve_notif("Approved");
                // The request carries no role, so the branch and role rules below are applied to
                // the whole response after it arrives.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Approved&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));
                    // A null SelectedPage sends control to the empty branch below before any
                    // branch or role test, so the grid is cleared in that case for every branch.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Branch and role are matched as exact, case-sensitive strings. A branch
                        // other than Calaca or Calamba falls through every case, and the grid
                        // keeps its previous data.
                        if (GlobalVariable.branch == "Calaca")
                        {
                            // At Calaca the role picks the status shown. Any role other than the
                            // three below leaves the grid unchanged.
                            if (GlobalVariable.accessright == "Plant Manager")
                            {
                                // Plant Manager sees only rows already at "DT Approved 1".
                                var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Approved 1");
                                // The query is deferred, so ToList is where a missing category or
                                // status column throws into the catch. When rows exist, the
                                // response must carry both columns for this stage.
                                if (row.ToList().Count > 0)
                                {
                                    // Bound to the same grid as every other Approved case, so what
                                    // it shows depends only on which case ran last.
                                    gridControlForApprove.DataSource = row.CopyToDataTable();
                                    // Attached only when the Approve stage tab is selected.
                                    if (tabPaneFlour.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                                }
                                else
                                {
                                    gridControlForApprove.DataSource = null;
                                    if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabPaneDataLine.SelectedPage.Controls.Clear();
                                        tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                                        tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                    }
                                }
                            }
                            else if (GlobalVariable.accessright == "Assistant Plant Manager")
                            {
                                // Assistant Plant Manager sees only rows at "DT Reviewed".
                                var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Reviewed");
                                // Same binding and no-data handling as the Plant Manager case;
                                // only the status value in the filter differs.
                                if (row.ToList().Count > 0)
                                {
                                    gridControlForApprove.DataSource = row.CopyToDataTable();
                                    if (tabPaneFlour.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                                }
                                else
                                {
                                    gridControlForApprove.DataSource = null;
                                    if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabPaneDataLine.SelectedPage.Controls.Clear();
                                        tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                                        tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                    }
                                }
                            }
                            else if (GlobalVariable.accessright == "Admin")
                            {
                                // Admin sees every row for the tab, whatever its status.
                                var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                                // With no status test this case filters like the other stages;
                                // rows need only a category column here.
                                if (row.ToList().Count > 0)
                                {
                                    gridControlForApprove.DataSource = row.CopyToDataTable();
                                    if (tabPaneFlour.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                                }
                                else
                                {
                                    gridControlForApprove.DataSource = null;
                                    if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabPaneDataLine.SelectedPage.Controls.Clear();
                                        tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                                        tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                    }
                                }
                            }
                        }
                        else if (GlobalVariable.branch == "Calamba")
                        {
                            // At Calamba every role sees only "DT Reviewed" rows; accessright is
                            // not consulted.
                            var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Reviewed");
                            // The Calamba case uses the same status as the Assistant Plant Manager
                            // case at Calaca. For example, a "DT Approved 1" row is shown at
                            // Calaca to a Plant Manager but never at Calamba.
                            if (row.ToList().Count > 0)
                            {
                                gridControlForApprove.DataSource = row.CopyToDataTable();
                                if (tabPaneFlour.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                            }
                            else
                            {
                                gridControlForApprove.DataSource = null;
                                if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                {
                                    tabPaneDataLine.SelectedPage.Controls.Clear();
                                    tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                                    tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                }
                            }
                        }
                    }
                    else
                    {
                        // No rows or no selected line tab: the Approve grid is emptied, whatever
                        // the branch or role.
                        gridControlForApprove.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                        {
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are reported here, so the method never throws to its caller.
                XtraMessageBox.Show(e.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { CloseProgressPanel(handle); }
        }
    }
}
