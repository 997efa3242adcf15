/*
 * Help window that shows documentation for a filter id in a WebControl, set up with a localized
 * domain, HTML folder and no-documentation message. Setting FilterDocumentationId shows the page
 * at once if the control is ready. Otherwise webControl_Ready shows the stored id when
 * initialization finishes. User closes, Escape and Ctrl+F4 only hide the form, so the same
 * instance can be shown again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using PhotoTestTool2.Properties;
using ControlLibrary;
using CoreUI.GoogleAnalytics;

namespace PhotoTestTool2.CustomUI
{
	public class MethodHelpBrowser : GATrackedForm
	{
		private IContainer components;
		private WebControl webControl;

		public MethodHelpBrowser()
		{
			this.InitializeComponent();
			this.LocalizeComponent();
		}

		
		private string filterDocId;
		public string FilterDocumentationId
		{
			get => this.filterDocId;
			set 
			{
				// Assigning the same id again is ignored, so the page is not reloaded.
				if (this.filterDocId != value)
				{
					this.filterDocId = value;
					if (this.webControl.IsReady && !this.webControl.IsDisposed)
					{
						this.webControl.ShowInfo(this.filterDocId);
					}
				}
			}
		}


		protected void LocalizeComponent()
		{
			this.Text = StringResources.MethodEditorHelp;
			this.webControl.DocumentationDomain = StringResources.WebControl_DocumentationDomain;
			this.webControl.NoDocumentationMessage = StringResources.WebControl_ShowInfo_NoDocumentation;
			this.webControl.FilterHtmlFolderName = StringResources.FiltersHtmlFolderName;
		}

		private void webControl_Ready(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(this.filterDocId))
			{
				this.webControl.ShowInfo(this.filterDocId);
				this.webControl.Focus();
			}
		}
		
		private void MethodHelpBrowser_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only user-initiated closes are cancelled. Closes for any other reason go ahead.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape || (ModifierKeys.HasFlag(Keys.Control) && keyData == Keys.F4))
			{
				this.Hide();
				this.Owner.Focus();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			if (disposing && this.webControl != null)
			{
				// Detaches the Ready handler so a late Ready event cannot reach a disposed form.
				this.webControl.Ready -= this.webControl_Ready;
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new(typeof(MethodHelpBrowser));
			this.webControl = new WebControl();
			this.SuspendLayout();
			// 
			// webControl
			// 
			this.webControl.Dock = DockStyle.Fill;
			this.webControl.DocumentationDomain = null;
			this.webControl.InitializationText = "Initializing...";
			this.webControl.Location = new Point(0, 0);
			this.webControl.Name = "webControl";
			this.webControl.NoDocumentationMessage = null;
			this.webControl.Size = new Size(804, 620);
			this.webControl.TabIndex = 0;
			this.webControl.Ready += this.webControl_Ready;
			// 
			// MethodHelpBrowser
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(804, 620);
			this.Controls.Add(this.webControl);
			this.GoogleAnalyticsScreenName = "MethodHelpBrowser";
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MinimizeBox = false;
			this.Name = "MethodHelpBrowser";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "MethodHelpBrowser";
			this.FormClosing += this.MethodHelpBrowser_FormClosing;
			this.ResumeLayout(false);
		}
	}
}
