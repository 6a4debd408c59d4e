// Stand-in for DevExpress DevExpress.XtraBars (stubs/DevExpress): bar items (BarItem, BarButtonItem,
// BarStaticItem) and their click event, the BarManager bookkeeping types, and PopupMenu, which shows its
// items whose Visibility is Always in a ContextMenuStrip.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Has two values only; the library's BarItemVisibility also has values for items shown only at
    /// runtime or only while customizing.
    /// </summary>
    public enum BarItemVisibility { Always, Never }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum PopupShowMode { Default, Classic, Inplace }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemImageOptions
    {
        private System.Drawing.Image image;
        internal Action Changed;
        public System.Drawing.Image Image { get => image; set { image = value; Changed?.Invoke(); } }
    }

    public class BarItem : Component
    {
        private string caption = "";
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private BarItemLinkAlignment alignment;

        /// <summary>Raised (to the ribbon, title bar...) when something shown changes.</summary>
        internal event EventHandler Changed;

        public BarItem() { ImageOptions = new BarItemImageOptions { Changed = OnChanged }; }

        public string Caption { get => caption; set { caption = value ?? ""; OnChanged(); } }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; OnChanged(); } }
        public BarItemLinkAlignment Alignment { get => alignment; set { alignment = value; OnChanged(); } }
        public BarItemImageOptions ImageOptions { get; }

        internal bool IsShown => visibility == BarItemVisibility.Always;

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick.</summary>
        public void PerformClick() => OnItemClick();

        internal virtual void OnItemClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));

        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>A menu entry for this item, wired to PerformClick.</summary>
        internal ToolStripMenuItem CreateMenuItem()
        {
            var m = new ToolStripMenuItem(caption, ImageOptions.Image) { Name = Name, Enabled = enabled, Tag = this };
            m.Click += (s, e) => { if (Enabled) PerformClick(); };
            return m;
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarStaticItem : BarItem { }

    /// <summary>Items of a manager, ribbon or title bar.</summary>
    public class BarItems : DevExpress.Utils.DXCollection<BarItem> { }

    /// <summary>The items shown by a menu, group or title bar.</summary>
    public class BarItemLinkCollection : DevExpress.Utils.DXCollection<BarItem>
    {
        private readonly EventHandler itemChanged;

        public BarItemLinkCollection() { itemChanged = (s, e) => Changed?.Invoke(); Added = i => { if (i != null) i.Changed += itemChanged; }; Removed = i => { if (i != null) i.Changed -= itemChanged; }; }
    }

    /// <summary>
    /// Has no members, unlike the library's Bar, which holds item links and docking settings.
    /// </summary>
    public class Bar
    {
        public Bar() { }
    }

    public class BarDockControl : Control
    {
        public BarDockControl() { Size = new Size(0, 0); }
        public BarManager Manager { get; set; }
    }

    public class BarDockControls : DevExpress.Utils.DXCollection<BarDockControl> { }

    /// <summary>
    /// Only keeps items and dock controls and sets each added dock control's Manager; unlike the
    /// library's BarManager, it puts no bars on Form, and its BeginInit and EndInit do nothing.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { DockControls.Added = d => d.Manager = this; }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        public Control Form { get; set; }
        public BarDockControls DockControls { get; } = new BarDockControls();
        public BarItems Items { get; } = new BarItems();
        public int MaxItemId { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A context menu of bar items.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip strip;

        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }

        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        /// <summary>Shows, at the screen point, the items whose Visibility is Always; picking one runs its ItemClick.</summary>
        public void ShowPopup(Point screenPoint)
        {
            HidePopup();
            var items = ItemLinks.Where(i => i != null && i.IsShown).ToList();
            if (items.Count == 0) return;
            strip = new ContextMenuStrip { Name = Name };
            foreach (var item in items) strip.Items.Add(item.CreateMenuItem());
            strip.Show(screenPoint);
        }

        public void HidePopup()
        {
            if (strip == null) return;
            var old = strip;
            strip = null;
            try { old.Close(); old.Dispose(); } catch { }
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) HidePopup();
            base.Dispose(disposing);
        }
    }
}
