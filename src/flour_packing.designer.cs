using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using DevExpress.XtraSplashScreen;

namespace Downtime_Logs_System
{
    public partial class flour_packing :   DevExpress.XtraEditors.XtraForm
    {
       
      
        private create_downtime aline1;
        private create_downtime aline2;
        private create_downtime bline1;
        private create_downtime bline2;
        private create_downtime clinea;
        private create_downtime clineb;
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
        public DevExpress.XtraBars.Navigation.TabPane tabPaneFlour;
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
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageBLine1;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageBLine2;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageALine2;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCLineA;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageALine1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCLineB;
        public DevExpress.XtraBars.Navigation.TabPane tabPaneCreate;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateBLine1;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateBLine2;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateALine2;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateCLineA;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateALine1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateCLineB;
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
        private DevExpress.XtraGrid.GridControl gridControlForAck;
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewForApprove;
        private System.ComponentModel.IContainer components = null;
 
        public flour_packing()
        {
            InitializeComponent();
        }
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            if (handle != null) SplashScreenManager.CloseOverlayForm(handle);
        }

        public async void retrieve_shiftmiller()
        {
            response = await GlobalVariable.httpclient().GetAsync("user/shiftmiller?branch=" + GlobalVariable.branch);
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync();


                foreach (DataRow row in ((DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)))).Rows)
                {
                    comboBoxEditShiftMiller.Properties.Items.Add(row["name"].ToString());

                }
                comboBoxEditShiftMiller.Properties.Sorted = true;

            }

        }
        public void clearall()
        {
            if (!GlobalVariable.accessmodule.Contains("FP - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
            splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            simpleButtonCreate.Text = "Create";
            simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;
            if (aline1 != null)
            {
                aline1.txttotaloutput.Enabled = true;
                aline1.txttotaloutput.Text = "";
                aline1.textEditTD.Text = "";
                aline1.gridControl.DataSource = null;
                aline1.gridBandRemarks.Visible = false;
                aline1.gridBandStatus.Visible = false;
                aline1.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                aline1.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            if (aline2 != null)
            {
                aline2.txttotaloutput.Enabled = true;
                aline2.txttotaloutput.Text = "";
                aline2.textEditTD.Text = "";
                aline2.gridControl.DataSource = null;
                aline2.gridBandRemarks.Visible = false;
                aline2.gridBandStatus.Visible = false;
                aline2.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                aline2.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            if (bline1 != null)
            {
                bline1.txttotaloutput.Enabled = true;
                bline1.txttotaloutput.Text = "";
                bline1.textEditTD.Text = "";
                bline1.gridControl.DataSource = null;
                bline1.gridBandRemarks.Visible = false;
                bline1.gridBandStatus.Visible = false;
                bline1.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                bline1.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            if (bline2 != null)
            {
                bline2.txttotaloutput.Enabled = true;
                bline2.txttotaloutput.Text = "";
                bline2.textEditTD.Text = "";
                bline2.gridControl.DataSource = null;
                bline2.gridBandRemarks.Visible = false;
                bline2.gridBandStatus.Visible = false;
                bline2.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                bline2.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            if (clinea != null)
            {
                clinea.txttotaloutput.Enabled = true;
                clinea.txttotaloutput.Text = "";
                clinea.textEditTD.Text = "";
                clinea.gridControl.DataSource = null;
                clinea.gridBandRemarks.Visible = false;
                clinea.gridBandStatus.Visible = false;
                clinea.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                clinea.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            if (clineb != null)
            {
                clineb.txttotaloutput.Enabled = true;
                clineb.txttotaloutput.Text = "";
                clineb.textEditTD.Text = "";
                clineb.gridControl.DataSource = null;
                clineb.gridBandRemarks.Visible = false;
                clineb.gridBandStatus.Visible = false;
                clineb.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                clineb.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
            }
            tabNavigationPageCreateBLine1.Enabled = true;
            tabNavigationPageCreateBLine2.Enabled = true;
            tabNavigationPageCreateALine1.Enabled = true;
            tabNavigationPageCreateALine2.Enabled = true;
            tabNavigationPageCreateCLineA.Enabled = true;
            tabNavigationPageCreateCLineB.Enabled = true;
            comboBoxEditShift.Text = string.Empty;
            comboBoxEditShiftMiller.Text = string.Empty;
            comboBoxEditShift.Enabled = true;
            comboBoxEditShiftMiller.Enabled = true;
            labelControlRef.Text = "---";
        }

        private void simpleButtonCreate_Click(object sender, EventArgs e)
        {
            if (simpleButtonCreate.Text.Contains("Create"))
            {
                splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                simpleButtonCreate.Text = "Cancel Creation";
                simpleButtonCreate.ImageOptions.Image = Properties.Resources.deletelist_16x16;
                List<create_downtime> clinescreate = new List<create_downtime>();
                if(GlobalVariable.branch == "Calamba")
                {
                    clinescreate.Add(aline1);
                    clinescreate.Add(aline2);
                    clinescreate.Add(bline1);
                    clinescreate.Add(bline2);
                }else if(GlobalVariable.branch == "Calaca")
                {
                    clinescreate.Add(clinea);
                    clinescreate.Add(clineb);
                }
                
                foreach (create_downtime cd in clinescreate)
                {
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
                    cd.gridControl.DataSource = dt;
                }
            }
            else
            {

                simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;
                tabPaneCreate.SelectedPage = null;
                clearall();

            }

        }


         static string UrlEncode(string stringToEscape)
        {
            return stringToEscape != null ? Uri.EscapeDataString(stringToEscape)
                                               .Replace("!", "%21")
                                               .Replace("'", "%27")
                                               .Replace("(", "%28")
                                               .Replace(")", "%29")
                                               .Replace("*", "%2A")
                                   : string.Empty;
        }

        private void flour_packing_Load(object sender, EventArgs e)
        {
            if (!GlobalVariable.accessmodule.Contains("FP - Drafts"))
            {
                tabNavigationPageDrafts.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("FP - For Revision"))
            {
                tabNavigationPageRevise.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("FP - For Noted"))
            {
                tabNavigationPageNoted.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("FP - For Acknowledge"))
            {
                tabNavigationPageAck.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("FP - For Review"))
            {
                tabNavigationPageReview.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("FP - For Approve"))
            {
                tabNavigationPageApprove.PageVisible = false;
            }
            if (!GlobalVariable.accessmodule.Contains("FP - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }

            tabPaneFlour.SelectedPage = tabNavigationPageList;
            var terms = GlobalVariable.access_dept.Split(',');
            IEnumerable<string> wordQuery = terms.Select(d => $"department={UrlEncode(d)}");
            query  = string.Join("&", wordQuery);
            GlobalVariable.fp = this;
            aline1 = new create_downtime("Flour Packing");
            aline1.TopLevel = false;
            aline1.Dock = DockStyle.Fill;
            aline1.category = "A-Line-1";
            aline1.Show();
            tabNavigationPageCreateALine1.Controls.Add(aline1);
            aline2 = new create_downtime("Flour Packing");
            aline2.TopLevel = false;
            aline2.Dock = DockStyle.Fill;
            aline2.category = "A-Line-2";
            aline2.Show();
            tabNavigationPageCreateALine2.Controls.Add(aline2);
            bline1 = new create_downtime("Flour Packing");
            bline1.TopLevel = false;
            bline1.Dock = DockStyle.Fill;
            bline1.category = "B-Line-1";
            bline1.Show();
            tabNavigationPageCreateBLine1.Controls.Add(bline1);
            bline2 = new create_downtime("Flour Packing");
            bline2.TopLevel = false;
            bline2.Dock = DockStyle.Fill;
            bline2.category = "B-Line-2";
            bline2.Show();
            tabNavigationPageCreateBLine2.Controls.Add(bline2);
            clinea = new create_downtime("Flour Packing");
            clinea.TopLevel = false;
            clinea.Dock = DockStyle.Fill;
            clinea.category = "C-Line-A";
            clinea.Show();
            tabNavigationPageCreateCLineA.Controls.Add(clinea);
            clineb = new create_downtime("Flour Packing");
            clineb.TopLevel = false;
            clineb.Dock = DockStyle.Fill;
            clineb.category = "C-Line-B";
            clineb.Show();
            tabNavigationPageCreateCLineB.Controls.Add(clineb);


            if(GlobalVariable.branch == "Calaca"){
                tabNavigationPageCreateALine1.PageVisible = false;
                tabNavigationPageCreateALine2.PageVisible = false;
                tabNavigationPageCreateBLine1.PageVisible = false;
                tabNavigationPageCreateBLine2.PageVisible = false;
                tabNavigationPageALine1.PageVisible = false;
                tabNavigationPageALine2.PageVisible = false;
                tabNavigationPageBLine1.PageVisible = false;
                tabNavigationPageBLine2.PageVisible = false;
            }
            if (GlobalVariable.branch == "Calamba")
            {
                tabNavigationPageCreateCLineA.PageVisible = false;
                tabNavigationPageCreateCLineB.PageVisible = false;
                tabNavigationPageCLineA.PageVisible = false;
                tabNavigationPageCLineB.PageVisible = false;
            }
            retrieve_notif("Drafts");
            retrieve_notif("Revised");
            retrieve_notif("Noted");
            retrieve_notif("Acknowledged");
            retrieve_notif("Reviewed");
            retrieve_notif("Approved");
            retrieve_shiftmiller();

        }
    }
}
