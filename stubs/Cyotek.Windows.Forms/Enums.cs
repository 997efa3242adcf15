// Stand-in for Cyotek.Windows.Forms: the enums and event args its callers name.
namespace Cyotek.Windows.Forms;

public enum ImageBoxPanMode { None, Left, Middle, Both }

public enum ImageBoxSizeMode { Normal, Fit, Stretch }

public enum ImageBoxGridDisplayMode { None, Client, Image }

public enum ImageBoxBorderStyle { None, FixedSingle }

public enum ColorSliderNubStyle { None, BottomRight, TopLeft }

public class ImageBoxZoomEventArgs(int oldZoom, int newZoom) : EventArgs
{
    public int OldZoom { get; } = oldZoom;
    public int NewZoom { get; } = newZoom;
}
