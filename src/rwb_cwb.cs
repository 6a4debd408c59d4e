using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using DevExpress.Utils.VisualEffects;

namespace Downtime_Logs_System
{
    public partial class rwb_cwb : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// This field is shared by every loader. Each loader reads it only between its GetAsync
        /// resuming and the call to ReadAsStringAsync, with no await in between. So another loader
        /// overwriting it meanwhile cannot swap one response for another.
        /// </summary>
        HttpResponseMessage response;
        create_downtime milla;
        create_downtime millb;
        create_downtime millc;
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
        public DevExpress.XtraBars.Navigation.TabPane tabPaneMill;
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
        public DevExpress.XtraBars.Navigation.TabPane tabPaneDataLine;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageMillB;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageMillC;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageMillA;
        public DevExpress.XtraBars.Navigation.TabPane tabPaneCreate;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateMillB;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateMillC;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateMillA;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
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
        public rwb_cwb()
        {
            InitializeComponent();
        }
        private DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return DevExpress.XtraSplashScreen.SplashScreenManager.ShowOverlayForm(this);
        }

        /// <summary>
        /// The handle stays null if ShowOverlayForm threw before returning, so the loaders' finally
        /// blocks can call this unconditionally.
        /// </summary>
        private void CloseProgressPanel(DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle)
        {
            if (handle != null)
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(handle);
        }
        /// <summary>
        /// This async void method has no try/catch. A failed request, a body that deserializes to
        /// null, or a row without a "name" column raises its exception on the UI synchronization
        /// context instead of showing a message box.
        /// </summary>
        public async void retrieve_shiftmiller()
        {

            response = await GlobalVariable.httpclient().GetAsync("user/shiftmiller?branch=" + GlobalVariable.branch);
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync();


                    foreach (DataRow r in (JsonConvert.DeserializeObject(json,
               typeof(DataTable)) as DataTable).Rows)  
                {
                    // Names are appended without clearing the list first, so each call adds them
                    // again.
                    comboBoxEditShiftMiller.Properties.Items.Add(r["name"].ToString());
                }
                comboBoxEditShiftMiller.Properties.Sorted = true;
             }
            
        }
        /// <summary>
        /// Returns the screen to list mode. The create area is hidden, each embedded mill form is
        /// emptied with its Append and Remove buttons shown again, and the shift fields are
        /// re-enabled. The mill forms stay null until rwb_cwb_Load builds them, hence the checks.
        /// </summary>
        public void clearall()
        {
            // The same creation-access rule as in rwb_cwb_Load, applied again so the create row
            // stays collapsed after a reset.
            if (!GlobalVariable.accessmodule.Contains("RWB/CWB - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            // Showing only Panel2 hides the create area; the create click reverses this by showing
            // only Panel1.
            splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
            splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            // Restoring "Create" re-arms the toggle in simpleButtonCreate_Click, which decides by
            // this text.
            simpleButtonCreate.Text = "Create";
            simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;

            if (milla != null)
            {
                milla.txttotaloutput.Text = "";
                milla.textEditTD.Text = "";
                milla.gridControl.DataSource = null;
                milla.gridBandRemarks.Visible = false;
                milla.gridBandStatus.Visible = false;
                milla.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                milla.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            if (millb != null)
            {
                millb.txttotaloutput.Text = "";
                millb.textEditTD.Text = "";
                millb.gridControl.DataSource = null;
                millb.gridBandRemarks.Visible = false;
                millb.gridBandStatus.Visible = false;
                millb.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                millb.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            if (millc != null)
            {
                millc.txttotaloutput.Text = "";
                millc.textEditTD.Text = "";
                millc.gridControl.DataSource = null;
                millc.gridBandRemarks.Visible = false;
                millc.gridBandStatus.Visible = false;
                millc.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                millc.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            tabNavigationPageCreateMillB.Enabled = true;
            tabNavigationPageCreateMillC.Enabled = true;
            tabNavigationPageCreateMillA.Enabled = true;

            this.comboBoxEditShift.Text = string.Empty;
            this.comboBoxEditShiftMiller.Text = string.Empty;

            this.comboBoxEditShift.Enabled = true;
            this.comboBoxEditShiftMiller.Enabled = true;

            labelControlRef.Text = "---";
        }
        private void simpleButtonCreate_Click(object sender, EventArgs e)
        {
            // The button text is the toggle state. "Cancel Creation" does not contain "Create"
            // under this case-sensitive match, so the second click takes the else branch. Renaming
            // either caption changes which branch runs.
            if (simpleButtonCreate.Text.Contains("Create"))
            {
                splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                simpleButtonCreate.Text = "Cancel Creation";
                simpleButtonCreate.ImageOptions.Image = Properties.Resources.deletelist_16x16;

                List<create_downtime> mill = new List<create_downtime>();
                // The branch picks which create forms get a fresh table, matching the pages left
                // visible in rwb_cwb_Load. For any other branch the create area opens with no
                // table bound.
                if (GlobalVariable.branch == "Calamba")
                {
                    mill.Add(milla);
                    mill.Add(millb);
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    mill.Add(millc);
                }
                foreach (var x in mill)
                {
                    // Each form gets its own table, so rows entered for one line never appear in
                    // another. Every column, including start, end and the standard reference hours
                    // and minutes, is held as text.
                    DataTable dt = new DataTable();
                    dt.Columns.Add("id", typeof(string));
                    dt.Columns.Add("start", typeof(string));
                    dt.Columns.Add("end", typeof(string));
                    dt.Columns.Add("log_details", typeof(string));
                    dt.Columns.Add("involved_dept", typeof(string));
                    dt.Columns.Add("status", typeof(string));
                    dt.Columns.Add("stat", typeof(string));
                    dt.Columns.Add("std_ref_hrs", typeof(string));
                    dt.Columns.Add("std_ref_mins", typeof(string));
                    x.gridControl.DataSource = dt;
                }
            }
            else
            {
                simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;
                tabPaneCreate.SelectedPage = null;
                clearall();
            }
        }
        private static string UrlEncode(string stringToEscape)
        {
            // Null becomes an empty string. The chained replacements force !, ', (, ) and * to be
            // percent-encoded whatever EscapeDataString does with them. If EscapeDataString
            // already encoded them, the characters are gone and Replace finds nothing, so nothing
            // is encoded twice. Example: "R&D (A)" gives "R%26D%20%28A%29".
            return stringToEscape != null ? Uri.EscapeDataString(stringToEscape).Replace("!", "%21").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29").Replace("*", "%2A") : string.Empty;
        }
        private void rwb_cwb_Load(object sender, EventArgs e)
        {
            // Each workflow tab stays visible only when its access name is found in accessmodule.
            if (!GlobalVariable.accessmodule.Contains("RWB/CWB - Drafts"))
            {
                tabNavigationPageDrafts.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("RWB/CWB - For Revision"))
            {
                tabNavigationPageRevise.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("RWB/CWB - For Noted"))
            {
                tabNavigationPageNoted.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("RWB/CWB - For Acknowledge"))
            {
                tabNavigationPageAck.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("RWB/CWB - For Review"))
            {
                tabNavigationPageReview.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("RWB/CWB - For Approve"))
            {
                tabNavigationPageApprove.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("RWB/CWB - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            tabPaneMill.SelectedPage = tabNavigationPageList;
            // Each comma-separated department becomes its own department= pair. Entries are not
            // trimmed, so "QA, Mill" yields "department=QA&department=%20Mill".
            string[] access_dept = GlobalVariable.access_dept.Split(',');
            IEnumerable<string> query2 =
               from d in access_dept
               select string.Format("department={0}", UrlEncode(d));

            // The query is built here, before any of the loaders that append it to their requests
            // can run.
            query = string.Join("&", query2);

            GlobalVariable.rwb_cwb = this;
            // All three create forms are built for every branch; only the page visibility below
            // depends on the branch.
            milla = new create_downtime("RWB/CWB");
            // A Form must stop being top-level before it can be added to another control's
            // Controls, so this must come before the Add below. Show is still needed because an
            // embedded form starts out hidden.
            milla.TopLevel = false;
            milla.Dock = DockStyle.Fill;
            milla.category = "Mill-A";
            milla.Show();
            tabNavigationPageCreateMillA.Controls.Add(milla);

            GlobalVariable.rwb_cwb = this;
            millb = new create_downtime("RWB/CWB");
            millb.TopLevel = false;
            millb.Dock = DockStyle.Fill;
            millb.category = "Mill-B";
            millb.Show();
            tabNavigationPageCreateMillB.Controls.Add(millb);

            GlobalVariable.rwb_cwb = this;
            millc = new create_downtime("RWB/CWB");
            millc.TopLevel = false;
            millc.Dock = DockStyle.Fill;
            millc.category = "Mill-C";
            millc.Show();
            tabNavigationPageCreateMillC.Controls.Add(millc);

            // Only "Calaca" and "Calamba" are matched, and the match is case-sensitive. Any other
            // branch keeps every mill page visible, while the create button then binds a table to
            // no form.
            if (GlobalVariable.branch == "Calaca")
            {
                tabNavigationPageCreateMillA.PageVisible = false;
                tabNavigationPageCreateMillB.PageVisible = false;

                tabNavigationPageMillA.PageVisible = false;
                tabNavigationPageMillB.PageVisible = false;
            }
            if (GlobalVariable.branch == "Calamba")
            {
                tabNavigationPageCreateMillC.PageVisible = false;
                tabNavigationPageMillC.PageVisible = false;
            }

            retrieve_notif("Drafts");
            retrieve_notif("Revised");
            retrieve_notif("Noted");
            retrieve_notif("Acknowledged");
            retrieve_notif("Reviewed");
            retrieve_notif("Approved");
            retrieve_shiftmiller();
        }
        public async void retrieve_list()
        {
            // Declared outside the try so the finally can close the overlay on every path,
            // including a failed request or a thrown exception.
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("List");
                // The query is appended as it stands, so it must already have been built by
                // rwb_cwb_Load. Branch and location go into the URL without encoding. A
                // non-success status leaves the grid's previous data in place.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=List&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();

                    DataTable dt =
              JsonConvert.DeserializeObject(json,
                 typeof(DataTable)) as DataTable;

                    // If the body deserializes to null, "as" yields null and dt.Rows throws, which
                    // the catch shows. With no line page selected, the grid is emptied even when
                    // rows came back.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Only rows whose category equals the selected line page's ControlName are
                        // kept. A row set without a category column makes this throw, and the
                        // catch below shows that as a message box.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        // CopyToDataTable throws InvalidOperationException on an empty sequence,
                        // so the count check must stay ahead of it. The filter runs twice, once
                        // for the count and once for the copy.
                        if (row.ToList().Count > 0)
                        {
                            gridControlList.DataSource = row.CopyToDataTable();
                        }
                        else
                        {
                            gridControlList.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null)
                            {
                                // Every child control of the selected line page is removed rather
                                // than hidden, and the no-data image is drawn in their place.
                                // Nothing in this method adds them back.
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        gridControlList.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null)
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
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
        public async void retrieve_drafts()
        {
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Drafts");
                // The same flow as retrieve_list, with the Drafts status and the drafts grid,
                // including the removal of the page's controls when nothing matches.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Drafts&location=RWB/CWB&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();

                    DataTable dt =
              JsonConvert.DeserializeObject(json,
                 typeof(DataTable)) as DataTable;

                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        if (row.ToList().Count > 0)
                        {
                            gridControlForDrafts.DataSource = row.CopyToDataTable();
                        }
                        else
                        {
                            gridControlForDrafts.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null)
                            {
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }
                        }
                    }
                    else
                    {
                        gridControlForDrafts.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null)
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
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
    }
}
