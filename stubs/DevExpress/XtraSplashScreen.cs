// Stand-in for DevExpress DevExpress.XtraSplashScreen (stubs/DevExpress): ShowOverlayForm puts a
// "Loading..." label on top of the owner control and returns at once; each handle is closed on its own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    public interface IOverlaySplashScreenHandle { }

    public static class SplashScreenManager
    {
        /// <summary>Name of the label that covers an owner while at least one of its overlays is open.</summary>
        public const string OverlayLabelName = "SplashScreenOverlay";

        private sealed class Handle : IOverlaySplashScreenHandle
        {
            public Control Owner;
            public bool Closed;
        }

        private static readonly Dictionary<Control, int> open = new Dictionary<Control, int>();

        /// <summary>
        /// Unlike DevExpress, which covers the owner with its own semi-transparent overlay form
        /// showing an animated wait indicator, this stub only adds a plain centered "Loading..."
        /// Label to the owner's Controls, once per owner however many handles are open.
        /// </summary>
        public static IOverlaySplashScreenHandle ShowOverlayForm(Control owner)
        {
            var handle = new Handle { Owner = owner };
            if (owner == null || owner.IsDisposed) return handle;
            try
            {
                open.TryGetValue(owner, out int count);
                open[owner] = count + 1;
                if (count == 0)
                {
                    var label = new Label
                    {
                        Name = OverlayLabelName,
                        Text = "Loading...",
                        AutoSize = false,
                        TextAlign = ContentAlignment.MiddleCenter,
                        Size = new Size(160, 48),
                        BackColor = Color.WhiteSmoke,
                        BorderStyle = BorderStyle.FixedSingle,
                        Font = new Font(owner.Font.FontFamily, 11f, FontStyle.Bold),
                    };
                    label.Location = new Point(Math.Max(0, (owner.ClientSize.Width - label.Width) / 2), Math.Max(0, (owner.ClientSize.Height - label.Height) / 2));
                    label.Anchor = AnchorStyles.None;
                    owner.Controls.Add(label);
                    label.BringToFront();
                }
            }
            catch { }
            return handle;
        }

        public static void CloseOverlayForm(IOverlaySplashScreenHandle handle)
        {
            if (!(handle is Handle h) || h.Closed || h.Owner == null) return;
            h.Closed = true;
            try
            {
                if (!open.TryGetValue(h.Owner, out int count)) return;
                if (count > 1) { open[h.Owner] = count - 1; return; }
                open.Remove(h.Owner);
                if (h.Owner.IsDisposed) return;
                var label = h.Owner.Controls[OverlayLabelName];
                if (label != null) { h.Owner.Controls.Remove(label); label.Dispose(); label.Font.Dispose(); }
            }
            catch { }
        }
    }
}
