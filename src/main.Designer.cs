namespace Downtime_Logs_System
{
    partial class main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.accordionControl1 = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.accordionControlElementBP = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accordionControlElementFP = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accordionControlElementMill = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accordionControlElementRWBCWB = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accordionControlElementSilo = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.fluentDesignFormControl1 = new DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl();
            this.barStaticItemName = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.ribbonControlMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCalaca = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCalamba = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLogDetails = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDepartment = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUser = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAccessRight = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageCategory1 = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.ribbonPageChangebranch = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage3 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemCheckedComboBoxEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ribbonPage4 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluentDesignFormControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckedComboBoxEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // accordionControl1
            // 
            this.accordionControl1.AllowItemSelection = true;
            this.accordionControl1.AnimationType = DevExpress.XtraBars.Navigation.AnimationType.Slide;
            this.accordionControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.accordionControl1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElementBP,
            this.accordionControlElementFP,
            this.accordionControlElementMill,
            this.accordionControlElementRWBCWB,
            this.accordionControlElementSilo});
            this.accordionControl1.ExpandElementMode = DevExpress.XtraBars.Navigation.ExpandElementMode.None;
            this.accordionControl1.Location = new System.Drawing.Point(0, 27);
            this.accordionControl1.Name = "accordionControl1";
            this.accordionControl1.OptionsFooter.ActiveGroupDisplayMode = DevExpress.XtraBars.Navigation.ActiveGroupDisplayMode.Single;
            this.accordionControl1.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
            this.accordionControl1.Size = new System.Drawing.Size(125, 563);
            this.accordionControl1.TabIndex = 6;
            this.accordionControl1.ViewType = DevExpress.XtraBars.Navigation.AccordionControlViewType.HamburgerMenu;
            this.accordionControl1.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.accordionControl1_SelectedElementChanged);
            // 
            // accordionControlElementBP
            // 
            this.accordionControlElementBP.Name = "accordionControlElementBP";
            this.accordionControlElementBP.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accordionControlElementBP.Text = "Bran Packing";
            // 
            // accordionControlElementFP
            // 
            this.accordionControlElementFP.Name = "accordionControlElementFP";
            this.accordionControlElementFP.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accordionControlElementFP.Text = "Flour Packing";
            // 
            // accordionControlElementMill
            // 
            this.accordionControlElementMill.Name = "accordionControlElementMill";
            this.accordionControlElementMill.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accordionControlElementMill.Text = "Mill";
            // 
            // accordionControlElementRWBCWB
            // 
            this.accordionControlElementRWBCWB.Name = "accordionControlElementRWBCWB";
            this.accordionControlElementRWBCWB.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accordionControlElementRWBCWB.Text = "RWB/CWB";
            // 
            // accordionControlElementSilo
            // 
            this.accordionControlElementSilo.Name = "accordionControlElementSilo";
            this.accordionControlElementSilo.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accordionControlElementSilo.Text = "Silo";
            // 
            // fluentDesignFormControl1
            // 
            this.fluentDesignFormControl1.FluentDesignForm = this;
            this.fluentDesignFormControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barStaticItemName,
            this.barStaticItem2});
            this.fluentDesignFormControl1.Location = new System.Drawing.Point(0, 0);
            this.fluentDesignFormControl1.Name = "fluentDesignFormControl1";
            this.fluentDesignFormControl1.Size = new System.Drawing.Size(969, 27);
            this.fluentDesignFormControl1.TabIndex = 7;
            this.fluentDesignFormControl1.TabStop = false;
            this.fluentDesignFormControl1.TitleItemLinks.Add(this.barStaticItemName);
            this.fluentDesignFormControl1.TitleItemLinks.Add(this.barStaticItem2);
            // 
            // barStaticItemName
            // 
            this.barStaticItemName.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItemName.Caption = "---";
            this.barStaticItemName.Id = 0;
            this.barStaticItemName.Name = "barStaticItemName";
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItem2.Caption = "Login Name:";
            this.barStaticItem2.Id = 1;
            this.barStaticItem2.Name = "barStaticItem2";
            // 
            // ribbonControlMain
            // 
            // 
            // 
            // 
            this.ribbonControlMain.ExpandCollapseItem.Id = 0;
            this.ribbonControlMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControlMain.ExpandCollapseItem,
            this.ribbonControlMain.SearchEditItem,
            this.barButtonItem1,
            this.barButtonItemCalaca,
            this.barButtonItemCalamba,
            this.barButtonItemLogDetails,
            this.barButtonItemDepartment,
            this.barButtonItemUser,
            this.barButtonItemAccessRight});
            this.ribbonControlMain.Location = new System.Drawing.Point(125, 27);
            this.ribbonControlMain.MaxItemId = 11;
            this.ribbonControlMain.Name = "ribbonControlMain";
            this.ribbonControlMain.OptionsAnimation.PageCategoryShowAnimation = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControlMain.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.ribbonPageCategory1});
            this.ribbonControlMain.PageHeaderItemLinks.Add(this.ribbonControlMain.ExpandCollapseItem);
            this.ribbonControlMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageChangebranch,
            this.ribbonPage3,
            this.ribbonPage2});
            this.ribbonControlMain.PopupShowMode = DevExpress.XtraBars.PopupShowMode.Inplace;
            this.ribbonControlMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckedComboBoxEdit1});
            this.ribbonControlMain.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2019;
            this.ribbonControlMain.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControlMain.ShowItemCaptionsInQAT = true;
            this.ribbonControlMain.ShowToolbarCustomizeItem = false;
            this.ribbonControlMain.Size = new System.Drawing.Size(844, 57);
            this.ribbonControlMain.Toolbar.ShowCustomizeItem = false;
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Modify Username/Password";
            this.barButtonItem1.Id = 1;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItemCalaca
            // 
            this.barButtonItemCalaca.Caption = "Calaca";
            this.barButtonItemCalaca.Id = 4;
            this.barButtonItemCalaca.Name = "barButtonItemCalaca";
            this.barButtonItemCalaca.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCalaca_ItemClick);
            // 
            // barButtonItemCalamba
            // 
            this.barButtonItemCalamba.Caption = "Calamba";
            this.barButtonItemCalamba.Id = 5;
            this.barButtonItemCalamba.Name = "barButtonItemCalamba";
            this.barButtonItemCalamba.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCalamba_ItemClick);
            // 
            // barButtonItemLogDetails
            // 
            this.barButtonItemLogDetails.Caption = "Log Details";
            this.barButtonItemLogDetails.Id = 7;
            this.barButtonItemLogDetails.Name = "barButtonItemLogDetails";
            this.barButtonItemLogDetails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLogDetails_ItemClick);
            // 
            // barButtonItemDepartment
            // 
            this.barButtonItemDepartment.Caption = "Department";
            this.barButtonItemDepartment.Id = 8;
            this.barButtonItemDepartment.Name = "barButtonItemDepartment";
            this.barButtonItemDepartment.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDepartment_ItemClick);
            // 
            // barButtonItemUser
            // 
            this.barButtonItemUser.Caption = "User";
            this.barButtonItemUser.Id = 9;
            this.barButtonItemUser.Name = "barButtonItemUser";
            this.barButtonItemUser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUser_ItemClick);
            // 
            // barButtonItemAccessRight
            // 
            this.barButtonItemAccessRight.Caption = "Access Right";
            this.barButtonItemAccessRight.Id = 10;
            this.barButtonItemAccessRight.Name = "barButtonItemAccessRight";
            this.barButtonItemAccessRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAccessRight_ItemClick);
            // 
            // ribbonPageCategory1
            // 
            this.ribbonPageCategory1.Name = "ribbonPageCategory1";
            this.ribbonPageCategory1.Text = "ribbonPageCategory1";
            // 
            // ribbonPageChangebranch
            // 
            this.ribbonPageChangebranch.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.ribbonPageChangebranch.Name = "ribbonPageChangebranch";
            this.ribbonPageChangebranch.Text = "Change Branch";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemCalaca);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemCalamba);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "ribbonPageGroup1";
            // 
            // ribbonPage3
            // 
            this.ribbonPage3.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup3});
            this.ribbonPage3.Name = "ribbonPage3";
            this.ribbonPage3.Text = "Maintenance";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonItemAccessRight);
            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonItemDepartment);
            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonItemLogDetails);
            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonItemUser);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "ribbonPageGroup3";
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup2});
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "My Account";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem1);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "ribbonPageGroup2";
            // 
            // repositoryItemCheckedComboBoxEdit1
            // 
            this.repositoryItemCheckedComboBoxEdit1.Name = "repositoryItemCheckedComboBoxEdit1";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::Downtime_Logs_System.Properties.Resources.downtime_icon_191;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(125, 84);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(844, 506);
            this.panel1.TabIndex = 10;
            // 
            // ribbonPage4
            // 
            this.ribbonPage4.Name = "ribbonPage4";
            this.ribbonPage4.Text = "ribbonPage4";
            // 
            // main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(969, 590);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ribbonControlMain);
            this.Controls.Add(this.accordionControl1);
            this.Controls.Add(this.fluentDesignFormControl1);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FluentDesignFormControl = this.fluentDesignFormControl1;
            this.IconOptions.Image = global::Downtime_Logs_System.Properties.Resources.icondt;
            this.Name = "main";
            this.NavigationControl = this.accordionControl1;
            this.Text = "Downtime Logs System";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.main_FormClosing);
            this.Load += new System.EventHandler(this.main_Load);
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluentDesignFormControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckedComboBoxEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraBars.Navigation.AccordionControl accordionControl1;
        private DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl fluentDesignFormControl1;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElementFP;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControlMain;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageChangebranch;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCalaca;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCalamba;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElementBP;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElementMill;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElementSilo;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElementRWBCWB;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLogDetails;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory ribbonPageCategory1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage4;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDepartment;
        private DevExpress.XtraBars.BarButtonItem barButtonItemUser;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAccessRight;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        public DevExpress.XtraBars.BarStaticItem barStaticItemName;
    }
}
