/*
 * Drives the right-click menu of the silo form's downtime-log grids and the windows that its items
 * open. Each grid's RowCellClick handler stores the clicked row's id in GlobalVariable.dt_id,
 * fetches that record from downtime/filter1, and uses the record's status text to show the one
 * action item that suits that grid, plus Logs. On a right click it then opens popupMenu1. Each
 * menu item handler sets GlobalVariable.silo to this form, disables the form and opens either
 * log_history or a downtime_report window. None of them receives an id, so the value the last row
 * click left in GlobalVariable.dt_id is the only link between the two steps shown here. Every
 * handler runs inside the overlay progress panel and shows any exception text in a message box.
 */
using System;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Linq;
using System.Windows.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Runtime.Serialization.Json;
using DevExpress.XtraSplashScreen;

namespace Downtime_Logs_System
{
    public partial class silo : XtraForm
    {
        /// <summary>
        /// Handles clicks on the noted grid. Rows whose status contains Acknowledged, Revised or
        /// Created get a menu with Noted and Logs. For any other status the menu items keep the
        /// visibility they had before, and no menu opens.
        /// </summary>
        private async void gridViewForNoted_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // The panel is opened before the try, so the finally block closes it however the
            // handler ends: after the awaits finish, on an early skip or when an exception is
            // caught.
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                GridView view = gridViewForNoted;

                // Convert.ToBoolean on the selected-row count is true for any non-zero count. With
                // zero selected rows nothing below runs, and only the progress panel appears and
                // closes.
                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    // clearall runs before the focused row is read or a request is sent.
                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    // int.Parse throws if the id cell is empty or not numeric. The catch below
                    // then shows the exception, and dt_id keeps its previous value. For example,
                    // an id cell holding 42 sets dt_id to 42.
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());

                    // The id is appended as text to a relative path, so id 42 requests
                    // downtime/filter1?id=42 from the client that GlobalVariable.httpclient()
                    // returns. The result is stored in the form-level response field, which the
                    // other grid handlers overwrite too.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());

                    // Only a success status code leads to parsing. Any other code goes to the
                    // warning in the else branch, and the menu items are not touched.
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        // JObject.Parse throws on a body that is not a JSON object. The exception
                        // ends up in the error message box.
                        var data = JObject.Parse(jsonResponse);

