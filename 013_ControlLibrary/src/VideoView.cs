/*
 * Plays a video through a LibVLC view docked inside a Panel and zooms and pans by moving and
 * resizing that Panel, with two scroll bars tracking its offset. EndInit creates the LibVLC
 * instance and the player, Control_Load starts the current Path once the handle exists, and later
 * changes go through OnPathChanged. The frame size is unknown until an asynchronous parse
 * finishes, so zoom requests made earlier are stored in prevZoomAction and replayed by RestoreZoom
 * after parsing and on each resize. ZoomChanging handlers may cancel a zoom before ZoomChanged
 * reports it.
 */
using ControlLibrary.PttEventArgs;
using LibVLCSharp.Shared;
using LibVLCSharp.WinForms;
using Media = LibVLCSharp.Shared.Media;
using VlcVideoView = LibVLCSharp.WinForms.VideoView;
using VideoParsedStatus = global::VideoView.VideoParsedStatus;

namespace ControlLibrary;

public partial class VideoView : ScrollableControl, ISupportInitialize
{
    /// <summary>
    /// Both stay null until ISupportInitialize.EndInit, so Play, Stop, Control_Load and
    /// OnPathChanged do nothing before it.
    /// </summary>
    private LibVLC libVlc;
    private MediaPlayer mp;

    private VlcVideoView videoView1;
    private Panel videoContainer;
    private const int Border = 50;

    /// <summary>
    /// Frame size in pixels; it is 0 until parsing reports a video track, and TargetZoom does
    /// nothing while either value is 0.
    /// </summary>
    public int videoWidth, videoHeight;
    /// <summary>
    /// The last requested zoom, as a percentage or a mode, replayed by RestoreZoom once the frame
    /// size is known and after each resize.
    /// </summary>
    private VideoViewZoomAction prevZoomAction;

    public event EventHandler PathChanged;
    public event EventHandler<ZoomChangingArgs> ZoomChanging;
    public event EventHandler<ZoomChangedArgs> ZoomChanged;

    /// <summary>
    /// Set to Seted once media is playing and to Parsed once the frame size is known; Zoom,
    /// ZoomToFit and ZoomAsPhone only act when it is Parsed.
    /// </summary>
    private VideoParsedStatus mediaStatus;
    public bool IsPanning { get; set; }

    private string videoPath;
    public string Path
    {
        get => videoPath;
        set
        {
            if (value == Path)
                return;

            videoPath = value;

            OnPathChanged(EventArgs.Empty);
        }
    }

    private Point startingPanPoint = Point.Empty;

    public VideoView()
    {
        InitializeComponent();

        videoView1 = new VlcVideoView();
        videoView1.Dock = DockStyle.Fill;

        videoContainer = new Panel();
        videoContainer.Size = new Size(500, 500);

        videoContainer.Controls.Add(videoView1);

        Controls.Add(vScrollBar);
        Controls.Add(hScrollBar);
        Controls.Add(videoContainer);

        this.BackColor =
        videoView1.BackColor =
            videoContainer.BackColor = SystemColors.Control;

        this.AutoScroll = false; ///без этого ctrl+zвуум работает некорректно

        videoView1.MouseDown += videoView1_MouseDown;
        videoView1.MouseMove += videoView1_MouseMove;
        videoView1.MouseUp += videoView1_MouseUp;

        SizeChanged += VideoView1_SizeChanged;

        prevZoomAction = VideoViewZoomAction.empty;
    }

    public int VideoWidth
    {
        get => videoWidth;
    }

    public int VideoHeight
    {
        get => videoHeight;
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        // Only the sign of Delta counts: each wheel message scales by 1.02 or its inverse, so zoom
        // 100 goes to 102 or 98.
        var scaleFactor = e.Delta > 0 ? 1.02f : 1f / 1.02f;
        TargetZoom(e.Location, scaleFactor);

        base.OnMouseWheel(e);
    }

    public void Play()
    {
        mp?.Play();
    }

    public void Stop()
    {
        mp?.Stop();
    }

