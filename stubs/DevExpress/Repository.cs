// Stand-in for DevExpress DevExpress.XtraEditors.Repository (stubs/DevExpress): the editor settings objects
// (RepositoryItem*) that editors expose as Properties and grid columns use as ColumnEdit.
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Stores settings and raises Changed when one changes; unlike the library's repository items,
    /// it creates no editor, so nothing here masks, sorts or locks any text.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        internal event Action Changed;

        public string Name { get; set; }

        protected void OnChanged() => Changed?.Invoke();

        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
    }

    public class RepositoryItemCollection : DevExpress.Utils.DXCollection<RepositoryItem> { }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool readOnly;
        private char passwordChar;

        public bool ReadOnly { get => readOnly; set { readOnly = value; OnChanged(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnChanged(); } }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        private bool sorted;
        private TextEditStyles textEditStyle = TextEditStyles.Standard;

        public RepositoryItemComboBox() { Items.Changed = OnChanged; }

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public bool Sorted { get => sorted; set { sorted = value; OnChanged(); } }
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnChanged(); } }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemTextEdit { }

    public class RepositoryItemCheckEdit : RepositoryItem { }
}
