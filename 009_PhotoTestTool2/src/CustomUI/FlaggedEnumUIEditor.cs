/*
 * Property grid drop-down editor for flag enums. EditValue loads the current value into a checked
 * list box, shows it through IWindowsFormsEditorService, and returns the value left when the
 * drop-down closes. The list box hands the flag logic to FlaggedEnumUIEditorHelper, which owns the
 * items and the combined value, and it re-syncs every check mark from the helper after each user
 * click.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace PhotoTestTool2.CustomUI
{
    public class FlaggedEnumUIEditor<T> : UITypeEditor, IDisposable
        where T : struct, Enum
    {
        protected readonly FlagCheckedListBox flagEnumCombo = new FlagCheckedListBox
        {
            BorderStyle = BorderStyle.None
        };

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ArgumentNullException.ThrowIfNull(provider);

            // With no context instance or no editor service, null is returned instead of the
            // edited value.
            if (context?.Instance == null)
            {
                return null;
            }

            IWindowsFormsEditorService service = provider.GetService<IWindowsFormsEditorService>();
            if (service == null)
            {
                return null;
            }

            // A null value becomes default(T), the enum's zero value, before it seeds the list.
            T selectedValue = ((T?)value).GetValueOrDefault();
            flagEnumCombo.EnumValue = selectedValue;
            // DropDownControl returns only after the drop-down closes, so the next line reads the
            // user's final choice.
            service.DropDownControl(flagEnumCombo);

            return flagEnumCombo.EnumValue;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                flagEnumCombo.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected class FlagCheckedListBox : CheckedListBox
        {
            /// <summary>
            /// Set while UpdateCheckedItems runs, because SetItemChecked raises ItemCheck again,
            /// and without this flag each sync would re-enter the helper.
            /// </summary>
            private bool isUpdatingCheckStates;

            public bool UseFriendlyNames
            {
                get { return helper.UseFriendlyNames; }
                set { helper.UseFriendlyNames = value; }
            }

            private readonly FlaggedEnumUIEditorHelper<T> helper = new FlaggedEnumUIEditorHelper<T>();

            public FlagCheckedListBox()
            {
                this.CheckOnClick = true;
            }

            protected override void OnItemCheck(ItemCheckEventArgs e)
            {
                base.OnItemCheck(e);

                if (isUpdatingCheckStates)
                {
                    return;
                }

                // e.NewValue is used because the item's checked state has not changed yet when
                // ItemCheck fires; Indeterminate counts as checked.
                helper.OnItemCheck((FlaggedEnumUIEditorHelper<T>.FlagCheckedListBoxItem) this.Items[e.Index], e.NewValue != CheckState.Unchecked);

                UpdateCheckedItems();
            }

            private void UpdateCheckedItems()
            {
                isUpdatingCheckStates = true;

                for (int i = 0; i < helper.Items.Count; ++i)
                {
                    this.SetItemChecked(i, helper.Items[i].IsChecked);
                }

                isUpdatingCheckStates = false;
            }

            [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
            public T EnumValue
            {
                get { return helper.EnumValue; }
                set
                {
                    helper.EnumValue = value;
                    // Items are rebuilt before check states are set so that list indices match
                    // helper.Items one for one.
                    FillItems();
                    UpdateCheckedItems();
                }
            }

            private void FillItems()
            {
                this.Items.Clear();
                this.Items.AddRange(helper.Items.Cast<object>().ToArray());
            }
        }
    }

    public class FlaggedEnumFriendlyNameUIEditor<T> : FlaggedEnumUIEditor<T>
        where T : struct, Enum
    {
        public FlaggedEnumFriendlyNameUIEditor()
        {
            // Same editor with the helper's friendly-name option turned on.
            flagEnumCombo.UseFriendlyNames = true;
        }
    }
}
