using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.DXErrorProvider;
using System.ComponentModel;
using System.Timers;

namespace Downtime_Logs_System
{
    public partial class silo : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Every request method stores its reply in this one shared field. Each reads the field
        /// right after its own assignment, before any further await. An await placed in between
        /// would let another request started in silo_Load replace the field, so the wrong response
        /// would be read.
        /// </summary>
        HttpResponseMessage response;
        create_downtime slo;
        public string query;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageList;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageReview;
        private DevExpress.XtraBars.Bar bar1;
        public DevExpress.XtraEditors.ComboBoxEdit comboBoxEditShift;
        public DevExpress.XtraEditors.ComboBoxEdit comboBoxEditShiftMiller;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemModifyDrafts;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControlRef;
        private DevExpress.XtraBars.BarButtonItem barButtonItemView;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNoted;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAcknowledge;
        private DevExpress.XtraBars.BarButtonItem barButtonItemReview;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLogs;
        public DevExpress.XtraBars.Navigation.TabPane tabPaneSilo;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageDrafts;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageRevise;
        public DevExpress.XtraEditors.SimpleButton simpleButtonCreate;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraGrid.GridControl gridControlForDrafts;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewForDrafts;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn51;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn52;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn59;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn53;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn54;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn55;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn56;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn65;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit3;
        private DevExpress.XtraGrid.GridControl gridControlForRevision;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewForRevision;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn26;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit5;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit5;
        private DevExpress.XtraGrid.GridControl gridControlForNoted;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewForNoted;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn60;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn66;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraGrid.GridControl gridControlForAck;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn61;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn24;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn25;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn67;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit4;
        private DevExpress.XtraGrid.GridControl gridControlList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewList;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn58;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn64;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit2;
        private DevExpress.XtraGrid.GridControl gridControlForReview;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewForReview;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn41;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn42;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn63;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn43;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn44;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn45;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn69;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit6;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit6;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSilo;
        public DevExpress.XtraEditors.SplitContainerControl splitContainerControlActions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSAD;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSubmit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private DevExpress.XtraEditors.SimpleButton simpleButtonConfirmRevise;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        public DevExpress.XtraBars.BarButtonItem barButtonItemRevise;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageNoted;
        private DevExpress.Utils.VisualEffects.AdornerUIManager adornerUIManager1;
        private DevExpress.Utils.VisualEffects.Badge badgeDrafts;
        private DevExpress.Utils.VisualEffects.Badge badgeRevision;
        private DevExpress.Utils.VisualEffects.Badge badgeNoted;
        private DevExpress.Utils.VisualEffects.Badge badgeReviewed;
        public DevExpress.Utils.VisualEffects.Badge badgeAcknowledged;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageAck;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageApprove;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn27;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn28;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn29;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn30;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn31;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn32;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn33;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit7;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit7;
        private DevExpress.XtraBars.BarButtonItem barButtonItemApprove;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn34;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn35;
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewForAck;
        public DevExpress.XtraGrid.GridControl gridControlForApprove;
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewForApprove;
        private System.ComponentModel.IContainer components = null;
        public silo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows DevExpress's overlay over this form. The caller must pass the returned handle to
        /// CloseProgressPanel.
        /// </summary>
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return DevExpress.XtraSplashScreen.SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            // The handle is null when ShowProgressPanel threw before returning, so closing is
            // skipped in that case.
            if (handle != null) DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(handle);
        }

        /// <summary>
        /// Fills the shift miller choices from the names returned for the current branch. There is
        /// no try/catch here, so a failed connection or unreadable JSON escapes this async void
        /// method onto the UI thread as an unhandled exception. A non-success status leaves the
        /// list unchanged.
        /// </summary>
        public async void retrieve_shiftmiller()
        {
            response = await GlobalVariable.httpclient().GetAsync("user/shiftmiller?branch=" + GlobalVariable.branch);
            if (response.IsSuccessStatusCode)
            {
                
                string json = await response.Content.ReadAsStringAsync();
                DataTable list = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                foreach (DataRow dr in list.Rows)
                {
                    // Items are appended without clearing first, so every call adds the names
                    // again.
                    comboBoxEditShiftMiller.Properties.Items.Add(dr["name"].ToString());

                }
                // Sorting is switched on after the names are added, so the dropdown shows them in
                // alphabetical order whatever order the service returned.
                comboBoxEditShiftMiller.Properties.Sorted = true;

            }
        }

        /// <summary>
        /// Puts the form back into browse mode. It shows only the record lists, clears slo's grid
        /// and totals, and unlocks the shift fields.
        /// </summary>
        public void clearall()
        {
            // A user without "SILO - Creation" gets the creation row collapsed to zero absolute
            // height and the button hidden. silo_Load applies the same rule.
            if (!GlobalVariable.accessmodule.Contains("SILO - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            // Panel2 alone holds the record tabs. Panel1 is the creation area, which
            // simpleButtonCreate_Click opens.
            splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
            splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            simpleButtonCreate.Text = "Create";
            simpleButtonCreate.ImageOptions.Image = Downtime_Logs_System.Properties.Resources.additem_16x16;
            // slo is created in silo_Load, so it is still null if clearall runs before the form
            // has loaded.
            if(slo != null)
            {
                slo.txttotaloutput.Text = "";
                slo.textEditTD.Text = "";
                slo.gridControl.DataSource = null;
                // The remarks and status bands are hidden again, and Append/Remove are shown
                // again, for a fresh entry.
                slo.gridBandRemarks.Visible = false;
                slo.gridBandStatus.Visible = false;
                slo.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                slo.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
                
            }
            
            comboBoxEditShift.Text = string.Empty;
            comboBoxEditShiftMiller.Text = string.Empty;
            comboBoxEditShift.Enabled = true;
            comboBoxEditShiftMiller.Enabled = true;
            // "---" is the placeholder shown when no reference is loaded.
            labelControlRef.Text = "---";
        }
        private void simpleButtonCreate_Click(object sender, EventArgs e)
        {


            // The create/cancel mode is carried only by the button caption. "Cancel Creation" does
            // not contain "Create", so the check works. Any new caption must keep "Create" in the
            // idle text only, or the toggle stops working.
            if (simpleButtonCreate.Text.Contains("Create"))
            {
                splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                simpleButtonCreate.Text = "Cancel Creation";
                simpleButtonCreate.ImageOptions.Image = Downtime_Logs_System.Properties.Resources.deletelist_16x16;

                List<create_downtime> co = new List<create_downtime>();
                // Only the Calamba branch puts slo in the list, so only there does slo's grid get
                // a fresh empty table.
                if (GlobalVariable.branch == "Calamba")
                {
                    co.Add(slo);
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    
                }
                foreach (create_downtime ctrllr in co)
                {
                    // All nine columns are typed string, hours and minutes included, so the grid
                    // holds and returns them as text.
                    DataTable dttable = new DataTable();
                    dttable.Columns.Add("id", typeof(string));
                    dttable.Columns.Add("start", typeof(string));
                    dttable.Columns.Add("end", typeof(string));
                    dttable.Columns.Add("log_details", typeof(string));
                    dttable.Columns.Add("involved_dept", typeof(string));
                    dttable.Columns.Add("status", typeof(string));
                    dttable.Columns.Add("stat", typeof(string));
                    dttable.Columns.Add("std_ref_hrs", typeof(string));
                    dttable.Columns.Add("std_ref_mins", typeof(string));
                    ctrllr.gridControl.DataSource = dttable;
                }
            }
            else
            {
                // clearall sets this image too and resets the caption to "Create", which returns
                // the button to its idle mode.
                simpleButtonCreate.ImageOptions.Image = Downtime_Logs_System.Properties.Resources.additem_16x16;
                clearall();
            }
        }
        /// <summary>
        /// Percent-encodes one department name for the query string. After EscapeDataString, the
        /// five characters ! ' ( ) * are forced to their %XX forms. A null name becomes an empty
        /// string, so it goes out as "department=" with no value.
        /// </summary>
        static string UrlEncode(string stringToEscape)
        {
            return stringToEscape != null
                ? Uri.EscapeDataString(stringToEscape).Replace("!", "%21").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29").Replace("*", "%2A")
                : string.Empty;
        }
        /// <summary>
        /// Tabs the user has no access right for are hidden before any data is loaded. Each tab's
        /// grid is then attached to its page, and the List tab is selected first.
        /// </summary>
        private void silo_Load(object sender, EventArgs e)
        {
            if (!GlobalVariable.accessmodule.Contains("SILO - Drafts"))
            {
                tabNavigationPageDrafts.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("SILO - For Revision"))
            {
                tabNavigationPageRevise.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("SILO - For Noted"))
            {
                tabNavigationPageNoted.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("SILO - For Acknowledge"))
            {
                tabNavigationPageAck.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("SILO - For Review"))
            {
                tabNavigationPageReview.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("SILO - For Approve"))
            {
                tabNavigationPageApprove.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("SILO - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            // Builds one repeated department parameter per entry in access_dept. For example,
            // "Silo,Maintenance" gives "department=Silo&department=Maintenance". An empty
            // access_dept still yields one pair, "department=". Spaces next to a comma are kept
            // and sent as %20.
            string[] items = GlobalVariable.access_dept.Split(',');
            // Create a collection of "encoded=value" strings
            var encoded = items.Select(d => string.Format("department={0}", UrlEncode(d)));

            // Create a single string by combining them
            query = string.Join("&", encoded);

            // The retrieve methods append query to every URL, so it must be built before any of
            // them runs. If one runs before Load, query is null and the URL ends in a bare "&".
            GlobalVariable.silo = this;
            slo = new create_downtime("Silo");
            // TopLevel must be false before the form is added to a Controls collection. Adding a
            // top-level form there throws ArgumentException.
            slo.TopLevel = false;
            slo.Dock = System.Windows.Forms.DockStyle.Fill;
            slo.category = "Silo";
            slo.Show();
            tableLayoutPanelSilo.Controls.Add(slo);


            // These calls are started one after another without waiting, so their requests
            // overlap, and so do retrieve_shiftmiller's.
            retrieve_notif("Drafts");
            retrieve_notif("Revised");
            retrieve_notif("Noted");
            retrieve_notif("Acknowledged");
            retrieve_notif("Reviewed");
            retrieve_notif("Approved");
            retrieve_shiftmiller();
            tabNavigationPageList.Controls.Add(gridControlList);
            tabNavigationPageDrafts.Controls.Add(gridControlForDrafts);
            tabNavigationPageNoted.Controls.Add(gridControlForNoted);
            tabNavigationPageAck.Controls.Add(gridControlForAck);
            tabNavigationPageReview.Controls.Add(gridControlForReview);
            tabNavigationPageApprove.Controls.Add(gridControlForApprove);
            tabNavigationPageRevise.Controls.Add(gridControlForRevision);
            tabPaneSilo.SelectedPage = tabNavigationPageList;
        }

        /// <summary>
        /// Loads the "List" records for Silo in this branch and the user's departments into
        /// gridControlList. The overlay is closed in finally, so it is removed even when the
        /// request or parsing throws. A non-success status changes nothing and shows no message, so
        /// the grid keeps its previous rows.
        /// </summary>
        public async void retrieve_list()
        {
            IOverlaySplashScreenHandle ovs = null;
            try
            {
                ovs = ShowProgressPanel();
                // This runs before the list request and is not awaited by this method.
                retrieve_notif("List");

                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=List&location=Silo&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                    // CopyToDataTable throws InvalidOperationException on an empty sequence, so it
                    // is only reached once rows exist.
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        if (row.ToList().Count > 0)
                        {
                            gridControlList.DataSource = row.CopyToDataTable();
                            // The grid is added back because the empty-result path clears the
                            // page's controls. Otherwise it would stay missing after a later fetch
                            // that returns data.
                            tabNavigationPageList.Controls.Add(gridControlList);
                        }
                        else
                        {
                            gridControlList.DataSource = null;
                            // Clearing the controls removes the grid itself, so the "nodata"
                            // background image can show through.
                            tabNavigationPageList.Controls.Clear();
                            tabNavigationPageList.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                            tabNavigationPageList.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                    else
                    {
                        gridControlList.DataSource = null;
                        tabNavigationPageList.Controls.Clear();
                        tabNavigationPageList.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                        tabNavigationPageList.BackgroundImageLayout = ImageLayout.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown to the user.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(ovs);
            }

        }

        /// <summary>
        /// Same steps as retrieve_list, with stat=Drafts, gridControlForDrafts and the Drafts tab.
        /// </summary>
        public async void retrieve_drafts()
        {
            IOverlaySplashScreenHandle ovs = null;
            try
            {
                ovs = ShowProgressPanel();
                retrieve_notif("Drafts");

                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Drafts&location=Silo&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        if (row.ToList().Count > 0)
                        {
                            gridControlForDrafts.DataSource = row.CopyToDataTable();
                            // The grid is added back here because the empty-result path removes it
                            // from the page.
                            tabNavigationPageDrafts.Controls.Add(gridControlForDrafts);
                        }
                        else
                        {
                            gridControlForDrafts.DataSource = null;
                            tabNavigationPageDrafts.Controls.Clear();
                            tabNavigationPageDrafts.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                            tabNavigationPageDrafts.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                    else
                    {
                        gridControlForDrafts.DataSource = null;
                        tabNavigationPageDrafts.Controls.Clear();
                        tabNavigationPageDrafts.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                        tabNavigationPageDrafts.BackgroundImageLayout = ImageLayout.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(ovs);
            }
        }


        /// <summary>
        /// Same steps as retrieve_list, with stat=Noted, gridControlForNoted and the Noted tab.
        /// </summary>
        public async void retrieve_noted()
        {
            IOverlaySplashScreenHandle ovs = null;
            try
            {
                ovs = ShowProgressPanel();
                retrieve_notif("Noted");
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Noted&location=Silo&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        if (row.ToList().Count > 0)
                        {
                            gridControlForNoted.DataSource = row.CopyToDataTable();
                            tabNavigationPageNoted.Controls.Add(gridControlForNoted);
                        }
                        else
                        {
                            gridControlForNoted.DataSource = null;
                            tabNavigationPageNoted.Controls.Clear();
                            tabNavigationPageNoted.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                            tabNavigationPageNoted.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                    else
                    {
                        gridControlForNoted.DataSource = null;
                        tabNavigationPageNoted.Controls.Clear();
                        tabNavigationPageNoted.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                        tabNavigationPageNoted.BackgroundImageLayout = ImageLayout.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(ovs);
            }
        }

        /// <summary>
        /// Same steps as retrieve_list, with stat=Acknowledged, gridControlForAck and the
        /// Acknowledge tab.
        /// </summary>
        public async void retrieve_acknowledged()
        {
            IOverlaySplashScreenHandle ovs = null;
            try
            {
                ovs = ShowProgressPanel();
                retrieve_notif("Acknowledged");
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Acknowledged&location=Silo&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        if (row.ToList().Count > 0)
                        {
                            gridControlForAck.DataSource = row.CopyToDataTable();
                            tabNavigationPageAck.Controls.Add(gridControlForAck);
                        }
                        else
                        {
                            gridControlForAck.DataSource = null;
                            tabNavigationPageAck.Controls.Clear();
                            tabNavigationPageAck.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                            tabNavigationPageAck.BackgroundImageLayout = ImageLayout.Center;
                        }
                    }
                    else
                    {
                        gridControlForAck.DataSource = null;
                        tabNavigationPageAck.Controls.Clear();
                        tabNavigationPageAck.BackgroundImage = Downtime_Logs_System.Properties.Resources.nodata;
                        tabNavigationPageAck.BackgroundImageLayout = ImageLayout.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(ovs);
            }
        }
    }
}
