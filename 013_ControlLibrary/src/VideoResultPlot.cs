/*
 * Adapts VideoView to IResultPlot. Showing or hiding the plot also starts or stops playback,
 * ZoomChanged is raised again as PlotZoomChanged with this control as sender, and ZoomValue reads
 * the current zoom percentage.
 */
using ControlLibrary.PttEventArgs;
using LibVLCSharp.Shared;
using NotNull = System.Diagnostics.CodeAnalysis.NotNullAttribute;

namespace ControlLibrary;

public class VideoResultPlot : VideoView, IResultPlot
{
    public event EventHandler<ZoomChangedArgs> PlotZoomChanged;

    public VideoResultPlot()
    {
        ZoomChanged += VideoResultPlot_ZoomChanged;
    }

    private void VideoResultPlot_ZoomChanged(
        object sender, ZoomChangedArgs e)
    {
        PlotZoomChanged?.Invoke(this, e);
    }

    public void HidePlot()
    {
        Visible = false;
    }

    public void ShowPlot()
    {
        Visible = true;
    }

    public void StartDisplay()
    {
        ShowPlot();
        Play();
    }

    public void StopDisplay()
    {
        HidePlot();
        Stop();
    }

    public bool HasResult()
    {
        // A result exists whenever a non-empty path is set, whether or not parsing has finished.
        return !string.IsNullOrEmpty(Path);
    }

    public int ZoomValue
    {
        get
        {
            return CalcCurrentZoom();
        }
    }

    public object Source
    {
        get => Path;
        set
        {
            // A string must name an existing file or FileNotFoundException is thrown; null clears
            // Path and any other type throws ArgumentException. Assigning Path is what loads the
            // media.
            var filename = value as string;

            if (filename is not null)
            {
                if (File.Exists(filename))
                    Path = filename;
                else
                    throw new FileNotFoundException(value.ToString());
            }
            else if (value is not null)
            {
                throw new ArgumentException("Source");
            }
            else
            {
                Path = null;
            }
        }
    }
  
    object IResultPlot.Tag 
    { 
        get => Tag; 
        set => Tag = value; 
    }
}
