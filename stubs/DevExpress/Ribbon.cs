// Stand-in for DevExpress DevExpress.XtraBars.Ribbon (stubs/DevExpress): RibbonControl as a menu strip
// (one menu per visible RibbonPage, holding its groups' items) plus, when not Minimized, a tool strip with
// the selected page's items as buttons.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// Has two values only, where the library's enum has more styles; RibbonStyle is stored and
    /// Rebuild never reads it, so the style changes nothing in this stub.
    /// </summary>
    public enum RibbonControlStyle { Default, Office2019 }

    public class RibbonPageGroup : Component
    {
        private string text = "";
        internal Action Changed;

        public RibbonPageGroup() { ItemLinks.Changed = () => Changed?.Invoke(); }

        public string Name { get; set; }
        public string Text { get => text; set { text = value ?? ""; Changed?.Invoke(); } }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class RibbonPageGroupCollection : DXCollection<RibbonPageGroup> { }

    public class RibbonPage : Component
    {
        private string text = "";
        private bool visible = true;
        internal Action Changed;

        public RibbonPage()
        {
            Groups.Added = g => g.Changed = () => Changed?.Invoke();
            Groups.Changed = () => Changed?.Invoke();
        }

        public string Name { get; set; }
        public string Text { get => text; set { text = value ?? ""; Changed?.Invoke(); } }
        /// <summary>false hides the page.</summary>
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(); } }
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
    }

    public class RibbonPageCollection : DXCollection<RibbonPage> { }

    public class RibbonPageCategory : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class RibbonPageCategoryCollection : DXCollection<RibbonPageCategory> { }

    public class RibbonOptionsAnimation
    {
        public DefaultBoolean PageCategoryShowAnimation { get; set; } = DefaultBoolean.Default;
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
    }

    /// <summary>The ribbon's collapse/expand button: clicking it toggles Minimized.</summary>
    public class RibbonExpandCollapseItem : BarButtonItem
    {
        private readonly RibbonControl ribbon;
        internal RibbonExpandCollapseItem(RibbonControl ribbon) { this.ribbon = ribbon; Caption = "\u25B2"; Alignment = BarItemLinkAlignment.Right; }
        internal override void OnItemClick() { ribbon.Minimized = !ribbon.Minimized; base.OnItemClick(); }
    }

    /// <summary>The ribbon's search box; not shown by the stand-in.</summary>
    public class RibbonSearchEditItem : BarItem { }

    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly MenuStrip menu = new MenuStrip { Dock = DockStyle.Top, Name = "ribbonMenu" };
        private readonly ToolStrip bar = new ToolStrip { Dock = DockStyle.Top, Name = "ribbonPageItems", GripStyle = ToolStripGripStyle.Hidden };
        private bool minimized;
        private RibbonPage selectedPage;
        private bool initializing;

        public RibbonControl()
        {
            ExpandCollapseItem = new RibbonExpandCollapseItem(this);
            SearchEditItem = new RibbonSearchEditItem();
            Pages.Added = p => p.Changed = Rebuild;
            Pages.Changed = Rebuild;
            PageHeaderItemLinks.Changed = Rebuild;
            Controls.Add(bar);
            Controls.Add(menu);
            Dock = DockStyle.Top;
            Rebuild();
        }

        public BarItem ExpandCollapseItem { get; }
        public BarItem SearchEditItem { get; }
        public BarItems Items { get; } = new BarItems();
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        /// <summary>
        /// PageCategories, OptionsAnimation, Toolbar, PopupShowMode and the Show* settings are only
        /// stored, since Rebuild reads none of them; the library's ribbon draws page categories,
        /// the quick access toolbar and the application button.
        /// </summary>
        public RibbonPageCategoryCollection PageCategories { get; } = new RibbonPageCategoryCollection();
        public BarItemLinkCollection PageHeaderItemLinks { get; } = new BarItemLinkCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public RibbonOptionsAnimation OptionsAnimation { get; } = new RibbonOptionsAnimation();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public int MaxItemId { get; set; }
        public PopupShowMode PopupShowMode { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public bool ShowItemCaptionsInQAT { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }

        /// <summary>true shows only the page menus; false also shows the selected page's items.</summary>
        public bool Minimized
        {
            get => minimized;
            set { minimized = value; Rebuild(); }
        }

        // The page whose items the expanded ribbon shows: the last page menu opened, else the first visible page.
        private RibbonPage SelectedPage =>
            selectedPage != null && selectedPage.Visible && Pages.Contains(selectedPage) ? selectedPage : Pages.FirstOrDefault(p => p.Visible);

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Rebuild(); }

        private void Rebuild()
        {
            if (initializing) return;
            menu.Items.Clear();
            foreach (var page in Pages.Where(p => p.Visible))
            {
                var p = page;
                var m = new ToolStripMenuItem(page.Text) { Name = page.Name, Tag = page };
                bool first = true;
                foreach (var group in page.Groups)
                {
                    var items = group.ItemLinks.Where(i => i != null && i.IsShown).ToList();
                    if (items.Count == 0) continue;
                    // Group captions are never shown here, and groups appear only as separators
                    // between their items, where the library's ribbon labels each group.
                    if (!first) m.DropDownItems.Add(new ToolStripSeparator());
                    first = false;
                    foreach (var item in items) m.DropDownItems.Add(item.CreateMenuItem());
                }
                // The selected page is private in this stub and changes only when a page menu
                // opens, whereas the library's ribbon has a public SelectedPage property and a
                // selection-changed event.
                m.DropDownOpening += (s, e) => { if (!ReferenceEquals(selectedPage, p)) { selectedPage = p; BeginInvokeRebuildBar(); } };
                menu.Items.Add(m);
            }
            foreach (var item in PageHeaderItemLinks.Where(i => i != null && i.IsShown && !(i is RibbonSearchEditItem)))
            {
                var mi = item.CreateMenuItem();
                if (item is RibbonExpandCollapseItem) mi.Text = minimized ? "\u25BC" : "\u25B2";
                mi.Alignment = ToolStripItemAlignment.Right;
                menu.Items.Add(mi);
            }
            RebuildBar();
        }

        private void BeginInvokeRebuildBar()
        {
            if (IsHandleCreated) BeginInvoke((Action)RebuildBar); else RebuildBar();
        }

        private void RebuildBar()
        {
            bar.Items.Clear();
            var page = SelectedPage;
            if (page != null)
                foreach (var group in page.Groups)
                {
                    if (bar.Items.Count > 0) bar.Items.Add(new ToolStripSeparator());
                    foreach (var item in group.ItemLinks.Where(i => i != null && i.IsShown))
                    {
                        var b = new ToolStripButton(item.Caption, item.ImageOptions.Image) { Name = item.Name, Enabled = item.Enabled, Tag = item };
                        var it = item;
                        b.Click += (s, e) => { if (it.Enabled) it.PerformClick(); };
                        bar.Items.Add(b);
                    }
                }
            bar.Visible = !minimized;
            Height = PreferredHeight;
        }

        private int PreferredHeight => menu.PreferredSize.Height + (minimized ? 0 : bar.PreferredSize.Height);

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, PreferredHeight, specified);
        }
    }
}
