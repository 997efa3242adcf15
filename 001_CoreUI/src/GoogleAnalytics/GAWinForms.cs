/*
 * Sends unhandled UI-thread exceptions to GA as fatal, then shows the standard exception dialog.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using PhotoTestTool2.GoogleAnalytics;


namespace CoreUI.GoogleAnalytics {
	public static class GAWinForms {
		public static void Init() {
			Application.ThreadException += Application_ThreadException;
		}


		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
			GA.SendException(e.Exception, isFatal: true);
			using (var dialog = new ThreadExceptionDialog(e.Exception)) {
				// Cancel continues the application; otherwise pending hits get up to 3000 to flush
				// before exit.
				if (dialog.ShowDialog() == DialogResult.Cancel) {
					return;
				}

				GA.FlushAndWait(3000);
				Environment.Exit(0);
			}
		}
	}
}
