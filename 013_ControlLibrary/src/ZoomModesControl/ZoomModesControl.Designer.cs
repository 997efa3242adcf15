namespace ControlLibrary.ZoomModesControl;

partial class ZoomModesControl {
  private System.ComponentModel.IContainer components = null;

  protected override void Dispose(bool disposing) {
    if(disposing && (components != null)) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent() {
    components = new System.ComponentModel.Container();
    chkFit = new System.Windows.Forms.CheckBox();
    chkSizeOriginal = new System.Windows.Forms.CheckBox();
    chkSizePhone = new System.Windows.Forms.CheckBox();
    toolTip1 = new System.Windows.Forms.ToolTip(components);
    tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
    tableLayoutPanel1.SuspendLayout();
    SuspendLayout();
    // 
    // chkFit
    // 
    chkFit.Appearance = System.Windows.Forms.Appearance.Button;
    chkFit.AutoSize = true;
    chkFit.Dock = System.Windows.Forms.DockStyle.Fill;
    chkFit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    chkFit.Location = new System.Drawing.Point(0, 0);
    chkFit.Margin = new System.Windows.Forms.Padding(0);
    chkFit.Name = "chkFit";
    chkFit.Size = new System.Drawing.Size(59, 25);
    chkFit.TabIndex = 0;
    chkFit.Text = "Вписать";
    chkFit.UseVisualStyleBackColor = true;
    chkFit.CheckedChanged += checkBox_CheckedChanged;
    // 
    // chkSizeOriginal
    // 
    chkSizeOriginal.Appearance = System.Windows.Forms.Appearance.Button;
    chkSizeOriginal.AutoSize = true;
    chkSizeOriginal.Dock = System.Windows.Forms.DockStyle.Fill;
    chkSizeOriginal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    chkSizeOriginal.Location = new System.Drawing.Point(59, 0);
    chkSizeOriginal.Margin = new System.Windows.Forms.Padding(0);
    chkSizeOriginal.Name = "chkSizeOriginal";
    chkSizeOriginal.Size = new System.Drawing.Size(40, 25);
    chkSizeOriginal.TabIndex = 1;
    chkSizeOriginal.Text = "1:1";
    chkSizeOriginal.UseVisualStyleBackColor = true;
    chkSizeOriginal.CheckedChanged += checkBox_CheckedChanged;
    // 
    // chkSizePhone
    // 
    chkSizePhone.Appearance = System.Windows.Forms.Appearance.Button;
    chkSizePhone.AutoSize = true;
    chkSizePhone.Dock = System.Windows.Forms.DockStyle.Fill;
    chkSizePhone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    chkSizePhone.Location = new System.Drawing.Point(99, 0);
    chkSizePhone.Margin = new System.Windows.Forms.Padding(0);
    chkSizePhone.Name = "chkSizePhone";
    chkSizePhone.Size = new System.Drawing.Size(62, 25);
    chkSizePhone.TabIndex = 2;
    chkSizePhone.Text = "Телефон";
    toolTip1.SetToolTip(chkSizePhone, "Размер как на экране телефона");
    chkSizePhone.UseVisualStyleBackColor = true;
    chkSizePhone.CheckedChanged += checkBox_CheckedChanged;
    // 
    // tableLayoutPanel1
    // 
    tableLayoutPanel1.AutoSize = true;
    tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    tableLayoutPanel1.ColumnCount = 3;
    tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
    tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
    tableLayoutPanel1.Controls.Add(chkFit, 0, 0);
    tableLayoutPanel1.Controls.Add(chkSizeOriginal, 1, 0);
    tableLayoutPanel1.Controls.Add(chkSizePhone, 2, 0);
    tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
    tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
    tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
    tableLayoutPanel1.Name = "tableLayoutPanel1";
    tableLayoutPanel1.RowCount = 1;
    tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
    tableLayoutPanel1.Size = new System.Drawing.Size(161, 25);
    tableLayoutPanel1.TabIndex = 3;
    // 
    // ZoomModesControl
    // 
    AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    AutoSize = true;
    Controls.Add(tableLayoutPanel1);
    Name = "ZoomModesControl";
    Size = new System.Drawing.Size(161, 25);
    Resize += ZoomModesControl_Resize;
    tableLayoutPanel1.ResumeLayout(false);
    tableLayoutPanel1.PerformLayout();
    ResumeLayout(false);
    PerformLayout();
  }

  private System.Windows.Forms.CheckBox chkFit;
  private System.Windows.Forms.CheckBox chkSizeOriginal;
  private System.Windows.Forms.CheckBox chkSizePhone;
  private System.Windows.Forms.ToolTip toolTip1;
  private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
}
