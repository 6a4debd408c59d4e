/*
 * Runs the mill downtime screen. The form embeds three create_downtime child forms, one per mill
 * line, for entering logs, and shows status tabs whose grids are filled from a REST service.
 * mill_Load must run first: it hides tabs the user's access strings do not allow, builds the
 * department query, creates and docks the child forms, hides mill lines by branch, and starts the
 * badge and shift-miller fetches. The fetch methods deserialize JSON into a DataTable and keep
 * only rows whose category equals the ControlName of the selected mill-line page. They then dock
 * the matching grid onto that page or show a no-data image.
 */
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
        /// Holds the most recent HTTP response. It is shared by every fetch method in this form, so
        /// each await overwrites it with its own result.
        /// </summary>
        private HttpResponseMessage response;
       
        /// <summary>
        /// Embedded entry forms for Mill-A, Mill-B and Mill-C. They stay null until mill_Load
        /// creates them, which is why clearall checks each one before touching it.
        /// </summary>
        create_downtime milla, millb, millc;


        /// <summary>
        /// Row 0 of this panel holds the Create button. Without creation access, that row is
        /// collapsed to zero height at run time.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Panel1 holds the entry area and Panel2 holds the status tab pane. Switching
        /// PanelVisibility between them is how the form moves between entry mode and browse mode.
        /// </summary>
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
        /// <summary>
        /// Shows "---" until a reference is set. clearall puts the placeholder back.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelControlRef;
        private DevExpress.XtraBars.BarButtonItem barButtonItemView;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNoted;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAcknowledge;
        private DevExpress.XtraBars.BarButtonItem barButtonItemReview;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLogs;
        /// <summary>
        /// The selected page of this pane decides whether a fetch method may dock its grid onto the
        /// current mill-line page. Each fetch compares it with its own tab before changing the
        /// page.
        /// </summary>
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
        /// <summary>
        /// The ControlName of each mill-line page ("Mill-A", "Mill-B" or "Mill-C") is compared with
        /// the category column of fetched rows. Renaming it changes which rows appear.
        /// </summary>
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageMillA;
        public DevExpress.XtraBars.Navigation.TabPane tabPaneCreate;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateMillB;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateMillC;
        public DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageCreateMillA;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        /// <summary>
        /// Panel1 carries the Save as Draft and Submit buttons, and Panel2 carries the revision
        /// Confirm button. clearall always returns it to Panel1.
        /// </summary>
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
        /// <summary>
        /// Container that owns the bar manager, popup menu and error provider created with it, so
        /// they are released together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.simpleButtonCreate = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditShift = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditShiftMiller = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlRef = new DevExpress.XtraEditors.LabelControl();
            this.tabPaneCreate = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabNavigationPageCreateMillA = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageCreateMillB = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageCreateMillC = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.splitContainerControlActions = new DevExpress.XtraEditors.SplitContainerControl();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.simpleButtonSAD = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSubmit = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.simpleButtonConfirmRevise = new DevExpress.XtraEditors.SimpleButton();
            this.tabPaneMill = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabNavigationPageList = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageDrafts = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageRevise = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageNoted = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageAck = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageReview = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageApprove = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabPaneDataLine = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabNavigationPageMillA = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageMillB = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageMillC = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.gridControlList = new DevExpress.XtraGrid.GridControl();
            this.gridViewList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlForDrafts = new DevExpress.XtraGrid.GridControl();
            this.gridViewForDrafts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlForRevision = new DevExpress.XtraGrid.GridControl();
            this.gridViewForRevision = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlForNoted = new DevExpress.XtraGrid.GridControl();
            this.gridViewForNoted = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlForAck = new DevExpress.XtraGrid.GridControl();
            this.gridViewForAck = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlForReview = new DevExpress.XtraGrid.GridControl();
            this.gridViewForReview = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlForApprove = new DevExpress.XtraGrid.GridControl();
            this.gridViewForApprove = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItemModifyDrafts = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemView = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemNoted = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAcknowledge = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemReview = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemApprove = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRevise = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLogs = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).BeginInit();
            this.splitContainerControl.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).BeginInit();
            this.splitContainerControl.Panel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditShift.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditShiftMiller.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneCreate)).BeginInit();
            this.tabPaneCreate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions)).BeginInit();
            this.splitContainerControlActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions.Panel1)).BeginInit();
            this.splitContainerControlActions.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions.Panel2)).BeginInit();
            this.splitContainerControlActions.Panel2.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneMill)).BeginInit();
            this.tabPaneMill.SuspendLayout();
            this.tabNavigationPageList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneDataLine)).BeginInit();
            this.tabPaneDataLine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForDrafts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForRevision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForNoted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForAck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForReview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForApprove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.simpleButtonCreate, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.splitContainerControl, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(844, 506);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // simpleButtonCreate
            // 
            this.simpleButtonCreate.ImageOptions.Image = global::Downtime_Logs_System.Properties.Resources.additem_16x16;
            this.simpleButtonCreate.Location = new System.Drawing.Point(3, 3);
            this.simpleButtonCreate.Name = "simpleButtonCreate";
            this.simpleButtonCreate.Size = new System.Drawing.Size(150, 24);
            this.simpleButtonCreate.TabIndex = 0;
            this.simpleButtonCreate.Text = "Create";
            this.simpleButtonCreate.Click += new System.EventHandler(this.simpleButtonCreate_Click);
            // 
            // splitContainerControl
            // 
            this.splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl.Location = new System.Drawing.Point(3, 33);
            this.splitContainerControl.Name = "splitContainerControl";
            this.splitContainerControl.Panel1.Controls.Add(this.tableLayoutPanel2);
            this.splitContainerControl.Panel1.Text = "Panel1";
            this.splitContainerControl.Panel2.Controls.Add(this.tabPaneMill);
            this.splitContainerControl.Panel2.Text = "Panel2";
            this.splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
            this.splitContainerControl.Size = new System.Drawing.Size(838, 470);
            this.splitContainerControl.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tabPaneCreate, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.splitContainerControlActions, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(838, 470);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 6;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.labelControl1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxEditShift, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.labelControl2, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.comboBoxEditShiftMiller, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.labelControl3, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.labelControlRef, 5, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(832, 29);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl1.Location = new System.Drawing.Point(3, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(44, 15);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Shift:";
            // 
            // comboBoxEditShift
            // 
            this.comboBoxEditShift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEditShift.Location = new System.Drawing.Point(53, 4);
            this.comboBoxEditShift.Name = "comboBoxEditShift";
            this.comboBoxEditShift.Properties.Items.AddRange(new object[] {
            "1st Shift",
            "2nd Shift",
            "3rd Shift"});
            this.comboBoxEditShift.Size = new System.Drawing.Size(154, 20);
            this.comboBoxEditShift.TabIndex = 1;
            this.comboBoxEditShift.SelectedValueChanged += new System.EventHandler(this.comboBoxEditShift_SelectedValueChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl2.Location = new System.Drawing.Point(213, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(84, 15);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Shift Miller:";
            // 
            // comboBoxEditShiftMiller
            // 
            this.comboBoxEditShiftMiller.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEditShiftMiller.Location = new System.Drawing.Point(303, 4);
            this.comboBoxEditShiftMiller.Name = "comboBoxEditShiftMiller";
            this.comboBoxEditShiftMiller.Size = new System.Drawing.Size(214, 20);
            this.comboBoxEditShiftMiller.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl3.Location = new System.Drawing.Point(523, 7);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(64, 15);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Ref No.:";
            // 
            // labelControlRef
            // 
            this.labelControlRef.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlRef.Location = new System.Drawing.Point(593, 7);
            this.labelControlRef.Name = "labelControlRef";
            this.labelControlRef.Size = new System.Drawing.Size(236, 15);
            this.labelControlRef.TabIndex = 5;
            this.labelControlRef.Text = "---";
            // 
            // tabPaneCreate
            // 
            this.tabPaneCreate.Controls.Add(this.tabNavigationPageCreateMillA);
            this.tabPaneCreate.Controls.Add(this.tabNavigationPageCreateMillB);
            this.tabPaneCreate.Controls.Add(this.tabNavigationPageCreateMillC);
            this.tabPaneCreate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPaneCreate.Location = new System.Drawing.Point(3, 38);
            this.tabPaneCreate.Name = "tabPaneCreate";
            this.tabPaneCreate.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabNavigationPageCreateMillA,
            this.tabNavigationPageCreateMillB,
            this.tabNavigationPageCreateMillC});
            this.tabPaneCreate.RegularSize = new System.Drawing.Size(832, 389);
            this.tabPaneCreate.Size = new System.Drawing.Size(832, 389);
            this.tabPaneCreate.TabIndex = 1;
            this.tabPaneCreate.Text = "tabPaneCreate";
            // 
            // tabNavigationPageCreateMillA
            // 
            this.tabNavigationPageCreateMillA.Caption = "Mill-A";
            this.tabNavigationPageCreateMillA.Name = "tabNavigationPageCreateMillA";
            this.tabNavigationPageCreateMillA.Size = new System.Drawing.Size(832, 362);
            // 
            // tabNavigationPageCreateMillB
            // 
            this.tabNavigationPageCreateMillB.Caption = "Mill-B";
            this.tabNavigationPageCreateMillB.Name = "tabNavigationPageCreateMillB";
            this.tabNavigationPageCreateMillB.Size = new System.Drawing.Size(832, 362);
            // 
            // tabNavigationPageCreateMillC
            // 
            this.tabNavigationPageCreateMillC.Caption = "Mill-C";
            this.tabNavigationPageCreateMillC.Name = "tabNavigationPageCreateMillC";
            this.tabNavigationPageCreateMillC.Size = new System.Drawing.Size(832, 362);
            // 
            // splitContainerControlActions
            // 
            this.splitContainerControlActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControlActions.Location = new System.Drawing.Point(3, 433);
            this.splitContainerControlActions.Name = "splitContainerControlActions";
            this.splitContainerControlActions.Panel1.Controls.Add(this.tableLayoutPanel7);
            this.splitContainerControlActions.Panel1.Text = "Panel1";
            this.splitContainerControlActions.Panel2.Controls.Add(this.tableLayoutPanel8);
            this.splitContainerControlActions.Panel2.Text = "Panel2";
            this.splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            this.splitContainerControlActions.Size = new System.Drawing.Size(832, 34);
            this.splitContainerControlActions.TabIndex = 2;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 3;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel7.Controls.Add(this.simpleButtonSAD, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.simpleButtonSubmit, 2, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(832, 34);
            this.tableLayoutPanel7.TabIndex = 0;
            // 
            // simpleButtonSAD
            // 
            this.simpleButtonSAD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleButtonSAD.Location = new System.Drawing.Point(555, 3);
            this.simpleButtonSAD.Name = "simpleButtonSAD";
            this.simpleButtonSAD.Size = new System.Drawing.Size(134, 28);
            this.simpleButtonSAD.TabIndex = 0;
            this.simpleButtonSAD.Text = "Save as Draft";
            this.simpleButtonSAD.Click += new System.EventHandler(this.simpleButtonSAD_Click);
            // 
            // simpleButtonSubmit
            // 
            this.simpleButtonSubmit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleButtonSubmit.Location = new System.Drawing.Point(695, 3);
            this.simpleButtonSubmit.Name = "simpleButtonSubmit";
            this.simpleButtonSubmit.Size = new System.Drawing.Size(134, 28);
            this.simpleButtonSubmit.TabIndex = 1;
            this.simpleButtonSubmit.Text = "Submit";
            this.simpleButtonSubmit.Click += new System.EventHandler(this.simpleButtonSubmit_Click);
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 2;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel8.Controls.Add(this.simpleButtonConfirmRevise, 1, 0);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 1;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(832, 34);
            this.tableLayoutPanel8.TabIndex = 0;
            // 
            // simpleButtonConfirmRevise
            // 
            this.simpleButtonConfirmRevise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleButtonConfirmRevise.Location = new System.Drawing.Point(695, 3);
            this.simpleButtonConfirmRevise.Name = "simpleButtonConfirmRevise";
            this.simpleButtonConfirmRevise.Size = new System.Drawing.Size(134, 28);
            this.simpleButtonConfirmRevise.TabIndex = 0;
            this.simpleButtonConfirmRevise.Text = "Confirm";
            this.simpleButtonConfirmRevise.Click += new System.EventHandler(this.simpleButtonConfirmRevise_Click);
            // 
            // tabPaneMill
            // 
            this.tabPaneMill.Controls.Add(this.tabNavigationPageList);
            this.tabPaneMill.Controls.Add(this.tabNavigationPageDrafts);
            this.tabPaneMill.Controls.Add(this.tabNavigationPageRevise);
            this.tabPaneMill.Controls.Add(this.tabNavigationPageNoted);
            this.tabPaneMill.Controls.Add(this.tabNavigationPageAck);
            this.tabPaneMill.Controls.Add(this.tabNavigationPageReview);
            this.tabPaneMill.Controls.Add(this.tabNavigationPageApprove);
            this.tabPaneMill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPaneMill.Location = new System.Drawing.Point(0, 0);
            this.tabPaneMill.Name = "tabPaneMill";
            this.tabPaneMill.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabNavigationPageList,
            this.tabNavigationPageDrafts,
            this.tabNavigationPageRevise,
            this.tabNavigationPageNoted,
            this.tabNavigationPageAck,
            this.tabNavigationPageReview,
            this.tabNavigationPageApprove});
            this.tabPaneMill.RegularSize = new System.Drawing.Size(838, 470);
            this.tabPaneMill.Size = new System.Drawing.Size(838, 470);
            this.tabPaneMill.TabIndex = 0;
            this.tabPaneMill.Text = "tabPaneMill";
            this.tabPaneMill.SelectedPageChanged += new DevExpress.XtraBars.Navigation.SelectedPageChangedEventHandler(this.tabPaneMill_SelectedPageChanged);
            // 
            // tabNavigationPageList
            // 
            this.tabNavigationPageList.Caption = "List";
            this.tabNavigationPageList.Controls.Add(this.tabPaneDataLine);
            this.tabNavigationPageList.Name = "tabNavigationPageList";
            this.tabNavigationPageList.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageDrafts
            // 
            this.tabNavigationPageDrafts.Caption = "Drafts";
            this.tabNavigationPageDrafts.Name = "tabNavigationPageDrafts";
            this.tabNavigationPageDrafts.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageRevise
            // 
            this.tabNavigationPageRevise.Caption = "For Revision";
            this.tabNavigationPageRevise.Name = "tabNavigationPageRevise";
            this.tabNavigationPageRevise.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageNoted
            // 
            this.tabNavigationPageNoted.Caption = "For Noted";
            this.tabNavigationPageNoted.Name = "tabNavigationPageNoted";
            this.tabNavigationPageNoted.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageAck
            // 
            this.tabNavigationPageAck.Caption = "For Acknowledge";
            this.tabNavigationPageAck.Name = "tabNavigationPageAck";
            this.tabNavigationPageAck.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageReview
            // 
            this.tabNavigationPageReview.Caption = "For Review";
            this.tabNavigationPageReview.Name = "tabNavigationPageReview";
            this.tabNavigationPageReview.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageApprove
            // 
            this.tabNavigationPageApprove.Caption = "For Approve";
            this.tabNavigationPageApprove.Name = "tabNavigationPageApprove";
            this.tabNavigationPageApprove.Size = new System.Drawing.Size(838, 443);
            // 
            // tabPaneDataLine
            // 
            this.tabPaneDataLine.Controls.Add(this.tabNavigationPageMillA);
            this.tabPaneDataLine.Controls.Add(this.tabNavigationPageMillB);
            this.tabPaneDataLine.Controls.Add(this.tabNavigationPageMillC);
            this.tabPaneDataLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPaneDataLine.Location = new System.Drawing.Point(0, 0);
            this.tabPaneDataLine.Name = "tabPaneDataLine";
            this.tabPaneDataLine.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabNavigationPageMillA,
            this.tabNavigationPageMillB,
            this.tabNavigationPageMillC});
            this.tabPaneDataLine.RegularSize = new System.Drawing.Size(838, 443);
            this.tabPaneDataLine.Size = new System.Drawing.Size(838, 443);
            this.tabPaneDataLine.TabIndex = 0;
            this.tabPaneDataLine.Text = "tabPaneDataLine";
            this.tabPaneDataLine.SelectedPageChanged += new DevExpress.XtraBars.Navigation.SelectedPageChangedEventHandler(this.tabPaneDataLine_SelectedPageChanged);
            // 
            // tabNavigationPageMillA
            // 
            this.tabNavigationPageMillA.Caption = "Mill-A";
            this.tabNavigationPageMillA.ControlName = "Mill-A";
            this.tabNavigationPageMillA.Name = "tabNavigationPageMillA";
            this.tabNavigationPageMillA.Size = new System.Drawing.Size(838, 416);
            // 
            // tabNavigationPageMillB
            // 
            this.tabNavigationPageMillB.Caption = "Mill-B";
            this.tabNavigationPageMillB.ControlName = "Mill-B";
            this.tabNavigationPageMillB.Name = "tabNavigationPageMillB";
            this.tabNavigationPageMillB.Size = new System.Drawing.Size(838, 416);
            // 
            // tabNavigationPageMillC
            // 
            this.tabNavigationPageMillC.Caption = "Mill-C";
            this.tabNavigationPageMillC.ControlName = "Mill-C";
            this.tabNavigationPageMillC.Name = "tabNavigationPageMillC";
            this.tabNavigationPageMillC.Size = new System.Drawing.Size(838, 416);
            // 
            // gridControlList
            // 
            this.gridControlList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlList.Location = new System.Drawing.Point(0, 0);
            this.gridControlList.MainView = this.gridViewList;
            this.gridControlList.Name = "gridControlList";
            this.gridControlList.Size = new System.Drawing.Size(838, 416);
            this.gridControlList.TabIndex = 0;
            this.gridControlList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewList});
            // 
            // gridViewList
            // 
            this.gridViewList.GridControl = this.gridControlList;
            this.gridViewList.Name = "gridViewList";
            this.gridViewList.OptionsBehavior.Editable = false;
            this.gridViewList.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewList_RowCellClick);
            // 
            // gridControlForDrafts
            // 
            this.gridControlForDrafts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlForDrafts.Location = new System.Drawing.Point(0, 0);
            this.gridControlForDrafts.MainView = this.gridViewForDrafts;
            this.gridControlForDrafts.Name = "gridControlForDrafts";
            this.gridControlForDrafts.Size = new System.Drawing.Size(838, 416);
            this.gridControlForDrafts.TabIndex = 0;
            this.gridControlForDrafts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewForDrafts});
            // 
            // gridViewForDrafts
            // 
            this.gridViewForDrafts.GridControl = this.gridControlForDrafts;
            this.gridViewForDrafts.Name = "gridViewForDrafts";
            this.gridViewForDrafts.OptionsBehavior.Editable = false;
            this.gridViewForDrafts.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewForDrafts_RowCellClick);
            // 
            // gridControlForRevision
            // 
            this.gridControlForRevision.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlForRevision.Location = new System.Drawing.Point(0, 0);
            this.gridControlForRevision.MainView = this.gridViewForRevision;
            this.gridControlForRevision.Name = "gridControlForRevision";
            this.gridControlForRevision.Size = new System.Drawing.Size(838, 416);
            this.gridControlForRevision.TabIndex = 0;
            this.gridControlForRevision.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewForRevision});
            // 
            // gridViewForRevision
            // 
            this.gridViewForRevision.GridControl = this.gridControlForRevision;
            this.gridViewForRevision.Name = "gridViewForRevision";
            this.gridViewForRevision.OptionsBehavior.Editable = false;
            this.gridViewForRevision.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewForRevision_RowCellClick);
            // 
            // gridControlForNoted
            // 
            this.gridControlForNoted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlForNoted.Location = new System.Drawing.Point(0, 0);
            this.gridControlForNoted.MainView = this.gridViewForNoted;
            this.gridControlForNoted.Name = "gridControlForNoted";
            this.gridControlForNoted.Size = new System.Drawing.Size(838, 416);
            this.gridControlForNoted.TabIndex = 0;
            this.gridControlForNoted.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewForNoted});
            // 
            // gridViewForNoted
            // 
            this.gridViewForNoted.GridControl = this.gridControlForNoted;
            this.gridViewForNoted.Name = "gridViewForNoted";
            this.gridViewForNoted.OptionsBehavior.Editable = false;
            this.gridViewForNoted.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewForNoted_RowCellClick);
            // 
            // gridControlForAck
            // 
            this.gridControlForAck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlForAck.Location = new System.Drawing.Point(0, 0);
            this.gridControlForAck.MainView = this.gridViewForAck;
            this.gridControlForAck.Name = "gridControlForAck";
            this.gridControlForAck.Size = new System.Drawing.Size(838, 416);
            this.gridControlForAck.TabIndex = 0;
            this.gridControlForAck.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewForAck});
            // 
            // gridViewForAck
            // 
            this.gridViewForAck.GridControl = this.gridControlForAck;
            this.gridViewForAck.Name = "gridViewForAck";
            this.gridViewForAck.OptionsBehavior.Editable = false;
            this.gridViewForAck.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewForAck_RowCellClick);
            // 
            // gridControlForReview
            // 
            this.gridControlForReview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlForReview.Location = new System.Drawing.Point(0, 0);
            this.gridControlForReview.MainView = this.gridViewForReview;
            this.gridControlForReview.Name = "gridControlForReview";
            this.gridControlForReview.Size = new System.Drawing.Size(838, 416);
            this.gridControlForReview.TabIndex = 0;
            this.gridControlForReview.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewForReview});
            // 
            // gridViewForReview
            // 
            this.gridViewForReview.GridControl = this.gridControlForReview;
            this.gridViewForReview.Name = "gridViewForReview";
            this.gridViewForReview.OptionsBehavior.Editable = false;
            this.gridViewForReview.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewForReview_RowCellClick);
            // 
            // gridControlForApprove
            // 
            this.gridControlForApprove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlForApprove.Location = new System.Drawing.Point(0, 0);
            this.gridControlForApprove.MainView = this.gridViewForApprove;
            this.gridControlForApprove.Name = "gridControlForApprove";
            this.gridControlForApprove.Size = new System.Drawing.Size(838, 416);
            this.gridControlForApprove.TabIndex = 0;
            this.gridControlForApprove.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewForApprove});
            // 
            // gridViewForApprove
            // 
            this.gridViewForApprove.GridControl = this.gridControlForApprove;
            this.gridViewForApprove.Name = "gridViewForApprove";
            this.gridViewForApprove.OptionsBehavior.Editable = false;
            this.gridViewForApprove.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewForApprove_RowCellClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemModifyDrafts,
            this.barButtonItemView,
            this.barButtonItemNoted,
            this.barButtonItemAcknowledge,
            this.barButtonItemReview,
            this.barButtonItemApprove,
            this.barButtonItemRevise,
            this.barButtonItemLogs});
            this.barManager1.MaxItemId = 8;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(844, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 506);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(844, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 506);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(844, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 506);
            // 
            // barButtonItemModifyDrafts
            // 
            this.barButtonItemModifyDrafts.Caption = "Modify Drafts";
            this.barButtonItemModifyDrafts.Id = 0;
            this.barButtonItemModifyDrafts.Name = "barButtonItemModifyDrafts";
            this.barButtonItemModifyDrafts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemModifyDrafts_ItemClick);
            // 
            // barButtonItemView
            // 
            this.barButtonItemView.Caption = "View";
            this.barButtonItemView.Id = 1;
            this.barButtonItemView.Name = "barButtonItemView";
            this.barButtonItemView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemView_ItemClick);
            // 
            // barButtonItemNoted
            // 
            this.barButtonItemNoted.Caption = "Noted";
            this.barButtonItemNoted.Id = 2;
            this.barButtonItemNoted.Name = "barButtonItemNoted";
            this.barButtonItemNoted.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemNoted_ItemClick);
            // 
            // barButtonItemAcknowledge
            // 
            this.barButtonItemAcknowledge.Caption = "Acknowledge";
            this.barButtonItemAcknowledge.Id = 3;
            this.barButtonItemAcknowledge.Name = "barButtonItemAcknowledge";
            this.barButtonItemAcknowledge.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAcknowledge_ItemClick);
            // 
            // barButtonItemReview
            // 
            this.barButtonItemReview.Caption = "Review";
            this.barButtonItemReview.Id = 4;
            this.barButtonItemReview.Name = "barButtonItemReview";
            this.barButtonItemReview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemReview_ItemClick);
            // 
            // barButtonItemApprove
            // 
            this.barButtonItemApprove.Caption = "Approve";
            this.barButtonItemApprove.Id = 5;
            this.barButtonItemApprove.Name = "barButtonItemApprove";
            this.barButtonItemApprove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemApprove_ItemClick);
            // 
            // barButtonItemRevise
            // 
            this.barButtonItemRevise.Caption = "Revise";
            this.barButtonItemRevise.Id = 6;
            this.barButtonItemRevise.Name = "barButtonItemRevise";
            this.barButtonItemRevise.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRevise_ItemClick);
            // 
            // barButtonItemLogs
            // 
            this.barButtonItemLogs.Caption = "Logs";
            this.barButtonItemLogs.Id = 7;
            this.barButtonItemLogs.Name = "barButtonItemLogs";
            this.barButtonItemLogs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLogs_ItemClick);
            // 
            // popupMenu1
            // 
            this.popupMenu1.ItemLinks.Add(this.barButtonItemModifyDrafts);
            this.popupMenu1.ItemLinks.Add(this.barButtonItemView);
            this.popupMenu1.ItemLinks.Add(this.barButtonItemNoted);
            this.popupMenu1.ItemLinks.Add(this.barButtonItemAcknowledge);
            this.popupMenu1.ItemLinks.Add(this.barButtonItemReview);
            this.popupMenu1.ItemLinks.Add(this.barButtonItemApprove);
            this.popupMenu1.ItemLinks.Add(this.barButtonItemRevise);
            this.popupMenu1.ItemLinks.Add(this.barButtonItemLogs);
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // mill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(844, 506);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "mill";
            this.Text = "Mill";
            this.Load += new System.EventHandler(this.mill_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).EndInit();
            this.splitContainerControl.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).EndInit();
            this.splitContainerControl.Panel2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditShift.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditShiftMiller.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneCreate)).EndInit();
            this.tabPaneCreate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions)).EndInit();
            this.splitContainerControlActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions.Panel1)).EndInit();
            this.splitContainerControlActions.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions.Panel2)).EndInit();
            this.splitContainerControlActions.Panel2.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneMill)).EndInit();
            this.tabPaneMill.ResumeLayout(false);
            this.tabNavigationPageList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneDataLine)).EndInit();
            this.tabPaneDataLine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForDrafts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForRevision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForNoted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForAck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForReview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForApprove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Only builds the control tree. Child forms, access rules, the department query and all
        /// server fetches wait for the Load event.
        /// </summary>
        public mill()
        {
            // Must come first, because every control field stays null until it has run.
            InitializeComponent();

        }
        /// <summary>
        /// Department filter appended to list URLs. It stays null until mill_Load builds it.
        /// Example: an access_dept of "A,B" becomes "department=A&amp;department=B". A value of "A,
        /// B" keeps the space, giving "department=%20B" for the second part.
        /// </summary>
        public string query;
        /// <summary>
        /// Covers this form with an overlay progress panel. The returned handle must be passed to
        /// CloseProgressPanel to remove it.
        /// </summary>
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        /// <summary>
        /// Accepts a null handle, which happens when ShowProgressPanel threw before the caller's
        /// variable was assigned.
        /// </summary>
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            if (handle != null)
                SplashScreenManager.CloseOverlayForm(handle);
        }
        /// <summary>
        /// This is async void, so callers cannot await it; any exception is shown in a message box.
        /// On a non-success status the combo items are left untouched.
        /// </summary>
        public async void retrieve_shiftmiller()
        {
            // Each name is appended without clearing the existing items, so a second call adds
            // every name again.
            try
            {
                // The path is relative to the base address of the shared client, with the branch
                // appended as a raw query value.
                response = await GlobalVariable.httpclient().GetAsync("user/shiftmiller?branch=" + GlobalVariable.branch);

                if (response.IsSuccessStatusCode)
                {
                    string strRslt = await response.Content.ReadAsStringAsync();

                    // Expects a JSON array of objects. Newtonsoft turns each object into a row and
                    // each property into a column.
                    DataTable dtprem = (DataTable)JsonConvert.DeserializeObject(strRslt, typeof(DataTable));
                    foreach (DataRow drow in dtprem.Rows)
                    {
                        // Needs a "name" column in the returned table. If it is missing, the
                        // indexer throws, and the catch block shows the error.
                        comboBoxEditShiftMiller.Properties.Items.Add(drow["name"].ToString());   
                    
                    }
                    // Sorting is switched on after loading, so the list is displayed
                    // alphabetically, not in server order.
                    comboBoxEditShiftMiller.Properties.Sorted = true;
                }

            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Returns the entry area to its starting state: the entry panel is hidden, the Create
        /// button is restored, the child forms are emptied, and the shift inputs are reset. The
        /// access check from mill_Load is repeated here so the Create row stays collapsed after
        /// every reset.
        /// </summary>
        public void clearall()
        {
            if(!GlobalVariable.accessmodule.Contains("MILL - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            // Showing only Panel2 hides the entry area and brings back the status tabs.
            splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel2;
            // Brings back Save as Draft and Submit in place of the revision Confirm button.
            splitContainerControlActions.PanelVisibility = SplitPanelVisibility.Panel1;
            // The Create button's click handler uses this text to choose its branch, so restoring
            // it makes the next click open entry mode again.
            simpleButtonCreate.Text = "Create";
            simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;
            // Each child form is reset the same way. Its totals and text boxes are cleared, its
            // grid is unbound, and the remarks and status bands are hidden.
            if (milla != null)
            {
                milla.txttotaloutput.Text = "";
                milla.textEditTD.Text = "";
                milla.gridControl.DataSource = null;
                milla.gridBandRemarks.Visible = false;
                milla.gridBandStatus.Visible = false;
                // Restores the navigator's append and remove buttons so rows can be added and
                // removed again in a new entry.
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

            // Only Enabled is reset here. PageVisible, set by branch in mill_Load, is untouched,
            // so pages hidden for a branch stay hidden.
            tabNavigationPageCreateMillB.Enabled = true;
            tabNavigationPageCreateMillC.Enabled = true;
            tabNavigationPageCreateMillA.Enabled = true;
            comboBoxEditShift.Text = string.Empty;
            comboBoxEditShiftMiller.Text = string.Empty;
            // Re-enables both combos so shift and shift miller can be chosen for the next entry.
            comboBoxEditShift.Enabled = true;
            comboBoxEditShiftMiller.Enabled = true;
            labelControlRef.Text = "---";

        }

        /// <summary>
        /// Toggles entry mode by the button text. Contains is case-sensitive, and "Cancel Creation"
        /// does not contain "Create" because "Creat" is followed by "i", so the second click takes
        /// the cancel branch.
        /// </summary>
        private void simpleButtonCreate_Click(object sender, EventArgs e)
        {
            if (simpleButtonCreate.Text.Contains("Create"))
            {
                // Showing only Panel1 swaps the status tabs out for the entry area.
                splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
                simpleButtonCreate.Text = "Cancel Creation";
                simpleButtonCreate.ImageOptions.Image = Properties.Resources.deletelist_16x16;
                // Chooses which child forms get a fresh table by branch. "Calamba" gets A and B,
                // and "Calaca" gets C. Any other branch leaves the list empty, so the entry area
                // opens with no new tables bound.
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
                    // Each child gets its own new table with nine string columns. Rows entered on
                    // one mill line therefore never appear on another.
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
                    // Binding replaces whatever the child grid showed before, including data from
                    // an earlier session.
                    c.gridControl.DataSource = dt;
                }
            }
            else
            {
                // Cancel path. clearall below also sets this image and resets the text, so the
                // button ends up showing Create again.
                simpleButtonCreate.ImageOptions.Image = Properties.Resources.additem_16x16;
                // Clearing the selected page leaves no create tab selected before the reset.
                tabPaneCreate.SelectedPage = null;
                clearall();
            }

        }
        /// <summary>
        /// Percent-encodes a value for a query string. Uri.EscapeDataString runs first, then the
        /// characters ! ' ( ) * are replaced explicitly so they come out encoded. Null gives an
        /// empty string. Example: "R&amp;D (Main)" becomes "R%26D%20%28Main%29".
        /// </summary>
        static string UrlEncode(string stringToEscape)
        {
            return stringToEscape != null ? Uri.EscapeDataString(stringToEscape).Replace("!", "%21").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29").Replace("*", "%2A") : string.Empty;
        }
        /// <summary>
        /// Set-up that the rest of the form depends on. It hides status tabs by access, selects the
        /// List page, builds query, creates and embeds the three child forms, hides mill lines by
        /// branch, and starts the badge and shift-miller fetches.
        /// </summary>
        private void mill_Load(object sender, EventArgs e)
        {
            // Each status tab is hidden unless accessmodule contains its matching "MILL - ..."
            // entry. Tabs are only hidden here and never re-shown by this form.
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
            // Same collapse as in clearall. The Create row gets zero absolute height, so the rest
            // of the layout takes its space.
            if (!GlobalVariable.accessmodule.Contains("MILL - Creation"))
            {
                tableLayoutPanel1.RowStyles[0].Height = 0;
                tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Absolute;
                simpleButtonCreate.Visible = false;
            }
            // Selecting the List page raises SelectedPageChanged. query is built only after this
            // line, so anything that runs from that event at this moment still sees query as null.
            tabPaneMill.SelectedPage = tabNavigationPageList;
            string[] accessdept = GlobalVariable.access_dept.Split(',');
            // Each department becomes one "department=" pair. When access_dept has no commas,
            // there is a single pair.
            var parameters = accessdept.Select(d => string.Format("department={0}", UrlEncode(d)));
            query = string.Join("&", parameters);

            // Assigned before each child form is created. It is the same value every time.
            GlobalVariable.mill = this;
            // Each child is built with "Mill" and given its mill-line category afterwards.
            // TopLevel must be false, or WinForms refuses to add a form as a child control.
            milla = new create_downtime("Mill");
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

            // Branch decides which mill lines exist, on both the create pane and the list pane.
            // Any other branch value leaves all three visible.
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






            // Refreshes the badge count for each status, one call per status label.
            retrieve_notif("Drafts");
            retrieve_notif("Revised");
            retrieve_notif("Noted");
            retrieve_notif("Acknowledged");
            retrieve_notif("Reviewed");
            retrieve_notif("Approved");
            // This method is async void, so Load finishes before the shift-miller names arrive.
            retrieve_shiftmiller();
        }
        /// <summary>
        /// Loads the List status rows and shows those for the selected mill line. The grid is
        /// docked onto the mill-line page only while the List tab is active. Otherwise only its
        /// data source changes. Because the method is async void, callers continue before the data
        /// arrives.
        /// </summary>
        public async void retrieve_list()
        {
            IOverlaySplashScreenHandle overlayHandle = null;
            try
            {
                // Assigned inside try, so if showing the overlay throws, the handle stays null and
                // the finally block skips closing it.
                overlayHandle = ShowProgressPanel();
                retrieve_notif("List");
                // The response field is reassigned here, and a non-success status falls through
                // and leaves the grid and page as they were.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=List&location=Mill&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {

                    string strRslt = await response.Content.ReadAsStringAsync();

                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(strRslt, typeof(DataTable));
                    // With no mill-line page selected, control goes to the else branch. There the
                    // data source is cleared, but the page is left alone because that branch also
                    // needs a selected page.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        // The query is lazy. It is counted first because CopyToDataTable throws
                        // InvalidOperationException on an empty sequence. Example: rows with
                        // category Mill-A, Mill-A and Mill-B, with the Mill-B page selected, leave
                        // one row.
                        var filtered = dt.AsEnumerable()
                   .Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        if (filtered.ToList().Count > 0)
                        {
                            gridControlList.DataSource = filtered.CopyToDataTable();
                            // A control has only one parent, so adding the grid moves it from
                            // whichever page held it before.
                            if (tabPaneMill.SelectedPage == tabNavigationPageList) tabPaneDataLine.SelectedPage.Controls.Add(gridControlList);
                        }
                        else
                        {
                            gridControlList.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageList)
                            {
                                // Clearing removes the grid from the page without disposing it, so
                                // a later fetch can add it again.
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }


                        }
                    }
                    else
                    {
                        // Reached when the server returned no rows or no mill-line page is
                        // selected. It shows the same no-data image as an empty filter result.
                        gridControlList.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageList)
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
                // Shows the full exception text, including the stack trace, in an error box.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success, non-success status and exceptions alike, so the overlay never
                // stays over the form.
                CloseProgressPanel(overlayHandle);
            }
        }
        /// <summary>
        /// Same flow as retrieve_list, but it asks for the Drafts status, fills the drafts grid,
        /// and changes the page only while the Drafts tab is active. Rows are filtered by the same
        /// selected mill-line page, so the two views always agree on which line is shown.
        /// </summary>
        public async void retrieve_drafts()
        {
            IOverlaySplashScreenHandle overlayHandle = null;
            try
            {
                overlayHandle = ShowProgressPanel();
                retrieve_notif("Drafts");
                // Reuses the department query built in mill_Load. It is empty if this runs before
                // Load has built it.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Drafts&location=Mill&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {

                    string strRslt = await response.Content.ReadAsStringAsync();

                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(strRslt, typeof(DataTable));
                    // An empty result and a missing mill-line page both lead to the else branch,
                    // which unbinds the drafts grid.
                    if (dt.Rows.Count > 0 && tabPaneDataLine.SelectedPage != null)
                    {
                        var filtered = dt.AsEnumerable()
                    .Where(x => x["category"].ToString() == tabPaneDataLine.SelectedPage.ControlName);
                        if (filtered.ToList().Count > 0)
                        {
                            // A new table is copied from the filtered rows on every call, so rows
                            // already shown are never edited in place.
                            gridControlForDrafts.DataSource = filtered.CopyToDataTable();
                            if (tabPaneMill.SelectedPage == tabNavigationPageDrafts) tabPaneDataLine.SelectedPage.Controls.Add(gridControlForDrafts);
                        }
                        else
                        {
                            gridControlForDrafts.DataSource = null;
                            if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageDrafts)
                            {
                                // The page is cleared only while Drafts is the active status tab,
                                // so a background refresh does not wipe the page another tab is
                                // showing.
                                tabPaneDataLine.SelectedPage.Controls.Clear();
                                tabPaneDataLine.SelectedPage.BackgroundImage = Properties.Resources.nodata;
                                tabPaneDataLine.SelectedPage.BackgroundImageLayout = ImageLayout.Center;
                            }


                        }
                    }
                    else
                    {
                        gridControlForDrafts.DataSource = null;
                        if (tabPaneDataLine.SelectedPage != null && tabPaneMill.SelectedPage == tabNavigationPageDrafts)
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
                // The error box is the only place failures are reported, because this async void
                // method cannot pass exceptions back to its caller.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closes the overlay opened at the start, even when the request failed.
                CloseProgressPanel(overlayHandle);
            }
        }
    }


}