    /// <summary>
    /// Runs on HandleCreated, which is wired in EndInit, to start a Path that was assigned before
    /// the handle existed.
    /// </summary>
    private void Control_Load(object sender, EventArgs e)
    {
        if (mp is null || libVlc is null)
            return;

        mp.EnableMouseInput = false;
        mp.EnableKeyInput = false;

        if (!string.IsNullOrWhiteSpace(Path))
        {
            using var media = new Media(
                libVlc, Path, FromType.FromPath);

            mp.Play(media);
            mediaStatus = VideoParsedStatus.Seted;

            FetchVideo(iterable: true);
        }

        // Turns on the shared wheel redirection so that wheel input over the video reaches this
        // control.
        VideoViewMessageFilter.Active = true;

        vScrollBar.Reset();
        hScrollBar.Reset();
    }

    protected virtual void OnPathChanged(EventArgs empty)
    {
        // Before EndInit the path is only stored and Control_Load loads it later; PathChanged is
        // not raised in this case.
        if (mp is null || libVlc is null)
            return;

        if (string.IsNullOrWhiteSpace(Path))
        {
            mp.Stop();
            mp.Media = null;
        }
        else
        {
            // Clearing the frame size makes zoom requests queue in prevZoomAction until the new
            // media is parsed.
            videoHeight = videoWidth = 0;

            using var media = new Media(
                libVlc, Path, FromType.FromPath);

            mp.Play(media);
            mediaStatus = VideoParsedStatus.Seted;

            FetchVideo(iterable: true);
        }

        PathChanged?.Invoke(this, EventArgs.Empty);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();

            mp?.Stop(); 
            mp?.Dispose();

            libVlc?.Dispose();
        }

