using DevExpress.XtraBars;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils.VisualEffects;

namespace Downtime_Logs_System
{
    public partial class bran_packing : DevExpress.XtraEditors.XtraForm
    {

        HttpResponseMessage response;
        create_downtime line1;
        create_downtime cline1;
        create_downtime cline2;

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
        public DevExpress.XtraBars.Navigation.TabPane tabPaneBran;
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
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCLine1;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCLine2;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageLine1;
        public DevExpress.XtraBars.Navigation.TabPane tabPaneCreate;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateCLine1;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateCLine2;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateLine1;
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
        private DevExpress.XtraGrid.GridControl gridControlForApprove;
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
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewForApprove;

        private IContainer components = null;

        public bran_packing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The overlay covers this form while a request is running.
        /// </summary>
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            // The handle is null when ShowProgressPanel threw before returning, so closing is
            // skipped in that case.
            if (handle != null) SplashScreenManager.CloseOverlayForm(handle);
        }

        public async void retrieve_shiftmiller() {
            // The branch is put into the URL without encoding. A failed status code leaves the
            // combo box unchanged and shows nothing.
            response = await GlobalVariable.httpclient().GetAsync("user/shiftmiller?branch=" + GlobalVariable.branch);
            if (response.IsSuccessStatusCode)
            {
                String json = await response.Content.ReadAsStringAsync();
                DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                foreach (DataRow dr in dt.Rows)
                {
                    // Names are appended and the list is never cleared here, so calling this again
                    // adds every shift supervisor a second time.
                    comboBoxEditShiftMiller.Properties.Items.Add(dr["name"].ToString());
                }
                comboBoxEditShiftMiller.Properties.Sorted = true;
            }
        }

