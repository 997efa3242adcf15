namespace ControlLibrary.Sprite;

/// <summary>
/// A panel that draws one image stretched over itself (the sprite control's aim).
/// </summary>
public class ImagePanel : Panel
{
	private readonly Image image;

	public ImagePanel(Image image)
	{
		this.image = image;
		this.DoubleBuffered = true;
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		e.Graphics.DrawImage(this.image, this.ClientRectangle);
	}
}
