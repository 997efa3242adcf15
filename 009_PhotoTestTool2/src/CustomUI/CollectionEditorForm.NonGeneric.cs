/*
 * Declares a non-generic form type that adds nothing to its tracked-form base.
 */
using System.Diagnostics.Contracts;
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI
{
	public class CollectionEditorForm : CoreUI.GoogleAnalytics.GATrackedForm
	{
		public CollectionEditorForm()
		{
		}
	}
}
