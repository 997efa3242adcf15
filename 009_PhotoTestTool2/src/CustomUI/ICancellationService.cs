using System.Collections.Generic;
using System.ComponentModel;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// Records the original values of edited properties so an editor's Cancel can restore them.
    /// </summary>
    public interface ICancellationService
    {
        void StoreOriginalValue(object item, string propertyName, object oldValue);

        void StoreOriginalValue(object item, PropertyDescriptor property, object oldValue);

        void RestoreOriginalValues();

        ICancellationService BeginScope();

        void Commit();

        bool HasChanges { get; }

        IEnumerable<object> EnumerateChangedItems();
    }
}
