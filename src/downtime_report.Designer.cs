namespace Downtime_Logs_System
{
    partial class downtime_report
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelHeader = new System.Windows.Forms.TableLayoutPanel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlRefNo = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlCategory = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlShift = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlShiftMiller = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlTotalDT = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlTotalOutput = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlStatus = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlCreatedBy = new DevExpress.XtraEditors.LabelControl();
            this.gridControlLogs = new DevExpress.XtraGrid.GridControl();
            this.gridViewLogs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEnd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLogDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnInvolvedDept = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStdRefHrs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStdRefMins = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnHrs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMins = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnExcessHrs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnExcessMins = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRemarks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tableLayoutPanelActions = new System.Windows.Forms.TableLayoutPanel();
            this.labelControlRemarks = new DevExpress.XtraEditors.LabelControl();
            this.memoEditRemarks = new DevExpress.XtraEditors.MemoEdit();
            this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.simpleButtonNoted = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAcknowledge = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonReview = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonApprove = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDecline = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAddRemarks = new DevExpress.XtraEditors.SimpleButton();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLogs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLogs)).BeginInit();
            this.tableLayoutPanelActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditRemarks.Properties)).BeginInit();
            this.flowLayoutPanelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelHeader, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridControlLogs, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelActions, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(940, 560);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanelHeader
            // 
            this.tableLayoutPanelHeader.ColumnCount = 4;
            this.tableLayoutPanelHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanelHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanelHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelHeader.Controls.Add(this.labelControl1, 0, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControlRefNo, 1, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControl2, 2, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControlCategory, 3, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControl3, 0, 1);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControlShift, 1, 1);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControl4, 2, 1);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControlShiftMiller, 3, 1);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControl5, 0, 2);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControlTotalDT, 1, 2);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControl6, 2, 2);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControlTotalOutput, 3, 2);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControl7, 0, 3);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControlStatus, 1, 3);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControl8, 2, 3);
            this.tableLayoutPanelHeader.Controls.Add(this.labelControlCreatedBy, 3, 3);
            this.tableLayoutPanelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelHeader.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelHeader.Name = "tableLayoutPanelHeader";
            this.tableLayoutPanelHeader.RowCount = 4;
            this.tableLayoutPanelHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelHeader.Size = new System.Drawing.Size(934, 104);
            this.tableLayoutPanelHeader.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl1.Location = new System.Drawing.Point(3, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(100, 16);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Ref No.:";
            // 
            // labelControlRefNo
            // 
            this.labelControlRefNo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlRefNo.Location = new System.Drawing.Point(113, 3);
            this.labelControlRefNo.Name = "labelControlRefNo";
            this.labelControlRefNo.Size = new System.Drawing.Size(20, 16);
            this.labelControlRefNo.TabIndex = 1;
            this.labelControlRefNo.Text = "---";
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl2.Location = new System.Drawing.Point(470, 3);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(100, 16);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Category:";
            // 
            // labelControlCategory
            // 
            this.labelControlCategory.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlCategory.Location = new System.Drawing.Point(580, 3);
            this.labelControlCategory.Name = "labelControlCategory";
            this.labelControlCategory.Size = new System.Drawing.Size(20, 16);
            this.labelControlCategory.TabIndex = 3;
            this.labelControlCategory.Text = "---";
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl3.Location = new System.Drawing.Point(3, 29);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(100, 16);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Shift:";
            // 
            // labelControlShift
            // 
            this.labelControlShift.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlShift.Location = new System.Drawing.Point(113, 29);
            this.labelControlShift.Name = "labelControlShift";
            this.labelControlShift.Size = new System.Drawing.Size(20, 16);
            this.labelControlShift.TabIndex = 5;
            this.labelControlShift.Text = "---";
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl4.Location = new System.Drawing.Point(470, 29);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(100, 16);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "Shift Miller:";
            // 
            // labelControlShiftMiller
            // 
            this.labelControlShiftMiller.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlShiftMiller.Location = new System.Drawing.Point(580, 29);
            this.labelControlShiftMiller.Name = "labelControlShiftMiller";
            this.labelControlShiftMiller.Size = new System.Drawing.Size(20, 16);
            this.labelControlShiftMiller.TabIndex = 7;
            this.labelControlShiftMiller.Text = "---";
            // 
            // labelControl5
            // 
            this.labelControl5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl5.Location = new System.Drawing.Point(3, 55);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(100, 16);
            this.labelControl5.TabIndex = 8;
            this.labelControl5.Text = "Total Downtime:";
            // 
            // labelControlTotalDT
            // 
            this.labelControlTotalDT.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlTotalDT.Location = new System.Drawing.Point(113, 55);
            this.labelControlTotalDT.Name = "labelControlTotalDT";
            this.labelControlTotalDT.Size = new System.Drawing.Size(20, 16);
            this.labelControlTotalDT.TabIndex = 9;
            this.labelControlTotalDT.Text = "---";
            // 
            // labelControl6
            // 
            this.labelControl6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl6.Location = new System.Drawing.Point(470, 55);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(100, 16);
            this.labelControl6.TabIndex = 10;
            this.labelControl6.Text = "Total Output:";
            // 
            // labelControlTotalOutput
            // 
            this.labelControlTotalOutput.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlTotalOutput.Location = new System.Drawing.Point(580, 55);
            this.labelControlTotalOutput.Name = "labelControlTotalOutput";
            this.labelControlTotalOutput.Size = new System.Drawing.Size(20, 16);
            this.labelControlTotalOutput.TabIndex = 11;
            this.labelControlTotalOutput.Text = "---";
            // 
            // labelControl7
            // 
            this.labelControl7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl7.Location = new System.Drawing.Point(3, 81);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(100, 16);
            this.labelControl7.TabIndex = 12;
            this.labelControl7.Text = "Status:";
            // 
            // labelControlStatus
            // 
            this.labelControlStatus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlStatus.Location = new System.Drawing.Point(113, 81);
            this.labelControlStatus.Name = "labelControlStatus";
            this.labelControlStatus.Size = new System.Drawing.Size(20, 16);
            this.labelControlStatus.TabIndex = 13;
            this.labelControlStatus.Text = "---";
            // 
            // labelControl8
            // 
            this.labelControl8.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl8.Location = new System.Drawing.Point(470, 81);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(100, 16);
            this.labelControl8.TabIndex = 14;
            this.labelControl8.Text = "Created By:";
            // 
            // labelControlCreatedBy
            // 
            this.labelControlCreatedBy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlCreatedBy.Location = new System.Drawing.Point(580, 81);
            this.labelControlCreatedBy.Name = "labelControlCreatedBy";
            this.labelControlCreatedBy.Size = new System.Drawing.Size(20, 16);
            this.labelControlCreatedBy.TabIndex = 15;
            this.labelControlCreatedBy.Text = "---";
            // 
            // gridControlLogs
            // 
            this.gridControlLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlLogs.Location = new System.Drawing.Point(3, 113);
            this.gridControlLogs.MainView = this.gridViewLogs;
            this.gridControlLogs.Name = "gridControlLogs";
            this.gridControlLogs.Size = new System.Drawing.Size(934, 324);
            this.gridControlLogs.TabIndex = 1;
            this.gridControlLogs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewLogs});
            // 
            // gridViewLogs
            // 
            this.gridViewLogs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnStart,
            this.gridColumnEnd,
            this.gridColumnLogDetails,
            this.gridColumnInvolvedDept,
            this.gridColumnStat,
            this.gridColumnStdRefHrs,
            this.gridColumnStdRefMins,
            this.gridColumnHrs,
            this.gridColumnMins,
            this.gridColumnExcessHrs,
            this.gridColumnExcessMins,
            this.gridColumnRemarks,
            this.gridColumnStatus});
            this.gridViewLogs.GridControl = this.gridControlLogs;
            this.gridViewLogs.Name = "gridViewLogs";
            this.gridViewLogs.OptionsBehavior.Editable = false;
            this.gridViewLogs.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnStart
            // 
            this.gridColumnStart.Caption = "Start";
            this.gridColumnStart.FieldName = "start";
            this.gridColumnStart.Name = "gridColumnStart";
            this.gridColumnStart.Visible = true;
            this.gridColumnStart.VisibleIndex = 0;
            this.gridColumnStart.Width = 70;
            // 
            // gridColumnEnd
            // 
            this.gridColumnEnd.Caption = "End";
            this.gridColumnEnd.FieldName = "end";
            this.gridColumnEnd.Name = "gridColumnEnd";
            this.gridColumnEnd.Visible = true;
            this.gridColumnEnd.VisibleIndex = 1;
            this.gridColumnEnd.Width = 70;
            // 
            // gridColumnLogDetails
            // 
            this.gridColumnLogDetails.Caption = "Log Details";
            this.gridColumnLogDetails.FieldName = "log_details";
            this.gridColumnLogDetails.Name = "gridColumnLogDetails";
            this.gridColumnLogDetails.Visible = true;
            this.gridColumnLogDetails.VisibleIndex = 2;
            this.gridColumnLogDetails.Width = 150;
            // 
            // gridColumnInvolvedDept
            // 
            this.gridColumnInvolvedDept.Caption = "Involved Dept.";
            this.gridColumnInvolvedDept.FieldName = "involved_dept";
            this.gridColumnInvolvedDept.Name = "gridColumnInvolvedDept";
            this.gridColumnInvolvedDept.Visible = true;
            this.gridColumnInvolvedDept.VisibleIndex = 3;
            this.gridColumnInvolvedDept.Width = 100;
            // 
            // gridColumnStat
            // 
            this.gridColumnStat.Caption = "Stat";
            this.gridColumnStat.FieldName = "stat";
            this.gridColumnStat.Name = "gridColumnStat";
            this.gridColumnStat.Visible = true;
            this.gridColumnStat.VisibleIndex = 4;
            this.gridColumnStat.Width = 70;
            // 
            // gridColumnStdRefHrs
            // 
            this.gridColumnStdRefHrs.Caption = "Std. Hrs";
            this.gridColumnStdRefHrs.FieldName = "std_ref_hrs";
            this.gridColumnStdRefHrs.Name = "gridColumnStdRefHrs";
            this.gridColumnStdRefHrs.Visible = true;
            this.gridColumnStdRefHrs.VisibleIndex = 5;
            this.gridColumnStdRefHrs.Width = 65;
            // 
            // gridColumnStdRefMins
            // 
            this.gridColumnStdRefMins.Caption = "Std. Mins";
            this.gridColumnStdRefMins.FieldName = "std_ref_mins";
            this.gridColumnStdRefMins.Name = "gridColumnStdRefMins";
            this.gridColumnStdRefMins.Visible = true;
            this.gridColumnStdRefMins.VisibleIndex = 6;
            this.gridColumnStdRefMins.Width = 65;
            // 
            // gridColumnHrs
            // 
            this.gridColumnHrs.Caption = "Hrs";
            this.gridColumnHrs.FieldName = "hrs";
            this.gridColumnHrs.Name = "gridColumnHrs";
            this.gridColumnHrs.Visible = true;
            this.gridColumnHrs.VisibleIndex = 7;
            this.gridColumnHrs.Width = 45;
            // 
            // gridColumnMins
            // 
            this.gridColumnMins.Caption = "Mins";
            this.gridColumnMins.FieldName = "mins";
            this.gridColumnMins.Name = "gridColumnMins";
            this.gridColumnMins.Visible = true;
            this.gridColumnMins.VisibleIndex = 8;
            this.gridColumnMins.Width = 45;
            // 
            // gridColumnExcessHrs
            // 
            this.gridColumnExcessHrs.Caption = "Excess Hrs";
            this.gridColumnExcessHrs.FieldName = "excess_hrs";
            this.gridColumnExcessHrs.Name = "gridColumnExcessHrs";
            this.gridColumnExcessHrs.Visible = true;
            this.gridColumnExcessHrs.VisibleIndex = 9;
            this.gridColumnExcessHrs.Width = 80;
            // 
            // gridColumnExcessMins
            // 
            this.gridColumnExcessMins.Caption = "Excess Mins";
            this.gridColumnExcessMins.FieldName = "excess_mins";
            this.gridColumnExcessMins.Name = "gridColumnExcessMins";
            this.gridColumnExcessMins.Visible = true;
            this.gridColumnExcessMins.VisibleIndex = 10;
            this.gridColumnExcessMins.Width = 85;
            // 
            // gridColumnRemarks
            // 
            this.gridColumnRemarks.Caption = "Remarks";
            this.gridColumnRemarks.FieldName = "remarks";
            this.gridColumnRemarks.Name = "gridColumnRemarks";
            this.gridColumnRemarks.Visible = true;
            this.gridColumnRemarks.VisibleIndex = 11;
            this.gridColumnRemarks.Width = 110;
            // 
            // gridColumnStatus
            // 
            this.gridColumnStatus.Caption = "Status";
            this.gridColumnStatus.FieldName = "status";
            this.gridColumnStatus.Name = "gridColumnStatus";
            this.gridColumnStatus.Visible = true;
            this.gridColumnStatus.VisibleIndex = 12;
            this.gridColumnStatus.Width = 90;
            // 
            // tableLayoutPanelActions
            // 
            this.tableLayoutPanelActions.ColumnCount = 2;
            this.tableLayoutPanelActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 400F));
            this.tableLayoutPanelActions.Controls.Add(this.labelControlRemarks, 0, 0);
            this.tableLayoutPanelActions.Controls.Add(this.memoEditRemarks, 0, 1);
            this.tableLayoutPanelActions.Controls.Add(this.flowLayoutPanelButtons, 1, 0);
            this.tableLayoutPanelActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelActions.Location = new System.Drawing.Point(3, 443);
            this.tableLayoutPanelActions.Name = "tableLayoutPanelActions";
            this.tableLayoutPanelActions.RowCount = 2;
            this.tableLayoutPanelActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanelActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelActions.SetRowSpan(this.flowLayoutPanelButtons, 2);
            this.tableLayoutPanelActions.Size = new System.Drawing.Size(934, 114);
            this.tableLayoutPanelActions.TabIndex = 2;
            // 
            // labelControlRemarks
            // 
            this.labelControlRemarks.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlRemarks.Location = new System.Drawing.Point(3, 3);
            this.labelControlRemarks.Name = "labelControlRemarks";
            this.labelControlRemarks.Size = new System.Drawing.Size(160, 16);
            this.labelControlRemarks.TabIndex = 0;
            this.labelControlRemarks.Text = "Remarks (required to decline):";
            // 
            // memoEditRemarks
            // 
            this.memoEditRemarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEditRemarks.Location = new System.Drawing.Point(3, 25);
            this.memoEditRemarks.Name = "memoEditRemarks";
            this.memoEditRemarks.Size = new System.Drawing.Size(528, 86);
            this.memoEditRemarks.TabIndex = 1;
            // 
            // flowLayoutPanelButtons
            // 
            this.flowLayoutPanelButtons.Controls.Add(this.simpleButtonNoted);
            this.flowLayoutPanelButtons.Controls.Add(this.simpleButtonAcknowledge);
            this.flowLayoutPanelButtons.Controls.Add(this.simpleButtonReview);
            this.flowLayoutPanelButtons.Controls.Add(this.simpleButtonApprove);
            this.flowLayoutPanelButtons.Controls.Add(this.simpleButtonDecline);
            this.flowLayoutPanelButtons.Controls.Add(this.simpleButtonAddRemarks);
            this.flowLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanelButtons.Location = new System.Drawing.Point(537, 3);
            this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            this.flowLayoutPanelButtons.Size = new System.Drawing.Size(394, 108);
            this.flowLayoutPanelButtons.TabIndex = 2;
            // 
            // simpleButtonNoted
            // 
            this.simpleButtonNoted.Location = new System.Drawing.Point(274, 3);
            this.simpleButtonNoted.Name = "simpleButtonNoted";
            this.simpleButtonNoted.Size = new System.Drawing.Size(120, 28);
            this.simpleButtonNoted.TabIndex = 0;
            this.simpleButtonNoted.Text = "Noted";
            this.simpleButtonNoted.Click += new System.EventHandler(this.simpleButtonNoted_Click);
            // 
            // simpleButtonAcknowledge
            // 
            this.simpleButtonAcknowledge.Location = new System.Drawing.Point(148, 3);
            this.simpleButtonAcknowledge.Name = "simpleButtonAcknowledge";
            this.simpleButtonAcknowledge.Size = new System.Drawing.Size(120, 28);
            this.simpleButtonAcknowledge.TabIndex = 1;
            this.simpleButtonAcknowledge.Text = "Acknowledge";
            this.simpleButtonAcknowledge.Click += new System.EventHandler(this.simpleButtonAcknowledge_Click);
            // 
            // simpleButtonReview
            // 
            this.simpleButtonReview.Location = new System.Drawing.Point(22, 3);
            this.simpleButtonReview.Name = "simpleButtonReview";
            this.simpleButtonReview.Size = new System.Drawing.Size(120, 28);
            this.simpleButtonReview.TabIndex = 2;
            this.simpleButtonReview.Text = "Review";
            this.simpleButtonReview.Click += new System.EventHandler(this.simpleButtonReview_Click);
            // 
            // simpleButtonApprove
            // 
            this.simpleButtonApprove.Location = new System.Drawing.Point(274, 37);
            this.simpleButtonApprove.Name = "simpleButtonApprove";
            this.simpleButtonApprove.Size = new System.Drawing.Size(120, 28);
            this.simpleButtonApprove.TabIndex = 3;
            this.simpleButtonApprove.Text = "Approve";
            this.simpleButtonApprove.Click += new System.EventHandler(this.simpleButtonApprove_Click);
            // 
            // simpleButtonDecline
            // 
            this.simpleButtonDecline.Location = new System.Drawing.Point(148, 37);
            this.simpleButtonDecline.Name = "simpleButtonDecline";
            this.simpleButtonDecline.Size = new System.Drawing.Size(120, 28);
            this.simpleButtonDecline.TabIndex = 4;
            this.simpleButtonDecline.Text = "Decline";
            this.simpleButtonDecline.Click += new System.EventHandler(this.simpleButtonDecline_Click);
            // 
            // simpleButtonAddRemarks
            // 
            this.simpleButtonAddRemarks.Location = new System.Drawing.Point(22, 37);
            this.simpleButtonAddRemarks.Name = "simpleButtonAddRemarks";
            this.simpleButtonAddRemarks.Size = new System.Drawing.Size(120, 28);
            this.simpleButtonAddRemarks.TabIndex = 5;
            this.simpleButtonAddRemarks.Text = "Add Remarks";
            this.simpleButtonAddRemarks.Click += new System.EventHandler(this.simpleButtonAddRemarks_Click);
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // downtime_report
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(940, 560);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "downtime_report";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Downtime Logs Report";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.downtime_report_FormClosed);
            this.Load += new System.EventHandler(this.downtime_report_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanelHeader.ResumeLayout(false);
            this.tableLayoutPanelHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLogs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLogs)).EndInit();
            this.tableLayoutPanelActions.ResumeLayout(false);
            this.tableLayoutPanelActions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditRemarks.Properties)).EndInit();
            this.flowLayoutPanelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelHeader;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControlRefNo;
        private DevExpress.XtraEditors.LabelControl labelControlCategory;
        private DevExpress.XtraEditors.LabelControl labelControlShift;
        private DevExpress.XtraEditors.LabelControl labelControlShiftMiller;
        private DevExpress.XtraEditors.LabelControl labelControlTotalDT;
        private DevExpress.XtraEditors.LabelControl labelControlTotalOutput;
        private DevExpress.XtraEditors.LabelControl labelControlStatus;
        private DevExpress.XtraEditors.LabelControl labelControlCreatedBy;
        private DevExpress.XtraGrid.GridControl gridControlLogs;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewLogs;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStart;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEnd;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLogDetails;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnInvolvedDept;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStat;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStdRefHrs;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStdRefMins;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnHrs;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMins;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnExcessHrs;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnExcessMins;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRemarks;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelActions;
        private DevExpress.XtraEditors.LabelControl labelControlRemarks;
        private DevExpress.XtraEditors.MemoEdit memoEditRemarks;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelButtons;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNoted;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAcknowledge;
        private DevExpress.XtraEditors.SimpleButton simpleButtonReview;
        private DevExpress.XtraEditors.SimpleButton simpleButtonApprove;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDecline;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddRemarks;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
    }
}
