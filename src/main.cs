/*
 * Runs the shell window shown after login: a left menu swaps a dashboard form into the central
 * panel, ribbon buttons switch the working branch or open maintenance forms, and closing the
 * window records a logout with the web service. On load, menu entries are turned off or hidden by
 * matching names against GlobalVariable.accessmodule, so permissions are fixed when the window
 * opens. Branch changes are written to GlobalVariable.branch, which the rest of the program
 * shares. Maintenance buttons disable this window and store it in GlobalVariable.main before
 * showing the child form.
 */
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraGrid;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    public partial class main : FluentDesignForm
    {
        /// <summary>
        /// Holds the reply to the logout call; only main_FormClosing sets it.
        /// </summary>
        private HttpResponseMessage response;
        public main()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each selection discards the current dashboard and builds a new instance, so a
        /// dashboard's state is not kept when the user leaves it and comes back. Any other element,
        /// including no selection at all, takes the last branch and leaves the panel empty.
        /// </summary>
        private void accordionControl1_SelectedElementChanged(object sender, DevExpress.XtraBars.Navigation.SelectedElementChangedEventArgs e)
        {
            if(e.Element == accordionControlElementFP)
            {
                panel1.Controls.Clear();
                flour_packing dashboard = new flour_packing();
                // A form must stop being top-level before it can be added to another control's
                // Controls collection; Add rejects a top-level form.
                dashboard.TopLevel = false;
                dashboard.Dock = DockStyle.Fill;
                dashboard.Show();
                panel1.Controls.Add(dashboard);
            }
            else if(e.Element == accordionControlElementBP)
            {
                panel1.Controls.Clear();
                bran_packing dashboard = new bran_packing();
                dashboard.TopLevel = false;
                dashboard.Dock = DockStyle.Fill;
                dashboard.Show();
                panel1.Controls.Add(dashboard);
            }
            else if (e.Element == accordionControlElementMill)
            {
                panel1.Controls.Clear();
                mill dashboard = new mill();
                dashboard.TopLevel = false;
                dashboard.Dock = DockStyle.Fill;
                dashboard.Show();
                panel1.Controls.Add(dashboard);
            }
            else if (e.Element == accordionControlElementRWBCWB)
            {
                panel1.Controls.Clear();
                rwb_cwb dashboard = new rwb_cwb();
                dashboard.TopLevel = false;
                dashboard.Dock = DockStyle.Fill;
                dashboard.Show();
                panel1.Controls.Add(dashboard);
            }
            else if (e.Element == accordionControlElementSilo)
            {
                panel1.Controls.Clear();
                silo dashboard = new silo();
                dashboard.TopLevel = false;
                dashboard.Dock = DockStyle.Fill;
                dashboard.Show();
                panel1.Controls.Add(dashboard);
            }
            else
            {
                panel1.Controls.Clear();
            }
        }
        /// <summary>
        /// Puts a DevExpress overlay over this window and returns its handle, which the caller must
        /// later pass to CloseProgressPanel.
        /// </summary>
        IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        /// <summary>
        /// Accepts null, so a caller can set its handle to null after closing it and then call this
        /// again harmlessly, as main_FormClosing does in catch and finally.
        /// </summary>
        void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            if (handle != null)
                SplashScreenManager.CloseOverlayForm(handle);
        }
        /// <summary>
        /// Asks before switching branch; answering No changes nothing.
        /// </summary>
        private void barButtonItemCalaca_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DialogResult dialog = DevExpress.XtraEditors.XtraMessageBox.Show("Are you sure you want to Change Branch to Calaca?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialog == DialogResult.Yes)
            {
                // Only on Yes the branch changes, the title shows it and the open dashboard is
                // cleared.
                GlobalVariable.branch = "Calaca";
                this.Text = "Downtime Logs System [" + GlobalVariable.branch + "]";
                panel1.Controls.Clear();
                // Clearing the selection removes the highlight of the dashboard just taken away,
                // so a later click on the same entry changes the selection again and builds it for
                // the new branch.
                accordionControl1.SelectedElement = null;
                ribbonControlMain.Minimized = true;
            }
        }

        /// <summary>
        /// Same steps as the Calaca handler with a different branch string; keep the two in step
        /// when editing either.
        /// </summary>
        private void barButtonItemCalamba_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DialogResult dialog = DevExpress.XtraEditors.XtraMessageBox.Show("Are you sure you want to Change Branch to Calamba?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialog == DialogResult.Yes)
            {
                GlobalVariable.branch = "Calamba";
                this.Text = "Downtime Logs System [" + GlobalVariable.branch + "]";
                panel1.Controls.Clear();
                accordionControl1.SelectedElement = null;
                ribbonControlMain.Minimized = true;
            }
        }
        /// <summary>
        /// The ribbon starts collapsed. Each entry is turned off when its name is not found in
        /// accessmodule: for example, if the list holds "User" but not "Department", User stays
        /// usable and Department is greyed out.
        /// </summary>
        private void main_Load(object sender, EventArgs e)
        {
            ribbonControlMain.Minimized = true;
            if (!GlobalVariable.accessmodule.Contains("Department"))
            {
                barButtonItemDepartment.Enabled = false;
            }
            if (!GlobalVariable.accessmodule.Contains("Access Right"))
            {
                barButtonItemAccessRight.Enabled = false;
            }
            if (!GlobalVariable.accessmodule.Contains("Log Details"))
            {
                barButtonItemLogDetails.Enabled = false;
            }
            if (!GlobalVariable.accessmodule.Contains("User"))
            {
                barButtonItemUser.Enabled = false;
            }
            if (!GlobalVariable.accessmodule.Contains("Change Branch"))
            {
                // Change Branch hides the whole ribbon page instead of disabling one button.
                ribbonPageChangebranch.Visible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("FP - Dashboard"))
            {
                accordionControlElementFP.Enabled = false;
            }
            if (!GlobalVariable.accessmodule.Contains("BP - Dashboard"))
            {
                accordionControlElementBP.Enabled = false;
            }
            if (!GlobalVariable.accessmodule.Contains("MILL - Dashboard"))
            {
                accordionControlElementMill.Enabled = false;
            }
            if (!GlobalVariable.accessmodule.Contains("SILO - Dashboard"))
            {
                accordionControlElementSilo.Enabled = false;
            }
            if (!GlobalVariable.accessmodule.Contains("RWB/CWB - Dashboard"))
            {
                accordionControlElementRWBCWB.Enabled = false;
            }
        }

        /// <summary>
        /// The child is shown modeless, and this window is disabled in its place. This class never
        /// sets Enabled back to true.
        /// </summary>
        private void barButtonItemLogDetails_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Enabled = false;
            GlobalVariable.main = this;
            main_logdetails form = new main_logdetails();
            form.Show();
            ribbonControlMain.Minimized = true;
        }

        // Set once the service has recorded the logout, so that the window's own Close goes
        // through.
        private bool loggedout;

        /// <summary>
        /// On the first close, the handler cancels the close, asks the user, and sends a PUT to
        /// login/history. On success it calls Close again, and that second call passes the
        /// loggedout check at the top. Answering No, or a failed call, leaves the window open.
        /// </summary>
        private async void main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (loggedout) return;
            // The handler awaits the service, and a close can only be cancelled before the first
            // await: the window stays open and closes itself once the logout is recorded.
            e.Cancel = true;
            IOverlaySplashScreenHandle handle = null;
            try
            {
                DialogResult dialog = DevExpress.XtraEditors.XtraMessageBox.Show("Are you sure you want to Logout?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialog == DialogResult.Yes)
                {
                    handle = ShowProgressPanel();
                    LoginHistory his = new LoginHistory();
                    // Only Id is filled in, taken from the id kept in GlobalVariable.login_id.
                    his.Id = GlobalVariable.login_id;
                    response = await GlobalVariable.httpclient().PutAsJsonAsync("login/history", his);
                    // A logout the service refuses leaves the window open.
                    if (response.IsSuccessStatusCode)
                    {
                        CloseProgressPanel(handle);
                        handle = null;
                        // Must be set before Close. Otherwise the re-entered handler would cancel
                        // the close again and ask a second time.
                        loggedout = true;
                        // A new login window is opened before this one closes.
                        login form = new login();
                        form.Show();
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // On a thrown error, such as a failed connection, the overlay is removed before
                // the message box so it does not cover it. The window stays open because Cancel is
                // already true.
                CloseProgressPanel(handle);
                handle = null;
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString());
            }
            finally
            {
                // Runs on every path, so the overlay is removed whatever the outcome.
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Same pattern as Log Details: disable this window, publish it through
        /// GlobalVariable.main, then show the user form.
        /// </summary>
        private void barButtonItemUser_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Enabled = false;
            GlobalVariable.main = this;
            main_user form = new main_user();
            form.Show();
            ribbonControlMain.Minimized = true;
        }

        /// <summary>
        /// Same pattern as the other maintenance buttons, opening the department form.
        /// </summary>
        private void barButtonItemDepartment_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Enabled = false;
            GlobalVariable.main = this;
            main_department form = new main_department();
            form.Show();
            ribbonControlMain.Minimized = true;
        }

        /// <summary>
        /// Same pattern again, opening the access rights form, and the ribbon collapses after the
        /// click.
        /// </summary>
        private void barButtonItemAccessRight_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Enabled = false;
            GlobalVariable.main = this;
            main_access form = new main_access();
            form.Show();
            ribbonControlMain.Minimized = true;
        }
    }
}
