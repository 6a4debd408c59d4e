/*
 * Keeps the user list in sync with the server over HTTP and lets one user at a time be created,
 * edited or removed. Load fills the grid and the option lists; a grid click copies a row into the
 * editors and sets `id` and `password`. Save and Delete read those two fields, and on success call
 * clearall and then retrieve so the grid shows the server's current rows. Every server call shows
 * an overlay on this form and closes it in a finally block.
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
    /// User maintenance: a clicked grid row fills the editors, Add clears them for a new user,
    /// Save posts a new user or puts the selected one, Delete removes the selected one. The
    /// password is stored encrypted the way login sends it.
    /// </summary>
    public partial class main_user : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the latest server reply from any of the calls below.
        /// </summary>
        HttpResponseMessage response;
        // Id of the selected row; 0 while a new row is being entered.
        int id;
        // The selected user's stored (encrypted) password, kept when the editor is left empty.
        string password;
        public main_user()
        {
            InitializeComponent();
        }
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            // The handle is still null when an exception fires before the overlay is shown, or
            // when Save or Delete stop before calling the server.
            if (handle != null) SplashScreenManager.CloseOverlayForm(handle);
        }
        // Marks the control when its value is missing and tells whether it was.
        private bool required(Control control, bool missing)
        {
            if (missing) dxErrorProvider1.SetError(control, "This field is required!");
            return missing;
        }

        public async void retrieve()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // The JSON array becomes a DataTable whose column names come from the server. The
                // grid binds name, username, branch, accessright and access_dept. The id and
                // password columns are not shown, but the row click still reads them.
                response = await GlobalVariable.httpclient().GetAsync("user");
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

        // The access right names and departments to pick from.
        public async void retrieve_options()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // Both lists are rebuilt from scratch, so calling this again adds no duplicate
                // items. A failed status leaves the old items in place without any message.
                response = await GlobalVariable.httpclient().GetAsync("accessright");
                if (response.IsSuccessStatusCode)
                {
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync(), typeof(DataTable));
                    comboBoxEditAccessRight.Properties.Items.Clear();
                    foreach (DataRow row in dt.Rows) comboBoxEditAccessRight.Properties.Items.Add(row["name"].ToString());
                }
                response = await GlobalVariable.httpclient().GetAsync("department");
                if (response.IsSuccessStatusCode)
                {
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync(), typeof(DataTable));
                    checkedListBoxDept.Items.Clear();
                    foreach (DataRow row in dt.Rows) checkedListBoxDept.Items.Add(row["name"].ToString());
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
            // Setting id back to 0 makes the next Save post a new user and makes Delete refuse to
            // run.
            id = 0;
            dxErrorProvider1.ClearErrors();
            password = null;
            textEditName.Text = "";
            textEditUsername.Text = "";
            textEditPassword.Text = "";
            comboBoxEditBranch.Text = "";
            comboBoxEditAccessRight.Text = "";
            // Only the check marks are cleared. The department names loaded by retrieve_options
            // stay in the list.
            for (int i = 0; i < checkedListBoxDept.Items.Count; i++) checkedListBoxDept.SetItemChecked(i, false);
        }

        private void main_user_Load(object sender, EventArgs e)
        {
            // Both calls are async void and are not awaited, so they start together and each shows
            // its own overlay.
            retrieve();
            retrieve_options();
        }

        private void gridViewList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // Negative row handles are not data rows, so clicks on them leave the editors
            // unchanged.
            if (gridViewList.FocusedRowHandle >= 0)
            {
                // Clearing first removes any error marks and old department checks before the new
                // row is copied in.
                clearall();
                id = int.Parse(gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "id").ToString());
                textEditName.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "name").ToString();
                textEditUsername.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "username").ToString();
                // The stored encrypted value is kept aside rather than shown, so Save can send it
                // back unchanged when the password editor is left empty.
                password = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "password").ToString();
                comboBoxEditBranch.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "branch").ToString();
                comboBoxEditAccessRight.Text = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "accessright").ToString();
                // Example: "Maintenance, Production" splits and trims to
                // ["Maintenance","Production"]. An empty value yields [""], which matches no item,
                // so every box ends up unchecked.
                string[] dept = gridViewList.GetRowCellValue(gridViewList.FocusedRowHandle, "access_dept").ToString().Split(',').Select(x => x.Trim()).ToArray();
                // The match is exact and case-sensitive. A stored department that is not in the
                // loaded list is silently dropped.
                for (int i = 0; i < checkedListBoxDept.Items.Count; i++) checkedListBoxDept.SetItemChecked(i, dept.Contains(checkedListBoxDept.Items[i].ToString()));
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
                // The checks below are joined with the non-short-circuit |. Every `required` call
                // therefore runs, and every missing field gets marked in one pass instead of only
                // the first one.
                dxErrorProvider1.ClearErrors();
                // The password is required for a new user only; an existing user keeps the stored
                // one when it is left empty.
                bool incomplete = required(textEditName, string.IsNullOrWhiteSpace(textEditName.Text))
                    | required(textEditUsername, string.IsNullOrWhiteSpace(textEditUsername.Text))
                    | required(textEditPassword, id == 0 && string.IsNullOrEmpty(textEditPassword.Text))
                    | required(comboBoxEditBranch, string.IsNullOrWhiteSpace(comboBoxEditBranch.Text))
                    | required(comboBoxEditAccessRight, string.IsNullOrWhiteSpace(comboBoxEditAccessRight.Text))
                    | required(checkedListBoxDept, checkedListBoxDept.CheckedItems.Count == 0);
                if (incomplete)
                {
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (XtraMessageBox.Show("Are you sure you want to save?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    handle = ShowProgressPanel();
                    User user = new User();
                    user.Id = id;
                    user.Name = textEditName.Text.Trim();
                    user.Username = textEditUsername.Text.Trim();
                    // A typed password is encrypted with a key derived from that same text. An
                    // empty editor falls back to the kept value, which is only reached for an
                    // existing user, because a new user must type one.
                    user.Password = string.IsNullOrEmpty(textEditPassword.Text) ? password : Encryption_Descryption.Encrypt(Encryption_Descryption.GetHashKey(textEditPassword.Text), textEditPassword.Text);
                    // Unlike Name and Username, the branch and access right are sent untrimmed.
                    // Their editors block free text, so the values come straight from the list
                    // items.
                    user.Branch = comboBoxEditBranch.Text;
                    user.AccessRight = comboBoxEditAccessRight.Text;
                    // Comma-joined with no spaces, the way the dashboards split it.
                    user.AccessDept = string.Join(",", checkedListBoxDept.CheckedItems.Cast<object>());
                    // A new row (id 0) is posted, the selected one is put by its Id.
                    response = id == 0 ? await GlobalVariable.httpclient().PostAsJsonAsync("user", user) : await GlobalVariable.httpclient().PutAsJsonAsync("user", user);
                    // On success the editors are reset before the reload, so the form returns to
                    // new-user mode with the refreshed grid.
                    if (response.IsSuccessStatusCode)
                    {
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
                // An id of 0 means either no row was clicked or Add was pressed after a click.
                if (id == 0)
                {
                    XtraMessageBox.Show("Please select a record!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (XtraMessageBox.Show("Are you sure you want to delete?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    handle = ShowProgressPanel();
                    // The id travels as a query parameter, for example id 7 gives "user?id=7".
                    response = await GlobalVariable.httpclient().DeleteAsync("user?id=" + id);
                    if (response.IsSuccessStatusCode)
                    {
                        // Same follow-up as Save: reset the editors, then reload the grid from the
                        // server.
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

        private void main_user_FormClosed(object sender, FormClosedEventArgs e)
        {
            // main disabled itself before opening this screen.
            GlobalVariable.main.Enabled = true;
        }
    }
}
