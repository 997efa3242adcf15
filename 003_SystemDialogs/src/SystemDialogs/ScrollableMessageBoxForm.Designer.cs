using System.Windows.Forms;
using System.ComponentModel;
namespace SystemDialogs;

partial class ScrollableMessageBoxForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    private Button button1;
    private RichTextBox textBoxMessage;
    private Panel panel1;
    private PictureBox pictureBoxForIcon;
    private Button button2;
    private Button button3;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.button1 = new Button();
        this.textBoxMessage = new RichTextBox();
        this.panel1 = new Panel();
        this.pictureBoxForIcon = new PictureBox();
        this.button2 = new Button();
        this.button3 = new Button();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxForIcon)).BeginInit();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.button1.DialogResult = DialogResult.OK;
        this.button1.Location = new Point(11, 66);
        this.button1.MinimumSize = new Size(0, 24);
        this.button1.Name = "button1";
        this.button1.Size = new Size(75, 24);
        this.button1.TabIndex = 2;
        this.button1.Text = "Button 1";
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Visible = false;
        // 
        // textBoxMessage
        // 
        this.textBoxMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.textBoxMessage.BackColor = Color.White;
        this.textBoxMessage.BorderStyle = BorderStyle.None;
        this.textBoxMessage.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.textBoxMessage.Location = new Point(50, 26);
        this.textBoxMessage.Margin = new Padding(0);
        this.textBoxMessage.Name = "textBoxMessage";
        this.textBoxMessage.ReadOnly = true;
        this.textBoxMessage.ScrollBars = RichTextBoxScrollBars.Vertical;
        this.textBoxMessage.Size = new Size(200, 20);
        this.textBoxMessage.TabIndex = 0;
        this.textBoxMessage.TabStop = false;
        this.textBoxMessage.Text = "<Message>";
        // 
        // panel1
        // 
        this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.panel1.BackColor = Color.White;
        this.panel1.Controls.Add(this.pictureBoxForIcon);
        this.panel1.Controls.Add(this.textBoxMessage);
        this.panel1.Location = new Point(-3, -4);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(268, 59);
        this.panel1.TabIndex = 1;
        // 
        // pictureBoxForIcon
        // 
        this.pictureBoxForIcon.BackColor = Color.Transparent;
        this.pictureBoxForIcon.Location = new Point(15, 19);
        this.pictureBoxForIcon.Name = "pictureBoxForIcon";
        this.pictureBoxForIcon.SizeMode = PictureBoxSizeMode.CenterImage;
        this.pictureBoxForIcon.Size = new Size(32, 32);
        this.pictureBoxForIcon.TabIndex = 8;
        this.pictureBoxForIcon.TabStop = false;
        // 
        // button2
        // 
        this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.button2.DialogResult = DialogResult.OK;
        this.button2.Location = new Point(92, 66);
        this.button2.MinimumSize = new Size(0, 24);
        this.button2.Name = "button2";
        this.button2.Size = new Size(75, 24);
        this.button2.TabIndex = 3;
        this.button2.Text = "Button 2";
        this.button2.UseVisualStyleBackColor = true;
        this.button2.Visible = false;
        // 
        // button3
        // 
        this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.button3.DialogResult = DialogResult.OK;
        this.button3.Location = new Point(173, 67);
        this.button3.MinimumSize = new Size(0, 24);
        this.button3.Name = "button3";
        this.button3.Size = new Size(75, 24);
        this.button3.TabIndex = 0;
        this.button3.Text = "Button 3";
        this.button3.UseVisualStyleBackColor = true;
        this.button3.Visible = false;
        // 
        // ScrollableMessageBoxForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(260, 102);
        this.Controls.Add(this.button3);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.panel1);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new Size(154, 140);
        this.Name = "ScrollableMessageBoxForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = SizeGripStyle.Show;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "<Caption>";

        this.Shown += this.ScrollableMessageBoxForm_Shown;
        this.KeyUp += this.ScrollableMessageBoxForm_KeyUp;
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxForIcon)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion
}
