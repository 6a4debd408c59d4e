namespace Downtime_Logs_System
{
    partial class log_history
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
            this.gridControlHistory = new DevExpress.XtraGrid.GridControl();
            this.gridViewHistory = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnTby = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlHistory
            // 
            this.gridControlHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlHistory.Location = new System.Drawing.Point(0, 0);
            this.gridControlHistory.MainView = this.gridViewHistory;
            this.gridControlHistory.Name = "gridControlHistory";
            this.gridControlHistory.Size = new System.Drawing.Size(640, 360);
            this.gridControlHistory.TabIndex = 0;
            this.gridControlHistory.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHistory});
            // 
            // gridViewHistory
            // 
            this.gridViewHistory.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnTby,
            this.gridColumnDetails,
            this.gridColumnDate});
            this.gridViewHistory.GridControl = this.gridControlHistory;
            this.gridViewHistory.Name = "gridViewHistory";
            this.gridViewHistory.OptionsBehavior.Editable = false;
            this.gridViewHistory.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnTby
            // 
            this.gridColumnTby.Caption = "Transacted By";
            this.gridColumnTby.FieldName = "tby";
            this.gridColumnTby.Name = "gridColumnTby";
            this.gridColumnTby.Visible = true;
            this.gridColumnTby.VisibleIndex = 0;
            this.gridColumnTby.Width = 150;
            // 
            // gridColumnDetails
            // 
            this.gridColumnDetails.Caption = "Details";
            this.gridColumnDetails.FieldName = "details";
            this.gridColumnDetails.Name = "gridColumnDetails";
            this.gridColumnDetails.Visible = true;
            this.gridColumnDetails.VisibleIndex = 1;
            this.gridColumnDetails.Width = 300;
            // 
            // gridColumnDate
            // 
            this.gridColumnDate.Caption = "Date";
            this.gridColumnDate.FieldName = "datecreated";
            this.gridColumnDate.Name = "gridColumnDate";
            this.gridColumnDate.Visible = true;
            this.gridColumnDate.VisibleIndex = 2;
            this.gridColumnDate.Width = 150;
            // 
            // log_history
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 360);
            this.Controls.Add(this.gridControlHistory);
            this.Name = "log_history";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Downtime Logs History";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.log_history_FormClosed);
            this.Load += new System.EventHandler(this.log_history_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHistory)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControlHistory;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewHistory;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTby;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDetails;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
    }
}
