/*
 * Drives the flour packing form's tab switching and its shift check. When the line tab changes,
 * the handler empties all six line pages. Then, depending on which status page is open in
 * tabPaneFlour, it calls that status's retrieve method and moves that status's single grid into
 * the chosen line page, so each status grid is shared by all six lines and sits in one page at a
 * time. Choosing a shift sends up to two GET requests through GlobalVariable.httpclient(), and
 * clears the shift when a request succeeds while the create button is in a creation or updating
 * state. Dispose releases the designer component container before the base form.
 */
using System;
using Newtonsoft.Json;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class flour_packing : XtraForm
    {
        /// <summary>
        /// Rebuilds the line pages whenever the line tab changes, using two tab panes together:
        /// tabPaneFlour picks the status (List, Drafts, Noted, Acknowledged, Reviewed, Approved,
        /// Revised) and tabPaneDataLine picks which of the six line pages receives the grid. The if
        /// blocks are independent rather than else-if, but only one page of each pane can be
        /// selected, so at most one grid is added per call. If tabPaneFlour shows none of the seven
        /// status pages, all six line pages are left empty.
        /// </summary>
        private void tabPaneDataLine_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            // Every line page is emptied first so no page keeps a grid from the previous
            // selection. ControlCollection.Clear detaches the controls without disposing them, so
            // the same grid instances can be added again further down.
            tabNavigationPageALine1.Controls.Clear();
            tabNavigationPageALine2.Controls.Clear();
            tabNavigationPageBLine1.Controls.Clear();
            tabNavigationPageBLine2.Controls.Clear();
            tabNavigationPageCLineA.Controls.Clear();
            tabNavigationPageCLineB.Controls.Clear();

            // Each switch resets all six captions to the same fixed text, whichever status or line
            // is shown.
            tabNavigationPageALine1.Caption = "A-Line-1";
            tabNavigationPageALine2.Caption = "A-Line-2";
            tabNavigationPageBLine1.Caption = "B-Line-1";
            tabNavigationPageBLine2.Caption = "B-Line-2";
            tabNavigationPageCLineA.Caption = "C-Line-A";
            tabNavigationPageCLineB.Caption = "C-Line-B";

            // The List branch is the only one that does not call retrieve_notif; each other status
            // passes its own name to it before the line checks.
            if (tabPaneFlour.SelectedPage == tabNavigationPageList)
            {
                // None of the retrieve methods takes the line as an argument. Across the six
                // branches of a status, the only difference is the page that receives the grid.
                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine1) 
                {
                    retrieve_list();
                    tabNavigationPageALine1.Controls.Add(gridControlList);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine2)
                {
                    retrieve_list();
                    tabNavigationPageALine2.Controls.Add(gridControlList);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine1)
                {
                    retrieve_list();
                    tabNavigationPageBLine1.Controls.Add(gridControlList);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine2)
                {
                    retrieve_list();
                    tabNavigationPageBLine2.Controls.Add(gridControlList);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineA)
                {
                    retrieve_list();
                    tabNavigationPageCLineA.Controls.Add(gridControlList);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineB)
                {
                    retrieve_list();
                    tabNavigationPageCLineB.Controls.Add(gridControlList);
                }
            }

            // retrieve_notif runs once for the status even when no line page matches below, so it
            // is not tied to a particular line.
            if (tabPaneFlour.SelectedPage == tabNavigationPageDrafts)
            {
                retrieve_notif("Drafts");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine1)
                {
                    retrieve_drafts();
                    tabNavigationPageALine1.Controls.Add(gridControlForDrafts);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine2)
                {
                    retrieve_drafts();
                    tabNavigationPageALine2.Controls.Add(gridControlForDrafts);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine1)
                {
                    retrieve_drafts();
                    tabNavigationPageBLine1.Controls.Add(gridControlForDrafts);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine2)
                {
                    retrieve_drafts();
                    tabNavigationPageBLine2.Controls.Add(gridControlForDrafts);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineA)
                {
                    retrieve_drafts();
                    tabNavigationPageCLineA.Controls.Add(gridControlForDrafts);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineB)
                {
                    retrieve_drafts();
                    tabNavigationPageCLineB.Controls.Add(gridControlForDrafts);
                }
            }

            // For example, with Noted open and B-Line-2 selected, this block calls
            // retrieve_notif("Noted"), then retrieve_noted(), then adds gridControlForNoted to
            // tabNavigationPageBLine2, and the other five line pages stay empty after the Clear
            // calls above.
            if (tabPaneFlour.SelectedPage == tabNavigationPageNoted)
            {
                retrieve_notif("Noted");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine1)
                {
                    retrieve_noted();
                    tabNavigationPageALine1.Controls.Add(gridControlForNoted);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine2)
                {
                    retrieve_noted();
                    tabNavigationPageALine2.Controls.Add(gridControlForNoted);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine1)
                {
                    retrieve_noted();
                    tabNavigationPageBLine1.Controls.Add(gridControlForNoted);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine2)
                {
                    retrieve_noted();
                    tabNavigationPageBLine2.Controls.Add(gridControlForNoted);
                }

                if(tabPaneDataLine.SelectedPage == tabNavigationPageCLineA)
                {
                    retrieve_noted();
                    tabNavigationPageCLineA.Controls.Add(gridControlForNoted);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineB)
                {
                    retrieve_noted();
                    tabNavigationPageCLineB.Controls.Add(gridControlForNoted);
                }
            }

            // The status string passed here is "Acknowledged", while the matching method and grid
            // use the shorter names retrieve_acknowledged and gridControlForAck.
            if (tabPaneFlour.SelectedPage == tabNavigationPageAck)
            {
                retrieve_notif("Acknowledged");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine1)
                {
                    retrieve_acknowledged();
                    tabNavigationPageALine1.Controls.Add(gridControlForAck);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine2)
                {
                    retrieve_acknowledged();
                    tabNavigationPageALine2.Controls.Add(gridControlForAck);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine1)
                {
                    retrieve_acknowledged();
                    tabNavigationPageBLine1.Controls.Add(gridControlForAck);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine2)
                {
                    retrieve_acknowledged();
                    tabNavigationPageBLine2.Controls.Add(gridControlForAck);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineA)
                {
                    retrieve_acknowledged();
                    tabNavigationPageCLineA.Controls.Add(gridControlForAck);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineB)
                {
                    retrieve_acknowledged();
                    tabNavigationPageCLineB.Controls.Add(gridControlForAck);
                }
            }

            // "Reviewed" pairs with retrieve_reviewed and gridControlForReview, following the same
            // per-line pattern as the blocks above.
            if (tabPaneFlour.SelectedPage == tabNavigationPageReview)
            {
                retrieve_notif("Reviewed");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine1)
                {
                    retrieve_reviewed();
                    tabNavigationPageALine1.Controls.Add(gridControlForReview);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine2)
                {
                    retrieve_reviewed();
                    tabNavigationPageALine2.Controls.Add(gridControlForReview);
                }
                    
                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine1)
                {
                    retrieve_reviewed();
                    tabNavigationPageBLine1.Controls.Add(gridControlForReview);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine2)
                {
                    retrieve_reviewed();
                    tabNavigationPageBLine2.Controls.Add(gridControlForReview);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineA)
                {
                    retrieve_reviewed();
                    tabNavigationPageCLineA.Controls.Add(gridControlForReview);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineB)
                {
                    retrieve_reviewed();
                    tabNavigationPageCLineB.Controls.Add(gridControlForReview);
                }
            }

            // "Approved" pairs with retrieve_approved and gridControlForApprove.
            if (tabPaneFlour.SelectedPage == tabNavigationPageApprove)
            {
                retrieve_notif("Approved");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine1)
                {
                    retrieve_approved();
                    tabNavigationPageALine1.Controls.Add(gridControlForApprove);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine2)
                {
                    retrieve_approved();
                    tabNavigationPageALine2.Controls.Add(gridControlForApprove);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine1)
                {
                    retrieve_approved();
                    tabNavigationPageBLine1.Controls.Add(gridControlForApprove);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine2)
                {
                    retrieve_approved();
                    tabNavigationPageBLine2.Controls.Add(gridControlForApprove);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineA)
                {
                    retrieve_approved();
                    tabNavigationPageCLineA.Controls.Add(gridControlForApprove);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineB)
                {
                    retrieve_approved();
                    tabNavigationPageCLineB.Controls.Add(gridControlForApprove);
                }
            }

            // "Revised" pairs with retrieve_revised and gridControlForRevision; the grid's name
            // does not follow the status word as the others do.
            if (tabPaneFlour.SelectedPage == tabNavigationPageRevise)
            {
                retrieve_notif("Revised");

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine1)
                {
                    retrieve_revised();
                    tabNavigationPageALine1.Controls.Add(gridControlForRevision);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageALine2)
                {
                    retrieve_revised();
                    tabNavigationPageALine2.Controls.Add(gridControlForRevision);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine1)
                {
                    retrieve_revised();
                    tabNavigationPageBLine1.Controls.Add(gridControlForRevision);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageBLine2)
                {
                    retrieve_revised();
                    tabNavigationPageBLine2.Controls.Add(gridControlForRevision);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineA)
                {
                    retrieve_revised();
                    tabNavigationPageCLineA.Controls.Add(gridControlForRevision);
                }

                if (tabPaneDataLine.SelectedPage == tabNavigationPageCLineB)
                {
                    retrieve_revised();
                    tabNavigationPageCLineB.Controls.Add(gridControlForRevision);
                }
            }

        }

        /// <summary>
        /// Warns and clears the shift when the chosen shift cannot take a new entry. As an async
        /// void event handler, any exception from the requests is shown in a message box here. In
        /// WinForms, each await resumes on the UI thread, so touching controls after it is allowed.
        /// </summary>
        private async void comboBoxEditShift_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The query string is built by plain concatenation of the combo box text,
                // GlobalVariable.branch and the fixed location "Flour Packing". The awaited result
                // is stored in the form-level response field rather than a local.
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=Flour Packing");
                // Only the HTTP status is checked, and the body is never read, so any 2xx reply
                // counts as a pending transaction while a 404 or other non-success reply lets the
                // choice stand. The button's text sets the mode: the check applies only when it
                // contains "Creation" or "Updating".
                if (response.IsSuccessStatusCode && (simpleButtonCreate.Text.Contains("Creation") || simpleButtonCreate.Text.Contains("Updating")))
                {
                    XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Clearing the text rejects the choice, and the drafts lookup below is skipped.
                    comboBoxEditShift.Text = "";
                    return;
                }

                // The shared response field is overwritten here.
                response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=Flour Packing");
                // Unlike the first check, this one applies only in creation mode. While the button
                // reads "Updating", an existing draft for the shift does not block the choice.
                if (response.IsSuccessStatusCode && simpleButtonCreate.Text.Contains("Creation"))
                {
                    XtraMessageBox.Show("There's already pending drafts in this shift that needs to be submitted first!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // No return is needed here because this is the handler's last step.
                    comboBoxEditShift.Text = "";
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() shows the exception type, message and stack trace. This covers
                // network failures from either GetAsync call, which would otherwise be lost from
                // an async void handler.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Follows the standard WinForms dispose pattern for the designer's components container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from the finalizer, so the managed container
            // is left alone. The null check covers a form whose designer created no components.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base call always runs, whatever the disposing flag, so the form's own handle and
            // child controls are released too.
            base.Dispose(disposing);
        }
    }
}
