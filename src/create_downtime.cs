using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    /// <summary>
    /// One line's downtime entry, hosted (TopLevel = false) in a dashboard's create page. The
    /// dashboard binds the rows (gridControl.DataSource) and reads them back through
    /// bandedGridView; this form offers the log details of its location and the departments as
    /// lists, works out each row's duration and excess over the standard reference, and keeps the
    /// total downtime in textEditTD.
    /// </summary>
    public partial class create_downtime : DevExpress.XtraEditors.XtraForm
    {
        HttpResponseMessage response;
        /// <summary>The line ("A-Line-1", "Mill-B", "Silo" ...), set by the dashboard after construction.</summary>
        public string category;
        /// <summary>
        /// Ids of stored rows removed with the navigator's Remove since the rows were bound; the
        /// dashboard deletes them when it saves. Binding other rows empties it.
        /// </summary>
        public List<string> id = new List<string>();
        // "Flour Packing", "Bran Packing", "Mill", "RWB/CWB" or "Silo".
        string location;
        // logdetails?location= rows: details, std_ref_hrs, std_ref_mins.
        DataTable logdetails;
        // Set while this form writes cells itself, so that those changes are not worked out again.
        bool computing;
        // Every column the dashboards read, whatever table they bind.
        static readonly string[] fields = { "id", "start", "end", "log_details", "involved_dept", "stat", "std_ref_hrs", "std_ref_mins", "hrs", "mins", "excess_hrs", "excess_mins", "remarks", "status" };

        public create_downtime(string location)
        {
            InitializeComponent();
            this.location = location;
        }
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            if (handle != null) SplashScreenManager.CloseOverlayForm(handle);
        }

        private async void create_downtime_Load(object sender, EventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                response = await GlobalVariable.httpclient().GetAsync("logdetails?location=" + Uri.EscapeDataString(location));
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    logdetails = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    foreach (DataRow row in logdetails.Rows)
                    {
                        repositoryItemComboBoxLogDetails.Items.Add(row["details"].ToString());
                    }
                }
                response = await GlobalVariable.httpclient().GetAsync("department");
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    foreach (DataRow row in ((DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable))).Rows)
                    {
                        repositoryItemComboBoxDept.Items.Add(row["name"].ToString());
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
        /// New rows are bound: the columns they lack are added (the dashboards bind a new log's
        /// table with only some of them, or the service's rows), and the removed ids of the
        /// previous rows are dropped.
        /// </summary>
        private void gridControl_DataSourceChanged(object sender, EventArgs e)
        {
            id.Clear();
            addcolumns();
        }

        private void addcolumns()
        {
            DataTable dt = gridControl.DataSource as DataTable;
            if (dt == null) return;
            foreach (string field in fields)
            {
                if (!dt.Columns.Contains(field)) dt.Columns.Add(field, typeof(string));
            }
        }

        private void gridControl_EmbeddedNavigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            try
            {
                if (e.Button.ButtonType == NavigatorButtonType.Append)
                {
                    addcolumns();
                }
                if (e.Button.ButtonType == NavigatorButtonType.Remove)
                {
                    // A stored row has an id; the dashboard deletes it from the service when it saves.
                    string rowid = bandedGridView.GetRowCellValue(bandedGridView.FocusedRowHandle, "id")?.ToString();
                    if (!String.IsNullOrEmpty(rowid)) id.Add(rowid);
                    e.Handled = true;
                    bandedGridView.DeleteRow(bandedGridView.FocusedRowHandle);
                    total();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void bandedGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (computing || e.Column == null) return;
            try
            {
                computing = true;
                addcolumns();
                string field = e.Column.FieldName;
                if (field == "log_details" && logdetails != null)
                {
                    // The picked log detail brings its standard reference time.
                    foreach (DataRow row in logdetails.Rows)
                    {
                        if (row["details"].ToString() == cell(e.RowHandle, "log_details"))
                        {
                            bandedGridView.SetRowCellValue(e.RowHandle, colstd_ref_hrs, row["std_ref_hrs"]);
                            bandedGridView.SetRowCellValue(e.RowHandle, colstd_ref_mins, row["std_ref_mins"]);
                        }
                    }
                }
                if (field == "start" || field == "end" || field == "log_details" || field == "std_ref_hrs" || field == "std_ref_mins")
                {
                    duration(e.RowHandle);
                }
                total();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                computing = false;
            }
        }

        private string cell(int rowhandle, string field)
        {
            return bandedGridView.GetRowCellValue(rowhandle, field)?.ToString() ?? "";
        }

        /// <summary>
        /// hrs and mins = end - start (an end before the start is on the next day); excess_hrs and
        /// excess_mins = the part beyond the standard reference, 0 when not beyond and empty when
        /// the row has no standard reference. Times are "HH:mm" or "HH:mm:ss".
        /// </summary>
        private void duration(int rowhandle)
        {
            object hrs = DBNull.Value, mins = DBNull.Value, excesshrs = DBNull.Value, excessmins = DBNull.Value;
            DateTime start, end;
            if (DateTime.TryParse(cell(rowhandle, "start"), out start) && DateTime.TryParse(cell(rowhandle, "end"), out end))
            {
                int minutes = (int)(end.TimeOfDay - start.TimeOfDay).TotalMinutes;
                if (minutes < 0) minutes += 24 * 60;
                hrs = minutes / 60;
                mins = minutes % 60;
                int stdhrs, stdmins;
                bool hasstdhrs = int.TryParse(cell(rowhandle, "std_ref_hrs"), out stdhrs);
                bool hasstdmins = int.TryParse(cell(rowhandle, "std_ref_mins"), out stdmins);
                if (hasstdhrs || hasstdmins)
                {
                    int excess = Math.Max(0, minutes - (stdhrs * 60 + stdmins));
                    excesshrs = excess / 60;
                    excessmins = excess % 60;
                }
            }
            bandedGridView.SetRowCellValue(rowhandle, colhrs, hrs);
            bandedGridView.SetRowCellValue(rowhandle, colmins, mins);
            bandedGridView.SetRowCellValue(rowhandle, colexcess_hrs, excesshrs);
            bandedGridView.SetRowCellValue(rowhandle, colexcess_mins, excessmins);
        }

        /// <summary>textEditTD = the rows' total duration, e.g. "1 hr(s) 30 min(s)".</summary>
        private void total()
        {
            int minutes = 0;
            for (int i = 0; i < bandedGridView.DataRowCount; i++)
            {
                int rowhandle = bandedGridView.GetRowHandle(i);
                int hrs, mins;
                int.TryParse(cell(rowhandle, "hrs"), out hrs);
                int.TryParse(cell(rowhandle, "mins"), out mins);
                minutes += hrs * 60 + mins;
            }
            textEditTD.Text = (minutes / 60) + " hr(s) " + (minutes % 60) + " min(s)";
        }
    }
}
