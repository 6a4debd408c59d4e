/*
 * Handles clicks on the flour packing form's approval grids and on its View menu item. Each of the
 * four grid handlers follows the same path: it takes the focused row's id, stores it in
 * GlobalVariable.dt_id, fetches that downtime record from the downtime/filter1 endpoint into the
 * form's shared response member, and reads its status. When the status matches, the handler sets
 * eight popup items so that one stage action plus Logs stays visible (Revise plus Logs for the
 * revision grid), and a right click then opens the menu. The View item instead opens a report
 * window built with this form, and every handler wraps its work in the progress overlay.
 */
using DevExpress.XtraEditors;
using System;
using DevExpress.XtraSplashScreen;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class flour_packing : XtraForm
    {
        /// <summary>
        /// Opens the downtime report for this form. The form is disabled before the report is
        /// created, and nothing in this method enables it again, so it remains disabled after the
        /// report opens. Any exception, including one from the report constructor, is shown in full
        /// in an error box.
        /// </summary>
        private void barButtonItemView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            handle = ShowProgressPanel();

            try
            {
                // Set before the report is constructed, so GlobalVariable.fp already refers to
                // this form when downtime_report's constructor runs.
                GlobalVariable.fp = this;
                this.Enabled = false;
                downtime_report report = new downtime_report(this, "Flour Packing");
                report.Show();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success and on failure, so the overlay opened at the start is always
                // closed.
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Prepares the popup menu for a record in the acknowledgement grid. The progress overlay
        /// stays up across both awaits, because the finally block runs only after the request and
        /// the read finish or throw.
        /// </summary>
        private async void gridViewForAck_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForAck;

                //if a row is selected
                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    // Runs before any check of the record, so it happens even when the request
                    // later fails or the status does not match.
                    clearall();

                    //sets the selected row
                    view.SelectRow(view.FocusedRowHandle);

                    // The id is stored before the request, so dt_id holds the clicked row's id
                    // even if the request fails. A null id cell throws a NullReferenceException on
                    // ToString, and a non-integer id throws a FormatException; both end in the
                    // error box below.
                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());

                    // response is a form member shared by all four grid handlers, so each click
                    // overwrites the previous click's response.
                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]));

                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();

                        //initialize downtime object
                        var obj = JObject.Parse(json);

                        // Contains tests for a substring and is case-sensitive, so any status that
                        // includes one of the three words passes. A missing status key makes
                        // obj["status"] null and throws, which the catch shows. If no word
                        // matches, no visibility changes here and no menu opens.
                        if (obj["status"].ToString().Contains("Created") || obj["status"].ToString().Contains("Acknowledged") || obj["status"].ToString().Contains("Revised"))
                        {
                            // All eight items are set on every match, so the menu reflects only
                            // this record and not whatever the previous click showed.
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            // The menu opens once the item visibility above is set, and only on
                            // a right click. A left click still updates the items.
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(Control.MousePosition);
                        }
                    }
                    else
                    {
                        // Reached when the HTTP status code is not a success code, not when the
                        // record's status fails the check above; that case shows nothing at all.
                        XtraMessageBox.Show("Already Acknowledged!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            catch (Exception ex)
            {
                // Shows the full exception text, including the stack trace, for parse, network and
                // JSON errors alike.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }


        /// <summary>
        /// Same steps as the acknowledgement handler, applied to the review grid.
        /// </summary>
        private async void gridViewForReview_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForReview;

                //if a row is selected
                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    clearall();

                    //sets the selected row
                    view.SelectRow(view.FocusedRowHandle);

                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());

                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]));

                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();

                        //initialize downtime object
                        var obj = JObject.Parse(json);

                        // Only a status containing "Noted" makes Review and Logs visible here.
                        if (obj["status"].ToString().Contains("Noted"))
                        {
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(Control.MousePosition);
                        }
                    }
                    else
                    {
                        // Shown only for a non-success HTTP response; a record whose status lacks
                        // "Noted" produces no message.
                        XtraMessageBox.Show("Already Reviewed!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            catch (Exception ex)
            {
                // Also catches exceptions thrown after the awaits, since they resume inside this
                // try block.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Same flow for the approval grid, but two statuses qualify for the Approve action.
        /// </summary>
        private async void gridViewForApprove_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForApprove;

                //if a row is selected
                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    clearall();

                    //sets the selected row
                    view.SelectRow(view.FocusedRowHandle);

                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());

                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]));

                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();

                        //initialize downtime object
                        var obj = JObject.Parse(json);

                        // Either substring passes, so a status containing "Reviewed" or "Approved
                        // 1" anywhere in its text shows Approve and Logs.
                        if (obj["status"].ToString().Contains("Reviewed") || obj["status"].ToString().Contains("Approved 1"))
                        {
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(Control.MousePosition);
                        }
                    }
                    else
                    {
                        // Shown only for a non-success HTTP response, not for a record whose
                        // status fails the check.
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
        /// Same flow for the revision grid; a matching record shows Revise alongside Logs instead
        /// of a stage action.
        /// </summary>
        private async void gridViewForRevision_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            IOverlaySplashScreenHandle handle = ShowProgressPanel();

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = gridViewForRevision;

                //if a row is selected
                if (Convert.ToBoolean(view.SelectedRowsCount))
                {
                    clearall();

                    //sets the selected row
                    view.SelectRow(view.FocusedRowHandle);

                    GlobalVariable.dt_id = int.Parse(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]).ToString());

                    response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]));

                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync();

                        //initialize downtime object
                        var obj = JObject.Parse(json);

                        // Only a status containing "Declined" makes Revise visible, with Logs.
                        if (obj["status"].ToString().Contains("Declined"))
                        {
                            barButtonItemModifyDrafts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemNoted.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemAcknowledge.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemReview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemApprove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemView.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                            barButtonItemLogs.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            barButtonItemRevise.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                            if (e.Button == MouseButtons.Right)
                                popupMenu1.ShowPopup(Control.MousePosition);
                        }
                    }
                    else
                    {
                        // Shown only for a non-success HTTP response; a record that is not
                        // declined shows nothing.
                        XtraMessageBox.Show("Already Revised!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closes the overlay whether the request succeeded, failed or threw.
                CloseProgressPanel(handle);
            }
        }
    }
}
