/*
 * Gives the analytics code display metrics via IScreenInfoProvider, read from WinForms Screen on
 * every access: primary screen size and bit depth, and monitor count.
 */
using System.Windows.Forms;
using Size = System.Drawing.Size;
using PhotoTestTool2.GoogleAnalytics;


namespace CoreUI.GoogleAnalytics {
	public class WinFormsScreenInfoProvider : IScreenInfoProvider {
		public WinFormsScreenInfoProvider() {
			
		}

		public Size ScreenResolution {
			get {
				var screen = Screen.PrimaryScreen;
				return new Size(screen.Bounds.Width, screen.Bounds.Height);
			}
		}


		public int ScreenColorDepth {
			get { return Screen.PrimaryScreen.BitsPerPixel; }
		}


		public int MonitorCount {
			get { return Screen.AllScreens.Length; }
		}
	}
}
