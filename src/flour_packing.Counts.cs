/*
 * Counts the entries returned by the downtime/notif endpoint for the Flour Packing location, one
 * workflow stage at a time, and shows the numbers in the tab captions of the flour_packing form.
 * retrieve_notif takes a stage name and shows an overlay progress panel. It then sends a GET
 * request built from that name, the fixed location, the current branch and the form's query field,
 * and parses the JSON reply into a DataTable. The row count goes into that stage's tab caption,
 * and the rows per line category go into the six line tabs, but only while that stage's tab is the
 * selected page. For the Approved stage the rows counted also depend on the site and, at Calaca,
 * on the user's role and each row's status; because results live only in captions, whichever call
 * finishes last decides what the line tabs show.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Windows.Forms;
using Image = System.Drawing.Image;

namespace Downtime_Logs_System
{
    public partial class flour_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Fetches the pending entries for one workflow stage and writes the counts into that
        /// stage's tab caption and the six line tab captions. Because the method is async void,
        /// callers get control back at the first await and cannot wait for the captions to change.
        /// Captions are set after each await, so the method relies on being called from the UI
        /// thread, where the WinForms context resumes the continuations. Matching on stat is exact
        /// and case-sensitive. Any value other than the seven handled here only shows and closes
        /// the progress panel.
        /// </summary>
        public async void retrieve_notif(string stat)
        {
            // The handle is declared outside the try so that the finally block can close the
            // panel. If ShowProgressPanel throws, the handle is still null when it is passed to
            // CloseProgressPanel.
            IOverlaySplashScreenHandle OverlayHandle = null;
            // Everything from showing the panel to the last caption write runs inside this try.
            // Because the method is async void, an exception that escaped it would not reach the
            // caller and would instead be raised on the UI synchronization context. The catch
            // below therefore has to cover the awaits in every stage block.
            try
            {
                // The panel goes up before stat is examined, so it appears for every call. For
                // "List" and for unmatched values there is no await at all, so the whole method,
                // including showing and closing the panel, runs to completion before control
                // returns to the caller.
                OverlayHandle = ShowProgressPanel();
                // "List" resets only the six line captions. Stage captions keep their counts, and
                // no request is sent.
                if (stat == "List")
                {
                    // These plain names are the same literals used in the count captions and in
                    // the category filters further down. Renaming a line tab means changing the
                    // string in every stage block, every reset branch and every Where filter, or
                    // the counts and the resets will disagree.
                    tabNavigationPageALine1.Caption = "A-Line-1";
                    tabNavigationPageALine2.Caption = "A-Line-2";
                    tabNavigationPageBLine1.Caption = "B-Line-1";
                    tabNavigationPageBLine2.Caption = "B-Line-2";
                    tabNavigationPageCLineA.Caption = "C-Line-A";
                    // No return follows this reset. Control falls through to the stage tests
                    // below, which are separate if statements rather than else-if. Since stat can
                    // equal only one literal, at most one of them runs, but each comparison is
                    // still evaluated.
                    tabNavigationPageCLineB.Caption = "C-Line-B";
                }

                // The URL is built by concatenation. It takes stat (a string, so ToString returns
                // it unchanged), the fixed location and the branch from GlobalVariable, then the
                // query field after a literal ampersand. query therefore has to hold further
                // name=value pairs for the request to carry them.
                if (stat == "Drafts")
                { 
                    // response is a field shared by every call. Each use of it finishes before the
                    // next await, so overlapping calls on the UI thread never read another call's
                    // response. Adding an await between the assignment and the last read of
                    // response would break this.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=" + stat.ToString() + "&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                    // On a non-success status code, no caption changes and no message appears. The
                    // tabs keep the counts from the last successful call.
                    if (response.IsSuccessStatusCode)
                    {
                        // The whole body is buffered as one string and handed to Json.NET in a
                        // single call. Nothing is streamed, so the memory used grows with the
                        // number of entries the server returns.
                        var json = await response.Content.ReadAsStringAsync();
                        // The table's columns come from the JSON. A row without a "category" or
                        // "status" field makes the indexer below throw, and the catch reports it.
                        // If the body is the JSON literal null, dt is null and dt.Rows throws into
                        // the same catch.
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                        // Rows.Count is the only emptiness test. A reply that is an empty JSON
                        // array gives a table with zero rows and takes the reset branch below,
                        // which also returns the Drafts total to its plain name.
                        if (dt.Rows.Count > 0)
                        {
                            // The total counts every returned row, including categories outside
                            // the six lines. For example, 5 rows, 3 on "A-Line-1" and 2 with
                            // another category, give "Drafts(5)" but only "A-Line-1(3)".
                            tabNavigationPageDrafts.Caption = "Drafts(" + dt.Rows.Count.ToString() + ")";

                            // When no page is selected, the Drafts total has already been written
                            // but the six counting passes are skipped. A null SelectedPage cannot
                            // equal an existing page object, so the tests below would not match
                            // either; this guard only saves the counting work.
                            if (tabPaneFlour.SelectedPage != null)
                            {
                                // Categories are compared by exact, case-sensitive string
                                // equality. A value such as "a-line-1", or one with extra spaces,
                                // counts toward the stage total but toward no line. Each count
                                // makes a separate pass over the table.
                                int aline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-1").ToList().Count;
                                // The indexer reads the column by name, and ToString turns the
                                // cell into text. A JSON null in category becomes DBNull, whose
                                // ToString is an empty string, so such a row matches none of the
                                // six lines but still counts in the stage total.
                                int aline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-2").ToList().Count;
                                int bline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-1").ToList().Count;
                                int bline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-2").ToList().Count;
                                int clinea = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-A").ToList().Count;
                                int clineb = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-B").ToList().Count;
                                // Line captions change only while this stage's tab is selected,
                                // and only for lines with at least one entry. A line with a count
                                // of zero keeps its previous caption, whatever earlier call set
                                // it, because nothing here writes the plain name back.
                                if (aline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageDrafts)
                                {
                                    // The caption is the line name with the count appended in
                                    // parentheses and no space. For example, 3 matching rows give
                                    // "A-Line-1(3)". There is no cap on the number, so a large
                                    // backlog just widens the tab text.
                                    tabNavigationPageALine1.Caption = "A-Line-1(" + aline1.ToString() + ")";
                                }
                                // The six tests are independent, so one call can update any mix of
                                // line tabs. For example, counts of 2, 0, 1, 0, 0 and 4 change
                                // A-Line-1, B-Line-1 and C-Line-B to "(2)", "(1)" and "(4)".
                                // A-Line-2, B-Line-2 and C-Line-A keep whatever caption they
                                // already had.
                                if (aline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageDrafts)
                                {
                                    tabNavigationPageALine2.Caption = "A-Line-2(" + aline2.ToString() + ")";
                                }
                                if (bline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageDrafts)
                                {
                                    tabNavigationPageBLine1.Caption = "B-Line-1(" + bline1.ToString() + ")";
                                }
                                if (bline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageDrafts)
                                {
                                    tabNavigationPageBLine2.Caption = "B-Line-2(" + bline2.ToString() + ")";
                                }
                                if (clinea > 0 && tabPaneFlour.SelectedPage == tabNavigationPageDrafts)
                                {
                                    tabNavigationPageCLineA.Caption = "C-Line-A(" + clinea.ToString() + ")";
                                }
                                if (clineb > 0 && tabPaneFlour.SelectedPage == tabNavigationPageDrafts)
                                {
                                    // The selected page is read again in every test. No await sits
                                    // between the tests, so on the UI thread the selection cannot
                                    // change during these checks, and the six outcomes agree with
                                    // one another.
                                    tabNavigationPageCLineB.Caption = "C-Line-B(" + clineb.ToString() + ")";
                                }
                            }
                        }
                        else
                        {
                            // An empty result resets all six line captions, even when a different
                            // stage tab is selected. The line captions therefore depend on the
                            // order of calls. If "Drafts" sets "A-Line-1(2)" and a later "Revised"
                            // call returns no rows, the tab shows "A-Line-1" again. Calls for the
                            // selected stage should come last.
                            tabNavigationPageDrafts.Caption = "Drafts";
                            // In the stage blocks, only a reply that yields no counted rows clears
                            // a line count. A reply with counted rows never removes a count that
                            // an earlier call wrote.
                            tabNavigationPageALine1.Caption = "A-Line-1";
                            tabNavigationPageALine2.Caption = "A-Line-2";
                            tabNavigationPageBLine1.Caption = "B-Line-1";
                            tabNavigationPageBLine2.Caption = "B-Line-2";
                            tabNavigationPageCLineA.Caption = "C-Line-A";
                            tabNavigationPageCLineB.Caption = "C-Line-B";
                        }
                    }
                }

                // This follows the same pattern as "Drafts". Line captions follow this reply only
                // while the For Revision tab is selected.
                if (stat == "Revised")
                {
                    // The Revised request is the same as the Drafts one apart from the stat value,
                    // which is the literal just matched. The stat sent is "Revised", while the tab
                    // it feeds is captioned For Revision.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=" + stat.ToString() + "&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        // dt is a new local in this block and shares nothing with the table built
                        // in the Drafts block. Only the captions carry results from one stage
                        // block to another.
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                        if (dt.Rows.Count > 0)
                        {
                            // For example, a reply of 7 rows gives "For Revision(7)" even if none
                            // of those rows names one of the six lines.
                            tabNavigationPageRevise.Caption = "For Revision(" + dt.Rows.Count.ToString() + ")";

                            if (tabPaneFlour.SelectedPage != null)
                            {
                                int aline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-1").ToList().Count;
                                int aline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-2").ToList().Count;
                                int bline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-1").ToList().Count;
                                int bline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-2").ToList().Count;
                                int clinea = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-A").ToList().Count;
                                int clineb = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-B").ToList().Count;
                                // These tests compare against the For Revision page. If the user
                                // is on Drafts when this call finishes, only the For Revision
                                // total changes, and the line tabs keep showing the Drafts counts.
                                if (aline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageRevise)
                                {
                                    tabNavigationPageALine1.Caption = "A-Line-1(" + aline1.ToString() + ")";
                                }
                                if (aline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageRevise)
                                {
                                    tabNavigationPageALine2.Caption = "A-Line-2(" + aline2.ToString() + ")";
                                }
                                if (bline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageRevise)
                                {
                                    tabNavigationPageBLine1.Caption = "B-Line-1(" + bline1.ToString() + ")";
                                }
                                if (bline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageRevise)
                                {
                                    tabNavigationPageBLine2.Caption = "B-Line-2(" + bline2.ToString() + ")";
                                }
                                if (clinea > 0 && tabPaneFlour.SelectedPage == tabNavigationPageRevise)
                                {
                                    tabNavigationPageCLineA.Caption = "C-Line-A(" + clinea.ToString() + ")";
                                }
                                if (clineb > 0 && tabPaneFlour.SelectedPage == tabNavigationPageRevise)
                                {
                                    tabNavigationPageCLineB.Caption = "C-Line-B(" + clineb.ToString() + ")";
                                }
                            }
                        }

                        else
                        {
                            // This is the only place that writes the plain For Revision caption. A
                            // failed request therefore never clears that tab's count; only a
                            // successful reply with no rows does.
                            tabNavigationPageRevise.Caption = "For Revision";
                            tabNavigationPageALine1.Caption = "A-Line-1";
                            tabNavigationPageALine2.Caption = "A-Line-2";
                            tabNavigationPageBLine1.Caption = "B-Line-1";
                            tabNavigationPageBLine2.Caption = "B-Line-2";
                            tabNavigationPageCLineA.Caption = "C-Line-A";
                            tabNavigationPageCLineB.Caption = "C-Line-B";
                        }
                    }
                }

                // This follows the same pattern as "Drafts", tied to the For Noted tab.
                if (stat == "Noted")
                {
                    // The Noted request differs only in stat. If a caller starts several stages
                    // one after another, the calls overlap, and their continuations run in the
                    // order the replies arrive rather than the order of the calls.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=" + stat.ToString() + "&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                        if (dt.Rows.Count > 0)
                        {
                            // The For Noted total is written before the selected-page check, like
                            // every stage total, so it updates whichever tab is open.
                            tabNavigationPageNoted.Caption = "For Noted(" + dt.Rows.Count.ToString() + ")";
                            if (tabPaneFlour.SelectedPage != null)
                            {
                                int aline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-1").ToList().Count;
                                int aline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-2").ToList().Count;
                                int bline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-1").ToList().Count;
                                int bline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-2").ToList().Count;
                                int clinea = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-A").ToList().Count;
                                int clineb = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-B").ToList().Count;
                                if (aline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageNoted)
                                {
                                    tabNavigationPageALine1.Caption = "A-Line-1(" + aline1.ToString() + ")";
                                }
                                if (aline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageNoted)
                                {
                                    tabNavigationPageALine2.Caption = "A-Line-2(" + aline2.ToString() + ")";
                                }
                                if (bline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageNoted)
                                {
                                    tabNavigationPageBLine1.Caption = "B-Line-1(" + bline1.ToString() + ")";
                                }
                                if (bline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageNoted)
                                {
                                    tabNavigationPageBLine2.Caption = "B-Line-2(" + bline2.ToString() + ")";
                                }
                                if (clinea > 0 && tabPaneFlour.SelectedPage == tabNavigationPageNoted)
                                {
                                    tabNavigationPageCLineA.Caption = "C-Line-A(" + clinea.ToString() + ")";
                                }
                                if (clineb > 0 && tabPaneFlour.SelectedPage == tabNavigationPageNoted)
                                {
                                    tabNavigationPageCLineB.Caption = "C-Line-B(" + clineb.ToString() + ")";
                                }
                            }
                        }
                        else
                        {
                            // Only this branch writes the plain For Noted caption. The total drops
                            // back to the bare name only after a successful reply with no rows.
                            tabNavigationPageNoted.Caption = "For Noted";
                            tabNavigationPageALine1.Caption = "A-Line-1";
                            tabNavigationPageALine2.Caption = "A-Line-2";
                            tabNavigationPageBLine1.Caption = "B-Line-1";
                            tabNavigationPageBLine2.Caption = "B-Line-2";
                            tabNavigationPageCLineA.Caption = "C-Line-A";
                            tabNavigationPageCLineB.Caption = "C-Line-B";
                        }
                    }
                }

                // This follows the same pattern as "Drafts", tied to the For Acknowledge tab.
                if (stat == "Acknowledged")
                {
                    // The Acknowledged request feeds the tab captioned For Acknowledge. The stat
                    // sent and the caption text differ, so a search for one will not find the
                    // other.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=" + stat.ToString() + "&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                        if (dt.Rows.Count > 0)
                        {
                            // For example, 2 rows, one on C-Line-A and one on B-Line-2, give "For
                            // Acknowledge(2)". With this tab selected, they also give
                            // "C-Line-A(1)" and "B-Line-2(1)".
                            tabNavigationPageAck.Caption = "For Acknowledge(" + dt.Rows.Count.ToString() + ")";
                            if (tabPaneFlour.SelectedPage != null)
                            {
                                // The six counting passes run for every non-empty successful reply
                                // while any page is selected. Only one stage page can be selected
                                // at a time, so for all other stages these counts are computed and
                                // then dropped.
                                int aline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-1").ToList().Count;
                                int aline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-2").ToList().Count;
                                int bline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-1").ToList().Count;
                                int bline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-2").ToList().Count;
                                int clinea = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-A").ToList().Count;
                                int clineb = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-B").ToList().Count;
                                if (aline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageAck)
                                {
                                    tabNavigationPageALine1.Caption = "A-Line-1(" + aline1.ToString() + ")";
                                }
                                if (aline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageAck)
                                {
                                    tabNavigationPageALine2.Caption = "A-Line-2(" + aline2.ToString() + ")";
                                }
                                if (bline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageAck)
                                {
                                    tabNavigationPageBLine1.Caption = "B-Line-1(" + bline1.ToString() + ")";
                                }
                                if (bline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageAck)
                                {
                                    tabNavigationPageBLine2.Caption = "B-Line-2(" + bline2.ToString() + ")";
                                }
                                if (clinea > 0 && tabPaneFlour.SelectedPage == tabNavigationPageAck)
                                {
                                    tabNavigationPageCLineA.Caption = "C-Line-A(" + clinea.ToString() + ")";
                                }
                                if (clineb > 0 && tabPaneFlour.SelectedPage == tabNavigationPageAck)
                                {
                                    tabNavigationPageCLineB.Caption = "C-Line-B(" + clineb.ToString() + ")";
                                }
                            }
                        }
                        else
                        {
                            // An empty reply resets the same seven captions as the Drafts reset,
                            // with For Acknowledge in place of Drafts. The other four stage totals
                            // are left alone.
                            tabNavigationPageAck.Caption = "For Acknowledge";
                            tabNavigationPageALine1.Caption = "A-Line-1";
                            tabNavigationPageALine2.Caption = "A-Line-2";
                            tabNavigationPageBLine1.Caption = "B-Line-1";
                            tabNavigationPageBLine2.Caption = "B-Line-2";
                            tabNavigationPageCLineA.Caption = "C-Line-A";
                            tabNavigationPageCLineB.Caption = "C-Line-B";
                        }
                    }
                }

                // This follows the same pattern as "Drafts", tied to the For Review tab.
                if (stat == "Reviewed")
                {
                    // Reviewed feeds the For Review tab. In the Approved stage below, the same
                    // word appears again as the row status "DT Reviewed", which is the status an
                    // Assistant Plant Manager at Calaca counts.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=" + stat.ToString() + "&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                        if (dt.Rows.Count > 0)
                        {
                            tabNavigationPageReview.Caption = "For Review(" + dt.Rows.Count.ToString() + ")";
                            if (tabPaneFlour.SelectedPage != null)
                            {
                                // These counts include every row the server returned for this
                                // stage, whatever its status. A client-side status filter applies
                                // only in the Calaca Approved branch.
                                int aline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-1").ToList().Count;
                                int aline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-2").ToList().Count;
                                int bline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-1").ToList().Count;
                                int bline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-2").ToList().Count;
                                int clinea = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-A").ToList().Count;
                                int clineb = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-B").ToList().Count;
                                // With the For Review page selected, a Reviewed reply of 3 rows on
                                // A-Line-2 and 1 on B-Line-1 gives "A-Line-2(3)" and
                                // "B-Line-1(1)". The other four line tabs keep their earlier text.
                                if (aline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageReview)
                                {
                                    tabNavigationPageALine1.Caption = "A-Line-1(" + aline1.ToString() + ")";
                                }
                                if (aline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageReview)
                                {
                                    tabNavigationPageALine2.Caption = "A-Line-2(" + aline2.ToString() + ")";
                                }
                                if (bline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageReview)
                                {
                                    tabNavigationPageBLine1.Caption = "B-Line-1(" + bline1.ToString() + ")";
                                }
                                if (bline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageReview)
                                {
                                    tabNavigationPageBLine2.Caption = "B-Line-2(" + bline2.ToString() + ")";
                                }
                                if (clinea > 0 && tabPaneFlour.SelectedPage == tabNavigationPageReview)
                                {
                                    tabNavigationPageCLineA.Caption = "C-Line-A(" + clinea.ToString() + ")";
                                }
                                if (clineb > 0 && tabPaneFlour.SelectedPage == tabNavigationPageReview)
                                {
                                    tabNavigationPageCLineB.Caption = "C-Line-B(" + clineb.ToString() + ")";
                                }
                            }
                        }
                        else
                        {
                            tabNavigationPageReview.Caption = "For Review";
                            tabNavigationPageALine1.Caption = "A-Line-1";
                            tabNavigationPageALine2.Caption = "A-Line-2";
                            tabNavigationPageBLine1.Caption = "B-Line-1";
                            tabNavigationPageBLine2.Caption = "B-Line-2";
                            tabNavigationPageCLineA.Caption = "C-Line-A";
                            tabNavigationPageCLineB.Caption = "C-Line-B";
                        }
                    }
                }

                // The two site tests below are separate ifs. The Calamba test runs only after the
                // Calaca block has finished, including its awaits, and reads GlobalVariable.branch
                // again at that moment.
                if (stat == "Approved")
                {
                    // The approval count depends on the site. Only "Calaca" and "Calamba" send a
                    // request. For any other branch value, neither branch matches, so no request
                    // is made and the Approve and line captions stay as they were.
                    if (GlobalVariable.branch == "Calaca")
                    {
                        // Calaca sends the same request as the other stages. The role-based
                        // filtering below happens on the client, on the returned rows.
                        response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=" + stat.ToString() + "&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                        // On a failed status nothing below runs, so the role checks are skipped
                        // too. The For Approve caption keeps whatever count the last successful
                        // call gave it for any role.
                        if (response.IsSuccessStatusCode)
                        {
                            // The whole Calaca reply is parsed, including rows of every status.
                            // Filtering happens only in the LINQ queries below, so dt still holds
                            // all rows when the Admin branch counts them.
                            var json = await response.Content.ReadAsStringAsync();
                            DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                            // The three role tests compare accessright by exact string equality. A
                            // value with different letter case or extra spaces matches none of
                            // them, and the captions stay as they were.
                            if (dt.Rows.Count > 0)
                            {
                                // At Calaca, the count depends on the user's role. If accessright
                                // matches none of the three roles below, nothing changes, even
                                // when rows came back.
                                if (GlobalVariable.accessright == "Plant Manager")
                                {
                                    // A Plant Manager sees only rows with status "DT Approved 1".
                                    // For example, 4 rows, 3 of them "DT Approved 1" with 2 on
                                    // A-Line-1, give "For Approve(3)" and "A-Line-1(2)". The one
                                    // remaining row counts nowhere.
                                    if (dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Approved 1").ToList().Count > 0)
                                    {
                                        // The status filter runs twice, once in the test above and
                                        // once here for the caption text. Both passes use the same
                                        // table and the same filter, so the two counts always
                                        // agree.
                                        tabNavigationPageApprove.Caption = "For Approve(" + dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Approved 1").ToList().Count.ToString() + ")";
                                        // The total is written before the selected-page check, so
                                        // a Plant Manager on any tab still sees the filtered count
                                        // on For Approve.
                                        if (tabPaneFlour.SelectedPage != null)
                                        {
                                            // Each line count uses the same status filter as the
                                            // tab total, so the line counts never add up to more
                                            // than the "For Approve" number.
                                            int aline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-1" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            // Each line filter repeats the status test. For
                                            // example, an A-Line-2 row with status "DT Reviewed"
                                            // adds nothing here, although an Admin would see it
                                            // counted.
                                            int aline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-2" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            int bline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-1" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            int bline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-2" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            int clinea = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-A" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            int clineb = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-B" && x["status"].ToString() == "DT Approved 1").ToList().Count;
                                            // Each test below checks the same page again. If the
                                            // user is on For Review instead, the filtered approval
                                            // counts are computed and thrown away, and the line
                                            // tabs keep the For Review counts.
                                            if (aline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageALine1.Caption = "A-Line-1(" + aline1.ToString() + ")";
                                            }
                                            if (aline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageALine2.Caption = "A-Line-2(" + aline2.ToString() + ")";
                                            }
                                            if (bline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageBLine1.Caption = "B-Line-1(" + bline1.ToString() + ")";
                                            }
                                            if (bline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageBLine2.Caption = "B-Line-2(" + bline2.ToString() + ")";
                                            }
                                            if (clinea > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageCLineA.Caption = "C-Line-A(" + clinea.ToString() + ")";
                                            }
                                            if (clineb > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageCLineB.Caption = "C-Line-B(" + clineb.ToString() + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Rows with other statuses do not count for a Plant
                                        // Manager. If none has status "DT Approved 1", the
                                        // captions reset just as for an empty reply.
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        // For example, 3 rows, all with status "DT Reviewed",
                                        // leave a Plant Manager with a plain "For Approve" tab and
                                        // plain line tabs, even though the reply had rows.
                                        tabNavigationPageALine1.Caption = "A-Line-1";
                                        tabNavigationPageALine2.Caption = "A-Line-2";
                                        tabNavigationPageBLine1.Caption = "B-Line-1";
                                        tabNavigationPageBLine2.Caption = "B-Line-2";
                                        tabNavigationPageCLineA.Caption = "C-Line-A";
                                        tabNavigationPageCLineB.Caption = "C-Line-B";
                                    }
                                }
                                else if (GlobalVariable.accessright == "Assistant Plant Manager")
                                {
                                    // An Assistant Plant Manager sees only rows with status "DT
                                    // Reviewed". Rows already at "DT Approved 1" are left out of
                                    // both the total and the line counts.
                                    if (dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed").ToList().Count > 0)
                                    {
                                        // For example, 5 rows, 2 with status "DT Reviewed" and 3
                                        // with "DT Approved 1", give an Assistant Plant Manager
                                        // "For Approve(2)". A Plant Manager would see "For
                                        // Approve(3)" from the same reply.
                                        tabNavigationPageApprove.Caption = "For Approve(" + dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed").ToList().Count.ToString() + ")";
                                        if (tabPaneFlour.SelectedPage != null)
                                        {
                                            // A row whose status cell is a JSON null reads as an
                                            // empty string here, so it is never counted for this
                                            // role, nor for a Plant Manager.
                                            int aline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-1" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            int aline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-2" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            int bline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-1" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            int bline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-2" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            int clinea = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-A" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            int clineb = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-B" && x["status"].ToString() == "DT Reviewed").ToList().Count;
                                            if (aline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageALine1.Caption = "A-Line-1(" + aline1.ToString() + ")";
                                            }
                                            if (aline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageALine2.Caption = "A-Line-2(" + aline2.ToString() + ")";
                                            }
                                            if (bline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageBLine1.Caption = "B-Line-1(" + bline1.ToString() + ")";
                                            }
                                            if (bline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageBLine2.Caption = "B-Line-2(" + bline2.ToString() + ")";
                                            }
                                            if (clinea > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageCLineA.Caption = "C-Line-A(" + clinea.ToString() + ")";
                                            }
                                            if (clineb > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageCLineB.Caption = "C-Line-B(" + clineb.ToString() + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For example, a reply whose rows all have status "DT
                                        // Approved 1" resets an Assistant Plant Manager's For
                                        // Approve and line captions to their plain names.
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        tabNavigationPageALine1.Caption = "A-Line-1";
                                        tabNavigationPageALine2.Caption = "A-Line-2";
                                        tabNavigationPageBLine1.Caption = "B-Line-1";
                                        tabNavigationPageBLine2.Caption = "B-Line-2";
                                        tabNavigationPageCLineA.Caption = "C-Line-A";
                                        tabNavigationPageCLineB.Caption = "C-Line-B";
                                    }
                                }
                                else if (GlobalVariable.accessright == "Admin")
                                {
                                    // An Admin sees every returned row, whatever its status. This
                                    // count equals dt.Rows.Count.
                                    if (dt.AsEnumerable().ToList().Count > 0)
                                    {
                                        tabNavigationPageApprove.Caption = "For Approve(" + dt.AsEnumerable().ToList().Count.ToString() + ")";
                                        if (tabPaneFlour.SelectedPage != null)
                                        {
                                            // Admin line counts use category alone, matching the
                                            // unfiltered total. The same 5-row reply with 2 rows
                                            // on A-Line-1 gives an Admin "For Approve(5)" and
                                            // "A-Line-1(2)", whatever the statuses.
                                            int aline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-1").ToList().Count;
                                            int aline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-2").ToList().Count;
                                            int bline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-1").ToList().Count;
                                            int bline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-2").ToList().Count;
                                            int clinea = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-A").ToList().Count;
                                            int clineb = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-B").ToList().Count;
                                            if (aline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageALine1.Caption = "A-Line-1(" + aline1.ToString() + ")";
                                            }
                                            if (aline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageALine2.Caption = "A-Line-2(" + aline2.ToString() + ")";
                                            }
                                            if (bline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageBLine1.Caption = "B-Line-1(" + bline1.ToString() + ")";
                                            }
                                            if (bline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageBLine2.Caption = "B-Line-2(" + bline2.ToString() + ")";
                                            }
                                            if (clinea > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageCLineA.Caption = "C-Line-A(" + clinea.ToString() + ")";
                                            }
                                            if (clineb > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                            {
                                                tabNavigationPageCLineB.Caption = "C-Line-B(" + clineb.ToString() + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        tabNavigationPageALine1.Caption = "A-Line-1";
                                        tabNavigationPageALine2.Caption = "A-Line-2";
                                        tabNavigationPageBLine1.Caption = "B-Line-1";
                                        tabNavigationPageBLine2.Caption = "B-Line-2";
                                        tabNavigationPageCLineA.Caption = "C-Line-A";
                                        tabNavigationPageCLineB.Caption = "C-Line-B";
                                    }
                                }
                            }
                            else
                            {
                                // With no rows at all, the captions reset for every role,
                                // including roles that the branches above do not handle.
                                tabNavigationPageApprove.Caption = "For Approve";
                                tabNavigationPageALine1.Caption = "A-Line-1";
                                tabNavigationPageALine2.Caption = "A-Line-2";
                                tabNavigationPageBLine1.Caption = "B-Line-1";
                                tabNavigationPageBLine2.Caption = "B-Line-2";
                                tabNavigationPageCLineA.Caption = "C-Line-A";
                                tabNavigationPageCLineB.Caption = "C-Line-B";
                            }
                        }
                    }
                    // At Calamba, there is no role or status filter. Every returned row counts, as
                    // in the earlier stages.
                    if (GlobalVariable.branch == "Calamba")
                    {
                        // The Calamba request has the same URL shape as the Calaca one, with only
                        // the branch value different. accessright plays no part in what is counted
                        // here.
                        response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=" + stat.ToString() + "&location=Flour Packing&branch=" + GlobalVariable.branch + "&" + query);
                        if (response.IsSuccessStatusCode)
                        {
                            var json = await response.Content.ReadAsStringAsync();
                            DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));

                            if (dt.Rows.Count > 0)
                            {
                                // The stage total and the line counts use the same unfiltered
                                // rows, so each line count is at most the "For Approve" number.
                                tabNavigationPageApprove.Caption = "For Approve(" + dt.Rows.Count.ToString() + ")";
                                // For example, 6 rows at Calamba, 4 on B-Line-1 and 2 on C-Line-B,
                                // give "For Approve(6)". With For Approve selected, they also give
                                // "B-Line-1(4)" and "C-Line-B(2)".
                                if (tabPaneFlour.SelectedPage != null)
                                {
                                    int aline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-1").ToList().Count;
                                    int aline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "A-Line-2").ToList().Count;
                                    int bline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-1").ToList().Count;
                                    int bline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "B-Line-2").ToList().Count;
                                    int clinea = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-A").ToList().Count;
                                    int clineb = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-B").ToList().Count;
                                    if (aline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabNavigationPageALine1.Caption = "A-Line-1(" + aline1.ToString() + ")";
                                    }
                                    if (aline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabNavigationPageALine2.Caption = "A-Line-2(" + aline2.ToString() + ")";
                                    }
                                    if (bline1 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabNavigationPageBLine1.Caption = "B-Line-1(" + bline1.ToString() + ")";
                                    }
                                    if (bline2 > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabNavigationPageBLine2.Caption = "B-Line-2(" + bline2.ToString() + ")";
                                    }
                                    if (clinea > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabNavigationPageCLineA.Caption = "C-Line-A(" + clinea.ToString() + ")";
                                    }
                                    if (clineb > 0 && tabPaneFlour.SelectedPage == tabNavigationPageApprove)
                                    {
                                        tabNavigationPageCLineB.Caption = "C-Line-B(" + clineb.ToString() + ")";
                                    }
                                }
                            }
                            else
                            {
                                // The Calamba empty-reply reset writes the same seven captions as
                                // the Calaca one. After a successful empty reply, the For Approve
                                // tab reads the same at both sites.
                                tabNavigationPageApprove.Caption = "For Approve";
                                tabNavigationPageALine1.Caption = "A-Line-1";
                                tabNavigationPageALine2.Caption = "A-Line-2";
                                tabNavigationPageBLine1.Caption = "B-Line-1";
                                tabNavigationPageBLine2.Caption = "B-Line-2";
                                tabNavigationPageCLineA.Caption = "C-Line-A";
                                tabNavigationPageCLineB.Caption = "C-Line-B";
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // This is the only place where errors from the request, the deserialization or the
                // column lookups reach the user. The full exception text is shown, and the
                // captions stay as they were when the error happened.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The progress panel closes on every path, including after a non-success response,
                // after the error message, and for stat values that nothing matched.
                CloseProgressPanel(OverlayHandle);
            }
        }
    }
}
