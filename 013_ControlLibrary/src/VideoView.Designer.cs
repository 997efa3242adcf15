namespace ControlLibrary;

partial class VideoView
{
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.VScrollBar vScrollBar;
    private System.Windows.Forms.HScrollBar hScrollBar;

    private void InitializeComponent()
    {
        this.vScrollBar = new System.Windows.Forms.VScrollBar();
        this.hScrollBar = new System.Windows.Forms.HScrollBar();
        this.SuspendLayout();
        // 
        // vScrollBar
        // 
        this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
        this.vScrollBar.Maximum = 1000;
        this.vScrollBar.Minimum = -100;
        this.vScrollBar.Name = "vScrollBar";
        this.vScrollBar.Size = new System.Drawing.Size(17, 80);
        this.vScrollBar.TabIndex = 0;
        this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
        // 
        // hScrollBar
        // 
        this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.hScrollBar.Maximum = 1000;
        this.hScrollBar.Minimum = -500;
        this.hScrollBar.Name = "hScrollBar";
        this.hScrollBar.Size = new System.Drawing.Size(80, 17);
        this.hScrollBar.TabIndex = 0;
        this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
        // 
        // VideoView
        // 
        this.Size = new System.Drawing.Size(1134, 438);
        this.ResumeLayout(false);
    }
}
