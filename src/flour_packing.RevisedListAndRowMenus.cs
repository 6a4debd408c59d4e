/*
 * Part of the flour packing form that drives the status tabs and the right-click row menus.
 * retrieve_revised loads revised downtime entries for the branch and shows the rows for the
 * selected line in the revision grid, or a no-data image when there are none. Changing the status
 * tab moves the one shared line tab pane into that status page. The row-click handlers fetch the
 * focused record and choose which popup items are visible. The menu item handlers then act on that
 * same focused row. They share the form's response field and the GlobalVariable state (json,
 * dt_id, fp).
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Newtonsoft.Json;
using DevExpress.XtraGrid.Columns;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.Net;
using DevExpress.XtraBars.Navigation;
using System.Net.Http.Headers;
using static System.Net.WebRequestMethods;
using System.Security.Policy;
namespace Downtime_Logs_System
{
    public partial class flour_packing: DevExpress.XtraEditors.XtraForm
    {
      
		//RETURN REVISED LOGS
		public async void retrieve_revised()
		{
			// Declared outside the try so the finally block can reach it; if ShowProgressPanel
			// throws, null is what gets passed to CloseProgressPanel.
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
			try
			{
				handle = ShowProgressPanel();
				retrieve_notif("Revised");
				// The location is fixed to Flour Packing, and the branch and the extra query field
				// are appended as they stand. The result lands in the form-wide response field,
				// which the other handlers overwrite too.
				response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Revised&location=" + "Flour Packing" + "&branch=" + GlobalVariable.branch + "&" + query);
				// A non-success status does nothing: no message is shown and the grid keeps
				// whatever it showed before.
				if (response.IsSuccessStatusCode)
				{
					string json = await response.Content.ReadAsStringAsync();
					var dt = (System.Data.DataTable)JsonConvert.DeserializeObject(json, typeof(System.Data.DataTable));

					// Falls to the else branch when the server returns no rows or no line page is
					// selected; both cases clear the grid.
					if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
					{
						// A row's category must equal the selected line page's ControlName
						// exactly, e.g. a row with category "B-Line-1" is kept only while the
						// selected page's ControlName is "B-Line-1".
						var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
						// CopyToDataTable throws on an empty sequence, so this count check must
						// stay in front of it.
						if (row.ToList().Count > 0)
						{

							gridControlForRevision.DataSource = row.CopyToDataTable();
							// The data source is always updated, but the grid is placed on the
							// line page only while the Revise status tab is the active one.
							if (tabPaneFlour.SelectedPage == tabNavigationPageRevise) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForRevision);
						}
						else
						{
							gridControlForRevision.DataSource = null;
							if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageRevise)
							{
								// Clearing the page also removes the revision grid if an earlier
								// call had added it, leaving only the no-data background.
								tabPaneDataLine.SelectedPage.Controls.Clear();
								tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
								tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;

							}
						}
					}
					else
					{
						gridControlForRevision.DataSource = null;
						if (tabPaneDataLine.SelectedPage != null && tabPaneFlour.SelectedPage == tabNavigationPageRevise)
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
				// Every failure, including a network or JSON error, is shown as the full exception
				// text.
				DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);

			}
			finally
			{
				CloseProgressPanel(handle);
			}

		}
		private void tabPaneFlour_SelectedPageChanged(object sender, SelectedPageChangedEventArgs e)
		{
			// Resetting the line selection first means no line page stays selected when the pane
			// moves to a new status page.
			tabPaneDataLine.SelectedPage = null;
			//LIST
			if (e.Page == tabNavigationPageList)
			{
				// A WinForms control has only one parent, so each Controls.Add in this handler
				// moves the same tabPaneDataLine out of its previous page.
				tabNavigationPageList.Controls.Add(tabPaneDataLine);
				// Only the List page restores the plain line captions; every other status page
				// instead calls retrieve_notif with its status name.
				tabNavigationPageALine1.Caption = "A-Line-1";
				tabNavigationPageALine2.Caption = "A-Line-2";
				tabNavigationPageBLine1.Caption = "B-Line-1";
				tabNavigationPageBLine2.Caption = "B-Line-2";
				tabNavigationPageCLineA.Caption = "C-Line-A";
				tabNavigationPageCLineB.Caption = "C-Line-B";
			}
			//DRAFTS
			if (e.Page == tabNavigationPageDrafts)
			{
				tabNavigationPageDrafts.Controls.Add(tabPaneDataLine);
				retrieve_notif("Drafts");
			}
			//NOTED
			if (e.Page == tabNavigationPageNoted)
			{
				tabNavigationPageNoted.Controls.Add(tabPaneDataLine);
				retrieve_notif("Noted");


			}
			//ACKNOWLEDGED
			if (e.Page == tabNavigationPageAck)
			{
				tabNavigationPageAck.Controls.Add(tabPaneDataLine);
				retrieve_notif("Acknowledged");
			}
			//REVIEWED
			if (e.Page == tabNavigationPageReview)
			{
				tabNavigationPageReview.Controls.Add(tabPaneDataLine);
				retrieve_notif("Reviewed");
			}
			//APPROVED
			if (e.Page == tabNavigationPageApprove)
			{
				tabNavigationPageApprove.Controls.Add(tabPaneDataLine);
				retrieve_notif("Approved");
			}
			//REVISED
			if (e.Page == tabNavigationPageRevise)
			{
				tabNavigationPageRevise.Controls.Add(tabPaneDataLine);
				retrieve_notif("Revised");
			}

		}

		/// <summary>
		/// Fires for any mouse button; the bar item visibility is set in every case, but the popup
		/// opens only on right-click.
		/// </summary>
		private async void gridViewForDrafts_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
		{
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = ShowProgressPanel();
			try
			{
				var View = gridViewForDrafts;
				// Any nonzero selected-row count converts to true; with zero selected rows no
				// request is made and nothing changes.
				if (Convert.ToBoolean(View.SelectedRowsCount))
				{
					clearall();
					View.SelectRow(View.FocusedRowHandle);
					// The draft is looked up by the focused row's id, and the body is stored in
					// GlobalVariable.json for later use.
					response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter1" + "?" + "id=" + View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]));
					if (response.IsSuccessStatusCode)
					{
						GlobalVariable.json = await response.Content.ReadAsStringAsync();
						// For drafts only the modify item is shown.
						barButtonItemModifyDrafts.Visibility = BarItemVisibility.Always;
						barButtonItemNoted.Visibility = BarItemVisibility.Never;
						barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
						barButtonItemReview.Visibility = BarItemVisibility.Never;
						barButtonItemApprove.Visibility = BarItemVisibility.Never;
						barButtonItemView.Visibility = BarItemVisibility.Never;
						barButtonItemLogs.Visibility = BarItemVisibility.Never;
						barButtonItemRevise.Visibility = BarItemVisibility.Never;
						// The menu opens only on right-click, but the item visibility above is set
						// on any click.
						if (e.Button == MouseButtons.Right) popupMenu1.ShowPopup(Control.MousePosition);
					}
					else
					{
						// Shown only when the HTTP status is not a success.
						DevExpress.XtraEditors.XtraMessageBox.Show("Drafts not Found!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
		/// Loads every draft for the focused draft row's shift into the create panel, one line
		/// control per category.
		/// </summary>
		private async void barButtonItemModifyDrafts_ItemClick(object sender, ItemClickEventArgs e)
		{
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = ShowProgressPanel();
			try
			{
				var View = gridViewForDrafts;
				// Reads the shift from the focused row of gridViewForDrafts, so it relies on the
				// row chosen by the last click still being focused.
				response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter2?shift=" + View.GetRowCellValue(View.FocusedRowHandle, View.Columns["shift"]) + "&branch=" + GlobalVariable.branch + "&location=Flour Packing");
				if (response.IsSuccessStatusCode)
				{
					// Hides the second panel and turns the create button into a cancel button
					// while a draft is being edited.
					splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
					simpleButtonCreate.Text = "Cancel Updating";
					simpleButtonCreate.ImageOptions.Image = Properties.Resources.deletelist_16x16;
					// These independent checks pick the create tab from the row's category; a
					// category outside the six names leaves the tab selection unchanged.
					if (View.GetRowCellValue(View.FocusedRowHandle, View.Columns["category"]).ToString() == "B-Line-1")
					{
						tabPaneCreate.SelectedPage = tabNavigationPageCreateBLine1;
					}
					if (View.GetRowCellValue(View.FocusedRowHandle, View.Columns["category"]).ToString() == "B-Line-2")
					{
						tabPaneCreate.SelectedPage = tabNavigationPageCreateBLine2;
					}
					if (View.GetRowCellValue(View.FocusedRowHandle, View.Columns["category"]).ToString() == "A-Line-1")
					{
						tabPaneCreate.SelectedPage = tabNavigationPageCreateALine1;
					}
					if (View.GetRowCellValue(View.FocusedRowHandle, View.Columns["category"]).ToString() == "A-Line-2")
					{
						tabPaneCreate.SelectedPage = tabNavigationPageCreateALine2;
					}
					if (View.GetRowCellValue(View.FocusedRowHandle, View.Columns["category"]).ToString() == "C-Line-A")
					{
						tabPaneCreate.SelectedPage = tabNavigationPageCreateCLineA;
					}
					if (View.GetRowCellValue(View.FocusedRowHandle, View.Columns["category"]).ToString() == "C-Line-B")
					{
						tabPaneCreate.SelectedPage = tabNavigationPageCreateCLineB;
					}
					string s = await response.Content.ReadAsStringAsync();
					// The body must be a JSON array; anything else throws and is reported by the
					// catch below.
					JArray array = JArray.Parse(s);
					if (array.Count > 0)
					{
						// The reference number, shift and shift miller header fields are taken
						// from the first draft only.
						labelControlRef.Text = array[0]["logrefno"].ToString();
						comboBoxEditShift.Text = array[0]["shift"].ToString();
						comboBoxEditShiftMiller.Text = array[0]["shiftmiller"].ToString();
						// Each draft fills the line control named by its category. The detail
						// requests are awaited one after another and reuse response and s. If two
						// drafts share a category, the later one overwrites the earlier one's
						// values.
						foreach (var item in array)
						{
							if (item["category"].ToString() == "B-Line-1")
							{

								bline1.textEditTD.Text = item["totaldt"].ToString();
								bline1.txttotaloutput.Text = item["totaloutput"].ToString();
								response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + item["id"].ToString());
								// A failed detail request is skipped silently, leaving that line's
								// grid as it was.
								if (response.IsSuccessStatusCode)
								{
									s = await response.Content.ReadAsStringAsync();
									bline1.gridControl.DataSource = (System.Data.DataTable)JsonConvert.DeserializeObject(s, typeof(System.Data.DataTable));
								}
							}
							// Same pattern as B-Line-1: totals first, then that draft's detail
							// rows fetched by its id.
							if (item["category"].ToString() == "B-Line-2")
							{

								bline2.textEditTD.Text = item["totaldt"].ToString();
								bline2.txttotaloutput.Text = item["totaloutput"].ToString();
								response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + item["id"].ToString());
								if (response.IsSuccessStatusCode)
								{
									s = await response.Content.ReadAsStringAsync();
									bline2.gridControl.DataSource = (System.Data.DataTable)JsonConvert.DeserializeObject(s, typeof(System.Data.DataTable));
								}
							}
							// Same pattern for A-Line-1.
							if (item["category"].ToString() == "A-Line-1")
							{

								aline1.textEditTD.Text = item["totaldt"].ToString();
								aline1.txttotaloutput.Text = item["totaloutput"].ToString();
								response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + item["id"].ToString());
								if (response.IsSuccessStatusCode)
								{
									s = await response.Content.ReadAsStringAsync();
									aline1.gridControl.DataSource = (System.Data.DataTable)JsonConvert.DeserializeObject(s, typeof(System.Data.DataTable));
								}
							}
							// Same pattern for A-Line-2.
							if (item["category"].ToString() == "A-Line-2")
							{

								aline2.textEditTD.Text = item["totaldt"].ToString();
								aline2.txttotaloutput.Text = item["totaloutput"].ToString();
								response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + item["id"].ToString());
								if (response.IsSuccessStatusCode)
								{
									s = await response.Content.ReadAsStringAsync();
									aline2.gridControl.DataSource = (System.Data.DataTable)JsonConvert.DeserializeObject(s, typeof(System.Data.DataTable));
								}
							}
							// Same pattern for C-Line-A.
							if (item["category"].ToString() == "C-Line-A")
							{

								clinea.textEditTD.Text = item["totaldt"].ToString();
								clinea.txttotaloutput.Text = item["totaloutput"].ToString();
								response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + item["id"].ToString());
								if (response.IsSuccessStatusCode)
								{
									s = await response.Content.ReadAsStringAsync();
									clinea.gridControl.DataSource = (System.Data.DataTable)JsonConvert.DeserializeObject(s, typeof(System.Data.DataTable));
								}
							}
							// Same pattern for C-Line-B, the last category handled; any other
							// category is ignored.
							if (item["category"].ToString() == "C-Line-B")
							{

								clineb.textEditTD.Text = item["totaldt"].ToString();
								clineb.txttotaloutput.Text = item["totaloutput"].ToString();
								response = await GlobalVariable.httpclient().GetAsync("downtimelogs/drafts/filter1?id=" + item["id"].ToString());
								if (response.IsSuccessStatusCode)
								{
									s = await response.Content.ReadAsStringAsync();
									clineb.gridControl.DataSource = (System.Data.DataTable)JsonConvert.DeserializeObject(s, typeof(System.Data.DataTable));
								}
							}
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
		private async void gridViewForNoted_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
		{
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = ShowProgressPanel();
			try
			{
				var View = gridViewForNoted;
				if (Convert.ToBoolean(View.SelectedRowsCount))
				{
					clearall();
					View.SelectRow(View.FocusedRowHandle);
					// int.Parse throws if the id cell is empty or not numeric, and that error ends
					// up in the catch. The parsed id is kept in GlobalVariable.dt_id.
					GlobalVariable.dt_id = int.Parse(View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]).ToString());
					response = await GlobalVariable.httpclient().GetAsync("downtime/filter1" + "?" + "id=" + View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]));
					if (response.IsSuccessStatusCode)
					{
						string json = await response.Content.ReadAsStringAsync();
						JObject obj = JObject.Parse(json);
						// Uses substring matching on the status. For example, "Revised" enables
						// the menu, while a status containing none of the three words sets nothing
						// and shows no menu or message.
						if (obj["status"].ToString().Contains("Acknowledged") == true || obj["status"].ToString().Contains("Revised") == true || obj["status"].ToString().Contains("Created") == true)
						{
							barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
							barButtonItemNoted.Visibility = BarItemVisibility.Always;
							barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
							barButtonItemReview.Visibility = BarItemVisibility.Never;
							barButtonItemApprove.Visibility = BarItemVisibility.Never;
							barButtonItemView.Visibility = BarItemVisibility.Never;
							// The Noted action and the Logs history are the only items offered for
							// these rows.
							barButtonItemLogs.Visibility = BarItemVisibility.Always;
							barButtonItemRevise.Visibility = BarItemVisibility.Never;
							if (e.Button == MouseButtons.Right) popupMenu1.ShowPopup(Control.MousePosition);
						}
					}
					else
					{
						// Shown when the HTTP request is not successful, not as a result of the
						// status check above.
						DevExpress.XtraEditors.XtraMessageBox.Show("Already Noted!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
		/// Sets dt_id like the Noted handler, then offers only View and Logs, whatever the record's
		/// status.
		/// </summary>
		private async void gridViewList_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
		{
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = ShowProgressPanel();
			try
			{
				var View = gridViewList;
				if (Convert.ToBoolean(View.SelectedRowsCount))
				{
					clearall();
					View.SelectRow(View.FocusedRowHandle);
					// Same int.Parse rule as in the Noted handler: a non-numeric id is reported by
					// the catch.
					GlobalVariable.dt_id = int.Parse(View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]).ToString());
					response = await GlobalVariable.httpclient().GetAsync("downtime/filter1" + "?" + "id=" + View.GetRowCellValue(View.FocusedRowHandle, View.Columns["id"]));
					if (response.IsSuccessStatusCode)
					{
						string json = await response.Content.ReadAsStringAsync();
						JObject obj = JObject.Parse(json);
						barButtonItemModifyDrafts.Visibility = BarItemVisibility.Never;
						barButtonItemNoted.Visibility = BarItemVisibility.Never;
						barButtonItemAcknowledge.Visibility = BarItemVisibility.Never;
						barButtonItemReview.Visibility = BarItemVisibility.Never;
						barButtonItemApprove.Visibility = BarItemVisibility.Never;
						barButtonItemView.Visibility = BarItemVisibility.Always;
						barButtonItemLogs.Visibility = BarItemVisibility.Always;
						barButtonItemRevise.Visibility = BarItemVisibility.Never;
						if (e.Button == MouseButtons.Right) popupMenu1.ShowPopup(Control.MousePosition);
					}
					else
					{
						// Shown only when the request returns a non-success status.
						DevExpress.XtraEditors.XtraMessageBox.Show("Downtime Logs not found!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
		/// Opens the log history for Flour Packing after storing this form in GlobalVariable.fp.
		/// </summary>
		private void barButtonItemLogs_ItemClick(object sender, ItemClickEventArgs e)
		{
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = ShowProgressPanel();
			try
			{
				GlobalVariable.fp = this;
				// Show is non-modal, so this form stays disabled after the handler returns;
				// nothing in this handler enables it again.
				Enabled = false;
				var form = new log_history("Flour Packing");
				form.Show();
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
		/// Opens downtime_report for this form and location. The window title is the only thing
		/// that differs between this handler and the next three.
		/// </summary>
		private void barButtonItemNoted_ItemClick(object sender, ItemClickEventArgs e)
		{
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = ShowProgressPanel();
			try
			{
				GlobalVariable.fp = this;
				Enabled = false;
				// The report receives this form directly and also through GlobalVariable.fp, which
				// is set just above.
				var form = new downtime_report(this, "Flour Packing");
				form.Text = "Noted Downtime Logs Report";
				form.Show();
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
		/// Same steps as the Noted handler, with the Acknowledge title.
		/// </summary>
		private void barButtonItemAcknowledge_ItemClick(object sender, ItemClickEventArgs e)
		{
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = ShowProgressPanel();
			try
			{
				GlobalVariable.fp = this;
				Enabled = false;
				var form = new downtime_report(this, "Flour Packing");
				form.Text = "Acknowledge Downtime Logs Report";
				form.Show();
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
		/// Same steps, with the Review title.
		/// </summary>
		private void barButtonItemReview_ItemClick(object sender, ItemClickEventArgs e)
		{
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = ShowProgressPanel();
			try
			{
				GlobalVariable.fp = this;
				Enabled = false;
				var form = new downtime_report(this, "Flour Packing");
				form.Text = "Review Downtime Logs Report";
				form.Show();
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
		/// Same steps, with the Approve title; this form stays disabled after the report opens.
		/// </summary>
		private void barButtonItemApprove_ItemClick(object sender, ItemClickEventArgs e)
		{
			DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = ShowProgressPanel();
			try
			{
				GlobalVariable.fp = this;
				Enabled = false;
				var form = new downtime_report(this, "Flour Packing");
				form.Text = "Approve Downtime Logs Report";
				form.Show();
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
	}
	
}
