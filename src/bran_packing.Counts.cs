/*
 * Refreshes the notification counts shown in the Bran Packing form's tab captions, one workflow
 * status per call. retrieve_notif asks the downtime/notif endpoint for the rows of the given
 * status, for location Bran Packing and the current branch. It reads the JSON into a DataTable and
 * writes the row total into that status tab's caption, for example "Drafts(5)". When that status
 * tab is the selected page, it also splits the rows by category and writes per-line counts into
 * the Line-1, C-Line-1 and C-Line-2 captions, which every status shares, so the last call to touch
 * them decides what they show. A progress panel covers the whole call, and any exception ends in
 * an error message box.
 */
using System.Data;
using System.Linq;

namespace Downtime_Logs_System {
    public partial class bran_packing : DevExpress.XtraEditors.XtraForm {
        /// <summary>
        /// Is async void, so callers cannot await it or see when it finishes. Each call handles one
        /// stat value, matched exactly and case-sensitively against "List", "Drafts", "Revised",
        /// "Noted", "Acknowledged" and "Approved"; any other value only shows and closes the
        /// progress panel. The blocks are separate ifs rather than else-ifs, but stat can equal
        /// only one literal, so at most one block runs.
        /// </summary>
        public async void retrieve_notif(string stat) {
            // Declared outside the try so the finally block can reach it; if ShowProgressPanel
            // throws, it stays null and that null is what CloseProgressPanel then receives.
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            try {
                // The panel goes up before any request and stays up across every await below until
                // the finally block runs.
                handle = ShowProgressPanel();
                // List makes no request and only puts the three line captions back to their plain
                // text, which clears counts that an earlier status call wrote there.
                if (stat == "List") {
                    tabNavigationPageLine1.Caption = "Line-1";
                    tabNavigationPageCLine1.Caption = "C-Line-1";
                    tabNavigationPageCLine2.Caption = "C-Line-2";
                }
                if (stat == "Drafts") {
                    // The URL is built by plain concatenation, with the branch from GlobalVariable
                    // and the form's query member appended after a final ampersand as extra
                    // query-string text. The response is kept in the form's response member rather
                    // than a local, so it stays on the form until the next request replaces it.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Drafts&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                    // A non-success status code leaves every caption untouched and shows no
                    // message, so the tabs keep the counts from the previous refresh.
                    if (response.IsSuccessStatusCode) {
                        string json = await response.Content.ReadAsStringAsync();
                        // Newtonsoft's DataTable conversion expects a JSON array of objects and
                        // builds one column per property. A body that does not fit throws into the
                        // catch below, and a JSON null body gives a null table whose Rows access
                        // throws into the same catch.
                        System.Data.DataTable dt = (System.Data.DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        // The status tab shows a count only when there is at least one row; zero
                        // rows takes the else branch, which restores every caption this block can
                        // change to its plain text.
                        if (dt.Rows.Count > 0) {
                            // The total counts every returned row whatever its category, so five
                            // draft rows give "Drafts(5)".
                            tabNavigationPageDrafts.Caption = "Drafts("+dt.Rows.Count.ToString()+")";
                            // Per-line counts are computed only when some page is selected; with
                            // no selection the status caption still updates but the line captions
                            // stay as they were.
                            if (tabPaneBran.SelectedPage != null) {
                                // Each count walks the whole table and compares the category
                                // column as text. A DBNull category becomes an empty string and
                                // matches none of the three lines, and a table with no category
                                // column makes the indexer throw into the catch. Rows with any
                                // other category count toward the total but toward no line.
                                int line1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "Line-1").ToList().Count;
                                int cline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-1").ToList().Count;
                                int cline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-2").ToList().Count;
                                // A line caption is rewritten only when its count is above zero
                                // and the Drafts tab is on screen, so refreshing a status in the
                                // background never overwrites the line counts of the status being
                                // viewed. A line with zero rows keeps whatever caption it had. For
                                // example, 3 Line-1 rows, 2 C-Line-2 rows and no C-Line-1 rows
                                // with Drafts selected give "Line-1(3)" and "C-Line-2(2)", and
                                // C-Line-1 keeps its previous text.
                                if (line1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageDrafts) {
                                    tabNavigationPageLine1.Caption = "Line-1("+line1.ToString()+")";
                                }
                                if (cline1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageDrafts) {
                                    tabNavigationPageCLine1.Caption = "C-Line-1("+cline1.ToString()+")";
                                }
                                if (cline2 > 0 && tabPaneBran.SelectedPage == tabNavigationPageDrafts) {
                                    tabNavigationPageCLine2.Caption = "C-Line-2("+cline2.ToString()+")";
                                }
                            }
                        }
                        else {
                            // Unlike the count branch, this reset runs whichever page is selected,
                            // so an empty result for this status also clears line counts that
                            // another status wrote.
                            tabNavigationPageDrafts.Caption = "Drafts";
                            tabNavigationPageLine1.Caption = "Line-1";
                            tabNavigationPageCLine1.Caption = "C-Line-1";
                            tabNavigationPageCLine2.Caption = "C-Line-2";
                        }
                    }
                }
                // Revised follows the same steps as Drafts, using the "For Revision" caption and
                // writing line counts only while that tab is selected.
                if (stat == "Revised") {
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Revised&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode) {
                        string json = await response.Content.ReadAsStringAsync();
                        System.Data.DataTable dt = (System.Data.DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0) {
                            tabNavigationPageRevise.Caption = "For Revision("+dt.Rows.Count.ToString()+")";
                            if (tabPaneBran.SelectedPage != null) {
                                int line1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "Line-1").ToList().Count;
                                int cline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-1").ToList().Count;
                                int cline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-2").ToList().Count;
                                if (line1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageRevise) {
                                    tabNavigationPageLine1.Caption = "Line-1("+line1.ToString()+")";
                                }
                                if (cline1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageRevise) {
                                    tabNavigationPageCLine1.Caption = "C-Line-1("+cline1.ToString()+")";
                                }
                                if (cline2 > 0 && tabPaneBran.SelectedPage == tabNavigationPageRevise) {
                                    tabNavigationPageCLine2.Caption = "C-Line-2("+cline2.ToString()+")";
                                }
                            }
                        }
                        else {
                            tabNavigationPageRevise.Caption = "For Revision";
                            tabNavigationPageLine1.Caption = "Line-1";
                            tabNavigationPageCLine1.Caption = "C-Line-1";
                            tabNavigationPageCLine2.Caption = "C-Line-2";
                        }
                    }
                }
                // Noted repeats the Drafts pattern for the "For Noted" tab; here too the
                // empty-result branch resets the line captions without checking the selected page.
                if (stat == "Noted") {
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Noted&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode) {
                        string json = await response.Content.ReadAsStringAsync();
                        System.Data.DataTable dt = (System.Data.DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0) {
                            tabNavigationPageNoted.Caption = "For Noted("+dt.Rows.Count.ToString()+")";
                            if (tabPaneBran.SelectedPage != null) {
                                int line1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "Line-1").ToList().Count;
                                int cline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-1").ToList().Count;
                                int cline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-2").ToList().Count;
                                if (line1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageNoted) {
                                    tabNavigationPageLine1.Caption = "Line-1("+line1.ToString()+")";
                                }
                                if (cline1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageNoted) {
                                    tabNavigationPageCLine1.Caption = "C-Line-1("+cline1.ToString()+")";
                                }
                                if (cline2 > 0 && tabPaneBran.SelectedPage == tabNavigationPageNoted) {
                                    tabNavigationPageCLine2.Caption = "C-Line-2("+cline2.ToString()+")";
                                }
                            }
                        }
                        else {
                            tabNavigationPageNoted.Caption = "For Noted";
                            tabNavigationPageLine1.Caption = "Line-1";
                            tabNavigationPageCLine1.Caption = "C-Line-1";
                            tabNavigationPageCLine2.Caption = "C-Line-2";
                        }
                    }
                }
                // Acknowledged repeats the same pattern for the "For Acknowledge" tab, comparing
                // the selected page with tabNavigationPageAck.
                if (stat == "Acknowledged") {
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Acknowledged&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode) {
                        string json = await response.Content.ReadAsStringAsync();
                        System.Data.DataTable dt = (System.Data.DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0) {
                            tabNavigationPageAck.Caption = "For Acknowledge("+dt.Rows.Count.ToString()+")";
                            if (tabPaneBran.SelectedPage != null) {
                                int line1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "Line-1").ToList().Count;
                                int cline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-1").ToList().Count;
                                int cline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-2").ToList().Count;
                                if (line1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageAck) {
                                    tabNavigationPageLine1.Caption = "Line-1("+line1.ToString()+")";
                                }
                                if (cline1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageAck) {
                                    tabNavigationPageCLine1.Caption = "C-Line-1("+cline1.ToString()+")";
                                }
                                if (cline2 > 0 && tabPaneBran.SelectedPage == tabNavigationPageAck) {
                                    tabNavigationPageCLine2.Caption = "C-Line-2("+cline2.ToString()+")";
                                }
                            }
                        }
                        else {
                            tabNavigationPageAck.Caption = "For Acknowledge";
                            tabNavigationPageLine1.Caption = "Line-1";
                            tabNavigationPageCLine1.Caption = "C-Line-1";
                            tabNavigationPageCLine2.Caption = "C-Line-2";
                        }
                    }
                }
                // Reviewed repeats the same pattern for the "For Review" tab, comparing the
                // selected page with tabNavigationPageReview.
                if (stat == "Reviewed") {
                    response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Reviewed&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                    if (response.IsSuccessStatusCode) {
                        string json = await response.Content.ReadAsStringAsync();
                        System.Data.DataTable dt = (System.Data.DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                        if (dt.Rows.Count > 0) {
                            tabNavigationPageReview.Caption = "For Review("+dt.Rows.Count.ToString()+")";
                            if (tabPaneBran.SelectedPage != null) {
                                int line1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "Line-1").ToList().Count;
                                int cline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-1").ToList().Count;
                                int cline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-2").ToList().Count;
                                if (line1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageReview) {
                                    tabNavigationPageLine1.Caption = "Line-1("+line1.ToString()+")";
                                }
                                if (cline1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageReview) {
                                    tabNavigationPageCLine1.Caption = "C-Line-1("+cline1.ToString()+")";
                                }
                                if (cline2 > 0 && tabPaneBran.SelectedPage == tabNavigationPageReview) {
                                    tabNavigationPageCLine2.Caption = "C-Line-2("+cline2.ToString()+")";
                                }
                            }
                        }
                        else {
                            tabNavigationPageReview.Caption = "For Review";
                            tabNavigationPageLine1.Caption = "Line-1";
                            tabNavigationPageCLine1.Caption = "C-Line-1";
                            tabNavigationPageCLine2.Caption = "C-Line-2";
                        }
                    }
                }
                // Approved is the only status whose handling depends on the branch. Calaca filters
                // rows by the user's access right and Calamba counts every row; any other branch
                // value makes no request and changes no caption.
                if (stat == "Approved") {
                    // The branch name is compared exactly. The Calaca and Calamba blocks are
                    // separate ifs, but a branch can equal only one of them, so at most one
                    // request is sent.
                    if (GlobalVariable.branch == "Calaca") {
                        response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Approved&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                        if (response.IsSuccessStatusCode) {
                            string json = await response.Content.ReadAsStringAsync();
                            System.Data.DataTable dt = (System.Data.DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                            // When rows come back but the access right is not one of the three
                            // handled below, no caption changes at all.
                            if (dt.Rows.Count > 0) {
                                // A Plant Manager counts only rows whose status is exactly "DT
                                // Approved 1", so the server can return more rows than the caption
                                // shows.
                                if (GlobalVariable.accessright == "Plant Manager") {
                                    // If no row has that status, the else branch resets the
                                    // captions even though the table was not empty. For example,
                                    // four rows, one "DT Approved 1" on Line-1 and three "DT
                                    // Reviewed", give "For Approve(1)" and, with the Approve tab
                                    // selected, "Line-1(1)".
                                    if (dt.AsEnumerable().Where(x=>x["status"].ToString()=="DT Approved 1").ToList().Count > 0) {
                                        // The same filter is evaluated again here to build the
                                        // caption text, and it yields the same count as the test
                                        // above.
                                        tabNavigationPageApprove.Caption = "For Approve("+dt.AsEnumerable().Where(x=>x["status"].ToString()=="DT Approved 1").ToList().Count.ToString()+")";
                                        if (tabPaneBran.SelectedPage != null) {
                                            // Line counts here require both the category and the
                                            // "DT Approved 1" status, so together they never
                                            // exceed the caption's total.
                                            int line1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "Line-1" && x["status"].ToString()=="DT Approved 1").ToList().Count;
                                            int cline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-1" && x["status"].ToString()=="DT Approved 1").ToList().Count;
                                            int cline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-2" && x["status"].ToString()=="DT Approved 1").ToList().Count;
                                            if (line1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                                tabNavigationPageLine1.Caption = "Line-1("+line1.ToString()+")";
                                            }
                                            if (cline1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                                tabNavigationPageCLine1.Caption = "C-Line-1("+cline1.ToString()+")";
                                            }
                                            if (cline2 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                                tabNavigationPageCLine2.Caption = "C-Line-2("+cline2.ToString()+")";
                                            }
                                        }
                                    }
                                    else {
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        tabNavigationPageLine1.Caption = "Line-1";
                                        tabNavigationPageCLine1.Caption = "C-Line-1";
                                        tabNavigationPageCLine2.Caption = "C-Line-2";
                                    }
                                }
                                else if (GlobalVariable.accessright == "Assistant Plant Manager") {
                                    // An Assistant Plant Manager gets the same breakdown but
                                    // counts only rows whose status is exactly "DT Reviewed"; the
                                    // rest of this block mirrors the Plant Manager block.
                                    if (dt.AsEnumerable().Where(x => x["status"].ToString() == "DT Reviewed").ToList().Count > 0) {
                                        tabNavigationPageApprove.Caption = "For Approve("+dt.AsEnumerable().Where(x=>x["status"].ToString()=="DT Reviewed").ToList().Count.ToString()+")";
                                        if (tabPaneBran.SelectedPage != null) {
                                            int line1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "Line-1" && x["status"].ToString()=="DT Reviewed").ToList().Count;
                                            int cline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-1" && x["status"].ToString()=="DT Reviewed").ToList().Count;
                                            int cline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-2" && x["status"].ToString()=="DT Reviewed").ToList().Count;
                                            if (line1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                                tabNavigationPageLine1.Caption = "Line-1("+line1.ToString()+")";
                                            }
                                            if (cline1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                                tabNavigationPageCLine1.Caption = "C-Line-1("+cline1.ToString()+")";
                                            }
                                            if (cline2 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                                tabNavigationPageCLine2.Caption = "C-Line-2("+cline2.ToString()+")";
                                            }
                                        }
                                    }
                                    else {
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        tabNavigationPageLine1.Caption = "Line-1";
                                        tabNavigationPageCLine1.Caption = "C-Line-1";
                                        tabNavigationPageCLine2.Caption = "C-Line-2";
                                    }
                                }
                                else if (GlobalVariable.accessright == "Admin") {
                                    // An Admin counts every returned row with no status filter, so
                                    // the totals match the unfiltered result just as in the other
                                    // statuses.
                                    if (dt.AsEnumerable().ToList().Count > 0) {
                                        tabNavigationPageApprove.Caption = "For Approve("+dt.AsEnumerable().ToList().Count.ToString()+")";
                                        if (tabPaneBran.SelectedPage != null) {
                                            int line1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "Line-1").ToList().Count;
                                            int cline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-1").ToList().Count;
                                            int cline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-2").ToList().Count;
                                            if (line1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                                tabNavigationPageLine1.Caption = "Line-1("+line1.ToString()+")";
                                            }
                                            if (cline1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                                tabNavigationPageCLine1.Caption = "C-Line-1("+cline1.ToString()+")";
                                            }
                                            if (cline2 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                                tabNavigationPageCLine2.Caption = "C-Line-2("+cline2.ToString()+")";
                                            }
                                        }
                                    }
                                    else {
                                        tabNavigationPageApprove.Caption = "For Approve";
                                        tabNavigationPageLine1.Caption = "Line-1";
                                        tabNavigationPageCLine1.Caption = "C-Line-1";
                                        tabNavigationPageCLine2.Caption = "C-Line-2";
                                    }
                                }
                            }
                            else {
                                // An empty Calaca result resets the Approve and line captions
                                // whatever the access right.
                                tabNavigationPageApprove.Caption = "For Approve";
                                tabNavigationPageLine1.Caption = "Line-1";
                                tabNavigationPageCLine1.Caption = "C-Line-1";
                                tabNavigationPageCLine2.Caption = "C-Line-2";
                            }
                        }
                    }
                    // Calamba applies no role or status filter: every returned row counts toward
                    // "For Approve" and toward its line. For example, three rows give "For
                    // Approve(3)".
                    if (GlobalVariable.branch == "Calamba") {
                        response = await GlobalVariable.httpclient().GetAsync("downtime/notif?stat=Approved&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                        if (response.IsSuccessStatusCode) {
                            string json = await response.Content.ReadAsStringAsync();
                            System.Data.DataTable dt = (System.Data.DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));
                            if (dt.Rows.Count > 0) {
                                tabNavigationPageApprove.Caption = "For Approve("+dt.Rows.Count.ToString()+")";
                                if (tabPaneBran.SelectedPage != null) {
                                    int line1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "Line-1").ToList().Count;
                                    int cline1 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-1").ToList().Count;
                                    int cline2 = dt.AsEnumerable().Where(x => x["category"].ToString() == "C-Line-2").ToList().Count;
                                    if (line1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                        tabNavigationPageLine1.Caption = "Line-1("+line1.ToString()+")";
                                    }
                                    if (cline1 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                        tabNavigationPageCLine1.Caption = "C-Line-1("+cline1.ToString()+")";
                                    }
                                    if (cline2 > 0 && tabPaneBran.SelectedPage == tabNavigationPageApprove) {
                                        tabNavigationPageCLine2.Caption = "C-Line-2("+cline2.ToString()+")";
                                    }
                                }
                            }
                            else {
                                tabNavigationPageApprove.Caption = "For Approve";
                                tabNavigationPageLine1.Caption = "Line-1";
                                tabNavigationPageCLine1.Caption = "C-Line-1";
                                tabNavigationPageCLine2.Caption = "C-Line-2";
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                // Any exception from the request, the JSON conversion or a missing column is shown
                // in full, stack trace included, in an error box. Captions set before the failure
                // keep their new values.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally {
                // Runs on success and on failure, so the panel shown at the start is closed
                // however the refresh ends.
                CloseProgressPanel(handle);
            }
        }
    }
}