                        // These are substring tests, so a status matches when it contains any of
                        // the three words anywhere. If the status key is absent, data["status"] is
                        // null and the ToString call throws into the catch. For example, a status
                        // of Revised shows Noted and Logs and hides the rest.
                        if (data["status"].ToString().Contains("Acknowledged") || data["status"].ToString().Contains("Revised") || data["status"].ToString().Contains("Created"))
                        {
                            // All eight items are set each time, so the menu shows only what this
                            // grid allows for the current row, whatever an earlier click on
                            // another grid left visible.
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Always;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                            barButtonItemReview.Visibility = BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = BarItemVisibility.Never;
                            barButtonItemView.Visibility = BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = BarItemVisibility.Never;
                            // Only a right click opens the menu, once the items are set. The
                            // visibility settings above run for either mouse button.
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(MousePosition);
                        }
                    }
                    else
                    {
                        // Reached when the request returns a non-success status code, not when the
                        // status text fails the test above.
                        XtraMessageBox.Show("Already Noted!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown in an error box.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including after the awaited request and parse have
                // completed.
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// Handles clicks on the general list grid. Unlike the other grids it reads no status: any
        /// successful response shows View and Logs. The parsed JSON is not consulted here, but a
        /// body that fails to parse still throws into the catch before the menu is changed.
        /// </summary>
        private async void gridViewList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                GridView view = gridViewList;
                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    clearall();

                    view.SelectRow(view.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());
                    // Sends the same downtime/filter1 request as the other grids, by the id text
                    // of the focused row.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        var data = JObject.Parse(jsonResponse);

                        // This is the only grid that makes View visible. All the other action
                        // items are hidden.
                        barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                        barButtonItemNoted.Visibility = BarItemVisibility.Never;
                        barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                        barButtonItemReview.Visibility = BarItemVisibility.Never;
                        barButtonItemApprove.Visibility = BarItemVisibility.Never;
                        barButtonItemView.Visibility = BarItemVisibility.Always;
                        barButtonItemLogs.Visibility = BarItemVisibility.Always;
                        barButtonItemRevise.Visibility = BarItemVisibility.Never;
                        if (e.Button == MouseButtons.Right)
                            popupMenu1.ShowPopup(MousePosition);
                    }
                    else
                    {
                        // Shown for any non-success status code from the request.
                        XtraMessageBox.Show("Downtime Logs not found!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
        /// Opens the log history window for the silo. The record it concerns is not passed in, so
        /// only the shared GlobalVariable values set earlier link it to the clicked row.
        /// </summary>
        private void barButtonItemLogs_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The handle is declared before the try so that the finally block can close it.
            IOverlaySplashScreenHandle handle = null;
            handle = ShowProgressPanel();
            try
            {
                // Set before the window is built, so that code reading GlobalVariable.silo sees
                // this form from then on.
                GlobalVariable.silo = this;
                // The form is disabled before the new window is shown. Show returns at once
                // without waiting for the window, so this form stays disabled while the other
                // window is open, until something sets Enabled back.
                Enabled = false;
                // The Silo text is passed to the constructor as given. Its use is inside
                // log_history.
                log_history lh = new log_history("Silo");
                lh.Show();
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
        /// Opens a downtime_report titled for noting. It follows the same steps as the other report
        /// handlers, differing only in the title text.
        /// </summary>
        private void barButtonItemNoted_ItemClick(object sender, ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            handle = ShowProgressPanel();

            try
            {
                GlobalVariable.silo = this;
                Enabled = false;
                // The report receives this form and the Silo text, but no record id. The row is
                // identified only by what the row click stored in GlobalVariable.dt_id.
                downtime_report report = new downtime_report(this, "Silo");
                // The title is set before Show, so the window opens with it. This caption is the
                // only thing here that tells one action's report from another.
                report.Text = "Noted Downtime Logs Report";
                report.Show();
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
        /// Same as the noted report, but titled for acknowledging. It is reachable from the menu
        /// only after a click on the acknowledge grid has made this item visible.
        /// </summary>
        private void barButtonItemAcknowledge_ItemClick(object sender, ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.silo = this;
                Enabled = false;
                downtime_report report = new downtime_report(this, "Silo");
                report.Text = "Acknowledge Downtime Logs Report";
                report.Show();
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
        /// Same pattern, titled for review. The item is visible only after a click on the review
        /// grid where the status contains Noted.
        /// </summary>
        private void barButtonItemReview_ItemClick(object sender, ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.silo = this;
                Enabled = false;
                downtime_report report = new downtime_report(this, "Silo");
                report.Text = "Review Downtime Logs Report";
                report.Show();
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
        /// Same pattern, titled for approval. The item is visible only after a click on the approve
        /// grid where the status contains Reviewed or Approved 1.
        /// </summary>
        private void barButtonItemApprove_ItemClick(object sender, ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.silo = this;
                Enabled = false;
                downtime_report report = new downtime_report(this, "Silo");
                report.Text = "Approve Downtime Logs Report";
                report.Show();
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
        /// Opens a downtime_report for viewing. It is reachable through the View item, which only
        /// the list grid makes visible.
        /// </summary>
        private void barButtonItemView_ItemClick(object sender, ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            handle = ShowProgressPanel();
            try
            {
                GlobalVariable.silo = this;
                Enabled = false;
                downtime_report report = new downtime_report(this, "Silo");
                // No Text is set here, so the window shows whatever caption downtime_report gives
                // itself.
                report.Show();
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
        /// Handles clicks on the acknowledge grid. It uses the same three status words as the noted
        /// grid, but it shows Acknowledge instead of Noted.
        /// </summary>
        private async void gridViewForAck_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                GridView view = gridViewForAck;

                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());

                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        var data = JObject.Parse(jsonResponse);

                        // Substring tests on Created, Acknowledged or Revised. For example, a
                        // status of Created shows Acknowledge and Logs. Any other status leaves
                        // the menu items as they were and shows no menu.
                        if (data["status"].ToString().Contains("Created") || data["status"].ToString().Contains("Acknowledged") || data["status"].ToString().Contains("Revised"))
                        {
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Always;
                            barButtonItemReview.Visibility = BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = BarItemVisibility.Never;
                            barButtonItemView.Visibility = BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = BarItemVisibility.Never;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(MousePosition);
                        }
                    }
                    else
                    {
                        // Shown for a non-success status code, not when the status text fails the
                        // test above.
                        XtraMessageBox.Show("Already Acknowledged!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
        /// Handles clicks on the review grid. Review and Logs are shown only when the fetched
        /// status contains Noted.
        /// </summary>
        private async void gridViewForReview_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                GridView view = gridViewForReview;

                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());

                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        var data = JObject.Parse(jsonResponse);

                        // This is a substring test, so any status text containing Noted passes.
                        if (data["status"].ToString().Contains("Noted"))
                        {
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                            barButtonItemReview.Visibility = BarItemVisibility.Always;
                            barButtonItemApprove.Visibility = BarItemVisibility.Never;
                            barButtonItemView.Visibility = BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = BarItemVisibility.Never;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(MousePosition);
                        }
                    }
                    else
                    {
                        // Shown for a non-success status code from the request.
                        XtraMessageBox.Show("Already Reviewed!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
        /// Handles clicks on the approve grid. Approve and Logs are shown when the status contains
        /// Reviewed or Approved 1.
        /// </summary>
        private async void gridViewForApprove_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                GridView view = gridViewForApprove;

                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());

                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        var data = JObject.Parse(jsonResponse);

                        // Both are substring tests. Approved 1 matches any status that contains
                        // those characters, including longer text that begins with them. For
                        // example, a status of Reviewed shows Approve and Logs.
                        if (data["status"].ToString().Contains("Reviewed") || data["status"].ToString().Contains("Approved 1"))
                        {
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                            barButtonItemReview.Visibility = BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = BarItemVisibility.Always;
                            barButtonItemView.Visibility = BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = BarItemVisibility.Never;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(MousePosition);
                        }
                    }
                    else
                    {
                        // Shown for a non-success status code from the request.
                        XtraMessageBox.Show("Already Approved!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
        /// Handles clicks on the revision grid. Revise and Logs are shown only when the status
        /// contains Declined.
        /// </summary>
        private async void gridViewForRevision_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                GridView view = gridViewForRevision;

                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    clearall();
                    view.SelectRow(view.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());

                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        var data = JObject.Parse(jsonResponse);

                        // This is a substring test on Declined. For any other status the items
                        // keep their previous visibility and no menu opens.
                        if (data["status"].ToString().Contains("Declined"))
                        {
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                            barButtonItemReview.Visibility = BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = BarItemVisibility.Never;
                            barButtonItemView.Visibility = BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = BarItemVisibility.Always;
                            // Of the six grids, only this handler makes Revise visible. No handler
                            // shown here opens a window for it.
                            barButtonItemRevise.Visibility = BarItemVisibility.Always;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(MousePosition);
                        }
                    }
                    else
                    {
                        // Shown for a non-success status code from the request.
                        XtraMessageBox.Show("Already Revised!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text, for example a parse failure on the id cell or on
                // the response body.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
    }

}
