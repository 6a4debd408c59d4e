/*
 * Refreshes the pending-item counts shown in the captions of the mill form's status tabs and of
 * its Mill-A, Mill-B and Mill-C tabs. The single async method picks one status, requests the
 * matching downtime notifications for the Mill location and the current branch from the HTTP
 * service, and reads the JSON reply into a DataTable. Its row count is written into that status
 * tab's caption. The per-mill counts are written into the mill tab captions only while that status
 * tab is the selected page of tabPaneMill. The class-level response field is reused for each
 * request, and a progress panel stays open for the whole refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;

namespace Downtime_Logs_System
{
    public partial class mill : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Because the method is async void, a caller cannot await it or see its exceptions, so
        /// every failure is handled inside it. The stat value is compared with exact,
        /// case-sensitive literals: "List", "Drafts", "Revised", "Noted", "Acknowledged" and
        /// "Reviewed", plus "Approved", which also depends on branch and role. These checks are
        /// separate ifs rather than else-ifs, but the literals differ, so at most one block runs.
        /// Any other value sends no request and changes no caption; the panel is still shown and
        /// closed.
        /// </summary>
        public async void retrieve_notif(string stat)
        {
            // The handle is declared before the try so the finally block can reach it. It stays
            // null if ShowProgressPanel itself throws.
            IOverlaySplashScreenHandle handle = null;

            try
            {
                // The panel is opened before any request and closed only in the finally block. It
                // therefore stays visible across every await below and is closed on success, on
                // failure and on an unknown stat.
                handle = ShowProgressPanel();

                // "List" makes no request. It only restores the three plain mill captions,
                // removing any counts that an earlier status refresh added.
                if (stat == "List")
                {
                    // These are the same plain captions that every status branch writes back when
                    // its result is empty.
                    tabNavigationPageMillA.Caption = "Mill-A";
                    tabNavigationPageMillB.Caption = "Mill-B";
                    tabNavigationPageMillC.Caption = "Mill-C";
                }
                //end of List

                if (stat == "Drafts")
                {

                    // The query string always carries stat, location=Mill and the branch held in
                    // GlobalVariable.branch. The form's query value is appended after a further
                    // ampersand. The trailing empty string literal adds nothing to the URL.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Drafts&location=Mill&branch=" + GlobalVariable.branch + "&" + query + "");

                    // A non-success status code skips the block without an error message. Every
                    // caption keeps the value it had before the call.
                    if (response.IsSuccessStatusCode)
                    {
                        String json = await response.Content.ReadAsStringAsync();

                        // Newtonsoft's DataTable conversion turns a JSON array of objects into
                        // rows, with columns taken from the property names. If the body is the
                        // JSON literal null, dt is null and the next line throws a
                        // NullReferenceException. The catch block below then reports that
                        // exception.
                        DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));

                        // An empty result resets the status caption and all three mill captions in
                        // the else branch. Only a non-empty result writes counts.
                        if (dt.Rows.Count > 0)
                        {
                            // The status tab shows the total number of returned rows. For example,
                            // 5 rows give "Drafts(5)". That total includes rows whose category
                            // matches none of the three mills, so it can be larger than the sum of
                            // the mill counts.
                            tabNavigationPageDrafts.Caption = "Drafts" + "(" + dt.Rows.Count.ToString() + ")";

                            // The mill counts are computed only when tabPaneMill has a selected
                            // page. The checks below then apply them only when that page is the
                            // Drafts tab, so another status tab's mill counts are not overwritten.
                            if (tabPaneMill.SelectedPage != null)
                            {
                                // Each count scans the table once, matching the category column by
                                // exact string. Reading x["category"] throws if the reply has no
                                // such column. A DBNull category turns into an empty string and
                                // matches no mill.
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;

                                // Each mill caption is written only when its count is above zero
                                // and Drafts is the selected page; otherwise this block leaves it
                                // as it is. For example, with 3 Mill-A rows, 0 Mill-B rows and 2
                                // Mill-C rows while Drafts is selected, the captions become
                                // Mill-A(3) and Mill-C(2), and Mill-B is not touched.
                                if (milla > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageDrafts)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A" + "(" + milla.ToString() + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageDrafts)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B" + "(" + millb.ToString() + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageDrafts)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C" + "(" + millc.ToString() + ")";
                                }
                            }
                        }
                        else
                        {
                            // With no drafts, the status tab loses its count and all three mill
                            // tabs return to their plain captions, whichever status page is
                            // selected.
                            tabNavigationPageDrafts.Caption = "Drafts";
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }


                    }
                }//end of drafts

                if (stat == "Revised")
                {
                    // This request follows the same pattern as the Drafts request, with
                    // stat=Revised. The result drives the "For Revision" tab.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Revised&location=Mill&branch=" + GlobalVariable.branch + "&" + query + "");

                    if (response.IsSuccessStatusCode)
                    {
                        String json = await response.Content.ReadAsStringAsync();

                        DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));

                        if (dt.Rows.Count > 0)
                        {
                            // Example: 4 returned rows give the caption "For Revision(4)".
                            tabNavigationPageRevise.Caption = "For Revision" + "(" + dt.Rows.Count.ToString() + ")";

                            if (tabPaneMill.SelectedPage != null)
                            {
                                // The mill counts below reach the mill captions only while the For
                                // Revision tab is the selected page.
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;

                                if (milla > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageRevise)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A" + "(" + milla.ToString() + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageRevise)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B" + "(" + millb.ToString() + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageRevise)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C" + "(" + millc.ToString() + ")";
                                }
                            }
                        }
                        else
                        {
                            // An empty revision result clears this tab's count and also resets the
                            // mill captions, even if they were last set by another status.
                            tabNavigationPageRevise.Caption = "For Revision";
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }

                    }
                }//end of revise

                if (stat == "Noted")
                {
                    // This request follows the same pattern with stat=Noted. Its counts go to the
                    // "For Noted" tab.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Noted&location=Mill&branch=" + GlobalVariable.branch + "&" + query + "");

                    if (response.IsSuccessStatusCode)
                    {
                        String json = await response.Content.ReadAsStringAsync();

                        DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));

                        if (dt.Rows.Count > 0)
                        {
                            // The full row count goes into the caption, for example "For Noted(2)"
                            // for two rows. The mill counts below apply only when this tab is
                            // selected.
                            tabNavigationPageNoted.Caption = "For Noted" + "(" + dt.Rows.Count.ToString() + ")";

                            if (tabPaneMill.SelectedPage != null)
                            {
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;

                                if (milla > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageNoted)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A" + "(" + milla.ToString() + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageNoted)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B" + "(" + millb.ToString() + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageNoted)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C" + "(" + millc.ToString() + ")";
                                }
                            }

                        }
                        else
                        {
                            // An empty Noted result resets this tab and all three mill tabs to
                            // their plain captions.
                            tabNavigationPageNoted.Caption = "For Noted";
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }
                    }
                }//end of noted

                if (stat == "Acknowledged")
                {
                    // This request follows the same pattern with stat=Acknowledged. Its counts
                    // drive the "For Acknowledge" tab.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Acknowledged&location=Mill&branch=" + GlobalVariable.branch + "&" + query + "");

                    if (response.IsSuccessStatusCode)
                    {
                        String json = await response.Content.ReadAsStringAsync();

                        DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));

                        if (dt.Rows.Count > 0)
                        {
                            // The caption shows every returned row. The mill split below is
                            // applied only while the For Acknowledge tab is the selected page.
                            tabNavigationPageAck.Caption = "For Acknowledge" + "(" + dt.Rows.Count.ToString() + ")";

                            if (tabPaneMill.SelectedPage != null)
                            {
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;

                                if (milla > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageAck)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A" + "(" + milla.ToString() + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageAck)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B" + "(" + millb.ToString() + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageAck)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C" + "(" + millc.ToString() + ")";
                                }
                            }
                        }
                        else
                        {
                            // An empty Acknowledged result restores the plain captions here and on
                            // the mill tabs.
                            tabNavigationPageAck.Caption = "For Acknowledge";
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }
                    }
                }//end of ack

                if (stat == "Reviewed")
                {
                    // This request follows the same pattern with stat=Reviewed. Its counts go to
                    // the "For Review" tab.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Reviewed&location=Mill&branch=" + GlobalVariable.branch + "&" + query + "");

                    if (response.IsSuccessStatusCode)
                    {
                        String json = await response.Content.ReadAsStringAsync();

                        DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));

                        if (dt.Rows.Count > 0)
                        {
                            // For example, 6 rows give "For Review(6)". The mill captions follow
                            // only while For Review is selected.
                            tabNavigationPageReview.Caption = "For Review" + "(" + dt.Rows.Count.ToString() + ")";

                            if (tabPaneMill.SelectedPage != null)
                            {
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;

                                if (milla > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageReview)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A" + "(" + milla.ToString() + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageReview)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B" + "(" + millb.ToString() + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageReview)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C" + "(" + millc.ToString() + ")";
                                }
                            }
                        }
                        else
                        {
                            // An empty Reviewed result resets this tab's caption and the three
                            // mill captions.
                            tabNavigationPageReview.Caption = "For Review";
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }
                    }
                }//end of reviewed

                // The Approved count depends on the branch. Only "Calaca" and "Calamba" are
                // handled, so for any other branch no request is sent and no caption changes.
                if (stat == "Approved")
                {

                    // For Calaca, the returned rows are filtered again by the user's access right
                    // in GlobalVariable.accessright. Each role counts only the rows at its own
                    // step of the status column.
                    if (GlobalVariable.branch == "Calaca")
                    {
                        response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Approved&location=Mill&branch=" + GlobalVariable.branch + "&" + query + "");

                        if (response.IsSuccessStatusCode)
                        {
                            String json = await response.Content.ReadAsStringAsync();

                            DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));

                            if (dt.Rows.Count > 0)
                            {
                                // A Plant Manager counts only rows whose status is exactly "DT
                                // Approved 1". If the role is none of the three handled here, the
                                // rows are fetched but no caption is changed.
                                if (GlobalVariable.accessright == "Plant Manager")
                                {
                                    // The filtered count is computed again for the caption below.
                                    // If no row has this status, the else branch resets the
                                    // captions, even though the table itself is not empty.
                                    if (dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Approved 1").ToList().Count > 0)
                                    {
                                        tabNavigationPageApprove.Caption = "For Approve" + "(" + dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Approved 1").ToList().Count.ToString() + ")";

                                        if (tabPaneMill.SelectedPage != null)
                                        {
                                            // Each mill count here requires both the category and
                                            // the "DT Approved 1" status. For example, rows
                                            // (Mill-A, DT Approved 1), (Mill-A, DT Reviewed) and
                                            // (Mill-B, DT Approved 1) give Mill-A(1) and
                                            // Mill-B(1), and the approve tab shows For Approve(2).
                                            int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C" && x["status"].ToString() == "DT Approved 1").ToList().Count;

                                            if (milla > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillA.Caption = "Mill-A" + "(" + milla.ToString() + ")";
                                            }
                                            if (millb > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillB.Caption = "Mill-B" + "(" + millb.ToString() + ")";
                                            }
                                            if (millc > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillC.Caption = "Mill-C" + "(" + millc.ToString() + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This reset runs when Calaca returned rows but none of
                                        // them are at the Plant Manager's status.
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        tabNavigationPageMillA.Caption = "Mill-A";
                                        tabNavigationPageMillB.Caption = "Mill-B";
                                        tabNavigationPageMillC.Caption = "Mill-C";
                                    }
                                }
                                else if (GlobalVariable.accessright == "Assistant Plant Manager")
                                {
                                    // An Assistant Plant Manager counts only rows whose status is
                                    // exactly "DT Reviewed". The same rows, split by category,
                                    // feed the mill captions while the approve tab is selected.
                                    if (dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed").ToList().Count > 0)
                                    {
                                        tabNavigationPageApprove.Caption = "For Approve" + "(" + dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed").ToList().Count.ToString() + ")";

                                        if (tabPaneMill.SelectedPage != null)
                                        {
                                            int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C" && x["status"].ToString() == "DT Reviewed").ToList().Count;

                                            if (milla > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillA.Caption = "Mill-A" + "(" + milla.ToString() + ")";
                                            }
                                            if (millb > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillB.Caption = "Mill-B" + "(" + millb.ToString() + ")";
                                            }
                                            if (millc > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillC.Caption = "Mill-C" + "(" + millc.ToString() + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        tabNavigationPageMillA.Caption = "Mill-A";
                                        tabNavigationPageMillB.Caption = "Mill-B";
                                        tabNavigationPageMillC.Caption = "Mill-C";
                                    }
                                }
                                else if (GlobalVariable.accessright == "Admin")
                                {
                                    // An Admin counts every returned row, whatever its status. The
                                    // result matches the unfiltered count used for Calamba.
                                    if (dt.AsEnumerable().ToList().Count > 0)
                                    {
                                        // ToList copies the rows only to read their count, which
                                        // equals dt.Rows.Count. For example, 7 rows give "For
                                        // Approve(7)".
                                        tabNavigationPageApprove.Caption = "For Approve" + "(" + dt.AsEnumerable().ToList().Count.ToString() + ")";

                                        if (tabPaneMill.SelectedPage != null)
                                        {
                                            int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                            int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                            int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;

                                            if (milla > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillA.Caption = "Mill-A" + "(" + milla.ToString() + ")";
                                            }
                                            if (millb > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillB.Caption = "Mill-B" + "(" + millb.ToString() + ")";
                                            }
                                            if (millc > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillC.Caption = "Mill-C" + "(" + millc.ToString() + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        tabNavigationPageMillA.Caption = "Mill-A";
                                        tabNavigationPageMillB.Caption = "Mill-B";
                                        tabNavigationPageMillC.Caption = "Mill-C";
                                    }
                                }
                            }
                            else
                            {
                                // This reset runs when the Calaca request returned no rows at all,
                                // whatever the user's role.
                                tabNavigationPageApprove.Caption = "For Approve";
                                tabNavigationPageMillA.Caption = "Mill-A";
                                tabNavigationPageMillB.Caption = "Mill-B";
                                tabNavigationPageMillC.Caption = "Mill-C";
                            }

                        }
                    }//end of approved calaca

                    // For Calamba, there is no role or status filter. Every returned row counts
                    // toward the approve tab and the mill tabs, as in the other statuses.
                    if (GlobalVariable.branch == "Calamba")
                    {
                        response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Approved&location=Mill&branch=" + GlobalVariable.branch + "&" + query + "");

                        if (response.IsSuccessStatusCode)
                        {
                            String json = await response.Content.ReadAsStringAsync();

                            DataTable dt = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(DataTable));

                            if (dt.Rows.Count > 0)
                            {
                                // The caption shows the full row count. The mill split below
                                // applies only while the approve tab is the selected page.
                                tabNavigationPageApprove.Caption = "For Approve" + "(" + dt.Rows.Count.ToString() + ")";

                                if (tabPaneMill.SelectedPage != null)
                                {
                                    int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                    int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                    int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;

                                    if (milla > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                    {
                                        tabNavigationPageMillA.Caption = "Mill-A" + "(" + milla.ToString() + ")";
                                    }
                                    if (millb > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                    {
                                        tabNavigationPageMillB.Caption = "Mill-B" + "(" + millb.ToString() + ")";
                                    }
                                    if (millc > 0 && tabPaneMill.SelectedPage == this.tabNavigationPageApprove)
                                    {
                                        tabNavigationPageMillC.Caption = "Mill-C" + "(" + millc.ToString() + ")";
                                    }
                                }
                            }
                            else
                            {
                                tabNavigationPageApprove.Caption = "For Approve";
                                tabNavigationPageMillA.Caption = "Mill-A";
                                tabNavigationPageMillB.Caption = "Mill-B";
                                tabNavigationPageMillC.Caption = "Mill-C";
                            }
                        }
                    }//end of approved calamba

                }//end of approved



            }//end of try
            catch (Exception ex)
            {
                // Any exception from the request, reading the body, deserializing or the column
                // lookups ends the refresh at that point. Captions already written keep their new
                // values. The full exception text, including the stack trace, is shown in an error
                // box.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }//end of catch
            finally
            {
                // This runs after the success path, the error box or an unmatched stat, so the
                // panel opened at the start is always passed to CloseProgressPanel.
                CloseProgressPanel(handle);
            }//end of finally
        }//end of retrieve_notif
    }//end of class
}//end of namespace
