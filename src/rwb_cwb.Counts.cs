/*
 * Refreshes the count badges in the captions of the rwb_cwb form's tab pages from the server.
 * retrieve_notif takes a status name and shows a progress overlay. It then fetches the matching
 * notification rows from the downtime/notif endpoint for location RWB/CWB and the current
 * GlobalVariable.branch, and parses the JSON into a DataTable. The row count goes into that status
 * tab's caption, and per-category counts go into the Mill-A, Mill-B and Mill-C captions only while
 * tabPaneMill's selected page is that status tab. For "Approved" the count also depends on the
 * branch and, in Calaca, on GlobalVariable.accessright; exceptions in the try block are shown in a
 * message box and the overlay is closed in the finally block.
 */
using System;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraBars.Navigation;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class rwb_cwb : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Takes one status name and updates captions for that status only. The value is compared
        /// with ==, so matching is exact and case-sensitive. A name other than "List", "Drafts",
        /// "Revised", "Noted", "Acknowledged", "Reviewed" or "Approved" just shows and closes the
        /// overlay. Being async void, callers cannot await it or learn when the captions are set,
        /// and control returns to the caller at the first await that does not complete at once.
        /// </summary>
        public async void retrieve_notif(string stat)
        {
            // Declared before the try so the finally block can reach it; it stays null if
            // ShowProgressPanel throws, and that null is what CloseProgressPanel then receives.
            IOverlaySplashScreenHandle handle = null;

            try
            {
                // The overlay is opened inside the try, so every path out of the method goes
                // through CloseProgressPanel in the finally, including errors and statuses that
                // send no request.
                handle = ShowProgressPanel();

                // "List" sends no request; it only strips the counts from the three mill captions
                // and leaves the status tab captions as they are.
                if (stat == "List")
                {
                    tabNavigationPageMillA.Caption = "Mill-A";
                    tabNavigationPageMillB.Caption = "Mill-B";
                    tabNavigationPageMillC.Caption = "Mill-C";
                }
                // Each status block below follows the same pattern, so a change to one usually
                // needs the same change in the others. They are separate if statements rather than
                // else-if, but stat can equal at most one literal, so at most one of them runs.
                if (stat == "Drafts")
                {
                    // The result is stored in the class member response rather than a local. The
                    // query member is appended after a final "&", and GlobalVariable.branch and
                    // query are inserted into the path as given.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Drafts&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                    // A non-success status code raises no exception and shows nothing; every
                    // caption simply keeps its previous text.
                    if (response.IsSuccessStatusCode)
                    {
                        string responseBody = await response.Content.ReadAsStringAsync();
                        // The column set of the DataTable comes from the JSON. The code below
                        // needs a "category" column, and the Approved block also needs a "status"
                        // column; otherwise the DataRow indexer throws and the catch block reports
                        // it.
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(responseBody, typeof(DataTable));
                        // An empty table is the only case in which this status resets the mill
                        // captions to plain text; see the else block.
                        if (dt.Rows.Count != 0)
                        {
                            // The caption shows the total row count, while the mill counts below
                            // include only rows whose category is exactly one of the three mill
                            // names. Example: 5 rows give "Drafts(5)".
                            tabNavigationPageDrafts.Caption = "Drafts(" + dt.Rows.Count + ")";
                            // Mill counts are written only when some page is selected and, as
                            // checked per mill below, only when that page is the Drafts tab. So
                            // refreshing Drafts while another status tab is open updates just the
                            // Drafts caption. A DBNull category becomes an empty string and is
                            // counted under no mill.
                            if (tabPaneMill.SelectedPage != null)
                            {
                                //TABPANE HEADERS
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;
                                // A mill with zero rows is skipped, so its caption keeps whatever
                                // text it had before. Example: 5 rows with 3 in Mill-A and 2 in
                                // Mill-C give "Mill-A(3)" and "Mill-C(2)", and the Mill-B caption
                                // is left unchanged.
                                if (milla > 0 && tabPaneMill.SelectedPage == tabNavigationPageDrafts)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A(" + milla + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == tabNavigationPageDrafts)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B(" + millb + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == tabNavigationPageDrafts)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C(" + millc + ")";
                                }
                            }
                        }
                        else
                        {
                            // Unlike the non-empty branch, this resets all three mill captions
                            // whichever page is selected. An empty Drafts result therefore clears
                            // counts that another status may have written.
                            tabNavigationPageDrafts.Caption = "Drafts";
                            // TABPANE HEADERS
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }
                    }
                }
                // Same flow as Drafts with stat=Revised; the total goes to
                // tabNavigationPageRevise, and mill captions are filled only while that page is
                // selected.
                if (stat == "Revised")
                {
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Revised&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string responseBody = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(responseBody, typeof(DataTable));
                        if (dt.Rows.Count != 0)
                        {
                            // Example: 3 rows give "For Revision(3)".
                            tabNavigationPageRevise.Caption = "For Revision(" + dt.Rows.Count + ")";
                            if (tabPaneMill.SelectedPage != null)
                            {
                                //TABPANE HEADERS
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;
                                if (milla > 0 && tabPaneMill.SelectedPage == tabNavigationPageRevise)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A(" + milla + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == tabNavigationPageRevise)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B(" + millb + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == tabNavigationPageRevise)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C(" + millc + ")";
                                }
                            }
                        }
                        else
                        {
                            tabNavigationPageRevise.Caption = "For Revision";
                            // TABPANE HEADERS
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }
                    }
                }
                // Same flow with stat=Noted, writing the total to tabNavigationPageNoted and
                // gating mill captions on that page being selected.
                if (stat == "Noted")
                {
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Noted&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string responseBody = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(responseBody, typeof(DataTable));
                        if (dt.Rows.Count != 0)
                        {
                            tabNavigationPageNoted.Caption = "For Noted(" + dt.Rows.Count + ")";
                            if (tabPaneMill.SelectedPage != null)
                            {
                                //TABPANE HEADERS
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;
                                if (milla > 0 && tabPaneMill.SelectedPage == tabNavigationPageNoted)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A(" + milla + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == tabNavigationPageNoted)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B(" + millb + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == tabNavigationPageNoted)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C(" + millc + ")";
                                }
                            }
                        }
                        else
                        {
                            tabNavigationPageNoted.Caption = "For Noted";
                            // TABPANE HEADERS
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }
                    }
                }
                // Same flow with stat=Acknowledged, writing the total to tabNavigationPageAck and
                // gating mill captions on that page being selected.
                if (stat == "Acknowledged")
                {
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Acknowledged&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string responseBody = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(responseBody, typeof(DataTable));

                        if (dt.Rows.Count != 0)
                        {
                            tabNavigationPageAck.Caption = "For Acknowledge(" + dt.Rows.Count + ")";
                            if (tabPaneMill.SelectedPage != null)
                            {
                                //TABPANE HEADERS
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;
                                if (milla > 0 && tabPaneMill.SelectedPage == tabNavigationPageAck)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A(" + milla + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == tabNavigationPageAck)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B(" + millb + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == tabNavigationPageAck)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C(" + millc + ")";
                                }
                            }
                        }
                        else
                        {
                            tabNavigationPageAck.Caption = "For Acknowledge";
                            // TABPANE HEADERS
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }
                    }
                }
                // Same flow with stat=Reviewed, writing the total to tabNavigationPageReview and
                // gating mill captions on that page being selected.
                if (stat == "Reviewed")
                {
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Reviewed&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        string responseBody = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(responseBody, typeof(DataTable));
                        if (dt.Rows.Count != 0)
                        {
                            tabNavigationPageReview.Caption = "For Review(" + dt.Rows.Count + ")";
                            if (tabPaneMill.SelectedPage != null)
                            {
                                //TABPANE HEADERS
                                int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;
                                if (milla > 0 && tabPaneMill.SelectedPage == tabNavigationPageReview)
                                {
                                    tabNavigationPageMillA.Caption = "Mill-A(" + milla + ")";
                                }
                                if (millb > 0 && tabPaneMill.SelectedPage == tabNavigationPageReview)
                                {
                                    tabNavigationPageMillB.Caption = "Mill-B(" + millb + ")";
                                }
                                if (millc > 0 && tabPaneMill.SelectedPage == tabNavigationPageReview)
                                {
                                    tabNavigationPageMillC.Caption = "Mill-C(" + millc + ")";
                                }
                            }
                        }
                        else
                        {
                            tabNavigationPageReview.Caption = "For Review";
                            // TABPANE HEADERS
                            tabNavigationPageMillA.Caption = "Mill-A";
                            tabNavigationPageMillB.Caption = "Mill-B";
                            tabNavigationPageMillC.Caption = "Mill-C";
                        }
                    }
                }
                // Approved is the only status whose handling depends on the branch. Only "Calaca"
                // and "Calamba" send a request; for any other branch no caption is touched. The
                // two if statements are independent, but one branch value can match only one of
                // them.
                if (stat == "Approved")
                {
                    // In Calaca the shown number is not the plain row count.
                    // GlobalVariable.accessright picks which status value is counted for the
                    // current role.
                    if (GlobalVariable.branch == "Calaca")
                    {
                        response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Approved&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                        if (response.IsSuccessStatusCode)
                        {
                            string responseBody = await response.Content.ReadAsStringAsync();
                            DataTable dt = (DataTable)JsonConvert.DeserializeObject(responseBody, typeof(DataTable));
                            // An empty table resets the Approve and mill captions for every role.
                            // With rows present, only Plant Manager, Assistant Plant Manager and
                            // Admin are handled; any other access right leaves all captions
                            // unchanged.
                            if (dt.Rows.Count != 0)
                            {
                                // A Plant Manager counts only rows with status "DT Approved 1",
                                // both in the tab caption and in the per-mill counts. Example: 6
                                // rows of which 2 have that status, both in Mill-B, give "For
                                // Approve(2)" and "Mill-B(2)".
                                if (GlobalVariable.accessright == "Plant Manager")
                                {
                                    int toApprove = dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Approved 1").ToList().Count;
                                    if (toApprove > 0)
                                    {
                                        // This repeats the filter from the line above, so the
                                        // caption shows the same number as toApprove.
                                        tabNavigationPageApprove.Caption = "For Approve(" + dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Approved 1").ToList().Count + ")";
                                        // Each per-mill count combines the category match with the
                                        // same status filter. When every such row's category is
                                        // one of the three mills, the mill numbers add up to the
                                        // Approve number.
                                        if (tabPaneMill.SelectedPage != null)
                                        {
                                            //TABPANE HEADERS
                                            int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            if (milla > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillA.Caption = "Mill-A(" + milla + ")";
                                            }
                                            if (millb > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillB.Caption = "Mill-B(" + millb + ")";
                                            }
                                            if (millc > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillC.Caption = "Mill-C(" + millc + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Rows exist but none has the role's status, so the
                                        // captions are reset just as for an empty table.
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        // TABPANE HEADERS
                                        tabNavigationPageMillA.Caption = "Mill-A";
                                        tabNavigationPageMillB.Caption = "Mill-B";
                                        tabNavigationPageMillC.Caption = "Mill-C";
                                    }

                                }
                                else if (GlobalVariable.accessright == "Assistant Plant Manager")
                                {
                                    // An Assistant Plant Manager counts rows with status "DT
                                    // Reviewed" instead, with the same caption and per-mill logic
                                    // as the Plant Manager block.
                                    int toApprove = dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed").ToList().Count;
                                    if (toApprove > 0)
                                    {
                                        // As in the Plant Manager block, the caption recomputes
                                        // the same filtered count that toApprove already holds.
                                        tabNavigationPageApprove.Caption = "For Approve(" + dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed").ToList().Count + ")";
                                        if (tabPaneMill.SelectedPage != null)
                                        {
                                            //TABPANE HEADERS
                                            int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            // The gate on the selected page and the skipping of
                                            // zero counts work as in the other statuses.
                                            if (milla > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillA.Caption = "Mill-A(" + milla + ")";
                                            }
                                            if (millb > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillB.Caption = "Mill-B(" + millb + ")";
                                            }
                                            if (millc > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillC.Caption = "Mill-C(" + millc + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        // TABPANE HEADERS
                                        tabNavigationPageMillA.Caption = "Mill-A";
                                        tabNavigationPageMillB.Caption = "Mill-B";
                                        tabNavigationPageMillC.Caption = "Mill-C";
                                    }
                                }
                                else if (GlobalVariable.accessright == "Admin")
                                {
                                    // Admin counts every returned row with no status filter, so
                                    // its numbers follow the same rule as the Calamba block.
                                    // Because rows exist at this point, toApprove is at least 1
                                    // and the else below is not reached.
                                    int toApprove = dt.AsEnumerable().ToList().Count;
                                    if (toApprove > 0)
                                    {
                                        tabNavigationPageApprove.Caption = "For Approve(" + dt.AsEnumerable().ToList().Count + ")";
                                        if (tabPaneMill.SelectedPage != null)
                                        {
                                            //TABPANE HEADERS
                                            int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                            int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                            int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;
                                            // The per-mill counts use category only, so rows of
                                            // any status are included.
                                            if (milla > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillA.Caption = "Mill-A(" + milla + ")";
                                            }
                                            if (millb > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillB.Caption = "Mill-B(" + millb + ")";
                                            }
                                            if (millc > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageMillC.Caption = "Mill-C(" + millc + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        // TABPANE HEADERS
                                        tabNavigationPageMillA.Caption = "Mill-A";
                                        tabNavigationPageMillB.Caption = "Mill-B";
                                        tabNavigationPageMillC.Caption = "Mill-C";
                                    }
                                }
                            }
                            else
                            {
                                // This reset sits outside the role checks, so it applies to an
                                // empty result whatever the access right.
                                tabNavigationPageApprove.Caption = "For Approve";
                                // TABPANE HEADERS
                                tabNavigationPageMillA.Caption = "Mill-A";
                                tabNavigationPageMillB.Caption = "Mill-B";
                                tabNavigationPageMillC.Caption = "Mill-C";
                            }
                        }
                    }

                    // Calamba has no role split. The Approve caption shows the full row count, and
                    // per-mill counts use category only, as in the other statuses.
                    if (GlobalVariable.branch == "Calamba")
                    {
                        response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Approved&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                        if (response.IsSuccessStatusCode)
                        {
                            string responseBody = await response.Content.ReadAsStringAsync();
                            DataTable dt = (DataTable)JsonConvert.DeserializeObject(responseBody, typeof(DataTable));
                            if (dt.Rows.Count != 0)
                            {
                                // Example: 4 rows give "For Approve(4)".
                                tabNavigationPageApprove.Caption = "For Approve(" + dt.Rows.Count + ")";
                                if (tabPaneMill.SelectedPage != null)
                                {
                                    //TABPANE HEADERS
                                    int milla = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-A").ToList().Count;
                                    int millb = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-B").ToList().Count;
                                    int millc = dt.AsEnumerable().Where(x => x["category"].ToString() == "Mill-C").ToList().Count;
                                    // As elsewhere, mill captions change only while the Approve
                                    // tab is selected and only for mills with at least one row.
                                    if (milla > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabNavigationPageMillA.Caption = "Mill-A(" + milla + ")";
                                    }
                                    if (millb > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabNavigationPageMillB.Caption = "Mill-B(" + millb + ")";
                                    }
                                    if (millc > 0 && tabPaneMill.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabNavigationPageMillC.Caption = "Mill-C(" + millc + ")";
                                    }
                                }
                            }
                            else
                            {
                                // An empty Calamba result resets the Approve caption and all three
                                // mill captions, whichever page is selected.
                                tabNavigationPageApprove.Caption = "For Approve";
                                // TABPANE HEADERS
                                tabNavigationPageMillA.Caption = "Mill-A";
                                tabNavigationPageMillB.Caption = "Mill-B";
                                tabNavigationPageMillC.Caption = "Mill-C";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the request, the body read, the JSON parse or a missing column all
                // land here. ex.ToString() puts the full exception text, including the stack
                // trace, in the message box, and captions already written before the failure keep
                // their new text.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after success, after the catch, and when no status matched, so an overlay
                // opened at the start does not stay open.
                CloseProgressPanel(handle);
            }
        }
    }
}
