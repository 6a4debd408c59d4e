// Stand-in for DevExpress DevExpress.XtraEditors.DXErrorProvider (stubs/DevExpress): DXErrorProvider marks
// controls with an error icon and text, through System.Windows.Forms.ErrorProvider.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : Component, ISupportInitialize
    {
        private readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly List<Control> marked = new List<Control>();

        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }

        public ContainerControl ContainerControl
        {
            get => provider.ContainerControl;
            set => provider.ContainerControl = value;
        }

        /// <summary>Marks the control with the text; an empty text removes the mark.</summary>
        public void SetError(Control control, string errorText)
        {
            if (control == null) return;
            provider.SetError(control, errorText ?? "");
            if (string.IsNullOrEmpty(errorText)) marked.Remove(control);
            else if (!marked.Contains(control)) marked.Add(control);
        }

        public string GetError(Control control) => control == null ? "" : provider.GetError(control);

        public void ClearErrors()
        {
            foreach (var c in marked.ToArray()) provider.SetError(c, "");
            marked.Clear();
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) provider.Dispose();
            base.Dispose(disposing);
        }
    }
}
