/*
 * Four async handlers each fetch one status of downtime records for location RWB/CWB and the
 * current branch, keep only rows whose category equals the ControlName of the selected data-line
 * tab page, and bind them to that status's grid. Each one shows a progress overlay, calls
 * retrieve_notif with its status label, and sends a GET request built from GlobalVariable.branch
 * and the form's shared query field, storing the reply in the shared response field. The grid is
 * placed on the selected data-line page only while that status's mill tab is selected. When
 * nothing matches, the page is cleared and shows the nodata image instead. retrieve_approved also
 * filters by the row's status text, depending on branch and access right.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class rwb_cwb : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Being async void, this returns to the caller at the first await, and the caller cannot
        /// await it or see its exceptions; errors surface only through the message box in the catch
        /// block.
        /// </summary>
        public async void retrieve_noted()
        {
            // Declared outside the try block so the finally block can reach it; it is still null
            // if ShowProgressPanel throws.
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();

                // Called with the same status label that this method queries below.
                retrieve_notif("Noted");

                // With branch "Calamba" and query "from=a", the request path is
                // "downtime?stat=Noted&location=RWB/CWB&branch=Calamba&from=a". The path is
                // relative, so the client returned by GlobalVariable.httpclient() must have a base
                // address. Values are concatenated as they are, without URL encoding.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Noted&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);


                // On a non-success status nothing below runs: the grid keeps its previous data, no
                // message is shown, and the finally block still closes the overlay.
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // Json.NET builds the table from a top-level JSON array of objects. Its
                    // columns must include "category", or the filter below throws and the error
                    // lands in the catch block.
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                    // With no selected data-line page there is no ControlName to filter by, so the
                    // no-data branch is taken.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // The query is lazy, so the ToList call and CopyToDataTable each run the
                        // filter again. String == is an ordinal, case-sensitive match: a page
                        // whose ControlName is "Line1" keeps rows with category "Line1" but not
                        // "line1".
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        // The count check is required because CopyToDataTable throws
                        // InvalidOperationException on an empty sequence.
                        if (row.ToList().Count > 0)
                        {
                            // A new DataTable holding copies of the matching rows is bound, so the
                            // grid does not share rows with dt.
                            gridControlForNoted.DataSource = row.CopyToDataTable();
                            // A WinForms control has a single parent, so adding the grid here
                            // moves it off any page it was on before. If another mill tab is
                            // selected, the data is bound but the grid is not shown.
                            if (tabPaneMill.SelectedPage == tabNavigationPageNoted) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForNoted);
                        }
                        else
                        {
                            // Clears stale rows, so a grid shown later does not display the
                            // previous category's data.
                            gridControlForNoted.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageNoted)
                            {
                                // Controls.Clear removes the grid and any other child controls
                                // from the page without disposing them, which lets the nodata
                                // background image show.
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the response held zero rows or no data-line page was
                        // selected. The inner null check keeps the page access safe in the second
                        // case.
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
                // ex.ToString() includes the exception type and stack trace; the caption is left
                // empty.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including non-success responses and exceptions, so the
                // overlay never stays open.
                CloseProgressPanel(handle);
            }

        }

        /// <summary>
        /// Same flow as retrieve_noted, but for status Acknowledged, using gridControlForAck and
        /// the tabNavigationPageAck tab.
        /// </summary>
        public async void retrieve_acknowledged()
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();

                retrieve_notif("Acknowledged");

                // The shared response field is overwritten here. Overlapping calls of these
                // handlers each replace it with their own reply.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Acknowledged&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        // This guard keeps CopyToDataTable from throwing on an empty match.
                        if (row.ToList().Count > 0)
                        {
                            gridControlForAck.DataSource = row.CopyToDataTable();
                            // The grid is attached only while the Acknowledged mill tab is
                            // selected.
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
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Same flow as retrieve_noted, but for status Reviewed, using gridControlForReview and the
        /// tabNavigationPageReview tab.
        /// </summary>
        public async void retrieve_reviewed()
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();

                retrieve_notif("Reviewed");

                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Reviewed&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                    // An empty result and a missing data-line page both lead to the no-data branch
                    // further down.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        if (row.ToList().Count > 0)
                        {
                            gridControlForReview.DataSource = row.CopyToDataTable();
                            // The grid is attached only while the Review mill tab is selected.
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
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Requests status Approved, then narrows the rows by branch and GlobalVariable.accessright
        /// as well as by category, before binding them to gridControlForApprove.
        /// </summary>
        public async void retrieve_approved()
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();

                retrieve_notif("Approved");

                // Same URL shape as the other handlers, with stat=Approved.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Approved&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);

                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                    // The role-specific filters below also read a "status" column, so the response
                    // must contain one as well as "category".
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Only the branch values "Calaca" and "Calamba" are handled. For any other
                        // branch with rows, no inner branch runs: the grid keeps its old data and
                        // no nodata image is shown.
                        if (GlobalVariable.branch == "Calaca")
                        {
                            // In Calaca the row status that is shown depends on the access right.
                            // An access right other than the three handled here leaves the grid
                            // and page unchanged.
                            if (GlobalVariable.accessright == "Plant Manager")
                            {
                                // For a Plant Manager, only rows whose status is exactly "DT
                                // Approved 1" are kept, along with the category match.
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
                                // For an Assistant Plant Manager, only rows whose status is
                                // exactly "DT Reviewed" are kept.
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
                            else if(GlobalVariable.accessright == "Admin")
                            {
                                // Admin gets the category filter alone, so every status returned
                                // for Approved appears.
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
                            // In Calamba the access right is not checked; every user sees only "DT
                            // Reviewed" rows of the selected category.
                            var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Reviewed");
                            // This guard keeps CopyToDataTable from throwing when no row passes
                            // both conditions.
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
                    else
                    {
                        // Runs when the response had zero rows or no data-line page was selected,
                        // whatever the branch or role.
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
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closes the overlay after every outcome of the branch and role checks above.
                CloseProgressPanel(handle);
            }
        }
    }
}
