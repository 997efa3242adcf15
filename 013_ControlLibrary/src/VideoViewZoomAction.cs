/*
 * Holds one requested zoom as a mode plus a percentage, with -1 as the percentage for modes that
 * are computed later; empty marks that no request is pending.
 */
namespace ControlLibrary;
public class VideoViewZoomAction
{
    public VideoViewZoomAction(ZoomMode mode, int zoom)
    {
        this.Mode = mode;
        this.Zoom = zoom;
    }

    public VideoViewZoomAction(ZoomMode mode)
    {
        this.Mode = mode;
        this.Zoom = -1;
    }

    public ZoomMode Mode { get; protected set; }

    public int Zoom {  get; protected set; }

    public static VideoViewZoomAction 
        empty = new VideoViewZoomAction(ZoomMode.Undefined);
}
