/*
 * Shows a modal Yes/No warning about unsaved changes with resource strings and returns the user's
 * choice.
 */
using System.Windows.Forms;
using PhotoTestTool2.Properties;

namespace CoreUI {
	public static class UnsavedChangesDialog {
		public static DialogResult Show(IWin32Window owner) {
			return MessageBox.Show(owner, 
				StringResources.ThereAreUnsavedChangesQuestion, 
				StringResources.Question, 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Exclamation);
		}
	}
}
