// Stand-in for Ookii.Dialogs.Wpf.VistaFolderBrowserDialog: shows the framework's folder browser, owned by
// the given WPF window. That browser picks one folder, so SelectedPaths holds the one chosen.
using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; } = "";

        public string SelectedPath { get; set; } = "";

        public string[] SelectedPaths { get; private set; } = [];

        public bool ShowNewFolderButton { get; set; } = true;

        public bool Multiselect { get; set; }

        public bool? ShowDialog() => Show(null);

        public bool? ShowDialog(Window owner) => Show(new Owner(new WindowInteropHelper(owner).Handle));

        private bool? Show(Forms.IWin32Window? owner)
        {
            using var dialog = new Forms.FolderBrowserDialog
            {
                Description = Description,
                SelectedPath = SelectedPath,
                ShowNewFolderButton = ShowNewFolderButton,
            };
            if (dialog.ShowDialog(owner) != Forms.DialogResult.OK)
                return false;
            SelectedPath = dialog.SelectedPath;
            // Multiselect is ignored; Ookii's dialog can return several folders.
            SelectedPaths = [dialog.SelectedPath];
            return true;
        }

        private sealed class Owner(IntPtr handle) : Forms.IWin32Window
        {
            public IntPtr Handle { get; } = handle;
        }
    }
}
