using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// Keeps the first old value stored for each property of each item; restoring writes them back
    /// through the property descriptors. A scope's changes go to its parent on Commit.
    /// </summary>
    public class SimpleCancellationService : ICancellationService
    {
        private readonly List<(object Item, PropertyDescriptor Property, object OldValue)> originals = new();
        private readonly SimpleCancellationService parent;

        public SimpleCancellationService()
        {
        }

        private SimpleCancellationService(SimpleCancellationService parent)
        {
            this.parent = parent;
        }

        public void StoreOriginalValue(object item, string propertyName, object oldValue)
        {
            StoreOriginalValue(item, TypeDescriptor.GetProperties(item)[propertyName], oldValue);
        }

        public void StoreOriginalValue(object item, PropertyDescriptor property, object oldValue)
        {
            // Only the first change counts: that is the value the item had before editing.
            if (!originals.Any(x => ReferenceEquals(x.Item, item) && x.Property.Name == property.Name))
                originals.Add((item, property, oldValue));
        }

        public void RestoreOriginalValues()
        {
            // The latest change is undone first.
            for (int i = originals.Count - 1; i >= 0; i--)
                originals[i].Property.SetValue(originals[i].Item, originals[i].OldValue);
            originals.Clear();
        }

        public ICancellationService BeginScope()
        {
            return new SimpleCancellationService(this);
        }

        public void Commit()
        {
            foreach (var x in originals)
                parent?.StoreOriginalValue(x.Item, x.Property, x.OldValue);
            originals.Clear();
        }

        public bool HasChanges => originals.Count > 0;

        public IEnumerable<object> EnumerateChangedItems()
        {
            return originals.Select(x => x.Item).Distinct();
        }
    }
}
