using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI
{
    public partial class FilterMenuMulti
    {
        private IContainer components = null;
        public ComboBox OrientationsComboBox;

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
            OrientationsComboBox = new ComboBox();
            SuspendLayout();

            filterBySubsize.Location = new System.Drawing.Point(0, 46);
            SubsizesComboBox.Location = new System.Drawing.Point(0, 67);

            // 
            // OrientationsComboBox
            // 
            OrientationsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            OrientationsComboBox.FlatStyle = FlatStyle.Flat;
            OrientationsComboBox.FormattingEnabled = true;
            OrientationsComboBox.Location = new System.Drawing.Point(0, 21);
            OrientationsComboBox.Name = "OrientationsComboBox";
            OrientationsComboBox.Size = new System.Drawing.Size(178, 21);
            OrientationsComboBox.TabIndex = 3;

            // 
            // FilterMenuMulti
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(OrientationsComboBox);
            Name = "FilterMenuMulti";
            Size = new System.Drawing.Size(178, 89);
            Controls.SetChildIndex(filterByOrientation, 0);
            Controls.SetChildIndex(filterBySubsize, 0);
            Controls.SetChildIndex(SubsizesComboBox, 0);
            Controls.SetChildIndex(OrientationsComboBox, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
