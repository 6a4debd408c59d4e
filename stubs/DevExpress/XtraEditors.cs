// Stand-in for DevExpress DevExpress.XtraEditors and DevExpress.XtraEditors.Controls (stubs/DevExpress):
// XtraForm, XtraMessageBox (a modal XtraMessageBoxForm), the editors (SimpleButton, LabelControl, TextEdit,
// MemoEdit, ComboBoxEdit), SplitContainerControl and the ControlNavigator that GridControl embeds,
// each built on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Builds WinForms look-alikes of the XtraEditors classes. XtraMessageBox.Show opens a modal
    /// XtraMessageBoxForm and returns the button's DialogResult. Each editor hosts one TextBox or
    /// ComboBox through BaseEdit and copies its Properties onto that box whenever they raise
    /// Changed. ControlNavigator turns a click on one of its bordered labels into ButtonClick and
    /// then, unless Handled, its Perform callback, which a GridControl sets.
    /// </summary>
    public enum TextEditStyles { Standard, DisableTextEditor }

    /// <summary>Items of a RepositoryItemComboBox.</summary>
    public class ComboBoxItemCollection : DevExpress.Utils.DXCollection<object> { }
}

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        private readonly Form form;
        private System.Drawing.Image image;
        internal FormIconOptions(Form form) { this.form = form; }

        /// <summary>The form's icon, made from this picture.</summary>
        public System.Drawing.Image Image
        {
            get => image;
            set
            {
                image = value;
                if (value is Bitmap bmp)
                {
                    try { form.Icon = System.Drawing.Icon.FromHandle(bmp.GetHicon()); } catch { }
                }
            }
        }
    }

    public class XtraForm : Form
    {
        public XtraForm() { IconOptions = new FormIconOptions(this); }
        public FormIconOptions IconOptions { get; }
    }

    /// <summary>The modal window XtraMessageBox.Show opens (found in Application.OpenForms).</summary>
    public class XtraMessageBoxForm : XtraForm
    {
        public XtraMessageBoxForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Message = text ?? "";
            Text = caption ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Font = SystemFonts.MessageBoxFont ?? Font;

            var body = new Panel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(12) };
            var label = new Label { Name = "labelMessage", AutoSize = true, MaximumSize = new Size(560, 0), Text = Message, Location = new Point(12, 12) };
            var sysIcon = IconOf(icon);
            if (sysIcon != null)
            {
                body.Controls.Add(new PictureBox { Image = sysIcon.ToBitmap(), Size = new Size(32, 32), Location = new Point(12, 12), SizeMode = PictureBoxSizeMode.CenterImage });
                label.Left = 56;
            }
            body.Controls.Add(label);

            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 42, Padding = new Padding(6) };
            // Any buttons value other than YesNo gives a single OK button in this stub, unlike
            // DevExpress, whose XtraMessageBox also offers OKCancel, YesNoCancel, AbortRetryIgnore
            // and RetryCancel.
            var results = ResultsOf(buttons);
            foreach (var r in results.Reverse())
            {
                var b = new Button { Text = r.ToString(), DialogResult = r, Name = "button" + r, Width = 80, Height = 26 };
                bar.Controls.Add(b);
                if (r == results[0]) AcceptButton = b;
                if (r == DialogResult.No || results.Length == 1) CancelButton = b;
            }
            Controls.Add(body);
            Controls.Add(bar);

            var pref = label.PreferredSize;
            int width = Math.Max(Math.Min(label.Left + pref.Width + 40, 660), 260);
            int height = Math.Min(Math.Max(pref.Height, 32) + 24 + bar.Height + 40, 520);
            ClientSize = new Size(width, height - 40 + 12);
        }

        /// <summary>The text shown.</summary>
        public string Message { get; }

        // The program asks with OK or YesNo.
        static DialogResult[] ResultsOf(MessageBoxButtons b) =>
            b == MessageBoxButtons.YesNo ? new[] { DialogResult.Yes, DialogResult.No } : new[] { DialogResult.OK };

        static System.Drawing.Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;          // also Hand, Stop
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;      // also Exclamation
                case MessageBoxIcon.Information: return SystemIcons.Information; // also Asterisk
                default: return null;
            }
        }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) => Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var form = new XtraMessageBoxForm(text, caption, buttons, icon))
                return form.ShowDialog();
        }
    }

    public class SimpleButtonImageOptions
    {
        private readonly Button button;
        internal SimpleButtonImageOptions(Button button) { this.button = button; }
        public System.Drawing.Image Image
        {
            get => button.Image;
            set
            {
                button.Image = value;
                button.ImageAlign = ContentAlignment.MiddleLeft;
                button.TextImageRelation = value != null ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay;
            }
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton() { ImageOptions = new SimpleButtonImageOptions(this); }
        public SimpleButtonImageOptions ImageOptions { get; }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    /// <summary>Base of the editors: a control that hosts one WinForms editor and passes it the focus.</summary>
    public abstract class BaseEdit : Control
    {
        private Control inner;

        protected void Host(Control editor)
        {
            inner = editor;
            editor.Dock = DockStyle.Fill;
            Controls.Add(editor);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            inner?.Focus();
        }
    }

    public class TextEdit : BaseEdit
    {
        internal readonly TextBox box = new TextBox();
        private readonly RepositoryItemTextEdit properties;

        public TextEdit()
        {
            properties = CreateProperties();
            properties.Changed += ApplyProperties;
            Host(box);
            Size = new Size(100, 20);
            ApplyProperties();
        }

        protected virtual RepositoryItemTextEdit CreateProperties() => new RepositoryItemTextEdit();

        public RepositoryItemTextEdit Properties => properties;

        public override string Text
        {
            get => box.Text;
            set => box.Text = value ?? "";
        }

        /// <summary>
        /// Only ReadOnly and PasswordChar from Properties reach the inner TextBox in this stub,
        /// while the DevExpress TextEdit also applies its other repository settings, such as masks.
        /// </summary>
        private void ApplyProperties()
        {
            box.ReadOnly = properties.ReadOnly;
            box.PasswordChar = properties.PasswordChar;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            box.Multiline = true;
            box.AcceptsReturn = true;
            box.WordWrap = true;
            box.ScrollBars = ScrollBars.Vertical;
            Size = new Size(100, 96);
        }

        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemMemoEdit();

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }

    /// <summary>A combo box that accepts free text; its list is Properties.Items.</summary>
    public class ComboBoxEdit : BaseEdit
    {
        private readonly ComboBox box = new ComboBox();
        private readonly RepositoryItemComboBox properties = new RepositoryItemComboBox();
        private bool clearing;

        public ComboBoxEdit()
        {
            box.DropDownStyle = ComboBoxStyle.DropDown;
            Host(box);
            Size = new Size(100, 20);
            properties.Changed += SyncItems;
            box.SelectedIndexChanged += (s, e) => { if (!clearing) SelectedValueChanged?.Invoke(this, EventArgs.Empty); };
            box.KeyPress += (s, e) => { if (properties.TextEditStyle != TextEditStyles.Standard) e.Handled = true; };
            box.MouseDown += (s, e) => { if (properties.TextEditStyle != TextEditStyles.Standard && box.Enabled) box.DroppedDown = true; };
        }

        public RepositoryItemComboBox Properties => properties;

        /// <summary>Raised when the chosen item changes.</summary>
        public event EventHandler SelectedValueChanged;

        public override string Text
        {
            get => box.Text;
            set
            {
                // A text that matches no item leaves no item chosen, so choosing the old one again is a change.
                if (box.SelectedIndex >= 0 && box.FindStringExact(value ?? "") < 0)
                {
                    clearing = true;
                    box.SelectedIndex = -1;
                    clearing = false;
                }
                box.Text = value ?? "";
            }
        }

        public object SelectedItem
        {
            get => box.SelectedItem;
            set
            {
                if (value != null && box.Items.Contains(value)) box.SelectedItem = value;
                else Text = value?.ToString();
            }
        }

        private void SyncItems()
        {
            string text = box.Text;
            IEnumerable<object> items = properties.Items;
            if (properties.Sorted) items = items.OrderBy(i => i?.ToString(), StringComparer.CurrentCulture);
            box.BeginUpdate();
            box.Items.Clear();
            foreach (var item in items) if (item != null) box.Items.Add(item);
            box.EndUpdate();
            if (box.Text != text) box.Text = text;
        }
    }

    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    public class SplitGroupPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Two panels side by side, or only the one PanelVisibility names.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private SplitPanelVisibility panelVisibility = SplitPanelVisibility.Both;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel { Name = "Panel1", Text = "Panel1" };
            Panel2 = new SplitGroupPanel { Name = "Panel2", Text = "Panel2" };
            Controls.Add(Panel1);
            Controls.Add(Panel2);
            Size = new Size(400, 300);
        }

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }

        public SplitPanelVisibility PanelVisibility
        {
            get => panelVisibility;
            set { panelVisibility = value; PerformLayout(); }
        }

        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }

        /// <summary>
        /// The panels always split the width in half, and there is no splitter to drag, unlike the
        /// DevExpress SplitContainerControl, which has a movable splitter, a SplitterPosition, and
        /// a stacked layout when Horizontal is false.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var r = ClientRectangle;
            Panel1.Visible = panelVisibility != SplitPanelVisibility.Panel2;
            Panel2.Visible = panelVisibility != SplitPanelVisibility.Panel1;
            if (panelVisibility == SplitPanelVisibility.Panel1) { Panel1.Bounds = r; return; }
            if (panelVisibility == SplitPanelVisibility.Panel2) { Panel2.Bounds = r; return; }
            Panel1.Bounds = new Rectangle(0, 0, r.Width / 2, r.Height);
            Panel2.Bounds = new Rectangle(r.Width / 2, 0, r.Width - r.Width / 2, r.Height);
        }
    }

    /// <summary>
    /// Only three button types exist in this stub; the DevExpress navigator also has First,
    /// PrevPage, Prev, Next, NextPage, Last, Edit, CancelEdit and Custom buttons.
    /// </summary>
    public enum NavigatorButtonType { Append, Remove, EndEdit }

    public class NavigatorButton
    {
        private bool visible = true;
        private bool enabled = true;
        internal Action Changed;

        internal NavigatorButton(NavigatorButtonType type) { ButtonType = type; }

        public NavigatorButtonType ButtonType { get; }
        public string Hint { get; set; }

        public bool Visible
        {
            get => visible;
            set { visible = value; Changed?.Invoke(); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; Changed?.Invoke(); }
        }
    }

    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButton button) { Button = button; }
        public NavigatorButton Button { get; }
        /// <summary>Set to true to cancel the button's action.</summary>
        public bool Handled { get; set; }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);

    public class ControlNavigatorButtons
    {
        private readonly ControlNavigator owner;

        internal ControlNavigatorButtons(ControlNavigator owner)
        {
            this.owner = owner;
            Append = new NavigatorButton(NavigatorButtonType.Append) { Hint = "Append" };
            Remove = new NavigatorButton(NavigatorButtonType.Remove) { Hint = "Delete" };
            EndEdit = new NavigatorButton(NavigatorButtonType.EndEdit) { Hint = "End Edit" };
        }

        public NavigatorButton Append { get; }
        public NavigatorButton Remove { get; }
        public NavigatorButton EndEdit { get; }

        internal IEnumerable<NavigatorButton> All => new[] { Append, Remove, EndEdit };

        /// <summary>Raises ButtonClick, then (unless Handled) does the button's action.</summary>
        public void DoClick(NavigatorButton button) => owner.DoClick(button);
    }

    /// <summary>The bar of Append / Remove / EndEdit buttons under a GridControl.</summary>
    public class ControlNavigator : Control
    {
        // Bordered labels: Mono draws a Button's caption blank inside a form hosted in a hosted form.
        private readonly Dictionary<NavigatorButton, Label> shown = new Dictionary<NavigatorButton, Label>();
        internal Action<NavigatorButton> Perform;

        public ControlNavigator()
        {
            Buttons = new ControlNavigatorButtons(this);
            Height = 26;
            int x = 2;
            foreach (var nb in Buttons.All)
            {
                var b = new Label { BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter, Text = nb.Hint, Name = "navigator" + nb.ButtonType, Size = new Size(72, 22), Location = new Point(x, 2), Tag = nb };
                b.Click += (s, e) => DoClick(nb);
                shown[nb] = b;
                nb.Changed = Sync;
                Controls.Add(b);
                x += 74;
            }
        }

        public ControlNavigatorButtons Buttons { get; }

        public event NavigatorButtonClickEventHandler ButtonClick;

        internal void DoClick(NavigatorButton button)
        {
            if (button == null) return;
            var e = new NavigatorButtonClickEventArgs(button);
            ButtonClick?.Invoke(this, e);
            if (!e.Handled) Perform?.Invoke(button);
        }

        private void Sync()
        {
            int x = 2;
            foreach (var nb in Buttons.All)
            {
                var b = shown[nb];
                b.Visible = nb.Visible;
                b.Enabled = nb.Enabled;
                if (nb.Visible) { b.Left = x; x += 74; }
            }
        }
    }
}
