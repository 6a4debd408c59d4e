namespace Downtime_Logs_System
{
    partial class main_logdetails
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
            this.panelEditor = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditLocation = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textEditDetails = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textEditStdRefHrs = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.textEditStdRefMins = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlList = new DevExpress.XtraGrid.GridControl();
            this.gridViewList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnLocation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStdRefHrs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStdRefMins = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.panelEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStdRefHrs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStdRefMins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelEditor
            // 
            this.panelEditor.Controls.Add(this.simpleButtonDelete);
            this.panelEditor.Controls.Add(this.simpleButtonSave);
            this.panelEditor.Controls.Add(this.simpleButtonAdd);
            this.panelEditor.Controls.Add(this.textEditStdRefMins);
            this.panelEditor.Controls.Add(this.labelControl4);
            this.panelEditor.Controls.Add(this.textEditStdRefHrs);
            this.panelEditor.Controls.Add(this.labelControl3);
            this.panelEditor.Controls.Add(this.textEditDetails);
            this.panelEditor.Controls.Add(this.labelControl2);
            this.panelEditor.Controls.Add(this.comboBoxEditLocation);
            this.panelEditor.Controls.Add(this.labelControl1);
            this.panelEditor.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEditor.Location = new System.Drawing.Point(0, 0);
            this.panelEditor.Name = "panelEditor";
            this.panelEditor.Size = new System.Drawing.Size(270, 300);
            this.panelEditor.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(246, 16);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Location";
            // 
            // comboBoxEditLocation
            // 
            this.comboBoxEditLocation.Location = new System.Drawing.Point(12, 31);
            this.comboBoxEditLocation.Name = "comboBoxEditLocation";
            this.comboBoxEditLocation.Properties.Items.AddRange(new object[] {
            "Flour Packing",
            "Bran Packing",
            "Mill",
            "RWB/CWB",
            "Silo"});
            this.comboBoxEditLocation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditLocation.Size = new System.Drawing.Size(246, 22);
            this.comboBoxEditLocation.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 63);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(246, 16);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Details";
            // 
            // textEditDetails
            // 
            this.textEditDetails.Location = new System.Drawing.Point(12, 82);
            this.textEditDetails.Name = "textEditDetails";
            this.textEditDetails.Size = new System.Drawing.Size(246, 22);
            this.textEditDetails.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 114);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(246, 16);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Std Ref Hours";
            // 
            // textEditStdRefHrs
            // 
            this.textEditStdRefHrs.Location = new System.Drawing.Point(12, 133);
            this.textEditStdRefHrs.Name = "textEditStdRefHrs";
            this.textEditStdRefHrs.Size = new System.Drawing.Size(246, 22);
            this.textEditStdRefHrs.TabIndex = 5;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(12, 165);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(246, 16);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "Std Ref Minutes";
            // 
            // textEditStdRefMins
            // 
            this.textEditStdRefMins.Location = new System.Drawing.Point(12, 184);
            this.textEditStdRefMins.Name = "textEditStdRefMins";
            this.textEditStdRefMins.Size = new System.Drawing.Size(246, 22);
            this.textEditStdRefMins.TabIndex = 7;
            // 
            // simpleButtonAdd
            // 
            this.simpleButtonAdd.Location = new System.Drawing.Point(12, 220);
            this.simpleButtonAdd.Name = "simpleButtonAdd";
            this.simpleButtonAdd.Size = new System.Drawing.Size(74, 28);
            this.simpleButtonAdd.TabIndex = 8;
            this.simpleButtonAdd.Text = "Add";
            this.simpleButtonAdd.Click += new System.EventHandler(this.simpleButtonAdd_Click);
            // 
            // simpleButtonSave
            // 
            this.simpleButtonSave.Location = new System.Drawing.Point(98, 220);
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Size = new System.Drawing.Size(74, 28);
            this.simpleButtonSave.TabIndex = 9;
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonSave.Click += new System.EventHandler(this.simpleButtonSave_Click);
            // 
            // simpleButtonDelete
            // 
            this.simpleButtonDelete.Location = new System.Drawing.Point(184, 220);
            this.simpleButtonDelete.Name = "simpleButtonDelete";
            this.simpleButtonDelete.Size = new System.Drawing.Size(74, 28);
            this.simpleButtonDelete.TabIndex = 10;
            this.simpleButtonDelete.Text = "Delete";
            this.simpleButtonDelete.Click += new System.EventHandler(this.simpleButtonDelete_Click);
            // 
            // gridControlList
            // 
            this.gridControlList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlList.Location = new System.Drawing.Point(270, 0);
            this.gridControlList.MainView = this.gridViewList;
            this.gridControlList.Name = "gridControlList";
            this.gridControlList.Size = new System.Drawing.Size(520, 300);
            this.gridControlList.TabIndex = 0;
            this.gridControlList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewList});
            // 
            // gridViewList
            // 
            this.gridViewList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnLocation,
            this.gridColumnDetails,
            this.gridColumnStdRefHrs,
            this.gridColumnStdRefMins});
            this.gridViewList.GridControl = this.gridControlList;
            this.gridViewList.Name = "gridViewList";
            this.gridViewList.OptionsBehavior.Editable = false;
            this.gridViewList.OptionsView.ShowGroupPanel = false;
            this.gridViewList.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewList_RowCellClick);
            // 
            // gridColumnLocation
            // 
            this.gridColumnLocation.Caption = "Location";
            this.gridColumnLocation.FieldName = "location";
            this.gridColumnLocation.Name = "gridColumnLocation";
            this.gridColumnLocation.Visible = true;
            this.gridColumnLocation.VisibleIndex = 0;
            // 
            // gridColumnDetails
            // 
            this.gridColumnDetails.Caption = "Details";
            this.gridColumnDetails.FieldName = "details";
            this.gridColumnDetails.Name = "gridColumnDetails";
            this.gridColumnDetails.Visible = true;
            this.gridColumnDetails.VisibleIndex = 1;
            // 
            // gridColumnStdRefHrs
            // 
            this.gridColumnStdRefHrs.Caption = "Std Ref Hrs";
            this.gridColumnStdRefHrs.FieldName = "std_ref_hrs";
            this.gridColumnStdRefHrs.Name = "gridColumnStdRefHrs";
            this.gridColumnStdRefHrs.Visible = true;
            this.gridColumnStdRefHrs.VisibleIndex = 2;
            // 
            // gridColumnStdRefMins
            // 
            this.gridColumnStdRefMins.Caption = "Std Ref Mins";
            this.gridColumnStdRefMins.FieldName = "std_ref_mins";
            this.gridColumnStdRefMins.Name = "gridColumnStdRefMins";
            this.gridColumnStdRefMins.Visible = true;
            this.gridColumnStdRefMins.VisibleIndex = 3;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // main_logdetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 300);
            this.Controls.Add(this.gridControlList);
            this.Controls.Add(this.panelEditor);
            this.Name = "main_logdetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Log Details";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.main_logdetails_FormClosed);
            this.Load += new System.EventHandler(this.main_logdetails_Load);
            this.panelEditor.ResumeLayout(false);
            this.panelEditor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStdRefHrs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStdRefMins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelEditor;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.ComboBoxEdit comboBoxEditLocation;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraEditors.TextEdit textEditDetails;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        public DevExpress.XtraEditors.TextEdit textEditStdRefHrs;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        public DevExpress.XtraEditors.TextEdit textEditStdRefMins;
        public DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
        public DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        public DevExpress.XtraEditors.SimpleButton simpleButtonDelete;
        public DevExpress.XtraGrid.GridControl gridControlList;
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewList;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLocation;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDetails;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStdRefHrs;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStdRefMins;
        public DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
    }
}