        /// <summary>
        /// Returns the screen to list mode. It hides the create panel, shows the first action panel
        /// and resets each line form and the shift fields.
        /// </summary>
        public void clearall() {
            // Creation access is checked again here as well as in Load, so the button stays hidden
            // after every reset for users without "BP - Creation".
            if (!GlobalVariable.accessmodule.Contains("BP - Creation"))
            {
                // Setting the height alone is not enough. The row must also be Absolute so that a
                // height of 0 collapses it.
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
            splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            simpleButtonCreate.Text = "Create";
            simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;
            // The line forms are null until Load has run, so each reset is guarded.
            if (line1 != null)
            {
                line1.txttotaloutput.Text = "";
                line1.txttotaloutput.Enabled = true;
                line1.textEditTD.Text = "";
                line1.gridControl.DataSource = null;
                // Remarks and status bands and the append and remove buttons go back to their
                // creation-mode state, whatever another mode left on them.
                line1.gridBandRemarks.Visible = false;
                line1.gridBandStatus.Visible = false;
                line1.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                line1.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            if (cline1 != null)
            {
                cline1.txttotaloutput.Enabled = true;
                cline1.txttotaloutput.Text = "";
                cline1.textEditTD.Text = "";
                cline1.gridControl.DataSource = null;
                cline1.gridBandRemarks.Visible = false;
                cline1.gridBandStatus.Visible = false;
                cline1.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                cline1.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }

            if (cline2 != null)
            {
                cline2.txttotaloutput.Enabled = true;
                cline2.txttotaloutput.Text = "";
                cline2.textEditTD.Text = "";
                cline2.gridControl.DataSource = null;
                cline2.gridBandRemarks.Visible = false;
                cline2.gridBandStatus.Visible = false;
                cline2.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                cline2.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }

            // Every create page is re-enabled, including the pages of the other branch, which stay
            // hidden by PageVisible.
            tabNavigationPageCreateCLine1.Enabled = true;
            tabNavigationPageCreateCLine2.Enabled = true;
            tabNavigationPageCreateLine1.Enabled = true;

            comboBoxEditShift.Text = string.Empty;
            comboBoxEditShiftMiller.Text = string.Empty;
            comboBoxEditShift.Enabled = true;
            comboBoxEditShiftMiller.Enabled = true;
            labelControlRef.Text = "---";
        }

        private void simpleButtonCreate_Click(object sender, EventArgs e)
        {
            // The button text is the mode flag. "Cancel Creation" does not contain "Create", so a
            // second click takes the else branch, and clearall must set the text back to "Create"
            // for the next click to open creation again.
            if (simpleButtonCreate.Text.Contains("Create"))
            {
      
                splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                simpleButtonCreate.Text = "Cancel Creation";
                simpleButtonCreate.ImageOptions.Image = Properties.Resources.deletelist_16x16;
                List<create_downtime> act = new List<create_downtime>();
                // The branch match is exact and case-sensitive. Any other branch leaves act empty,
                // so no line grid gets a table, although the create panel is still shown.
                if (GlobalVariable.branch == "Calamba")
                {
                    act.Add(line1);
                }
                else if (GlobalVariable.branch == "Calaca")
                {
                    act.Add(cline1);
                    act.Add(cline2);
                }
                foreach (create_downtime tab in act)
                {
                    // Every column is a string, including start, end and the standard reference
                    // hours and minutes. The grid therefore holds text that is not validated as
                    // times or numbers.
                    DataTable dl = new DataTable();
                    dl.Columns.Add("id", typeof(string));
                    dl.Columns.Add("start", typeof(string));
                    dl.Columns.Add("end", typeof(string));
                    dl.Columns.Add("log_details", typeof(string));
                    dl.Columns.Add("involved_dept", typeof(string));
                    dl.Columns.Add("status", typeof(string));
                    dl.Columns.Add("stat", typeof(string));
                    dl.Columns.Add("std_ref_hrs", typeof(string));
                    dl.Columns.Add("std_ref_mins", typeof(string));
                    // A fresh table replaces any rows left from an earlier creation on this line.
                    tab.gridControl.DataSource = dl;
                }
            }
            else { 
                simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;
                // The create pane's page selection is cleared before clearall resets the line
                // forms.
                tabPaneCreate.SelectedPage = null;
                clearall();
            }
        }

        private static string UrlEncode(string stringToEscape)
        {
                // The replacements percent-encode ! ' ( ) * whatever EscapeDataString leaves them
                // as. "R&D (QA)" becomes "R%26D%20%28QA%29". A null department gives an empty
                // value rather than an exception.
                return stringToEscape != null ? Uri.EscapeDataString(stringToEscape).Replace("!", "%21").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29").Replace("*", "%2A") : string.Empty;
        }

        private void bran_packing_Load(object sender, EventArgs e)
        {
            // Each status tab is hidden unless its exact module name is in accessmodule. The match
            // is a substring check on that value.
            if (!GlobalVariable.accessmodule.Contains("BP - Drafts"))
            {
                this.tabNavigationPageDrafts.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("BP - For Revision"))
            {
                this.tabNavigationPageRevise.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("BP - For Noted"))
            {
                this.tabNavigationPageNoted.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("BP - For Acknowledge"))
            {
                this.tabNavigationPageAck.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("BP - For Review"))
            {
                this.tabNavigationPageReview.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("BP - For Approve"))
            {
                this.tabNavigationPageApprove.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("BP - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }

            //Default On Load
            tabPaneBran.SelectedPage = tabNavigationPageList;
            // access_dept is split on commas without trimming, so "Milling, QA" gives
            // "department=Milling&department=%20QA". An empty access_dept still yields one empty
            // item, giving "department=".
            string[] arr = GlobalVariable.access_dept.Split(',');
            IEnumerable<string> query1 = arr.Select(d => string.Format("department={0}", UrlEncode(d)));
            // query is built only here, and retrieve_list and retrieve_drafts append it to their
            // URLs. If they run before Load, query is null, concatenation treats it as empty, and
            // the URL ends in a bare "&".
            query = string.Join("&", query1);

            //Create Tabs
            GlobalVariable.bp = this;
            // All three line forms are always created, whatever the branch. The branch checks
            // further down only hide their pages, and a branch that is neither Calaca nor Calamba
            // leaves every line page visible.
            line1 = new create_downtime("Bran Packing");
            // A Form must have TopLevel set to false before it can be added to another control's
            // Controls collection. WinForms throws otherwise.
            line1.TopLevel = false;
            line1.Dock = DockStyle.Fill;
            line1.category = "Line-1";
            line1.Show();
            this.tabNavigationPageCreateLine1.Controls.Add(line1);

            //Create Tabs

            //C Line 1
            GlobalVariable.bp = this;
            cline1 = new create_downtime("Bran Packing");
            cline1.TopLevel = false;
            cline1.Dock = DockStyle.Fill;
            cline1.category = "C-Line-1";
            cline1.Show();
            this.tabNavigationPageCreateCLine1.Controls.Add(cline1);

            //C Line 2
            GlobalVariable.bp = this;
            cline2 = new create_downtime("Bran Packing");
            cline2.TopLevel = false;
            cline2.Dock = DockStyle.Fill;
            cline2.category = "C-Line-2";
            cline2.Show();
            this.tabNavigationPageCreateCLine2.Controls.Add(cline2);

            // Calaca hides both Line-1 pages, and Calamba hides all four C-Line pages. This has to
            // match the branch check in simpleButtonCreate_Click, which fills only these lines.
            if (GlobalVariable.branch == "Calaca")
            {
                this.tabNavigationPageCreateLine1.PageVisible = false;
                this.tabNavigationPageLine1.PageVisible = false;
            }

            if (GlobalVariable.branch == "Calamba")
            {
                this.tabNavigationPageCreateCLine1.PageVisible = false;
                this.tabNavigationPageCreateCLine2.PageVisible = false;
                this.tabNavigationPageCLine2.PageVisible = false;
                this.tabNavigationPageCLine1.PageVisible = false;
            }

            // These refreshes and retrieve_shiftmiller start one after another without waiting for
            // each other, so the badges and the supervisor list fill in whatever order their
            // responses arrive.
            retrieve_notif("Drafts");
            retrieve_notif("Revised");
            retrieve_notif("Noted");
            retrieve_notif("Acknowledged");
            retrieve_notif("Reviewed");
            retrieve_notif("Approved");
            retrieve_shiftmiller();
        }

        /// <summary>
        /// Any exception, including a failed deserialization or a null table, is shown in a message
        /// box rather than escaping this async void method. The finally block closes the overlay on
        /// every path.
        /// </summary>
        public async void retrieve_list()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                // The badge refresh is started before the list fetch and is not awaited here.
                retrieve_notif("List");
                // The shared response field is read only between this assignment and the next
                // await, and that runs on the UI thread. Any use of response after an await may
                // see a response stored by another call such as retrieve_drafts, so read it before
                // awaiting.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=List&location=Bran Packing&branch="+ GlobalVariable.branch + "&" + query);
                // A non-success status code leaves the grid showing whatever it showed before.
                if (response.IsSuccessStatusCode)
                {
                    String json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                    // The no-data path is also taken when no line page is selected, but then only
                    // the grid is cleared.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // Rows are kept only when their category equals the selected line page's
                        // ControlName. The page names must therefore match category values such as
                        // "Line-1", "C-Line-1" or "C-Line-2", or the list is always empty.
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        if(row.ToList().Count > 0) { 
                        // CopyToDataTable throws InvalidOperationException when the sequence has
                        // no rows, so the count check above must stay in front of it. The filter
                        // is evaluated twice, once by ToList and once here.
                        gridControlList.DataSource = row.CopyToDataTable<DataRow>();
                        }
                        else
                        {
                            gridControlList.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null)
                            {
                                // The no-data path removes every control hosted on the selected
                                // line page and shows the nodata image in their place. Nothing
                                // here puts those controls back.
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
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Same flow as retrieve_list, but with stat=Drafts and the drafts grid. It shares the
        /// response field and the rule of reading it before the next await.
        /// </summary>
        public async void retrieve_drafts()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Drafts");
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Drafts&location=Bran Packing&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    String json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        var row = dt.AsEnumerable().Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        // This guards CopyToDataTable, which throws on an empty sequence.
                        if (row.ToList().Count > 0)
                        {
                            gridControlForDrafts.DataSource = row.CopyToDataTable<DataRow>();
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
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }
    }
}
