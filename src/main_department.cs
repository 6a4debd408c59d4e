/*
 * Lists departments from the department endpoint in a grid and edits one name at a time through
 * the shared HTTP client. The id field is the only link between the grid and the buttons: a row
 * click sets it from the row's id column, Add and every successful save or delete reset it to 0
 * through clearall, and Save and Delete branch on it. After a successful change, retrieve reloads
 * the grid by replacing its whole DataTable. Every server call runs under an overlay that the
 * finally block closes, and any exception is shown in full in a message box.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    /// <summary>
    /// Department maintenance: a clicked grid row fills the editor, Add clears it for a new row,
    /// Save posts a new row or puts the selected one, Delete removes the selected one.
    /// </summary>
    public partial class main_department : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Shared by retrieve, Save and Delete; each awaited call overwrites it just before that
        /// same method reads it.
        /// </summary>
        HttpResponseMessage response;
        // Id of the selected row; 0 while a new row is being entered.
        int id;
        public main_department()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The returned handle must reach CloseProgressPanel, which skips a null handle, so a
        /// finally block can call it even when the overlay was never shown.
        /// </summary>
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            if (handle != null) SplashScreenManager.CloseOverlayForm(handle);
        }
        // Marks the control when its value is missing and tells whether it was.
        private bool required(Control control, bool missing)
        {
            if (missing) dxErrorProvider1.SetError(control, "This field is required!");
            return missing;
        }

        /// <summary>
        /// The JSON is read as an array of row objects whose property names become DataTable
        /// columns, so it must carry the name column the grid shows and the id column the row click
        /// reads. A failed status leaves the old rows with no message. Being async void, it cannot
        /// be awaited, so callers go on as soon as the request is sent.
        /// </summary>
        public async void retrieve()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                response = await GlobalVariable.httpclient().GetAsync("department");
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    gridControlList.DataSource = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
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

        private void clearall()
        {
            id = 0;
            dxErrorProvider1.ClearErrors();
            textEditName.Text = "";
        }

        private void main_department_Load(object sender, EventArgs e)
        {
            retrieve();
        }

        private void gridViewList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // Negative handles belong to rows that are not data rows and have no id or name to
            // read.
            if (gridViewList.FocusedRowHandle >= 0)
            {
                // Clearing first drops error marks from an earlier save; for a row with id 7, id
                // becomes 7 and Save will then put rather than post.
                clearall();
                id = int.Parse(gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "id").ToString());
                textEditName.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "name").ToString();
            }
        }

        private void simpleButtonAdd_Click(object sender, EventArgs e)
        {
            clearall();
        }

        private async void simpleButtonSave_Click(object sender, EventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                dxErrorProvider1.ClearErrors();
                // Whitespace-only text counts as missing, so a name of three spaces is marked and
                // nothing is sent.
                if (required(textEditName, string.IsNullOrWhiteSpace(textEditName.Text)))
                {
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (XtraMessageBox.Show("Are you sure you want to save?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    handle = ShowProgressPanel();
                    Department department = new Department();
                    department.Id = id;
                    department.Name = textEditName.Text.Trim();
                    // A new row (id 0) is posted, the selected one is put by its Id.
                    response = id == 0 ? await GlobalVariable.httpclient().PostAsJsonAsync("department", department) : await GlobalVariable.httpclient().PutAsJsonAsync("department", department);
                    if (response.IsSuccessStatusCode)
                    {
                        // clearall runs before retrieve so id is back to 0 and the next Save
                        // posts; the reload is not awaited, so the success message shows while the
                        // list is still loading.
                        clearall();
                        retrieve();
                        XtraMessageBox.Show("Saved Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        XtraMessageBox.Show("Not saved: " + response.ReasonPhrase, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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

        private async void simpleButtonDelete_Click(object sender, EventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                if (id == 0)
                {
                    XtraMessageBox.Show("Please select a record!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (XtraMessageBox.Show("Are you sure you want to delete?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    handle = ShowProgressPanel();
                    // For id 7 the request goes to department?id=7.
                    response = await GlobalVariable.httpclient().DeleteAsync("department?id=" + id);
                    if (response.IsSuccessStatusCode)
                    {
                        clearall();
                        retrieve();
                        XtraMessageBox.Show("Deleted Successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        XtraMessageBox.Show("Not deleted: " + response.ReasonPhrase, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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

        private void main_department_FormClosed(object sender, FormClosedEventArgs e)
        {
            // main disabled itself before opening this screen.
            GlobalVariable.main.Enabled = true;
        }
    }
}
