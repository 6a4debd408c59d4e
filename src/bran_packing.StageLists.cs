/*
 * Loads Bran Packing downtime records from a web service, one method per workflow stage, and shows
 * them in that stage's grid on the selected data-line page. Each method shows a progress overlay
 * and calls retrieve_notif with its stage. It then requests the stage's records for
 * GlobalVariable.branch plus the form's query field, and turns the JSON reply into a DataTable.
 * Rows are narrowed to the category that matches the selected page's ControlName, and the approved
 * stage also filters by status according to branch and access right. Errors go to a message box,
 * and the overlay is closed on every exit path.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Downtime_Logs_System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using System.Net.Http;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraGrid;

namespace Downtime_Logs_System
{
    public partial class bran_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The method is async void, so callers cannot await it or tell when the grid is filled.
        /// Every exception inside is caught and shown rather than escaping. If calls overlap, each
        /// one rebinds gridControlForNoted, so the last to finish decides what is shown.
        /// </summary>
        public async void retrieve_noted()
        {
            // Declared before the try block so that finally can pass it to CloseProgressPanel even
            // when something throws.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Noted");
                // The path is built by concatenation, and the $ prefix has no placeholders. With
                // branch Calamba and query from=a, the request is
                // downtime?stat=Noted&location=Bran Packing&branch=Calamba&from=a.
                response = await GlobalVariable.httpclient().GetAsync($"downtime?stat=Noted&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                // A non-success status skips every UI update: the grid keeps its previous data
                // source and no message is shown.
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // The reply must be a JSON array of row objects. Anything else throws here and
                    // is reported by the catch block.
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                    // If there are no rows, or no data-line page is selected, the else branch
                    // unbinds the grid instead of filtering.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Each data-line page's ControlName serves as the category key: with the
                        // page named Line2, only rows whose category is Line2 remain. The Where
                        // query is lazy, so a missing category column throws when the count below
                        // runs it.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        // The count check guards CopyToDataTable, which throws on an empty
                        // sequence. The query is evaluated twice, once here and once when copied.
                        if (row.ToList().Count > 0)
                        {
                            gridControlForNoted.DataSource = row.CopyToDataTable();
                            // The grid is always rebound, but it is placed on the page only while
                            // the outer tab shows this stage, so refreshing a stage that is off
                            // screen leaves the visible page alone. Adding a WinForms control to a
                            // new parent takes it off its old one, so the single grid follows the
                            // selected data-line page.
                            if (tabPaneBran.SelectedPage == tabNavigationPageNoted) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForNoted);
                        }
                        else
                        {
                            // The grid is unbound whichever tab is visible; the page itself is
                            // changed only when this stage is on screen.
                            gridControlForNoted.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageNoted)
                            {
                                // Removing the page's controls lets the centred no-data image show
                                // through. Rows found later put the grid back on the page.
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        // Same no-data handling, reached when the reply had no rows or no
                        // data-line page is selected. In the second case the null check stops
                        // SelectedPage from being dereferenced.
                        gridControlForNoted.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageNoted)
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
                // The full exception text, stack trace included, is shown to the user, and nothing
                // is rethrown.
                XtraMessageBox.Show(ex.ToString(), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Same flow as retrieve_noted for the Acknowledged stage, using gridControlForAck, and
        /// shown only while tabNavigationPageAck is the selected bran tab.
        /// </summary>
        public async void retrieve_acknowledged()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Acknowledged");
                // Only the stat value differs from the other stages' requests.
                response = await GlobalVariable.httpclient().GetAsync($"downtime?stat=Acknowledged&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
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
                            if (tabPaneBran.SelectedPage == tabNavigationPageAck) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForAck);
                        }
                        else
                        {
                            // The Acknowledged grid is cleared even when another stage tab is
                            // showing, so switching to this tab later shows no stale rows.
                            gridControlForAck.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageAck)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        gridControlForAck.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageAck)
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
                XtraMessageBox.Show(ex.ToString(), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Same flow for the Reviewed stage, using gridControlForReview and
        /// tabNavigationPageReview.
        /// </summary>
        public async void retrieve_reviewed()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Reviewed");
                response = await GlobalVariable.httpclient().GetAsync($"downtime?stat=Reviewed&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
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
                            // tabNavigationPageReview gates both the grid placement and the
                            // no-data image below.
                            if (tabPaneBran.SelectedPage == tabNavigationPageReview) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForReview);
                        }
                        else
                        {
                            gridControlForReview.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageReview)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        gridControlForReview.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageReview)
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
                XtraMessageBox.Show(ex.ToString(), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Approved stage: same request and binding, but the rows shown depend on branch and access
        /// right as well as on category.
        /// </summary>
        public async void retrieve_approved()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Approved");
                response = await GlobalVariable.httpclient().GetAsync($"downtime?stat=Approved&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                    // The branch and role checks sit inside this test, so an empty reply reaches
                    // the no-data path below whatever the user's role.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // A branch other than Calaca or Calamba matches neither test, so for it a
                        // non-empty reply leaves the grid and page as they were.
                        if (GlobalVariable.branch == "Calaca")
                        {
                            // At Calaca, a Plant Manager sees rows with status DT Approved 1, an
                            // Assistant Plant Manager sees DT Reviewed, and an Admin sees every
                            // status in the category. Any other access right matches none of these
                            // tests, so the grid keeps its earlier contents.
                            if (GlobalVariable.accessright == "Plant Manager")
                            {
                                // Both conditions must hold: for a Plant Manager, a row in the
                                // right category but with status DT Reviewed is dropped. This
                                // filter needs a status column as well as category.
                                var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Approved 1");
                                if (row.ToList().Count > 0)
                                {
                                    gridControlForApprove.DataSource = row.CopyToDataTable();
                                    if (tabPaneBran.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                                }
                                else
                                {
                                    gridControlForApprove.DataSource = null;
                                    if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabPaneDataLine.SelectedPage.Controls.Clear();
                                        tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                        tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                    }
                                }
                            }
                            else if (GlobalVariable.accessright == "Assistant Plant Manager")
                            {
                                // The Assistant Plant Manager at Calaca gets the same DT Reviewed
                                // filter that every Calamba user gets.
                                var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Reviewed");
                                if (row.ToList().Count > 0)
                                {
                                    gridControlForApprove.DataSource = row.CopyToDataTable();
                                    if (tabPaneBran.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                                }
                                else
                                {
                                    gridControlForApprove.DataSource = null;
                                    if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabPaneDataLine.SelectedPage.Controls.Clear();
                                        tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                        tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                    }
                                }
                            }
                            else if (GlobalVariable.accessright == "Admin")
                            {
                                // Admin has no status filter, so this matches the category-only
                                // query of the other stages.
                                var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                                if (row.ToList().Count > 0)
                                {
                                    gridControlForApprove.DataSource = row.CopyToDataTable();
                                    if (tabPaneBran.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                                }
                                else
                                {
                                    gridControlForApprove.DataSource = null;
                                    if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabPaneDataLine.SelectedPage.Controls.Clear();
                                        tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                        tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                    }
                                }
                            }
                        }
                        else if (GlobalVariable.branch == "Calamba")
                        {
                            // At Calamba the access right is not checked: every user sees only the
                            // DT Reviewed rows of the selected category.
                            var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName && x["status"].ToString() == "DT Reviewed");
                            if (row.ToList().Count > 0)
                            {
                                gridControlForApprove.DataSource = row.CopyToDataTable();
                                if (tabPaneBran.SelectedPage == tabNavigationPageApprove) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForApprove);
                            }
                            else
                            {
                                gridControlForApprove.DataSource = null;
                                if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageApprove)
                                {
                                    tabPaneDataLine.SelectedPage.Controls.Clear();
                                    tabPaneDataLine.SelectedPage.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                                    tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when the reply is empty or no data-line page is selected,
                        // whatever the branch or role.
                        gridControlForApprove.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneBran.SelectedPage == tabNavigationPageApprove)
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
                // Errors from the request, the JSON conversion or a missing column all end here.
                XtraMessageBox.Show(ex.ToString(), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
    }
}
