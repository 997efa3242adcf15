using System;
using System.Windows.Forms;
using PhotoTestTool2.Project.Xml;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// One row of the restore-documents dialog: the document type, its path and a button to pick
    /// another PSD file, which raises PathSelected.
    /// </summary>
    public class RestoreDocumentUserControl : UserControl
    {
        public class PathSelectedEventArgs(string newPath) : EventArgs
        {
            public string NewPath { get; } = newPath;
        }

        private readonly Label typeLabel = new() { Dock = DockStyle.Top, AutoSize = true };
        private readonly TextBox pathBox = new() { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly Button browseButton = new() { Dock = DockStyle.Right, Text = "...", Width = 40 };
        private Document.TYPE docType;

        public RestoreDocumentUserControl()
        {
            var row = new Panel { Dock = DockStyle.Top, Height = pathBox.PreferredHeight };
            row.Controls.Add(pathBox);
            row.Controls.Add(browseButton);
            Controls.Add(row);
            Controls.Add(typeLabel);
            browseButton.Click += BrowseButton_Click;
        }

        public event EventHandler<PathSelectedEventArgs> PathSelected;

        public Document.TYPE DocType
        {
            get => docType;
            set
            {
                docType = value;
                typeLabel.Text = value.ToString();
            }
        }

        public string DocPath
        {
            get => string.IsNullOrEmpty(pathBox.Text) ? null : pathBox.Text;
            set => pathBox.Text = value ?? "";
        }

        /// <summary>The minimum size scales with the form too (Mono leaves it as designed, so hidden rows took more than their height away).</summary>
        protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            MinimumSize = new System.Drawing.Size((int)(MinimumSize.Width * factor.Width), (int)(MinimumSize.Height * factor.Height));
            base.ScaleControl(factor, specified);
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            using var dialog = new OpenFileDialog { Filter = "PSD (*.psd)|*.psd", FileName = DocPath ?? "" };
            if (dialog.ShowDialog(this) == DialogResult.OK)
                PathSelected?.Invoke(this, new PathSelectedEventArgs(dialog.FileName));
        }
    }
}
