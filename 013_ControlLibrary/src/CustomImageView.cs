/*
 * Shows an image in an ImageBox under a strip of zoom mode buttons and turns the chosen mode into
 * the box's zoom. Picking a mode applies it at once. A new image or a resize applies it again only
 * while FixZoomMode is on. The caption and button properties pass straight through to the zoom
 * modes control.
 */
using Cyotek.Windows.Forms;
using ControlLibrary.ZoomModesControl;

namespace ControlLibrary;

/// <summary>
/// An ImageBox preview with the zoom mode buttons (fit, 100%, phone size) above it. With
/// FixZoomMode on, the chosen mode stays in force: it is applied again whenever the image or the
/// control's size changes.
/// </summary>
public class CustomImageView : UserControl
{
    private readonly ZoomModesControl.ZoomModesControl zoomModes = new() { Dock = DockStyle.Top };

    public CustomImageView()
    {
        this.ImageBox = new ImageBox { Dock = DockStyle.Fill };
        // The box is added before the top-docked buttons so that the buttons take the top strip
        // first and the box fills what is left.
        this.Controls.Add(this.ImageBox);
        this.Controls.Add(this.zoomModes);
        this.zoomModes.Height = this.zoomModes.GetPreferredSize(Size.Empty).Height;
        // A mode change is applied even when FixZoomMode is off; only image and size changes
        // depend on it.
        this.zoomModes.ZoomModeChanged += (s, e) => this.ApplyZoomMode();
        this.ImageBox.ImageChanged += (s, e) => this.ReapplyFixedZoomMode();
        this.ImageBox.Resize += (s, e) => this.ReapplyFixedZoomMode();
        this.ImageBox.Paint += (s, e) => this.ImageBoxPaint?.Invoke(s, e);
    }

    /// <summary>Raised after the image box has painted, with the image box as sender.</summary>
    public event PaintEventHandler ImageBoxPaint;

    public ImageBox ImageBox { get; }

    public bool FixZoomMode
    {
        get => this.zoomModes.FixZoomMode;
        set => this.zoomModes.FixZoomMode = value;
    }

    public bool ShowPhoneButton
    {
        get => this.zoomModes.ShowPhoneButton;
        set => this.zoomModes.ShowPhoneButton = value;
    }

    public string FitButtonText
    {
        get => this.zoomModes.Captions.FitButtonText;
        set => this.zoomModes.Captions.FitButtonText = value;
    }

    public string PhoneButtonText
    {
        get => this.zoomModes.Captions.PhoneButtonText;
        set => this.zoomModes.Captions.PhoneButtonText = value;
    }

    public string PhoneButtonTooltipText
    {
        get => this.zoomModes.Captions.PhoneButtonTooltip;
        set => this.zoomModes.Captions.PhoneButtonTooltip = value;
    }

    private void ReapplyFixedZoomMode()
    {
        if (this.FixZoomMode)
            this.ApplyZoomMode();
    }

    private void ApplyZoomMode()
    {
        var image = this.ImageBox.Image;
        // With no image the mode is not applied; a later image brings it back only while
        // FixZoomMode is on.
        if (image == null)
            return;
        switch (this.zoomModes.ZoomMode)
        {
            case ZoomModes.Fit:
                this.ImageBox.ZoomToFit();
                break;
            case ZoomModes.OriginalSize:
                this.ImageBox.Zoom = 100;
                break;
            case ZoomModes.PhoneSize:
                // The int cast truncates: a 1170 x 2532 image at 96 dpi gives a factor of about
                // 0.2087, so the zoom is 20.
                this.ImageBox.Zoom = (int)(SystemDPI.CalculateZoomForPhone(image.Width, image.Height, this.DeviceDpi) * 100);
                break;
        }
    }
}
