using System.Collections.Generic;
using System.ComponentModel;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// Records the original values of properties changed in an editor, so the changes can be undone.
    /// </summary>
    public interface ICancellationService
    {
        void StoreOriginalValue(object item, string propertyName, object oldValue);

        void StoreOriginalValue(object item, PropertyDescriptor property, object oldValue);

        void RestoreOriginalValues();

        /// <summary>Starts a nested scope: its changes are undone alone, or kept by Commit.</summary>
        ICancellationService BeginScope();

        void Commit();

        bool HasChanges { get; }

        IEnumerable<object> EnumerateChangedItems();
    }
}
