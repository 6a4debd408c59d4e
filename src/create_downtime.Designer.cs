namespace Downtime_Logs_System
{
    partial class create_downtime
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.bandedGridView = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBandTime = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBandDowntime = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBandStdRef = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBandDuration = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBandExcess = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBandRemarks = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBandStatus = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colid = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colstart = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colend = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.collog_details = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colinvolved_dept = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colstat = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colstd_ref_hrs = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colstd_ref_mins = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colhrs = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colmins = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colexcess_hrs = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colexcess_mins = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colremarks = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colstatus = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemComboBoxLogDetails = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxDept = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textEditTD = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txttotaloutput = new DevExpress.XtraEditors.TextEdit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxLogDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxDept)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttotaloutput.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.gridControl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(900, 400);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.EmbeddedNavigator.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(this.gridControl_EmbeddedNavigator_ButtonClick);
            this.gridControl.Location = new System.Drawing.Point(3, 3);
            this.gridControl.MainView = this.bandedGridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxLogDetails,
            this.repositoryItemComboBoxDept});
            this.gridControl.Size = new System.Drawing.Size(894, 360);
            this.gridControl.TabIndex = 0;
            this.gridControl.UseEmbeddedNavigator = true;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bandedGridView});
            this.gridControl.DataSourceChanged += new System.EventHandler(this.gridControl_DataSourceChanged);
            // 
            // bandedGridView
            // 
            this.bandedGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBandTime,
            this.gridBandDowntime,
            this.gridBandStdRef,
            this.gridBandDuration,
            this.gridBandExcess,
            this.gridBandRemarks,
            this.gridBandStatus});
            this.bandedGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colid,
            this.colstart,
            this.colend,
            this.collog_details,
            this.colinvolved_dept,
            this.colstat,
            this.colstd_ref_hrs,
            this.colstd_ref_mins,
            this.colhrs,
            this.colmins,
            this.colexcess_hrs,
            this.colexcess_mins,
            this.colremarks,
            this.colstatus});
            this.bandedGridView.GridControl = this.gridControl;
            this.bandedGridView.Name = "bandedGridView";
            this.bandedGridView.OptionsView.ShowGroupPanel = false;
            this.bandedGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.bandedGridView_CellValueChanged);
            // 
            // gridBandTime
            // 
            this.gridBandTime.Caption = "Time";
            this.gridBandTime.Columns.Add(this.colid);
            this.gridBandTime.Columns.Add(this.colstart);
            this.gridBandTime.Columns.Add(this.colend);
            this.gridBandTime.Name = "gridBandTime";
            this.gridBandTime.VisibleIndex = 0;
            this.gridBandTime.Width = 140;
            // 
            // gridBandDowntime
            // 
            this.gridBandDowntime.Caption = "Downtime";
            this.gridBandDowntime.Columns.Add(this.collog_details);
            this.gridBandDowntime.Columns.Add(this.colinvolved_dept);
            this.gridBandDowntime.Columns.Add(this.colstat);
            this.gridBandDowntime.Name = "gridBandDowntime";
            this.gridBandDowntime.VisibleIndex = 1;
            this.gridBandDowntime.Width = 410;
            // 
            // gridBandStdRef
            // 
            this.gridBandStdRef.Caption = "Std. Ref.";
            this.gridBandStdRef.Columns.Add(this.colstd_ref_hrs);
            this.gridBandStdRef.Columns.Add(this.colstd_ref_mins);
            this.gridBandStdRef.Name = "gridBandStdRef";
            this.gridBandStdRef.VisibleIndex = 2;
            this.gridBandStdRef.Width = 120;
            // 
            // gridBandDuration
            // 
            this.gridBandDuration.Caption = "Duration";
            this.gridBandDuration.Columns.Add(this.colhrs);
            this.gridBandDuration.Columns.Add(this.colmins);
            this.gridBandDuration.Name = "gridBandDuration";
            this.gridBandDuration.VisibleIndex = 3;
            this.gridBandDuration.Width = 120;
            // 
            // gridBandExcess
            // 
            this.gridBandExcess.Caption = "Excess";
            this.gridBandExcess.Columns.Add(this.colexcess_hrs);
            this.gridBandExcess.Columns.Add(this.colexcess_mins);
            this.gridBandExcess.Name = "gridBandExcess";
            this.gridBandExcess.VisibleIndex = 4;
            this.gridBandExcess.Width = 120;
            // 
            // gridBandRemarks
            // 
            this.gridBandRemarks.Caption = "Remarks";
            this.gridBandRemarks.Columns.Add(this.colremarks);
            this.gridBandRemarks.Name = "gridBandRemarks";
            this.gridBandRemarks.Visible = false;
            this.gridBandRemarks.VisibleIndex = -1;
            this.gridBandRemarks.Width = 200;
            // 
            // gridBandStatus
            // 
            this.gridBandStatus.Caption = "Status";
            this.gridBandStatus.Columns.Add(this.colstatus);
            this.gridBandStatus.Name = "gridBandStatus";
            this.gridBandStatus.Visible = false;
            this.gridBandStatus.VisibleIndex = -1;
            this.gridBandStatus.Width = 100;
            // 
            // colid
            // 
            this.colid.Caption = "Id";
            this.colid.FieldName = "id";
            this.colid.Name = "colid";
            this.colid.OptionsColumn.AllowEdit = false;
            this.colid.Width = 50;
            // 
            // colstart
            // 
            this.colstart.Caption = "Start";
            this.colstart.FieldName = "start";
            this.colstart.Name = "colstart";
            this.colstart.Visible = true;
            this.colstart.Width = 70;
            // 
            // colend
            // 
            this.colend.Caption = "End";
            this.colend.FieldName = "end";
            this.colend.Name = "colend";
            this.colend.Visible = true;
            this.colend.Width = 70;
            // 
            // collog_details
            // 
            this.collog_details.Caption = "Log Details";
            this.collog_details.ColumnEdit = this.repositoryItemComboBoxLogDetails;
            this.collog_details.FieldName = "log_details";
            this.collog_details.Name = "collog_details";
            this.collog_details.Visible = true;
            this.collog_details.Width = 200;
            // 
            // colinvolved_dept
            // 
            this.colinvolved_dept.Caption = "Involved Dept.";
            this.colinvolved_dept.ColumnEdit = this.repositoryItemComboBoxDept;
            this.colinvolved_dept.FieldName = "involved_dept";
            this.colinvolved_dept.Name = "colinvolved_dept";
            this.colinvolved_dept.Visible = true;
            this.colinvolved_dept.Width = 120;
            // 
            // colstat
            // 
            this.colstat.Caption = "Stat";
            this.colstat.FieldName = "stat";
            this.colstat.Name = "colstat";
            this.colstat.Visible = true;
            this.colstat.Width = 90;
            // 
            // colstd_ref_hrs
            // 
            this.colstd_ref_hrs.Caption = "Hrs";
            this.colstd_ref_hrs.FieldName = "std_ref_hrs";
            this.colstd_ref_hrs.Name = "colstd_ref_hrs";
            this.colstd_ref_hrs.OptionsColumn.AllowEdit = false;
            this.colstd_ref_hrs.Visible = true;
            this.colstd_ref_hrs.Width = 60;
            // 
            // colstd_ref_mins
            // 
            this.colstd_ref_mins.Caption = "Mins";
            this.colstd_ref_mins.FieldName = "std_ref_mins";
            this.colstd_ref_mins.Name = "colstd_ref_mins";
            this.colstd_ref_mins.OptionsColumn.AllowEdit = false;
            this.colstd_ref_mins.Visible = true;
            this.colstd_ref_mins.Width = 60;
            // 
            // colhrs
            // 
            this.colhrs.Caption = "Hrs";
            this.colhrs.FieldName = "hrs";
            this.colhrs.Name = "colhrs";
            this.colhrs.OptionsColumn.AllowEdit = false;
            this.colhrs.Visible = true;
            this.colhrs.Width = 60;
            // 
            // colmins
            // 
            this.colmins.Caption = "Mins";
            this.colmins.FieldName = "mins";
            this.colmins.Name = "colmins";
            this.colmins.OptionsColumn.AllowEdit = false;
            this.colmins.Visible = true;
            this.colmins.Width = 60;
            // 
            // colexcess_hrs
            // 
            this.colexcess_hrs.Caption = "Hrs";
            this.colexcess_hrs.FieldName = "excess_hrs";
            this.colexcess_hrs.Name = "colexcess_hrs";
            this.colexcess_hrs.OptionsColumn.AllowEdit = false;
            this.colexcess_hrs.Visible = true;
            this.colexcess_hrs.Width = 60;
            // 
            // colexcess_mins
            // 
            this.colexcess_mins.Caption = "Mins";
            this.colexcess_mins.FieldName = "excess_mins";
            this.colexcess_mins.Name = "colexcess_mins";
            this.colexcess_mins.OptionsColumn.AllowEdit = false;
            this.colexcess_mins.Visible = true;
            this.colexcess_mins.Width = 60;
            // 
            // colremarks
            // 
            this.colremarks.Caption = "Remarks";
            this.colremarks.FieldName = "remarks";
            this.colremarks.Name = "colremarks";
            this.colremarks.Visible = true;
            this.colremarks.Width = 200;
            // 
            // colstatus
            // 
            this.colstatus.Caption = "Status";
            this.colstatus.FieldName = "status";
            this.colstatus.Name = "colstatus";
            this.colstatus.OptionsColumn.AllowEdit = false;
            this.colstatus.Visible = true;
            this.colstatus.Width = 100;
            // 
            // repositoryItemComboBoxLogDetails
            // 
            this.repositoryItemComboBoxLogDetails.Name = "repositoryItemComboBoxLogDetails";
            this.repositoryItemComboBoxLogDetails.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemComboBoxDept
            // 
            this.repositoryItemComboBoxDept.Name = "repositoryItemComboBoxDept";
            this.repositoryItemComboBoxDept.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.labelControl1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.textEditTD, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelControl2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.txttotaloutput, 3, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 369);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(894, 28);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl1.Location = new System.Drawing.Point(3, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(96, 16);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Total Downtime:";
            // 
            // textEditTD
            // 
            this.textEditTD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditTD.Location = new System.Drawing.Point(113, 3);
            this.textEditTD.Name = "textEditTD";
            this.textEditTD.Properties.ReadOnly = true;
            this.textEditTD.Size = new System.Drawing.Size(336, 22);
            this.textEditTD.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl2.Location = new System.Drawing.Point(455, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(86, 16);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Total Output:";
            // 
            // txttotaloutput
            // 
            this.txttotaloutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txttotaloutput.Location = new System.Drawing.Point(555, 3);
            this.txttotaloutput.Name = "txttotaloutput";
            this.txttotaloutput.Size = new System.Drawing.Size(336, 22);
            this.txttotaloutput.TabIndex = 3;
            // 
            // create_downtime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 400);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "create_downtime";
            this.Text = "create_downtime";
            this.Load += new System.EventHandler(this.create_downtime_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxLogDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxDept)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttotaloutput.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public DevExpress.XtraGrid.GridControl gridControl;
        public DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedGridView;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandTime;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandDowntime;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandStdRef;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandDuration;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandExcess;
        public DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandRemarks;
        public DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandStatus;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colid;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colstart;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colend;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn collog_details;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colinvolved_dept;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colstat;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colstd_ref_hrs;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colstd_ref_mins;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colhrs;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colmins;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colexcess_hrs;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colexcess_mins;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colremarks;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colstatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxLogDetails;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxDept;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.TextEdit textEditTD;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraEditors.TextEdit txttotaloutput;
    }
}
