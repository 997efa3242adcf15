/*
 * Start dialog with three action buttons, a "don't show again" checkbox and a tile list of recent
 * files read from RecentFiles, where each tile's Tag holds its path. Clicking a tile, or pressing
 * Enter or Space on the selected tile, raises OpenRecent; if a handler sets Success to false, the
 * list is rebuilt from RecentFiles. The hovered tile is underlined and shows a hand cursor,
 * tracked through a single field. Escape closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Images;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.CustomUI
{
	public class GreetingsForm : GATrackedForm
	{
		/// <summary>
		/// Success starts as true; a handler sets it to false to report failure, which triggers the
		/// list rebuild.
		/// </summary>
		public class OpenRecentEventArgs : EventArgs
		{
			public readonly string FilePath;
			public bool Success;

			public OpenRecentEventArgs(string path)
			{
				FilePath = path;
				Success = true;
			}
		}

		public delegate void OpenRecentHandler(object sender, OpenRecentEventArgs e);

		public event OpenRecentHandler? OpenRecent;

		public GreetingsForm()
		{
			InitializeComponent();

			// Scales the sizes set by InitializeComponent to the current DPI.
			previewImageList.ImageSize = LogicalToDeviceUnits(previewImageList.ImageSize);
			recentListView.TileSize = LogicalToDeviceUnits(recentListView.TileSize);

			LocalizeComponent();
			UpdateRecentList();
			recentListView.EnableDoubleBuffer();
		}

		public void LocalizeComponent()
		{
			openProjectButton.Text = StringResources.OpenProject;
			createProjectButton.Text = StringResources.CreateProject;
			parsePSDButton.Text = StringResources.MainFormParsePSD;
			dontShowAgainCheckBox.Text = StringResources.DoNotShowAgain;
			Text = StringResources.GreetingsDialogText;
			recentProjectsLabel.Text = StringResources.RecentProjects + ":";
		}

		/// <summary>
		/// Meant to be read by the caller after the dialog closes.
		/// </summary>
		public bool DoNotShowAgain => dontShowAgainCheckBox.Checked;

		/// <summary>
		/// The tiles and the image list are cleared and filled together, so tile i uses image i;
		/// imageCount is the index of the preview just added.
		/// </summary>
		private void UpdateRecentList()
		{
			recentListView.BeginUpdate();

			recentListView.Items.Clear();
			previewImageList.Images.Clear();

			int imageCount = 0;
			foreach (var entry in RecentFiles.GetEntries())
			{
				previewImageList.Images.Add(entry.GetPreview().ToBitmap());
				ListViewItem item = recentListView.Items.Add(entry.name, imageCount);
				item.Tag = entry.path;
				imageCount++;
			}

			recentListView.EndUpdate();
		}

		private void OnOpenRecent(string path)
		{
			// The local copy keeps a handler removed after the null check from causing a null
			// call; with no handlers, nothing happens and the list is not refreshed.
			var handler = OpenRecent;
			if (handler != null)
			{
				OpenRecentEventArgs ea = new(path);
				handler(this, ea);
				if (!ea.Success) UpdateRecentList();
			}
		}

		// close form on Escape key
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#region Recent list view visual + selection handling

		/// <summary>
		/// The tile currently underlined; there is at most one.
		/// </summary>
		private ListViewItem? _lastHoveredItem = null!;

		private void RestoreLastHoveredItemState()
		{
			if (_lastHoveredItem != null)
			{
				// A new regular-style font removes the underline.
				_lastHoveredItem.Font = new Font(_lastHoveredItem.Font, FontStyle.Regular);

				_lastHoveredItem = null!;
			}
		}

		private void recentListView_MouseMove(object sender, MouseEventArgs e)
		{
			var item = recentListView.GetItemAt(e.Location.X, e.Location.Y);
			if (item != null)
			{
				// Moving between tiles restores the old tile first, so the null check below
				// underlines the new one; staying on the same tile changes nothing.
				if (_lastHoveredItem != null && _lastHoveredItem != item)
				{
					RestoreLastHoveredItemState();
				}

				if (_lastHoveredItem == null)
				{
					item.Font = new Font(item.Font, FontStyle.Underline);
					Cursor = Cursors.Hand;
					_lastHoveredItem = item;
				}
			}
			else
			{
				RestoreLastHoveredItemState();
				Cursor = Cursors.Default;
			}
		}

		private void recentListView_MouseLeave(object sender, EventArgs e)
		{
			RestoreLastHoveredItemState();
			Cursor = Cursors.Default;
		}

		private void recentListView_MouseClick(object sender, MouseEventArgs e)
		{
			var item = recentListView.GetItemAt(e.Location.X, e.Location.Y);
			if (item != null)
			{
				// Tag holds the entry path set in UpdateRecentList.
				OnOpenRecent((string)item.Tag);
			}
		}

		private void recentListView_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
			{
				// MultiSelect is off, so at most one tile is selected.
				if (recentListView.SelectedItems.Count > 0)
				{
					OnOpenRecent((string)recentListView.SelectedItems[0].Tag);
				}
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// components holds the preview image list.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private global::System.ComponentModel.IContainer components;
		public global::System.Windows.Forms.Button createProjectButton;
		public global::System.Windows.Forms.Button openProjectButton;
		public global::System.Windows.Forms.Button parsePSDButton;
		private global::System.Windows.Forms.CheckBox dontShowAgainCheckBox;
		private global::System.Windows.Forms.Panel panel1;
		private global::System.Windows.Forms.Label recentProjectsLabel;
		private global::System.Windows.Forms.ListView recentListView;
		private global::System.Windows.Forms.ImageList previewImageList;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(GreetingsForm));
			createProjectButton = new Button();
			openProjectButton = new Button();
			parsePSDButton = new Button();
			dontShowAgainCheckBox = new CheckBox();
			panel1 = new Panel();
			recentProjectsLabel = new Label();
			recentListView = new ListView();
			previewImageList = new ImageList(components);
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// createProjectButton
			// 
			createProjectButton.FlatStyle = FlatStyle.Flat;
			createProjectButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
			createProjectButton.Location = new Point(12, 77);
			createProjectButton.Name = "createProjectButton";
			createProjectButton.Size = new Size(180, 50);
			createProjectButton.TabIndex = 0;
			createProjectButton.Text = "Создать проект";
			createProjectButton.UseVisualStyleBackColor = true;
			// 
			// openProjectButton
			// 
			openProjectButton.FlatStyle = FlatStyle.Flat;
			openProjectButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
			openProjectButton.Location = new Point(12, 161);
			openProjectButton.Name = "openProjectButton";
			openProjectButton.Size = new Size(180, 50);
			openProjectButton.TabIndex = 1;
			openProjectButton.Text = "Открыть проект";
			openProjectButton.UseVisualStyleBackColor = true;
			// 
			// parsePSDButton
			// 
			parsePSDButton.FlatStyle = FlatStyle.Flat;
			parsePSDButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
			parsePSDButton.Location = new Point(12, 245);
			parsePSDButton.Name = "parsePSDButton";
			parsePSDButton.Size = new Size(180, 50);
			parsePSDButton.TabIndex = 2;
			parsePSDButton.Text = "Перечитать PSD";
			parsePSDButton.UseVisualStyleBackColor = true;
			// 
			// dontShowAgainCheckBox
			// 
			dontShowAgainCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			dontShowAgainCheckBox.AutoSize = true;
			dontShowAgainCheckBox.FlatStyle = FlatStyle.Flat;
			dontShowAgainCheckBox.Location = new Point(13, 358);
			dontShowAgainCheckBox.Name = "dontShowAgainCheckBox";
			dontShowAgainCheckBox.Size = new Size(103, 17);
			dontShowAgainCheckBox.TabIndex = 4;
			dontShowAgainCheckBox.Text = "don't show again";
			dontShowAgainCheckBox.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			panel1.Controls.Add(recentListView);
			panel1.Controls.Add(recentProjectsLabel);
			panel1.Location = new Point(198, 12);
			panel1.Name = "panel1";
			panel1.Size = new Size(340, 363);
			panel1.TabIndex = 6;
			// 
			// recentProjectsLabel
			// 
			recentProjectsLabel.Dock = DockStyle.Top;
			recentProjectsLabel.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, 204);
			recentProjectsLabel.Location = new Point(0, 0);
			recentProjectsLabel.Name = "recentProjectsLabel";
			recentProjectsLabel.Size = new Size(340, 19);
			recentProjectsLabel.TabIndex = 0;
			recentProjectsLabel.Text = "Recent:";
			// 
			// recentListView
			// 
			recentListView.BorderStyle = BorderStyle.FixedSingle;
			recentListView.Dock = DockStyle.Fill;
			recentListView.LargeImageList = previewImageList;
			recentListView.Location = new Point(0, 19);
			recentListView.MultiSelect = false;
			recentListView.Name = "recentListView";
			recentListView.Size = new Size(340, 344);
			recentListView.TabIndex = 1;
			recentListView.TileSize = new Size(320, 68);
			recentListView.UseCompatibleStateImageBehavior = false;
			recentListView.View = View.Tile;
			recentListView.KeyUp += recentListView_KeyUp;
			recentListView.MouseClick += recentListView_MouseClick;
			recentListView.MouseLeave += recentListView_MouseLeave;
			recentListView.MouseMove += recentListView_MouseMove;
			// 
			// previewImageList
			// 
			previewImageList.ColorDepth = ColorDepth.Depth32Bit;
			previewImageList.ImageSize = new Size(64, 64);
			previewImageList.TransparentColor = Color.Transparent;
			// 
			// GreetingsForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(550, 387);
			Controls.Add(panel1);
			Controls.Add(dontShowAgainCheckBox);
			Controls.Add(parsePSDButton);
			Controls.Add(openProjectButton);
			Controls.Add(createProjectButton);
			DoubleBuffered = true;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			GoogleAnalyticsScreenName = "GreetingsForm";
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "GreetingsForm";
			ShowInTaskbar = false;
			Text = "GreetingsForm";
			panel1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
