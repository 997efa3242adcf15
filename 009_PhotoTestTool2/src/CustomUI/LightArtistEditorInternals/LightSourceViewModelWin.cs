using Cyotek.Windows.Forms;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.CustomUI.LightArtistEditorInternals;

internal class LightSourceViewModelWin : LightSourceViewModel
{
    private readonly ImageBox _imageBox;

    public LightSourceViewModelWin(string name, LightSource source, ImageBox imageBox) : base(name, source)
    {
        _imageBox = imageBox;

        // Position limits follow the image size in pixels, and editors are disabled while no image
        // is loaded; a source added while an image is shown takes its size at once.
        EventHandler imageChanged = (_, _) =>
        {
            PositionEditorsEnabled = _imageBox.Image != null;

            if (_imageBox.Image != null)
            {
                PositionXMax = _imageBox.Image.Width;
                PositionYMax = _imageBox.Image.Height;
            }
        };
        _imageBox.ImageChanged += imageChanged;
        imageChanged(this, EventArgs.Empty);
    }
}
