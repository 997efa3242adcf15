/*
 * Holds the enum value as a ulong and rebuilds the items each time EnumValue is set.
 * UseFriendlyNames therefore takes effect only if set before then. OnItemCheck sets or clears the
 * item's bits, then every item is rechecked against the new value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// The flags of <typeparamref name="T"/> as check list items: checking an item sets its bits,
    /// unchecking clears them, and every item shows whether all of its bits are set.
    /// </summary>
    public class FlaggedEnumUIEditorHelper<T>
        where T : struct, Enum
    {
        private ulong value;

        public bool UseFriendlyNames { get; set; }

        public List<FlagCheckedListBoxItem> Items { get; private set; } = new List<FlagCheckedListBoxItem>();

        public T EnumValue
        {
            get { return (T)Enum.ToObject(typeof(T), this.value); }
            set
            {
                this.value = Convert.ToUInt64(value);
                // Zero members are left out, because with no bits, (value & 0) == 0 would always
                // show them checked.
                this.Items = Enum.GetValues(typeof(T)).Cast<T>()
                    .Where(flag => Convert.ToUInt64(flag) != 0)
                    .Select(flag => new FlagCheckedListBoxItem(flag, this.UseFriendlyNames ? flag.GetFriendlyName() : flag.ToString()))
                    .ToList();
                this.UpdateChecks();
            }
        }

        public void OnItemCheck(FlagCheckedListBoxItem item, bool isChecked)
        {
            // Take Read=1, Write=2 and ReadWrite=3. From 1, checking ReadWrite gives 3 and all
            // three are checked. Unchecking Read then gives 2, which leaves only Write checked.
            this.value = isChecked ? this.value | item.Flag : this.value & ~item.Flag;
            this.UpdateChecks();
        }

        private void UpdateChecks()
        {
            foreach (var item in this.Items)
            {
                item.IsChecked = (this.value & item.Flag) == item.Flag;
            }
        }

        public class FlagCheckedListBoxItem
        {
            public FlagCheckedListBoxItem(T flag, string text)
            {
                this.Flag = Convert.ToUInt64(flag);
                this.Text = text;
            }

            public ulong Flag { get; }

            public string Text { get; }

            public bool IsChecked { get; set; }

            public override string ToString() => this.Text;
        }
    }
}
