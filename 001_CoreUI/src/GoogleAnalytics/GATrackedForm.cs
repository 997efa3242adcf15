/*
 * Base form that reports itself to the GA analytics helper: on load it sends a screen view plus a
 * "run" event, and on close a "closed" event whose label includes the DialogResult. Both sends are
 * skipped in the designer or when GoogleAnalyticsEnabled is false, and the label names the screen
 * of a tracked parent form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PhotoTestTool2.GoogleAnalytics;


namespace CoreUI.GoogleAnalytics {
	/// <summary>
	/// Tracks page
	/// </summary>
	public class GATrackedForm : Form {
		public GATrackedForm() {
			this.GoogleAnalyticsEnabled = true;
			// Defaults to the runtime type's full name, so each subclass gets its own screen name.
			this.GoogleAnalyticsScreenName = this.GetType().ToString();
		}

		private string m_ScreenName;

		[DisplayName("Screen name for Google Analytics")]
		[Description("This name will be used for events, associated with this form")]
		public string GoogleAnalyticsScreenName {
			get { return m_ScreenName; }
			set { 
				// Null, empty or whitespace falls back to the type name, so the form never reports
				// a blank screen name.
				if (string.IsNullOrWhiteSpace(value)) {
					m_ScreenName = this.GetType().ToString();
				} else {
					m_ScreenName = value;
				}
			}
		}

		public bool GoogleAnalyticsEnabled { get; set; }


		protected override void OnLoad(EventArgs e) {
			// Logged before base.OnLoad, so the run event goes out before any Load handlers
			// execute.
			LogFormRun();
			base.OnLoad(e);
		}


		protected override void OnFormClosed(FormClosedEventArgs e) {
			LogFormClosed();
			base.OnFormClosed(e);
		}


		/// <summary>
		/// Builds the event label, for example "parent Main, result: OK" for a parent named Main
		/// with includeResult set, or null with no tracked parent and includeResult false.
		/// </summary>
		private string GetTag(bool includeResult = false) {
			var parentTrackedForm = this.Parent as GATrackedForm;
			string tag = parentTrackedForm == null ? null : parentTrackedForm.GoogleAnalyticsScreenName;
			tag = tag != null ? "parent " + tag : null;

			if (includeResult) {
				if (tag != null) {
					tag = tag + ", result: " + this.DialogResult.ToString();
				} else {

					tag = "result: " + this.DialogResult.ToString();

				}
			}
			return tag;
		}


		/// <summary>
		/// Skipped in the designer and for forms with analytics disabled, so those send neither the screen view
		/// nor the run event.
		/// </summary>
		private void LogFormRun() {
			//Catch design-time
			if (this.DesignMode || !this.GoogleAnalyticsEnabled) {
				return;
			}

			GA.SendScreenView(this.GoogleAnalyticsScreenName);
			GA.ScreenEvent.Send("run", this.GoogleAnalyticsScreenName, this.GetTag(includeResult: false));
		}


		private void LogFormClosed() {
			//Catch design-time
			if (this.DesignMode || !this.GoogleAnalyticsEnabled) {
				return;
			}
			 
			GA.ScreenEvent.Send("closed", this.GoogleAnalyticsScreenName, this.GetTag(includeResult: true));
		}
	}
}
