// Stand-in for Cyotek.Windows.Forms: the enums and event args its callers name.
namespace Cyotek.Windows.Forms;

public enum ImageBoxPanMode { None, Both }

public enum ImageBoxSizeMode { Normal, Fit }

public enum ImageBoxGridDisplayMode { None, Client }

public enum ImageBoxBorderStyle { None, FixedSingle }

public enum ColorSliderNubStyle { None }

public class ImageBoxZoomEventArgs(int oldZoom, int newZoom) : EventArgs
{
    public int OldZoom { get; } = oldZoom;
    public int NewZoom { get; } = newZoom;
}
