/*
 * Runs the Silo downtime form: its designer layout, fields, overlay helpers, browse and create
 * modes, and loading of the record tabs. silo_Load hides tabs by access right, builds the
 * department query, embeds the create_downtime entry form slo in the middle panel, and starts the
 * notification and shift miller requests. Each retrieve method sends one GET filtered by stat,
 * location Silo, branch and departments, then binds the reply to a read-only grid or shows the
 * nodata image on that tab. clearall and simpleButtonCreate_Click switch the split container
 * between the record tabs and the entry area. All requests write the one shared response field.
 */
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
        /// <summary>
        /// The embedded entry form whose grid, total fields and category are read by the submit and
        /// draft handlers; it stays null until silo_Load creates it.
        /// </summary>
        create_downtime slo;
        /// <summary>
        /// Holds the repeated department=... pairs built in silo_Load; every retrieve URL ends with
        /// "&amp;" plus this text.
        /// </summary>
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
        /// <summary>
        /// The designer fills it with exactly three shift names, and its text is used as is in the
        /// pending-check and draft-delete URLs and as the record's Shift.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit comboBoxEditShift;
        /// <summary>
        /// Filled only by retrieve_shiftmiller; the handlers read its Text, so a name typed by hand
        /// is accepted as well as one picked from the list.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit comboBoxEditShiftMiller;
        /// <summary>
        /// Links all eight bar button items, in the same order as their Ids 0 to 7.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemModifyDrafts;
        /// <summary>
        /// MaxItemId is 8, one more than the highest Id (7) given to its items in
        /// InitializeComponent.
        /// </summary>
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
        /// <summary>
        /// Holds seven pages in this order: List, Drafts, For Revision, For Noted, For Acknowledge,
        /// For Review, For Approve.
        /// </summary>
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
        /// <summary>
        /// Each of the seven record grids sits alone on its own tab page with Dock Fill, and its
        /// view has Editable set to false, so rows are only clicked, never edited in place.
        /// </summary>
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
        /// <summary>
        /// Panel1 holds Save as Draft and Submit, and Panel2 holds the Confirm button for
        /// revisions. Only one panel is shown at a time, and the designer and clearall both pick
        /// Panel1.
        /// </summary>
        public DevExpress.XtraEditors.SplitContainerControl splitContainerControlActions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSAD;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSubmit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private DevExpress.XtraEditors.SimpleButton simpleButtonConfirmRevise;
        /// <summary>
        /// ContainerControl is this form, so the markers set by the submit and draft handlers
        /// appear beside the shift, miller and grid controls.
        /// </summary>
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
        /// Owns barManager1, popupMenu1 and dxErrorProvider1, which are created with it in
        /// InitializeComponent.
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
            this.tableLayoutPanelSilo = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainerControlActions = new DevExpress.XtraEditors.SplitContainerControl();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.simpleButtonSAD = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSubmit = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.simpleButtonConfirmRevise = new DevExpress.XtraEditors.SimpleButton();
            this.tabPaneSilo = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabNavigationPageList = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageDrafts = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageRevise = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageNoted = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageAck = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageReview = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPageApprove = new DevExpress.XtraBars.Navigation.TabNavigationPage();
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
            this.tableLayoutPanelSilo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions)).BeginInit();
            this.splitContainerControlActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions.Panel1)).BeginInit();
            this.splitContainerControlActions.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions.Panel2)).BeginInit();
            this.splitContainerControlActions.Panel2.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneSilo)).BeginInit();
            this.tabPaneSilo.SuspendLayout();
            this.tabNavigationPageList.SuspendLayout();
            this.tabNavigationPageDrafts.SuspendLayout();
            this.tabNavigationPageRevise.SuspendLayout();
            this.tabNavigationPageNoted.SuspendLayout();
            this.tabNavigationPageAck.SuspendLayout();
            this.tabNavigationPageReview.SuspendLayout();
            this.tabNavigationPageApprove.SuspendLayout();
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
            this.splitContainerControl.Panel2.Controls.Add(this.tabPaneSilo);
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
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanelSilo, 0, 1);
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
            // tableLayoutPanelSilo
            // 
            this.tableLayoutPanelSilo.ColumnCount = 1;
            this.tableLayoutPanelSilo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSilo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSilo.Location = new System.Drawing.Point(3, 38);
            this.tableLayoutPanelSilo.Name = "tableLayoutPanelSilo";
            this.tableLayoutPanelSilo.RowCount = 1;
            this.tableLayoutPanelSilo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSilo.Size = new System.Drawing.Size(832, 389);
            this.tableLayoutPanelSilo.TabIndex = 1;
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
            // tabPaneSilo
            // 
            this.tabPaneSilo.Controls.Add(this.tabNavigationPageList);
            this.tabPaneSilo.Controls.Add(this.tabNavigationPageDrafts);
            this.tabPaneSilo.Controls.Add(this.tabNavigationPageRevise);
            this.tabPaneSilo.Controls.Add(this.tabNavigationPageNoted);
            this.tabPaneSilo.Controls.Add(this.tabNavigationPageAck);
            this.tabPaneSilo.Controls.Add(this.tabNavigationPageReview);
            this.tabPaneSilo.Controls.Add(this.tabNavigationPageApprove);
            this.tabPaneSilo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPaneSilo.Location = new System.Drawing.Point(0, 0);
            this.tabPaneSilo.Name = "tabPaneSilo";
            this.tabPaneSilo.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabNavigationPageList,
            this.tabNavigationPageDrafts,
            this.tabNavigationPageRevise,
            this.tabNavigationPageNoted,
            this.tabNavigationPageAck,
            this.tabNavigationPageReview,
            this.tabNavigationPageApprove});
            this.tabPaneSilo.RegularSize = new System.Drawing.Size(838, 470);
            this.tabPaneSilo.Size = new System.Drawing.Size(838, 470);
            this.tabPaneSilo.TabIndex = 0;
            this.tabPaneSilo.Text = "tabPaneSilo";
            this.tabPaneSilo.SelectedPageChanged += new DevExpress.XtraBars.Navigation.SelectedPageChangedEventHandler(this.tabPaneSilo_SelectedPageChanged);
            // 
            // tabNavigationPageList
            // 
            this.tabNavigationPageList.Caption = "List";
            this.tabNavigationPageList.Controls.Add(this.gridControlList);
            this.tabNavigationPageList.Name = "tabNavigationPageList";
            this.tabNavigationPageList.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageDrafts
            // 
            this.tabNavigationPageDrafts.Caption = "Drafts";
            this.tabNavigationPageDrafts.Controls.Add(this.gridControlForDrafts);
            this.tabNavigationPageDrafts.Name = "tabNavigationPageDrafts";
            this.tabNavigationPageDrafts.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageRevise
            // 
            this.tabNavigationPageRevise.Caption = "For Revision";
            this.tabNavigationPageRevise.Controls.Add(this.gridControlForRevision);
            this.tabNavigationPageRevise.Name = "tabNavigationPageRevise";
            this.tabNavigationPageRevise.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageNoted
            // 
            this.tabNavigationPageNoted.Caption = "For Noted";
            this.tabNavigationPageNoted.Controls.Add(this.gridControlForNoted);
            this.tabNavigationPageNoted.Name = "tabNavigationPageNoted";
            this.tabNavigationPageNoted.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageAck
            // 
            this.tabNavigationPageAck.Caption = "For Acknowledge";
            this.tabNavigationPageAck.Controls.Add(this.gridControlForAck);
            this.tabNavigationPageAck.Name = "tabNavigationPageAck";
            this.tabNavigationPageAck.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageReview
            // 
            this.tabNavigationPageReview.Caption = "For Review";
            this.tabNavigationPageReview.Controls.Add(this.gridControlForReview);
            this.tabNavigationPageReview.Name = "tabNavigationPageReview";
            this.tabNavigationPageReview.Size = new System.Drawing.Size(838, 443);
            // 
            // tabNavigationPageApprove
            // 
            this.tabNavigationPageApprove.Caption = "For Approve";
            this.tabNavigationPageApprove.Controls.Add(this.gridControlForApprove);
            this.tabNavigationPageApprove.Name = "tabNavigationPageApprove";
            this.tabNavigationPageApprove.Size = new System.Drawing.Size(838, 443);
            // 
            // gridControlList
            // 
            this.gridControlList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlList.Location = new System.Drawing.Point(0, 0);
            this.gridControlList.MainView = this.gridViewList;
            this.gridControlList.Name = "gridControlList";
            this.gridControlList.Size = new System.Drawing.Size(838, 443);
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
            this.gridControlForDrafts.Size = new System.Drawing.Size(838, 443);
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
            this.gridControlForRevision.Size = new System.Drawing.Size(838, 443);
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
            this.gridControlForNoted.Size = new System.Drawing.Size(838, 443);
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
            this.gridControlForAck.Size = new System.Drawing.Size(838, 443);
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
            this.gridControlForReview.Size = new System.Drawing.Size(838, 443);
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
            this.gridControlForApprove.Size = new System.Drawing.Size(838, 443);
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
            // silo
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
            this.Name = "silo";
            this.Text = "Silo";
            this.Load += new System.EventHandler(this.silo_Load);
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
            this.tableLayoutPanelSilo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions)).EndInit();
            this.splitContainerControlActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions.Panel1)).EndInit();
            this.splitContainerControlActions.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlActions.Panel2)).EndInit();
            this.splitContainerControlActions.Panel2.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneSilo)).EndInit();
            this.tabPaneSilo.ResumeLayout(false);
            this.tabNavigationPageList.ResumeLayout(false);
            this.tabNavigationPageDrafts.ResumeLayout(false);
            this.tabNavigationPageRevise.ResumeLayout(false);
            this.tabNavigationPageNoted.ResumeLayout(false);
            this.tabNavigationPageAck.ResumeLayout(false);
            this.tabNavigationPageReview.ResumeLayout(false);
            this.tabNavigationPageApprove.ResumeLayout(false);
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
        /// Only builds the controls; slo, query and the grid data stay unset until silo_Load runs.
        /// </summary>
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
            // Each call returns a separate handle. So when a handler that holds an overlay calls
            // retrieve_list or retrieve_drafts, each method closes only the overlay it opened.
            return DevExpress.XtraSplashScreen.SplashScreenManager.ShowOverlayForm(this);
        }
        /// <summary>
        /// Every caller shown declares its handle as null before try and calls this in finally, so
        /// the overlay is removed on success, failure or early exit.
        /// </summary>
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            // The handle is null when ShowProgressPanel threw before returning, so closing is
            // skipped in that case.
            if (handle != null) DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(handle);
        }

        /// <summary>
        /// Fills the shift miller choices from the names returned for the current branch. A failed
        /// connection or unreadable JSON is shown in a message box. A non-success status leaves the
        /// list unchanged.
        /// </summary>
        public async void retrieve_shiftmiller()
        {
            try
            {
                response = await GlobalVariable.httpclient().GetAsync("user/shiftmiller?branch=" + GlobalVariable.branch);
                if (response.IsSuccessStatusCode)
                {
                
                    string json = await response.Content.ReadAsStringAsync();
                    // The reply must be a JSON array of objects, each becoming one row. A row with
                    // no "name" column makes dr["name"] throw ArgumentException, which the catch
                    // below shows.
                    DataTable list = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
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
            catch (Exception ex)
            {
                // Any failure from the request, the parse or a missing column ends here and leaves
                // the items already added in the list.
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            // Back on Panel1, Save as Draft and Submit are shown again and the Confirm button in
            // Panel2 is hidden.
            splitContainerControlActions.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            simpleButtonCreate.Text = "Create";
            simpleButtonCreate.ImageOptions.Image = Downtime_Logs_System.Properties.Resources.additem_16x16;
            // slo is created in silo_Load, so it is still null if clearall runs before the form
            // has loaded.
            if(slo != null)
            {
                slo.txttotaloutput.Text = "";
                slo.textEditTD.Text = "";
                // Dropping the table built by simpleButtonCreate_Click empties the entry grid; the
                // next Create builds a fresh one.
                slo.gridControl.DataSource = null;
                // The remarks and status bands are hidden again, and Append/Remove are shown
                // again, for a fresh entry.
                slo.gridBandRemarks.Visible = false;
                slo.gridBandStatus.Visible = false;
                slo.gridControl.EmbeddedNavigator.Buttons.Append.Visible = true;
                slo.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = true;
                
            }
            
            // Empty text in both boxes is what the submit and draft checks treat as missing, so a
            // fresh entry starts out incomplete.
            comboBoxEditShift.Text = string.Empty;
            comboBoxEditShiftMiller.Text = string.Empty;
            comboBoxEditShift.Enabled = true;
            comboBoxEditShiftMiller.Enabled = true;
            // "---" is the placeholder shown when no reference is loaded.
            labelControlRef.Text = "---";
        }
        /// <summary>
        /// Toggles between entry mode and browse mode with one button, choosing the branch from the
        /// button's current caption.
        /// </summary>
        private void simpleButtonCreate_Click(object sender, EventArgs e)
        {


            // The create/cancel mode is carried only by the button caption. "Cancel Creation" does
            // not contain "Create", so the check works. Any new caption must keep "Create" in the
            // idle text only, or the toggle stops working.
            if (simpleButtonCreate.Text.Contains("Create"))
            {
                // Showing only Panel1 hides the record tabs in Panel2 while an entry is being
                // made.
                splitContainerControl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                simpleButtonCreate.Text = "Cancel Creation";
                simpleButtonCreate.ImageOptions.Image = Downtime_Logs_System.Properties.Resources.deletelist_16x16;

                // For a branch other than Calamba the list stays empty, so the loop below does
                // nothing and only the panel and button change.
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
                // Each entry form gets its own new table, so rows from an earlier entry are never
                // carried over.
                foreach (create_downtime ctrllr in co)
                {
                    // All nine columns are typed string, hours and minutes included, so the grid
                    // holds and returns them as text.
                    DataTable dttable = new DataTable();
                    // These names must match the grid column field names the submit and draft
                    // handlers look up, such as start, end, log_details, involved_dept and stat.
                    dttable.Columns.Add("id", typeof(string));
                    dttable.Columns.Add("start", typeof(string));
                    dttable.Columns.Add("end", typeof(string));
                    dttable.Columns.Add("log_details", typeof(string));
                    dttable.Columns.Add("involved_dept", typeof(string));
                    // status and stat are separate columns; the submit and draft handlers read
                    // only stat.
                    dttable.Columns.Add("status", typeof(string));
                    dttable.Columns.Add("stat", typeof(string));
                    dttable.Columns.Add("std_ref_hrs", typeof(string));
                    dttable.Columns.Add("std_ref_mins", typeof(string));
                    // Binding a new table replaces any earlier data source, so the grid starts
                    // with zero rows.
                    ctrllr.gridControl.DataSource = dttable;
                }
            }
            else
            {
                // clearall sets this image too and resets the caption to "Create", which returns
                // the button to its idle mode.
                simpleButtonCreate.ImageOptions.Image = Downtime_Logs_System.Properties.Resources.additem_16x16;
                // Calling clearall also clears slo's grid and the shift fields, so cancelling
                // drops whatever had been typed.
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
            // For example, "R&D Dept" becomes "R%26D%20Dept". The Replace chain makes the five
            // listed characters come out encoded even when EscapeDataString leaves them as they
            // are.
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
            // Each of these checks hides one tab when accessmodule does not contain that tab's
            // key. The List tab has no check here, so this method never hides it.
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
            // clearall repeats this same rule, so the create row stays hidden after every reset.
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
            // The "Silo" value is passed to the constructor and also set as category, which the
            // submit and draft handlers copy into each record's Category.
            slo = new create_downtime("Silo");
            // TopLevel must be false before the form is added to a Controls collection. Adding a
            // top-level form there throws ArgumentException.
            slo.TopLevel = false;
            // Dock Fill makes the embedded form fill the single row of tableLayoutPanelSilo.
            slo.Dock = System.Windows.Forms.DockStyle.Fill;
            slo.category = "Silo";
            // Show is called while TopLevel is false, so the form is drawn inside its parent panel
            // instead of opening as its own window.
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
            // Each call appends names to the miller list, so the list is filled only once per load
            // here.
            retrieve_shiftmiller();
            // Each grid was already placed on its page in InitializeComponent. Adding it again to
            // the same parent does not make a second copy; it only puts the grid back if a
            // retrieve method's Clear removed it.
            tabNavigationPageList.Controls.Add(gridControlList);
            tabNavigationPageDrafts.Controls.Add(gridControlForDrafts);
            tabNavigationPageNoted.Controls.Add(gridControlForNoted);
            tabNavigationPageAck.Controls.Add(gridControlForAck);
            tabNavigationPageReview.Controls.Add(gridControlForReview);
            tabNavigationPageApprove.Controls.Add(gridControlForApprove);
            tabNavigationPageRevise.Controls.Add(gridControlForRevision);
            // tabPaneSilo_SelectedPageChanged is wired to this pane in InitializeComponent.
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
            // Starting at null lets CloseProgressPanel in finally skip closing when
            // ShowProgressPanel itself throws.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                // The overlay covers the form only while this method is between here and finally.
                // Callers such as the submit handler do not wait for it.
                handle = ShowProgressPanel();
                // This runs before the list request and is not awaited by this method.
                retrieve_notif("List");

                // With branch Calamba and query "department=Silo", the URL becomes
                // "downtime?stat=List&location=Silo&branch=Calamba&department=Silo".
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=List&location=Silo&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    // A reply of "[]" gives a table with no rows, which takes the nodata path
                    // below.
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    // CopyToDataTable throws InvalidOperationException on an empty sequence, so it
                    // is only reached once rows exist.
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        if (row.ToList().Count > 0)
                        {
                            // The view has no columns set in InitializeComponent, so the grid
                            // builds its columns from the copied table's columns.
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
                        // An empty reply is shown the same way as in the inner branch: no data
                        // source, no grid on the page, and the nodata image centred.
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
                // This runs after the list has been bound or the error shown, and it leaves the
                // grid's contents as they are.
                CloseProgressPanel(handle);
            }

        }

        /// <summary>
        /// Same steps as retrieve_list, with stat=Drafts, gridControlForDrafts and the Drafts tab.
        /// </summary>
        public async void retrieve_drafts()
        {
            // The submit and draft handlers call this after a successful post, so the Drafts tab
            // shows what the server now holds.
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Drafts");

                // Only stat differs from the list URL. For example:
                // "downtime?stat=Drafts&location=Silo&branch=Calamba&department=Silo".
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Drafts&location=Silo&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        if (row.ToList().Count > 0)
                        {
                            // A new copy is bound on each call, so rows deleted on the server
                            // vanish from the grid after the next refresh.
                            gridControlForDrafts.DataSource = row.CopyToDataTable();
                            // The grid is added back here because the empty-result path removes it
                            // from the page.
                            tabNavigationPageDrafts.Controls.Add(gridControlForDrafts);
                        }
                        else
                        {
                            gridControlForDrafts.DataSource = null;
                            // Clear removes every child control of the page, not just the grid,
                            // and the background image then shows through.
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
                // This closes only this method's overlay. Any overlay the calling handler opened
                // is closed in that handler's own finally.
                CloseProgressPanel(handle);
            }
        }


        /// <summary>
        /// Same steps as retrieve_list, with stat=Noted, gridControlForNoted and the Noted tab.
        /// </summary>
        public async void retrieve_noted()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Noted");
                // stat=Noted is sent here, while the matching retrieve_notif call just above uses
                // the same word, "Noted".
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Noted&location=Silo&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        if (row.ToList().Count > 0)
                        {
                            // The page keeps any nodata background image set by an earlier empty
                            // reply. The grid, docked to Fill, covers it once data arrives.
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
                        // The empty result is shown as an image, not as an empty grid, so the user
                        // sees no column headers on this tab.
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
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// Same steps as retrieve_list, with stat=Acknowledged, gridControlForAck and the
        /// Acknowledge tab.
        /// </summary>
        public async void retrieve_acknowledged()
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                handle = ShowProgressPanel();
                retrieve_notif("Acknowledged");
                // "Acknowledged" is the stat value sent, while the page and grid use the shorter
                // Ack names.
                response = await GlobalVariable.httpclient().GetAsync("downtime?stat=Acknowledged&location=Silo&branch=" + GlobalVariable.branch + "&" + query);
                if (response.IsSuccessStatusCode)
                {
                    string json = await response.Content.ReadAsStringAsync();
                    DataTable dt = (DataTable)JsonConvert.DeserializeObject(json, typeof(DataTable));
                    if (dt.Rows.Count > 0)
                    {
                        var row = dt.AsEnumerable();
                        if (row.ToList().Count > 0)
                        {
                            // The grid is added back after binding, just as in retrieve_list, in
                            // case an earlier empty reply removed it from the page.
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
                        // A successful reply with zero rows clears the grid's data source, so rows
                        // from an earlier fetch are not left on screen.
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
                // Runs after any exception has been shown, so the overlay closes even when the
                // message box reports a failure.
                CloseProgressPanel(handle);
            }
        }
    }
}