        base.Dispose(disposing);
    }

    void ISupportInitialize.BeginInit()
    {
        videoView1.BeginInit();
    }

    void ISupportInitialize.EndInit()
    {
        libVlc = new LibVLC($"--input-repeat={int.MaxValue}"); //CommandLineOptions
        mp = new MediaPlayer(libVlc)
        {
            EnableMouseInput = false,
            EnableKeyInput = false
        };
        videoView1.MediaPlayer = mp;

        this.HandleCreated += Control_Load;

        videoView1.EndInit();
    }

    /// <summary>
    /// Scales videoContainer about point p so the pixel under p stays in place: with Left 0, Width
    /// 500, p.X 100 and factor 1.02, Left becomes -2 and Width 510, and 20% of 510 from -2 is again
    /// 100.
    /// </summary>
    protected void TargetZoom(Point p, float zoomInOutValue)
    {
        if (VideoWidth == 0 || VideoHeight == 0)
            return;

        var prevZoom = CalcCurrentZoom();
        // The result is truncated, so 100 * 1.02 gives 102 and 100 / 1.02 gives 98.
        var newZoom = (int)(CalcCurrentZoom() * zoomInOutValue);

        if (!OnZoomChanging(newZoom, prevZoom))
            return;

        this.prevZoomAction = new VideoViewZoomAction(
            ZoomMode.Zoom, newZoom);

        int offset_x = (int)(p.X - zoomInOutValue * (p.X - videoContainer.Left));
        int offset_y = (int)(p.Y - zoomInOutValue * (p.Y - videoContainer.Top));
        int w = (int)(videoContainer.Width * zoomInOutValue);
        int h = (int)(videoContainer.Height * zoomInOutValue);

        videoContainer.Location = new(offset_x, offset_y);
        videoContainer.Size = new(w, h);

        // recalcScrolls is false, so the location just set around p is kept and only the bar
        // ranges follow it.
        AdjustScrollBarsAndValues();

        ZoomChanged?.Invoke(
            this,
            new ZoomChangedArgs
            {
                NewZoom = newZoom,
                OldZoom = prevZoom,
            }
        );
    }

    private void videoView1_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            // This stays true only if the button is released with no move while panning, so a
            // plain press and release raises Click.
            isClickPending = true;
            startingPanPoint = new Point(e.Location.X, e.Location.Y);
            IsPanning = true;
        }
    }

    private bool isClickPending;

    private void videoView1_MouseUp(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            IsPanning = false;

            if (isClickPending)
            {
                this.OnClick(e);
            }

            startingPanPoint = Point.Empty;
        }
    }

    private void videoView1_MouseMove(object sender, MouseEventArgs e)
    {
        if (IsPanning)
        {
            isClickPending = false;

            // The offset is start minus current, so dragging right gives a negative X, which
            // lowers the scroll value and moves the video right; an axis whose bar is hidden keeps
            // its position.
            Point diff = new(startingPanPoint.X - e.Location.X,
                             startingPanPoint.Y - e.Location.Y);
            var top = videoContainer.Location.Y;
            var left = videoContainer.Location.X;
            if (vScrollBar.Visible)
            {
                vScrollBar.ScrollTo(diff.Y);
                top = vScrollBar.CalcTopOnScrollValue(
                    videoContainer, this, Border);
            }
            if (hScrollBar.Visible)
            {
                hScrollBar.ScrollTo(diff.X);
                left = hScrollBar.CalcLeftOnScrollValue(
                    videoContainer, this, Border);
            }

            videoContainer.Location = new(left, top);
            // e.Location plus diff equals the previous anchor, so the anchor stays fixed in
            // videoView1's coordinates, which move with the container.
            startingPanPoint = new(e.Location.X + diff.X, e.Location.Y + diff.Y);
        }
    }
    
    private void VideoView1_SizeChanged(object sender, EventArgs e)
    {
        // The ranges are updated first and the last zoom request is then applied again, so fit and
        // phone modes follow the new size.
        AdjustScrollBarsAndValues();
        RestoreZoom();
    }
    /// <summary>
    /// Sets an absolute zoom in percent by sizing the Panel to the frame times zoom/100 and
    /// centring it; for example, a 640x360 frame at 150 in a 1134x438 control becomes 960x540 at
    /// (87, -51).
    /// </summary>
    protected void ZoomInternal(int zoom)
    {
        var prevZoom = CalcCurrentZoom();

        if (!OnZoomChanging(zoom, prevZoom))
            return;

        this.prevZoomAction = new VideoViewZoomAction(
            ZoomMode.Zoom, zoom);

        float ratio = zoom / 100f;
        var loc = GetVideoPlotLocation(ratio);
        var size = GetVideoPlotSize(ratio);

        videoContainer.Location = loc;
        videoContainer.Size = size;

        // Where a bar is visible, the centred position on that axis is replaced by the position
        // that the bar's rescaled value gives.
        AdjustScrollBarsAndValues(recalcScrolls: true);

        ZoomChanged?.Invoke(
            this,
            new ZoomChangedArgs
            {
                NewZoom = zoom,
                OldZoom = prevZoom,
            }
        );
    }

    public void Zoom(int zoom)
    {
        // Before parsing, the request is only remembered for RestoreZoom to apply later.
        if (mediaStatus == VideoParsedStatus.Parsed)
            this.ZoomInternal(zoom);
        else
            this.prevZoomAction = new VideoViewZoomAction(ZoomMode.Zoom, zoom);
    }

    public void ZoomToFit()
    {
        // Stores the mode rather than a number, so the fit is computed against the size at replay
        // time.
        if (mediaStatus != VideoParsedStatus.Parsed)
            this.prevZoomAction = new VideoViewZoomAction(ZoomMode.ZoomToFit);
        else
            Zoom(CalcCurrentFitZoom());
    }

    public void ZoomAsPhone()
    {
        if (mediaStatus != VideoParsedStatus.Parsed)
            this.prevZoomAction = new VideoViewZoomAction(ZoomMode.ZoomAsPhone);
        else
        {
            var phoneZoom = SystemDPI.CalculateZoomForPhone(
           VideoWidth, VideoHeight, this.DeviceDpi);

            Zoom((int)(phoneZoom * 100f));
        }
    }
    protected Size GetVideoPlotSize(float ratio = 1f)
    {
        float w = VideoWidth * ratio;
        float h = VideoHeight * ratio;

        return new Size((int)w, (int)h);
    }
    protected Point GetVideoPlotLocation(float ratio = 1f)
    {
        Size imageSize = GetVideoPlotSize(ratio);

        int w = this.Width;
        int h = this.Height;

        int x = (int)((w - imageSize.Width) / 2f);
        int y = (int)((h - imageSize.Height) / 2f);

        return new Point(x, y);
    }
    protected int CalcCurrentFitZoom()
    {
        // Subtracts one scroll bar arrow height as a margin; with 17 pixels, a 640x360 frame in
        // 1134x438 gives 174 horizontally and 116 vertically, so the result is 116.
        int horzRatio = (int)((float)
            (this.Width - SystemInformation.VerticalScrollBarArrowHeight) / VideoWidth * 100f);

        int vertRatio = (int)((float)
            (this.Height - SystemInformation.VerticalScrollBarArrowHeight) / VideoHeight * 100f);

        return Math.Min(horzRatio, vertRatio);
    }
    protected int CalcCurrentZoom()
    {
        var horz = (int)Math.Round((float)videoContainer.Size.Width / VideoWidth * 100f);
        var vert = (int)Math.Round((float)videoContainer.Size.Height / VideoHeight * 100f);

        return Math.Min(horz, vert);
    }
    protected bool OnZoomChanging(int newZoom, int currentZoom)
    {
        var args = new ZoomChangingArgs
        {
            Allow = true,
            CurrentZoom = currentZoom,
            NewZoom = newZoom,
        };

        ZoomChanging?.Invoke(this, args);

        // True unless a handler clears Allow, which includes the case where nothing is subscribed.
        return args.Allow;
    }
    protected void AdjustScrollBarsAndValues(bool recalcScrolls = false)
    {
        vScrollBar.LargeChange = 20;
        hScrollBar.LargeChange = 20;

        vScrollBar.UpdateVScrollBarSize(videoContainer, this, Border);
        hScrollBar.UpdateHScrollBarSize(videoContainer, this, Border);

        var loc = videoContainer.Location;

        if (recalcScrolls)
        {
            if (hScrollBar.Visible)
                loc.X = hScrollBar.CalcLeftOnScrollValue(videoContainer, this, Border);
            
            if (vScrollBar.Visible)
                loc.Y = vScrollBar.CalcTopOnScrollValue(videoContainer, this, Border);
                
            videoContainer.Location = loc;
        }
    }
    private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
    {
        var loc = videoContainer.Location;
        // Moves the Panel opposite to the value change, so raising the value by 10 shifts the
        // video up 10 pixels.
        loc.Offset(0, -(e.NewValue - e.OldValue));
        videoContainer.Location = loc;
    }

    private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
    {
        var loc = videoContainer.Location;
        loc.Offset(-(e.NewValue - e.OldValue), 0);
        videoContainer.Location = loc;
    }

    protected void RestoreZoom()
    {
        if (prevZoomAction != VideoViewZoomAction.empty)
        {
            switch (prevZoomAction.Mode)
            {
                case ZoomMode.Zoom: 
                    Zoom(prevZoomAction.Zoom);
                    break;
                case ZoomMode.ZoomToFit: 
                    ZoomToFit();
                    break;
                case ZoomMode.ZoomAsPhone: 
                    ZoomAsPhone();
                    break;
            }
        }
    }
    /// <summary>
    /// With iterable true it starts an asynchronous parse and leaves the size at 0; with false it
    /// takes the size from videoTrack, marks the media parsed and replays the stored zoom.
    /// </summary>
    private void FetchVideo(
        bool iterable = true, VideoTrack videoTrack = default)
    {
        var media = mp?.Media;
        videoWidth = videoHeight = 0;

        if (mp is null || media is null)
            return;

        if (iterable)
            FetchVideoIterationAsync(media);
        else
        {
            videoWidth = (int)videoTrack.Width;
            videoHeight = (int)videoTrack.Height;
            
            mediaStatus = VideoParsedStatus.Parsed;

            RestoreZoom();
        }

        // Scale 0 lets libVLC fit the picture to videoView1, so the Panel size decides the
        // displayed size.
        mp.Scale = 0;
        mp.AspectRatio = null;
    }

    private async void FetchVideoIterationAsync(Media media)
    {
        if (media is null) 
            return;

        if (media.ParsedStatus == MediaParsedStatus.Done)
            return;

        try
        {
            await media.Parse(timeout: -1);
            // Casting to a nullable struct lets FirstOrDefault return null when no video track
            // exists, rather than a default track.
            var trackValue = media.Tracks
                .Cast<MediaTrack?>()
                .FirstOrDefault(i => i?.TrackType == TrackType.Video);

            if (trackValue.HasValue)
                FetchVideo(iterable: false, trackValue.Value.Data.Video);
            else
                throw new FormatException("Video not parsed");
        }
        catch (Exception)
        {
            throw;
        }
    }
}
