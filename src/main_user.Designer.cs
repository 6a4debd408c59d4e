namespace Downtime_Logs_System
{
    partial class main_user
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
            this.textEditName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textEditUsername = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditBranch = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditAccessRight = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.checkedListBoxDept = new System.Windows.Forms.CheckedListBox();
            this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlList = new DevExpress.XtraGrid.GridControl();
            this.gridViewList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUsername = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBranch = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAccessRight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDepartments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.panelEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditBranch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditAccessRight.Properties)).BeginInit();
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
            this.panelEditor.Controls.Add(this.checkedListBoxDept);
            this.panelEditor.Controls.Add(this.labelControl6);
            this.panelEditor.Controls.Add(this.comboBoxEditAccessRight);
            this.panelEditor.Controls.Add(this.labelControl5);
            this.panelEditor.Controls.Add(this.comboBoxEditBranch);
            this.panelEditor.Controls.Add(this.labelControl4);
            this.panelEditor.Controls.Add(this.textEditPassword);
            this.panelEditor.Controls.Add(this.labelControl3);
            this.panelEditor.Controls.Add(this.textEditUsername);
            this.panelEditor.Controls.Add(this.labelControl2);
            this.panelEditor.Controls.Add(this.textEditName);
            this.panelEditor.Controls.Add(this.labelControl1);
            this.panelEditor.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEditor.Location = new System.Drawing.Point(0, 0);
            this.panelEditor.Name = "panelEditor";
            this.panelEditor.Size = new System.Drawing.Size(270, 464);
            this.panelEditor.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(246, 16);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Name";
            // 
            // textEditName
            // 
            this.textEditName.Location = new System.Drawing.Point(12, 31);
            this.textEditName.Name = "textEditName";
            this.textEditName.Size = new System.Drawing.Size(246, 22);
            this.textEditName.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 63);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(246, 16);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Username";
            // 
            // textEditUsername
            // 
            this.textEditUsername.Location = new System.Drawing.Point(12, 82);
            this.textEditUsername.Name = "textEditUsername";
            this.textEditUsername.Size = new System.Drawing.Size(246, 22);
            this.textEditUsername.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 114);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(246, 16);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Password (leave empty to keep)";
            // 
            // textEditPassword
            // 
            this.textEditPassword.Location = new System.Drawing.Point(12, 133);
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.PasswordChar = '*';
            this.textEditPassword.Size = new System.Drawing.Size(246, 22);
            this.textEditPassword.TabIndex = 5;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(12, 165);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(246, 16);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "Branch";
            // 
            // comboBoxEditBranch
            // 
            this.comboBoxEditBranch.Location = new System.Drawing.Point(12, 184);
            this.comboBoxEditBranch.Name = "comboBoxEditBranch";
            this.comboBoxEditBranch.Properties.Items.AddRange(new object[] {
            "Calamba",
            "Calaca"});
            this.comboBoxEditBranch.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditBranch.Size = new System.Drawing.Size(246, 22);
            this.comboBoxEditBranch.TabIndex = 7;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(12, 216);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(246, 16);
            this.labelControl5.TabIndex = 8;
            this.labelControl5.Text = "Access Right";
            // 
            // comboBoxEditAccessRight
            // 
            this.comboBoxEditAccessRight.Location = new System.Drawing.Point(12, 235);
            this.comboBoxEditAccessRight.Name = "comboBoxEditAccessRight";
            this.comboBoxEditAccessRight.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditAccessRight.Size = new System.Drawing.Size(246, 22);
            this.comboBoxEditAccessRight.TabIndex = 9;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(12, 267);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(246, 16);
            this.labelControl6.TabIndex = 10;
            this.labelControl6.Text = "Departments";
            // 
            // checkedListBoxDept
            // 
            this.checkedListBoxDept.CheckOnClick = true;
            this.checkedListBoxDept.FormattingEnabled = true;
            this.checkedListBoxDept.Location = new System.Drawing.Point(12, 286);
            this.checkedListBoxDept.Name = "checkedListBoxDept";
            this.checkedListBoxDept.Size = new System.Drawing.Size(246, 124);
            this.checkedListBoxDept.TabIndex = 11;
            // 
            // simpleButtonAdd
            // 
            this.simpleButtonAdd.Location = new System.Drawing.Point(12, 424);
            this.simpleButtonAdd.Name = "simpleButtonAdd";
            this.simpleButtonAdd.Size = new System.Drawing.Size(74, 28);
            this.simpleButtonAdd.TabIndex = 12;
            this.simpleButtonAdd.Text = "Add";
            this.simpleButtonAdd.Click += new System.EventHandler(this.simpleButtonAdd_Click);
            // 
            // simpleButtonSave
            // 
            this.simpleButtonSave.Location = new System.Drawing.Point(98, 424);
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Size = new System.Drawing.Size(74, 28);
            this.simpleButtonSave.TabIndex = 13;
            this.simpleButtonSave.Text = "Save";
            this.simpleButtonSave.Click += new System.EventHandler(this.simpleButtonSave_Click);
            // 
            // simpleButtonDelete
            // 
            this.simpleButtonDelete.Location = new System.Drawing.Point(184, 424);
            this.simpleButtonDelete.Name = "simpleButtonDelete";
            this.simpleButtonDelete.Size = new System.Drawing.Size(74, 28);
            this.simpleButtonDelete.TabIndex = 14;
            this.simpleButtonDelete.Text = "Delete";
            this.simpleButtonDelete.Click += new System.EventHandler(this.simpleButtonDelete_Click);
            // 
            // gridControlList
            // 
            this.gridControlList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlList.Location = new System.Drawing.Point(270, 0);
            this.gridControlList.MainView = this.gridViewList;
            this.gridControlList.Name = "gridControlList";
            this.gridControlList.Size = new System.Drawing.Size(620, 464);
            this.gridControlList.TabIndex = 0;
            this.gridControlList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewList});
            // 
            // gridViewList
            // 
            this.gridViewList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnUsername,
            this.gridColumnBranch,
            this.gridColumnAccessRight,
            this.gridColumnDepartments});
            this.gridViewList.GridControl = this.gridControlList;
            this.gridViewList.Name = "gridViewList";
            this.gridViewList.OptionsBehavior.Editable = false;
            this.gridViewList.OptionsView.ShowGroupPanel = false;
            this.gridViewList.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewList_RowCellClick);
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.FieldName = "name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 0;
            // 
            // gridColumnUsername
            // 
            this.gridColumnUsername.Caption = "Username";
            this.gridColumnUsername.FieldName = "username";
            this.gridColumnUsername.Name = "gridColumnUsername";
            this.gridColumnUsername.Visible = true;
            this.gridColumnUsername.VisibleIndex = 1;
            // 
            // gridColumnBranch
            // 
            this.gridColumnBranch.Caption = "Branch";
            this.gridColumnBranch.FieldName = "branch";
            this.gridColumnBranch.Name = "gridColumnBranch";
            this.gridColumnBranch.Visible = true;
            this.gridColumnBranch.VisibleIndex = 2;
            // 
            // gridColumnAccessRight
            // 
            this.gridColumnAccessRight.Caption = "Access Right";
            this.gridColumnAccessRight.FieldName = "accessright";
            this.gridColumnAccessRight.Name = "gridColumnAccessRight";
            this.gridColumnAccessRight.Visible = true;
            this.gridColumnAccessRight.VisibleIndex = 3;
            // 
            // gridColumnDepartments
            // 
            this.gridColumnDepartments.Caption = "Departments";
            this.gridColumnDepartments.FieldName = "access_dept";
            this.gridColumnDepartments.Name = "gridColumnDepartments";
            this.gridColumnDepartments.Visible = true;
            this.gridColumnDepartments.VisibleIndex = 4;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // main_user
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(890, 464);
            this.Controls.Add(this.gridControlList);
            this.Controls.Add(this.panelEditor);
            this.Name = "main_user";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "User";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.main_user_FormClosed);
            this.Load += new System.EventHandler(this.main_user_Load);
            this.panelEditor.ResumeLayout(false);
            this.panelEditor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditBranch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditAccessRight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelEditor;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.TextEdit textEditName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraEditors.TextEdit textEditUsername;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        public DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        public DevExpress.XtraEditors.ComboBoxEdit comboBoxEditBranch;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        public DevExpress.XtraEditors.ComboBoxEdit comboBoxEditAccessRight;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        public System.Windows.Forms.CheckedListBox checkedListBoxDept;
        public DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
        public DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        public DevExpress.XtraEditors.SimpleButton simpleButtonDelete;
        public DevExpress.XtraGrid.GridControl gridControlList;
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewList;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUsername;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBranch;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAccessRight;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDepartments;
        public DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
    }
}
