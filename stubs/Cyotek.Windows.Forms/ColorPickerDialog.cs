// Stand-in for Cyotek.Windows.Forms.ColorPickerDialog: a modal dialog editing a colour through its
// red, green, blue (and optionally alpha) channels, with a preview swatch and OK/Cancel.
namespace Cyotek.Windows.Forms;

/// <summary>
/// This stub edits the colour only through four numeric channels and a preview swatch; the Cyotek
/// dialog also offers a colour wheel and a colour grid.
/// </summary>
public class ColorPickerDialog : Form
{
    private readonly NumericUpDown[] channels = new NumericUpDown[4];
    private readonly Panel preview = new() { Dock = DockStyle.Top, Height = 40, BorderStyle = BorderStyle.FixedSingle };
    private readonly TableLayoutPanel table = new() { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5 };
    private bool updating;
    private Color color = Color.Black;

    public ColorPickerDialog()
    {
        this.Text = "Color";
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MinimizeBox = this.MaximizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ClientSize = new Size(220, 210);
        string[] names = ["R", "G", "B", "A"];
        for (int i = 0; i < 4; i++)
        {
            this.channels[i] = new NumericUpDown { Maximum = 255, Dock = DockStyle.Fill };
            this.channels[i].ValueChanged += this.Channel_ValueChanged;
            this.table.Controls.Add(new Label { Text = names[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
            this.table.Controls.Add(this.channels[i], 1, i);
        }
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
        var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
        buttons.Controls.AddRange([cancel, ok]);
        this.AcceptButton = ok;
        this.CancelButton = cancel;
        this.Controls.Add(this.table);
        this.Controls.Add(this.preview);
        this.Controls.Add(buttons);
        this.ShowAlphaChannel = true;
        this.ShowColor();
    }

    public event EventHandler PreviewColorChanged;

    public bool ShowAlphaChannel
    {
        get => this.channels[3].Visible;
        set => this.channels[3].Visible = this.table.GetControlFromPosition(0, 3).Visible = value;
    }

    public Color Color
    {
        get => this.color;
        set
        {
            this.color = value;
            this.ShowColor();
        }
    }

    private void ShowColor()
    {
        this.updating = true;
        this.channels[0].Value = this.color.R;
        this.channels[1].Value = this.color.G;
        this.channels[2].Value = this.color.B;
        this.channels[3].Value = this.color.A;
        this.updating = false;
        this.preview.BackColor = Color.FromArgb(255, this.color);
    }

    private void Channel_ValueChanged(object sender, EventArgs e)
    {
        if (this.updating)
            return;
        int alpha = this.ShowAlphaChannel ? (int)this.channels[3].Value : 255;
        this.color = Color.FromArgb(alpha, (int)this.channels[0].Value, (int)this.channels[1].Value, (int)this.channels[2].Value);
        this.preview.BackColor = Color.FromArgb(255, this.color);
        this.PreviewColorChanged?.Invoke(this, EventArgs.Empty);
    }
}
