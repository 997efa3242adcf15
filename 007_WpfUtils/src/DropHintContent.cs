/*
 * Immutable primary text, secondary hint and optional icon for the drop tool tip; the shorter
 * constructors fill any text they omit with empty strings.
 */
using System.Windows.Media;

namespace WpfUtils {
    public sealed record DropHintContent(
        string PrimaryText = "",
        string Hint = "",
        ImageSource? Icon = null) {
        public DropHintContent(ImageSource? icon) : this("", "", icon) { }
        public DropHintContent(string primaryText, ImageSource? icon) : this(primaryText, "", icon) { }
        /// <summary>
        /// Computed once at construction from PrimaryText and Icon, so a hint with no text or icon
        /// counts as empty.
        /// </summary>
        public bool HasContent =
            !string.IsNullOrWhiteSpace(PrimaryText) || Icon is not null;
    }
}
