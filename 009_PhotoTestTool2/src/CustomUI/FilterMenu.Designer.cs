using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI
{
    public partial class FilterMenu
    {
        private IContainer components = null;
        public CheckBox filterByOrientation;
        public CheckBox filterBySubsize;
        public ComboBox SubsizesComboBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            filterByOrientation = new CheckBox();
            filterBySubsize = new CheckBox();
            SubsizesComboBox = new ComboBox();

            SuspendLayout();
            // 
            // filterByOrientation
            // 
            filterByOrientation.AutoSize = true;
            filterByOrientation.FlatStyle = FlatStyle.Flat;
            filterByOrientation.Location = new System.Drawing.Point(0, 0);
            filterByOrientation.Margin = new Padding(0);
            filterByOrientation.MinimumSize = new System.Drawing.Size(0, 18);
            filterByOrientation.Name = "filterByOrientation";
            filterByOrientation.Size = new System.Drawing.Size(169, 18);
            filterByOrientation.TabIndex = 0;
            filterByOrientation.Text = @"Фильтровать по ориентации";
            filterByOrientation.UseVisualStyleBackColor = true;
            // 
            // filterBySubsize
            // 
            filterBySubsize.AutoSize = true;
            filterBySubsize.FlatStyle = FlatStyle.Flat;
            filterBySubsize.Location = new System.Drawing.Point(0, 18);
            filterBySubsize.Margin = new Padding(0);
            filterBySubsize.MinimumSize = new System.Drawing.Size(0, 18);
            filterBySubsize.Name = "filterBySubsize";
            filterBySubsize.Size = new System.Drawing.Size(171, 18);
            filterBySubsize.TabIndex = 1;
            filterBySubsize.Text = @"Фильтровать по подразмеру";
            filterBySubsize.UseVisualStyleBackColor = true;
            // 
            // SubsizesComboBox
            // 
            SubsizesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            SubsizesComboBox.FlatStyle = FlatStyle.Flat;
            SubsizesComboBox.FormattingEnabled = true;
            SubsizesComboBox.Location = new System.Drawing.Point(0, 39);
            SubsizesComboBox.Name = "SubsizesComboBox";
            SubsizesComboBox.Size = new System.Drawing.Size(178, 21);
            SubsizesComboBox.TabIndex = 2;
            // 
            // FilterMenu
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(SubsizesComboBox);
            Controls.Add(filterBySubsize);
            Controls.Add(filterByOrientation);
            Margin = new Padding(0);
            Name = "FilterMenu";
            Size = new System.Drawing.Size(178, 61);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
