/*
 * Loads an existing downtime log into the silo form's edit panel, either to add remarks or to
 * revise it, and checks a newly chosen shift against pending work. Both loaders fetch the log
 * header by the focused row's id, then fill and lock the reference, shift and shift-miller fields.
 * For logs whose category is "Silo", they also fetch the detail rows into slo's grid and show the
 * band for that mode. Each request reuses the shared response field in turn. The shift handler
 * reads simpleButtonCreate's caption to tell the form's mode; the captions the loaders set
 * ("Cancel Adding", "Cancel Revision") match neither of its tests.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class silo : DevExpress.XtraEditors.XtraForm
    {
   

      /// <summary>
      /// stat chooses the source grid and department. "Remarks Noted" uses gridViewForNoted with
      /// department PROD. "Remarks Acknowledge" uses gridViewForAck and takes the department from
      /// the focused row's involved_dept cell.
      /// </summary>
      public  async void addremarks(string stat)
        {
            var handle = ShowProgressPanel();
            try
            {
                // Pins the first layout row to 30 pixels and shows the cancel button before the
                // request, so both stay set even when the fetch fails.
                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible =true;
                string involved_dept = string.Empty;

                GridView view = new GridView();

                if (stat == "Remarks Noted")
                {
                     view = gridViewForNoted;
                    involved_dept = "PROD";
                }
                else if (stat == "Remarks Acknowledge")
                {
                     view = gridViewForAck;
                     involved_dept = view.GetRowCellValue(view.FocusedRowHandle, "involved_dept").ToString();
                }


               // The focused row's id is joined into the query string unescaped.
               response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]));
                if (response.IsSuccessStatusCode)
                {
                    // The form switches to the edit panel only on a success status; otherwise
                    // nothing else changes.
                    splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
                    simpleButtonCreate.Text = "Cancel Adding";
                    string responseJson = await response.Content.ReadAsStringAsync();

                    GlobalVariable.silo = this;

                    JObject cresult = JObject.Parse(responseJson);
                    // An empty object skips filling. A non-empty one missing any of these keys
                    // yields null, and the ToString call throws into the catch below.
                    if (cresult.Count > 0)
                    {
                        labelControlRef.Text = cresult["logrefno"].ToString();
                        comboBoxEditShift.Text = cresult["shift"].ToString();
                        comboBoxEditShiftMiller.Text = cresult["shiftmiller"].ToString();
                        // The shift fields come from the stored log and are locked for the rest of
                        // this edit.
                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;
                        splitContainerControlActions.PanelVisibility =SplitPanelVisibility.Panel2;

                        // Only "Silo" logs load detail rows; for other categories, slo's grid
                        // keeps whatever it held before.
                        if (cresult["category"].ToString() == "Silo")
                        {
                            slo.textEditTD.Text = cresult["totaldt"].ToString();
                            slo.txttotaloutput.Enabled = false;

                            // Passing dept narrows the detail rows to the involved department, for
                            // example PROD when called with "Remarks Noted".
                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter2?id=" + cresult["id"].ToString()+ "&dept=" + involved_dept);
                            if (response.IsSuccessStatusCode)
                            {
                                responseJson = await response.Content.ReadAsStringAsync();
                                slo.gridControl.DataSource = JsonConvert.DeserializeObject(responseJson, typeof(DataTable));

                                slo.gridBandRemarks.Visible = true;
                                // With Append and Remove hidden, remarks mode can only edit the
                                // rows already loaded.
                                slo.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
                                slo.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is shown. The finally block still closes the progress
                // panel.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }


        }

        /// <summary>
        /// Repeats the header load from addremarks, with these differences: the row comes from
        /// gridViewForRevision, and detail rows come from downtimelogs/filter1 with no department
        /// filter. txttotaloutput is hidden rather than disabled, and the status band is shown
        /// instead of the remarks band.
        /// </summary>
        private async void barButtonItemRevise_ItemClick(object sender, ItemClickEventArgs e)
        {
            var handle = ShowProgressPanel();
            try
            {
                tableLayoutPanel1.RowStyles[0].Height = 30;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = true;

                GridView view = gridViewForRevision;

                response = await GlobalVariable.httpclient().GetAsync("downtime/filter1?id=" + view.GetRowCellValue(view.FocusedRowHandle, view.Columns["id"]));
                if (response.IsSuccessStatusCode)
                {
                    splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
                    simpleButtonCreate.Text = "Cancel Revision";
                    string responseJson = await response.Content.ReadAsStringAsync();

                    GlobalVariable.silo = this;

                    JObject cresult = JObject.Parse(responseJson);
                    if (cresult.Count > 0)
                    {
                        labelControlRef.Text = cresult["logrefno"].ToString();
                        comboBoxEditShift.Text = cresult["shift"].ToString();
                        comboBoxEditShiftMiller.Text = cresult["shiftmiller"].ToString();
                        comboBoxEditShift.Enabled = false;
                        comboBoxEditShiftMiller.Enabled = false;
                        splitContainerControlActions.PanelVisibility = SplitPanelVisibility.Panel2;
                        

                        if (cresult["category"].ToString() == "Silo")
                        {
                            slo.textEditTD.Text = cresult["totaldt"].ToString();

                            slo.txttotaloutput.Visible = false;

                            response = await GlobalVariable.httpclient().GetAsync("downtimelogs/filter1?id=" + cresult["id"].ToString());
                            if (response.IsSuccessStatusCode)
                            {
                                responseJson = await response.Content.ReadAsStringAsync();
                                slo.gridControl.DataSource = JsonConvert.DeserializeObject(responseJson, typeof(DataTable));
                                slo.gridBandStatus.Visible = true;
                            }
                        }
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
        /// The two checks run in order; a shift refused by the first is cleared and the drafts
        /// check is skipped. A failed request is shown in a message box.
        /// </summary>
        private async void comboBoxEditShift_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // A success status from downtime/filter2 is treated as "a log exists for this
                // shift, branch and Silo location". It blocks the choice only while the caption
                // contains "Creation" or "Updating". A non-success status passes through to the
                // drafts check.
                response = await GlobalVariable.httpclient().GetAsync("downtime/filter2?shift=" + comboBoxEditShift.Text+ "&branch=" + GlobalVariable.branch + "&location=" + "Silo");
                if (response.IsSuccessStatusCode && (simpleButtonCreate.Text.Contains("Creation") || simpleButtonCreate.Text.Contains("Updating")))
                {
                    XtraMessageBox.Show("There's a pending transaction in this shift that needs to be completed first!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    comboBoxEditShift.Text = "";
                    return;
                }

                // The drafts check blocks only in "Creation" mode, so an update is never refused
                // because of drafts.
                response = await GlobalVariable.httpclient().GetAsync("downtime/drafts/filter2?shift=" + comboBoxEditShift.Text + "&branch=" + GlobalVariable.branch + "&location=" + "Silo");
                if(response.IsSuccessStatusCode && simpleButtonCreate.Text.Contains("Creation"))
                {
                    XtraMessageBox.Show("There's already pending drafts in this shift that needs to be submitted first!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    comboBoxEditShift.Text = "";
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Frees the designer-created components only when disposing from code, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
