/*
 * ImageBox that serves as an IResultPlot. Show, hide, start and stop map onto Visible, the result
 * is kept as Image, and each ImageBox zoom change is passed on as PlotZoomChanged with its old and
 * new values.
 */
using System;
using System.Drawing;
using Cyotek.Windows.Forms;
using ControlLibrary;
using ControlLibrary.PttEventArgs;

namespace PhotoTestTool2.CustomUI;

public sealed class PictureResultPlot : ImageBox, ControlLibrary.IResultPlot
{
	public PictureResultPlot()
		: base()
	{		
		this.Zoomed += this.PictureResultPlot_Zoomed;
		this.TextDisplayMode = ImageBoxGridDisplayMode.Client;
	}

	private void PictureResultPlot_Zoomed(object sender, ImageBoxZoomEventArgs e)
	{
		this.PlotZoomChanged?.Invoke(this, new () { OldZoom = e.OldZoom, NewZoom = e.NewZoom });
	}

	#region IResultPlot Members

	public event System.EventHandler<ZoomChangedArgs> PlotZoomChanged;
	
	public void HidePlot()
	{
		this.Visible = false;
	}

	public void ShowPlot()
	{
		this.Visible = true;
	}

	public void ZoomAsPhone()
	{
		if (this.Image == null)
		{
			return;
		}
		// The helper's factor is scaled by 100 into ImageBox's percent Zoom, so 0.5 becomes 50.
		// Without an image nothing changes.
		this.Zoom = (int)(SystemDPI.CalculateZoomForPhone(this.Image.Width, this.Image.Height, this.DeviceDpi) * 100);
	}

	void IResultPlot.Zoom(int zoom)
	{
		this.Zoom = zoom;
	}

	public void StartDisplay()
	{
		this.ShowPlot();
	}

	public void StopDisplay()
	{
		this.HidePlot();
	}

	public bool HasResult()
	{
		return this.Image != null;
	}

	public int ZoomValue => this.Zoom;

	public object Source
	{
		get => this.Image;
		set
		{
			// Only an Image or null is accepted; any other object throws ArgumentException.
			if (value is Image image)
			{
				this.Image = image;
			}
			else if (value != null)
			{
				throw new ArgumentException(nameof(Source));
			}
			else
			{
				this.Image = null;
			}
		}
	}
	
	object IResultPlot.Tag
	{
		get => this.Tag;
		set => this.Tag = value;
	}
	#endregion
}
