/*
 * Loads an existing downtime log and its detail rows from the HTTP API into the form's create
 * area, either to add remarks (addremarks) or to revise it (barButtonItemRevise_ItemClick). Both
 * methods follow the same path. They show a progress panel and take the id from the focused row of
 * a grid view. They fetch the header with downtime/filter1, fill and lock the reference and shift
 * fields, select the tab page that matches the header's category and disable the other five. A
 * second request then loads the detail rows into that line's grid. Both share the form's response
 * field and register the form in GlobalVariable.fp, and any exception is shown in a message box
 * before the progress panel closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Net.Http;
using DevExpress.XtraEditors.DXErrorProvider;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevExpress.XtraEditors;


namespace Downtime_Logs_System
{
    public partial class flour_packing : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// stat picks the source grid and the department filter: "Remarks Noted" or "Remarks
        /// Acknowledge". Any other value leaves view as a newly created GridView and involved_dept
        /// empty. Being async void, the caller cannot await it, so all failures are handled inside
        /// by the catch block below.
        /// </summary>
        public async void addremarks(String stat)
        {
            // The handle is kept so the finally block can close the panel on every exit path:
            // success, a non-success status, or an exception.
            var overlaySplashScreenHandle = ShowProgressPanel();
            try
            {
                // The first layout row gets a fixed 30-pixel height while simpleButtonCreate is
                // made visible.
                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = true;
                // Sent as the dept query parameter of the detail request. It stays empty unless
                // one of the two stat values matches.
                string involved_dept = String.Empty;
                DevExpress.XtraGrid.Views.Grid.GridView view = new DevExpress.XtraGrid.Views.Grid.GridView();
                // Noted remarks always use the fixed department "PROD" rather than a value from
                // the row.
                if (stat == "Remarks Noted")
                {
                    view = gridViewForNoted;
                    involved_dept = "PROD";
                }
                // Acknowledged remarks read the department from the focused row's involved_dept
                // cell. If that cell value is null, ToString throws and the catch block reports
                // it.
                if (stat == "Remarks Acknowledge")
                {
                    view = gridViewForAck;
                    involved_dept = view.GetRowCellValue(view.FocusedRowHandle, "involved_dept").ToString();
                }
                // The id comes from the focused row's "id" cell. With ?.ToString a null id
                // concatenates as an empty string, giving "downtime/filter1?id=". For id 42 the
                // path is "downtime/filter1?id=42". The result goes into the form's response
                // field, which the detail request below overwrites.
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                // On a non-success status nothing else is filled and no message is shown. Only the
                // layout and button changes above remain.
                if (response.IsSuccessStatusCode)
                {
                    // Collapses the main split to Panel1 and relabels the button "Cancel Adding".
                    // The revise handler uses "Cancel Revision" instead.
                    splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                    simpleButtonCreate.Text = "Cancel Adding";
                    string json = await response.Content.ReadAsStringAsync();

                    // Puts this form instance in GlobalVariable.fp before the header is parsed, so
                    // other code can reach it through GlobalVariable.
                    GlobalVariable.fp = this;

                    // JObject.Parse throws if the body is not a JSON object, for example an array.
                    // That exception ends up in the catch block.
                    JObject obj = JObject.Parse(json);
                    // An empty object {} skips all filling. For a non-empty one, each
                    // obj["key"].ToString() throws if the key is missing, because the JObject
                    // indexer then returns null.
                    if (obj.Count > 0)
                    {
                        labelControlRef.Text = obj["logrefno"].ToString();
                        comboBoxEditShift.Text = obj["shift"].ToString();
                        comboBoxEditShiftMiller.Text = obj["shiftmiller"].ToString();

                        // The shift fields come from the stored log, so they are locked against
                        // editing.
                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;

                        // Shows only Panel2 of the actions split.
                        splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;

                        // Categories are tested with separate exact, case-sensitive comparisons.
                        // At most one branch runs for a given value, and an unrecognized category
                        // leaves the tabs as they are and loads no detail rows. Each branch
                        // selects its own page and disables the other five pages.
                        if (obj["category"].ToString() == "B-Line-1")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateBLine1;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;


                            // Copies the header's total downtime and total output into the
                            // B-Line-1 control. The output field is locked in remarks mode, while
                            // the revise handler leaves it editable.
                            bline1.textEditTD.Text = obj["totaldt"].ToString();
                            bline1.txttotaloutput.Text = obj["totaloutput"].ToString();
                            bline1.txttotaloutput.Enabled = false;

                            // The detail request uses the header's id, not the grid cell, together
                            // with the department chosen above. For example, id 42 with "Remarks
                            // Noted" gives "downtimelogs/filter2?id=42&dept=PROD".
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + obj["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                // Newtonsoft converts a JSON array of objects into a DataTable
                                // with one row per element, which then becomes the grid's data
                                // source.
                                bline1.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                // Shows the remarks band and hides the navigator's Append and
                                // Remove buttons, so rows cannot be added or removed through the
                                // embedded navigator while remarks are entered.
                                bline1.gridBandRemarks.Visible = true;
                                bline1.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                bline1.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }
                        // Same steps as the B-Line-1 branch, applied to the bline2 control and its
                        // page.
                        if (obj["category"].ToString() == "B-Line-2")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateBLine2;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;

                            bline2.textEditTD.Text = obj["totaldt"].ToString();
                            bline2.txttotaloutput.Text = obj["totaloutput"].ToString();
                            bline2.txttotaloutput.Enabled = false;

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + obj["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                bline2.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                bline2.gridBandRemarks.Visible = true;
                                bline2.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                bline2.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }
                        // Same steps for A-Line-1, using the aline1 control. B-Line-1 is now among
                        // the pages that get disabled.
                        if (obj["category"].ToString() == "A-Line-1")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateALine1;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;

                            aline1.textEditTD.Text = obj["totaldt"].ToString();
                            aline1.txttotaloutput.Text = obj["totaloutput"].ToString();
                            aline1.txttotaloutput.Enabled = false;

                            // Uses the same filter2 request as the other branches. Only the
                            // control that receives the table differs.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + obj["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                aline1.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                aline1.gridBandRemarks.Visible = true;
                                aline1.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                aline1.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }
                        // Same steps for A-Line-2 with the aline2 control.
                        if (obj["category"].ToString() == "A-Line-2")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateALine2;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;

                            aline2.textEditTD.Text = obj["totaldt"].ToString();
                            aline2.txttotaloutput.Text = obj["totaloutput"].ToString();
                            aline2.txttotaloutput.Enabled = false;

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + obj["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                aline2.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                aline2.gridBandRemarks.Visible = true;
                                aline2.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                aline2.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }
                        // Same steps for C-Line-A with the clinea control.
                        if (obj["category"].ToString() == "C-Line-A")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateCLineA;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;

                            clinea.textEditTD.Text = obj["totaldt"].ToString();
                            clinea.txttotaloutput.Text = obj["totaloutput"].ToString();
                            clinea.txttotaloutput.Enabled = false;

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + obj["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                clinea.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                clinea.gridBandRemarks.Visible = true;
                                clinea.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                clinea.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }
                        // Same steps for C-Line-B with the clineb control. This is the last
                        // category that is checked.
                        if (obj["category"].ToString() == "C-Line-B")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateCLineB;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;

                            clineb.textEditTD.Text = obj["totaldt"].ToString();
                            clineb.txttotaloutput.Text = obj["totaloutput"].ToString();
                            clineb.txttotaloutput.Enabled = false;

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + obj["id"].ToString() + "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                clineb.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                clineb.gridBandRemarks.Visible = true;
                                clineb.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                clineb.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Shows the full exception text, including its stack trace, with an empty caption.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit, so the panel from ShowProgressPanel is always closed once.
                CloseProgressPanel(overlaySplashScreenHandle);
            }
        }

        /// <summary>
        /// Loads the focused log from gridViewForRevision for revision using the same header steps
        /// as addremarks. It differs in four ways: the button reads "Cancel Revision", total output
        /// stays editable, the detail request has no department filter, and the status band is
        /// shown instead of the remarks band.
        /// </summary>
        private async void barButtonItemRevise_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Shown before any request and closed in the finally block, whatever the outcome.
            var overlaySplashScreenHandle = ShowProgressPanel();
            try
            {

                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = true;
                // Revision always reads from gridViewForRevision, so no stat check or department
                // is involved.
                var view = gridViewForRevision;
                // Same header request as in addremarks. A null id cell produces
                // "downtime/filter1?id=".
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"])?.ToString());
                if (response.IsSuccessStatusCode)
                {
                    splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                    // Relabels the shared button for the revision mode.
                    simpleButtonCreate.Text = "Cancel Revision";
                    string json = await response.Content.ReadAsStringAsync();
                    // Registers this form globally before the header is parsed, as addremarks
                    // does.
                    GlobalVariable.fp = this;

                    JObject obj = JObject.Parse(json);
                    // An empty object skips filling. Each missing key makes ToString throw, and
                    // the catch block reports it.
                    if (obj.Count > 0)
                    {
                        labelControlRef.Text = obj["logrefno"].ToString();
                        comboBoxEditShift.Text = obj["shift"].ToString();
                        comboBoxEditShiftMiller.Text = obj["shiftmiller"].ToString();

                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;

                        splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;

                        // Uses the same exact category matching. An unknown category loads no
                        // detail rows.
                        if (obj["category"].ToString() == "B-Line-1")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateBLine1;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;


                            bline1.textEditTD.Text = obj["totaldt"].ToString();
                            // Unlike remarks mode, the total output field is not disabled here, so
                            // it can still be edited.
                            bline1.txttotaloutput.Text = obj["totaloutput"].ToString();

                            // The detail request here is downtimelogs/filter1 with only the header
                            // id, for example "downtimelogs/filter1?id=42". No dept parameter is
                            // sent, so rows are not filtered by department.
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + obj["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                bline1.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                // Shows the status band. The navigator's Append and Remove buttons
                                // are left untouched, unlike in remarks mode.
                                bline1.gridBandStatus.Visible = true;
                            }
                        }
                        // Same revision steps for B-Line-2 with the bline2 control.
                        if (obj["category"].ToString() == "B-Line-2")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateBLine2;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;

                            bline2.textEditTD.Text = obj["totaldt"].ToString();
                            bline2.txttotaloutput.Text = obj["totaloutput"].ToString();

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + obj["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                bline2.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                bline2.gridBandStatus.Visible = true;
                            }
                        }
                        // Same revision steps for A-Line-1 with the aline1 control.
                        if (obj["category"].ToString() == "A-Line-1")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateALine1;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;

                            aline1.textEditTD.Text = obj["totaldt"].ToString();
                            aline1.txttotaloutput.Text = obj["totaloutput"].ToString();

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + obj["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                aline1.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                aline1.gridBandStatus.Visible = true;
                            }
                        }
                        // Same revision steps for A-Line-2 with the aline2 control.
                        if (obj["category"].ToString() == "A-Line-2")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateALine2;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;

                            aline2.textEditTD.Text = obj["totaldt"].ToString();
                            aline2.txttotaloutput.Text = obj["totaloutput"].ToString();

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + obj["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                aline2.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                aline2.gridBandStatus.Visible = true;
                            }
                        }
                        // Same revision steps for C-Line-A with the clinea control.
                        if (obj["category"].ToString() == "C-Line-A")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateCLineA;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineB.Enabled = false;

                            clinea.textEditTD.Text = obj["totaldt"].ToString();
                            clinea.txttotaloutput.Text = obj["totaloutput"].ToString();

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + obj["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                clinea.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                clinea.gridBandStatus.Visible = true;
                            }
                        }
                        // Same revision steps for C-Line-B with the clineb control.
                        if (obj["category"].ToString() == "C-Line-B")
                        {
                            tabPaneCreate.SelectedPage = tabNavigationPageCreateCLineB;
                            tabNavigationPageCreateBLine1.Enabled = false;
                            tabNavigationPageCreateBLine2.Enabled = false;
                            tabNavigationPageCreateALine1.Enabled = false;
                            tabNavigationPageCreateALine2.Enabled = false;
                            tabNavigationPageCreateCLineA.Enabled = false;

                            clineb.textEditTD.Text = obj["totaldt"].ToString();
                            clineb.txttotaloutput.Text = obj["totaloutput"].ToString();

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + obj["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                json = await response.Content.ReadAsStringAsync();
                                clineb.gridControl.DataSource = JsonConvert.DeserializeObject(json, typeof(DataTable));
                                clineb.gridBandStatus.Visible = true;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from a request, parsing or a null value is reported here with its
                // full text.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closes the progress panel on every exit path.
                CloseProgressPanel(overlaySplashScreenHandle);
            }

        }
    }
}
