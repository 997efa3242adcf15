namespace ControlLibrary.Slider
{
  partial class Slider
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public System.Windows.Forms.ToolTip toolTip;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
      // 
      // Slider
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Margin = new System.Windows.Forms.Padding(0);
      this.MaximumSize = new System.Drawing.Size(13332, 14);
      this.MinimumSize = new System.Drawing.Size(0, 14);
      this.Name = "Slider";
      this.Size = new System.Drawing.Size(884, 14);
      this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AddNubClick);
      this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.SliderMouseWheel);
      this.ResumeLayout(false);
    }
  }
}
