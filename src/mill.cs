using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Newtonsoft.Json.Linq;
using static Downtime_Logs_System.create_downtime;
using DevExpress.XtraSplashScreen;
using System.Net.Http.Formatting;
using System.Drawing.Printing;

namespace Downtime_Logs_System
{
    public partial class mill : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Every request method stores its result here and reads it after its own await.
        /// </summary>
        private HttpResponseMessage response;
       
        /// <summary>
        /// One creation form per mill line. They are built in mill_Load, so code that runs before
        /// load sees them as null.
        /// </summary>
        create_downtime milla, millb, millc;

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

        public mill()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Department filter appended to every downtime request, for example
        /// "department=Prod&amp;department=QA". It is null until mill_Load builds it.
        /// </summary>
        public string query;
        /// <summary>
        /// The overlay covers this form until the returned handle is passed to CloseProgressPanel.
        /// </summary>
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            // The handle is still null if ShowProgressPanel threw before assigning it, and the
            // finally blocks call this anyway.
            if (handle != null)
                SplashScreenManager.CloseOverlayForm(handle);
        }
        /// <summary>
        /// This is async void, so callers cannot await it and any exception escapes to the UI
        /// context. On a non-success status the combo items are left untouched.
        /// </summary>
        public async void retrieve_shiftmiller()
        {
            response = await GlobalVariable.httpclient().GetAsync("user/shiftmiller?branch=" + GlobalVariable.branch);

            if (response.IsSuccessStatusCode)
            {
                string strRslt = await response.Content.ReadAsStringAsync();

                // The body must be a JSON array of objects with a "name" field, or the row lookup
                // below throws.
                DataTable dtprem = (DataTable)JsonConvert.DeserializeObject(strRslt, (typeof(DataTable)));
                foreach (DataRow drow in dtprem.Rows)
                {
                    // Names are appended to whatever the combo already holds.
                    comboBoxEditShiftMiller.Properties.Items.Add(drow["name"].ToString());   
                    
                }
                // This is set after filling, so the combo lists the names alphabetically whatever
                // order the service returned them in.
                comboBoxEditShiftMiller.Properties.Sorted = true;
            }

        }
        /// <summary>
        /// Puts the screen back into list mode and empties every creation form. Cancel Creation
        /// calls this.
        /// </summary>
        public void clearall()
        {
            // Repeats the access check from mill_Load. Without MILL - Creation the top row
            // collapses to zero height and the Create button stays hidden.
            if(!GlobalVariable.accessmodule.Contains("MILL - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            // Panel2 holds the lists. simpleButtonCreate_Click switches to Panel1 for creation.
            splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel2;
            splitContainerControlActions.PanelVisibility = SplitPanelVisibility.Panel1;
            // The Create click handler branches on this text, so it must contain "Create" here.
            simpleButtonCreate.Text = "Create";
            simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;
            // Each form is checked separately because clearall may run before mill_Load has built
            // them.
            if (milla != null)
            {
                milla.txttotaloutput.Text = "";
                milla.textEditTD.Text = "";
                milla.gridControl.DataSource = null;
                milla.gridBandRemarks.Visible = false;
                milla.gridBandStatus.Visible = false;
                // Append and Remove are turned back on so the next creation starts editable.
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

            // Re-enable the line tabs and shift fields so the next entry can pick them again.
            tabNavigationPageCreateMillB.Enabled = true;
            tabNavigationPageCreateMillC.Enabled = true;
            tabNavigationPageCreateMillA.Enabled = true;
            comboBoxEditShift.Text = string.Empty;
            comboBoxEditShiftMiller.Text = string.Empty;
            comboBoxEditShift.Enabled = true;
            comboBoxEditShiftMiller.Enabled = true;
            labelControlRef.Text = "---";

        }

        /// <summary>
        /// One button does two jobs. The text "Create" opens creation, and "Cancel Creation" does
        /// not contain "Create" (it reads "Creati-on"), so that text cancels.
        /// </summary>
        private void simpleButtonCreate_Click(object sender, EventArgs e)
        {
            if (simpleButtonCreate.Text.Contains("Create"))
            {
                splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
                simpleButtonCreate.Text = "Cancel Creation";
                simpleButtonCreate.ImageOptions.Image = Properties.Resources.deletelist_16x16;
                // The branch decides which line forms get an empty table. Calamba gets Mill-A and
                // Mill-B, Calaca gets Mill-C, and any other branch gets none.
                List<create_downtime> creation = new List<create_downtime>();
                if (GlobalVariable.branch == "Calamba")
                {
                    creation.Add(milla);
                    creation.Add(millb);
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    creation.Add(millc);
                }
                foreach (create_downtime c in creation)
                {
                    // Every column is typed as string, including the time and hour/minute fields.
                    // A fresh table per form keeps the lines from sharing rows.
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
                    c.gridControl.DataSource = dt;
                }
            }
            else
            {
                simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;
                // The create tab selection is cleared before clearall resets the forms behind it.
                tabPaneCreate.SelectedPage = null;
                clearall();
            }

        }
        /// <summary>
        /// Null gives an empty string. The Replace calls force !, ', (, ) and * into percent form,
        /// so "a b(c)" becomes "a%20b%28c%29".
        /// </summary>
        static string UrlEncode(string stringToEscape)
        {
            return stringToEscape != null ? Uri.EscapeDataString(stringToEscape).Replace("!", "%21").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29").Replace("*", "%2A") : string.Empty;
        }
        private void mill_Load(object sender, EventArgs e)
        {
            // Each workflow tab appears only when its exact module name is in accessmodule.
            if (!GlobalVariable.accessmodule.Contains("MILL - Drafts"))
            {
                tabNavigationPageDrafts.PageVisible = false;
            }

            if (!GlobalVariable.accessmodule.Contains("MILL - For Revision"))
            {
                tabNavigationPageRevise.PageVisible = false;
            }

            if (!GlobalVariable.accessmodule.Contains("MILL - For Noted"))
            {
                tabNavigationPageNoted.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("MILL - For Acknowledge"))
            {
                tabNavigationPageAck.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("MILL - For Review"))
            {
                tabNavigationPageReview.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("MILL - For Approve"))
            {
                tabNavigationPageApprove.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("MILL - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            tabPaneMill.SelectedPage = tabNavigationPageList;
            // access_dept is comma-separated, and each part becomes its own department= pair.
            // Parts are not trimmed, so "Prod, QA" sends "department=Prod&department=%20QA". An
            // empty access_dept still yields one "department=" pair.
            string[] accessdept = GlobalVariable.access_dept.Split(',');
            var parameters = accessdept.Select(d => string.Format("department={0}", UrlEncode(d)));
            query = string.Join("&", parameters);

            // This is assigned before each create_downtime is constructed, so anything those forms
            // read from GlobalVariable.mill during construction sees this form.
            GlobalVariable.mill = this;
            milla = new create_downtime("Mill");
            // A Form must have TopLevel false before it can be added to another control's
            // Controls, or Controls.Add throws.
            milla.TopLevel = false;
            milla.Dock = DockStyle.Fill;
            milla.category = "Mill-A";
            milla.Show();
            tabNavigationPageCreateMillA.Controls.Add(milla);

            GlobalVariable.mill = this;
            millb = new create_downtime("Mill");
            millb.TopLevel = false;
            millb.Dock = DockStyle.Fill;
            millb.category = "Mill-B";
            millb.Show();
            tabNavigationPageCreateMillB.Controls.Add(millb);

            GlobalVariable.mill = this;
            millc = new create_downtime("Mill");
            millc.TopLevel = false;
            millc.Dock = DockStyle.Fill;
            millc.category = "Mill-C";
            millc.Show();
            tabNavigationPageCreateMillC.Controls.Add(millc);

            // Only these two branch names hide line tabs. Any other branch sees all three lines.
            if(GlobalVariable.branch == "Calaca")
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
        /// <summary>
        /// Loads the List stage for the branch and the user's departments, then keeps only the rows
        /// of the selected line. This is async void, so callers cannot await it.
        /// </summary>
        public async void retrieve_list()
        {
            IOverlaySplashScreenHandle overlayHandle = null;
            try
            {
                // The overlay is shown inside try so the finally always closes it, even after an
                // error or a non-success status.
                overlayHandle = ShowProgressPanel();
                retrieve_notif("List");
                // The query is appended after "&". If query were empty, the URL would end in a
                // bare "&".
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=List&location=Mill&branch=" + GlobalVariable.branch + "&" + query);
                // On a non-success status the grid keeps its previous data and no message is
                // shown.
                if (response.IsSuccessStatusCode)
                {

                    string strRslt = await response.Content.ReadAsStringAsync();

                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(strRslt, (typeof(DataTable)));
                    // Rows are matched on their "category" field against the selected line page's
                    // ControlName. With no line page selected, the result is treated as no data.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        var filtered = dt.AsEnumerable()
                   .Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        // CopyToDataTable throws on an empty sequence, so it is only called when
                        // at least one row matched.
                        if (filtered.ToList().Count > 0)
                        {
                            gridControlList.DataSource = filtered.CopyToDataTable();
                        }
                        else
                        {
                            gridControlList.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null)
                            {
                                // This removes every child control of the line page, not just the
                                // grid, leaving only the no-data image on that page.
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
                // The full exception text, including the stack trace, is shown to the user.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(overlayHandle);
            }
        }
        /// <summary>
        /// Same flow as retrieve_list, but for the Drafts stage, filling the drafts grid.
        /// </summary>
        public async void retrieve_drafts()
        {
            IOverlaySplashScreenHandle overlayHandle = null;
            try
            {
                overlayHandle = ShowProgressPanel();
                retrieve_notif("Drafts");
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Drafts&location=Mill&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {

                    string strRslt = await response.Content.ReadAsStringAsync();

                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(strRslt, (typeof(DataTable)));
                    // As in retrieve_list, an empty result or no selected line page both count as
                    // no data.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        var filtered = dt.AsEnumerable()
                    .Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        // The count check keeps CopyToDataTable from throwing on zero matches.
                        if (filtered.ToList().Count > 0)
                        {
                            gridControlForDrafts.DataSource = filtered.CopyToDataTable();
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
                            // All controls on the selected line page are removed before the
                            // no-data image is shown.
                            tabPaneDataLine.SelectedPage.Controls.Clear();
                            tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                            tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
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
                // This runs after success, failure or an exception, so the overlay never stays
                // open.
                CloseProgressPanel(overlayHandle);
            }
        }
    }


}
