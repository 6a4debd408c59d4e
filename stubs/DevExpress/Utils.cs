// Stand-in for DevExpress DevExpress.Utils and DevExpress.Utils.VisualEffects (stubs/DevExpress):
// the DefaultBoolean enum, a small collection base used by the other stand-in types, and the
// adorner/badge components that the forms only declare.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    /// <summary>Collection with AddRange that tells its owner about added and removed items.</summary>
    public class DXCollection<T> : Collection<T>
    {
        internal Action<T> Added;
        internal Action<T> Removed;
        internal Action Changed;

        public void AddRange(T[] items)
        {
            if (items == null) return;
            foreach (var item in items) Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Added?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            Removed?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            Removed?.Invoke(old);
            Added?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            var old = new T[Count];
            CopyTo(old, 0);
            base.ClearItems();
            foreach (var item in old) Removed?.Invoke(item);
            Changed?.Invoke();
        }
    }
}

namespace DevExpress.Utils.VisualEffects
{
    /// <summary>Declared by the forms only; draws nothing.</summary>
    public class AdornerUIManager : Component
    {
        public AdornerUIManager() { }
        public AdornerUIManager(IContainer container) { container?.Add(this); }
    }

    /// <summary>Declared by the forms only; draws nothing.</summary>
    public class Badge
    {
        public Badge() { }
    }
}
