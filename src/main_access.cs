/*
 * Maintains access rights, each a name plus a comma-joined list of module names, through the
 * accessright endpoint. The grid holds the list returned by the server, and the id field links the
 * editors to the row being edited. A row click sets id and fills the editors. Save sends that id,
 * and Delete uses it. clearall sets id back to 0, which is what turns Save into a create and makes
 * Delete refuse. Each server call shows an overlay panel and closes it in finally.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    /// <summary>
    /// Access right maintenance: a clicked grid row fills the editors, Add clears them for a new
    /// access right, Save posts a new one or puts the selected one, Delete removes the selected
    /// one. Modules are picked from the names main and the dashboards check.
    /// </summary>
    public partial class main_access : DevExpress.XtraEditors.XtraForm
    {
        HttpResponseMessage response;
        // Id of the selected row; 0 while a new row is being entered.
        int id;
        public main_access()
        {
            InitializeComponent();
            // The module names main.cs and the dashboards check, each area's after the general ones.
            checkedListBoxModules.Items.AddRange(new object[] { "Department", "Access Right", "Log Details", "User", "Change Branch" });
            // Each area item is the area, then " - ", then the module, for example "MILL -
            // Drafts". That gives 40 area items after the 5 general ones, 45 in all. The item text
            // is exactly what gets stored, so changing an entry here changes which stored names
            // still match.
            foreach (string area in new[] { "FP", "BP", "MILL", "RWB/CWB", "SILO" })
                foreach (string module in new[] { "Dashboard", "Creation", "Drafts", "For Revision", "For Noted", "For Acknowledge", "For Review", "For Approve" })
                    checkedListBoxModules.Items.Add(area + " - " + module);
        }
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
            // The flag is returned unchanged so that callers can combine several checks. This
            // method only sets errors, and the caller clears them first.
            return missing;
        }

        /// <summary>
        /// Callers cannot await this async void method. After a save or delete, the success message
        /// can therefore appear while the list is still reloading. A non-success reply keeps the
        /// previous data source.
        /// </summary>
        public async void retrieve()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                response = await GlobalVariable.httpclient().GetAsync("accessright");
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
            // The id must be reset here, because Save and Delete both branch on whether id is 0.
            id = 0;
            dxErrorProvider1.ClearErrors();
            textEditName.Text = "";
            for (int i = 0; i < checkedListBoxModules.Items.Count; i++) checkedListBoxModules.SetItemChecked(i, false);
        }

        private void main_access_Load(object sender, EventArgs e)
        {
            retrieve();
        }

        private void gridViewList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // Only data rows have handles of 0 or more, so clicks on other rows leave the editors
            // alone.
            if (gridViewList.FocusedRowHandle >= 0)
            {
                // Clearing first unchecks every module before only the row's modules are checked
                // again.
                clearall();
                id = int.Parse(gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "id").ToString());
                textEditName.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "name").ToString();
                // For example, "User, FP - Dashboard" splits and trims to "User" and "FP -
                // Dashboard". An item is checked only on an exact, case-sensitive match, so an
                // unknown stored name just stays unchecked.
                string[] modules = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "modules").ToString().Split(',').Select(x => x.Trim()).ToArray();
                for (int i = 0; i < checkedListBoxModules.Items.Count; i++) checkedListBoxModules.SetItemChecked(i, modules.Contains(checkedListBoxModules.Items[i].ToString()));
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
                // The non-short-circuit | runs both checks, so both fields get marked when both
                // are missing. With || the check would stop after the first one.
                bool incomplete = required(textEditName, string.IsNullOrWhiteSpace(textEditName.Text))
                    | required(checkedListBoxModules, checkedListBoxModules.CheckedItems.Count == 0);
                if (incomplete)
                {
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (XtraMessageBox.Show("Are you sure you want to save?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The panel is shown only after the confirmation dialog, so it never covers
                    // that dialog.
                    handle = ShowProgressPanel();
                    AccessRight accessRight = new AccessRight();
                    accessRight.Id = id;
                    accessRight.Name = textEditName.Text.Trim();
                    // The screens test the joined string with Contains.
                    accessRight.Modules = string.Join(",", checkedListBoxModules.CheckedItems.Cast<object>());
                    // A new row (id 0) is posted, the selected one is put by its Id.
                    response = id == 0 ? await GlobalVariable.httpclient().PostAsJsonAsync("accessright", accessRight) : await GlobalVariable.httpclient().PutAsJsonAsync("accessright", accessRight);
                    if (response.IsSuccessStatusCode)
                    {
                        // clearall runs before the reload so that id is 0 again, and the next save
                        // creates a new row instead of updating the old one.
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
                // id is 0 both on a new form, since fields start at zero, and after clearall.
                if (id == 0)
                {
                    XtraMessageBox.Show("Please select a record!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (XtraMessageBox.Show("Are you sure you want to delete?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    handle = ShowProgressPanel();
                    // The server is told which row to remove only by the id in the query string.
                    response = await GlobalVariable.httpclient().DeleteAsync("accessright?id=" + id);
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

        private void main_access_FormClosed(object sender, FormClosedEventArgs e)
        {
            // main disabled itself before opening this screen.
            GlobalVariable.main.Enabled = true;
        }
    }
}
