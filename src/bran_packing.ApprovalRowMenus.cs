/*
 * Three grid row-click handlers, one each for the review, approve and revision grids, decide which
 * actions the shared right-click menu offers for a downtime record. Each one shows a progress
 * overlay and then clears the form through clearall. It stores the focused row's id in
 * GlobalVariable.dt_id and fetches that record from downtime/filter1. It then reads the record's
 * status text. If the status contains the word that grid expects, only that stage's action and
 * Logs stay visible in popupMenu1. All three write the same form-level response field and the same
 * bar items, so the last click decides the menu state.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using System;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class bran_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Handles clicks on the review grid, where a status containing "Noted" enables the Review
        /// action.
        /// </summary>
        private async void gridViewForReview_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            // The overlay handle is kept so the finally block can close it on every path,
            // including after an exception or an early skip.
            IOverlaySplashScreenHandle handle = ShowProgressPanel();
            try
            {
                // Convert.ToBoolean on the selection count is true for any nonzero count, so with
                // no selected row nothing runs except opening and closing the overlay.
                if (Convert.ToBoolean(gridViewForReview.SelectedRowsCount))
                {
                    // clearall runs before the status is known, so a row whose status does not
                    // match still leaves the form cleared and the menu items unchanged.
                    clearall();
                    gridViewForReview.SelectRow(gridViewForReview.FocusedRowHandle);
                    // int.Parse throws if the id cell is empty or not numeric, and a null cell
                    // fails at ToString; either error lands in the catch below.
                    GlobalVariable.dt_id = int.Parse(gridViewForReview.GetRowCellValue(gridViewForReview.FocusedRowHandle, gridViewForReview.Columns["id"]).ToString());
                    // The id is read from the cell again and added to the query string as it is;
                    // the awaited result is stored in the form's response field, not in a local.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + gridViewForReview.GetRowCellValue(gridViewForReview.FocusedRowHandle, gridViewForReview.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        var respond = await response.Content.ReadAsStringAsync();
                        // If the body is not a JSON object, Parse throws and the error text is
                        // shown by the catch block.
                        Newtonsoft.Json.Linq.JObject data = Newtonsoft.Json.Linq.JObject.Parse(respond);
                        // Contains is a case-sensitive substring test, so "Noted" also matches
                        // longer status text containing it; a missing status key throws there and
                        // is reported by the catch.
                        if (data["status"].ToString().Contains("Noted"))
                        {
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                            // Only Review and Logs stay visible, so the popup offers just those
                            // two actions for a noted record.
                            barButtonItemReview.Visibility = BarItemVisibility.Always;
                            barButtonItemApprove.Visibility = BarItemVisibility.Never;
                            barButtonItemView.Visibility = BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = BarItemVisibility.Never;
                            // The menu opens only on a right-click. A left click still sets the
                            // item visibility above.
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(MousePosition);
                        }
                    }
                    else
                    {
                        // This message appears for any non-success HTTP status, whatever the
                        // server's actual reason.
                        XtraMessageBox.Show("Already Reviewed!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown to the user.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// Handles clicks on the approve grid; it follows the same steps as the review handler but
        /// accepts two statuses.
        /// </summary>
        private async void gridViewForApprove_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();
            try
            {
                if (Convert.ToBoolean(gridViewForApprove.SelectedRowsCount))
                {
                    clearall();
                    gridViewForApprove.SelectRow(gridViewForApprove.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(gridViewForApprove.GetRowCellValue(gridViewForApprove.FocusedRowHandle, gridViewForApprove.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + gridViewForApprove.GetRowCellValue(gridViewForApprove.FocusedRowHandle, gridViewForApprove.Columns["id"])?.ToString());
                    if (response.IsSuccessStatusCode)
                    {
                        var respond = await response.Content.ReadAsStringAsync();
                        Newtonsoft.Json.Linq.JObject data = Newtonsoft.Json.Linq.JObject.Parse(respond);
                        // A status of "Reviewed" passes the first test, and one containing
                        // "Approved 1" passes the second; both leave the Approve action enabled.
                        if (data["status"].ToString().Contains("Reviewed") || data["status"].ToString().Contains("Approved 1"))
                        {
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                            barButtonItemReview.Visibility = BarItemVisibility.Never;
                            // Approve and Logs are the only visible items on this path.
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
                        // Shown when the HTTP status is not a success code, not after checking the
                        // record's status.
                        XtraMessageBox.Show("Already Approved!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
        /// <summary>
        /// Handles clicks on the revision grid, where a status containing "Declined" enables the
        /// Revise action.
        /// </summary>
        private async void gridViewForRevision_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();
            try
            {
                if (Convert.ToBoolean(gridViewForRevision.SelectedRowsCount))
                {
                    clearall();
                    gridViewForRevision.SelectRow(gridViewForRevision.FocusedRowHandle);
                    GlobalVariable.dt_id = int.Parse(gridViewForRevision.GetRowCellValue(gridViewForRevision.FocusedRowHandle, gridViewForRevision.Columns["id"]).ToString());
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + gridViewForRevision.GetRowCellValue(gridViewForRevision.FocusedRowHandle, gridViewForRevision.Columns["id"])?.ToString());

                    if (response.IsSuccessStatusCode)
                    {
                        var respond = await response.Content.ReadAsStringAsync();
                        Newtonsoft.Json.Linq.JObject data = Newtonsoft.Json.Linq.JObject.Parse(respond);

                        // Any other status leaves the menu items as they were and shows no popup.
                        if (data["status"].ToString().Contains("Declined"))
                        {
                            barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
                            barButtonItemReview.Visibility = BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = BarItemVisibility.Never;
                            barButtonItemView.Visibility = BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = BarItemVisibility.Always;
                            // Revise and Logs are the only visible items, so a declined record can
                            // only be revised or have its logs viewed from the popup.
                            barButtonItemRevise.Visibility = BarItemVisibility.Always;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(MousePosition);
                        }

                    }
                    else
                    {
                        XtraMessageBox.Show("Already Revised!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                // The overlay closes here even when parsing or the request failed earlier.
                CloseProgressPanel(handle);
            }
        }
    }
}
