// Stand-in for LibVLCSharp.WinForms.VideoView: a plain control that hands its native window to
// the LibVLCSharp MediaPlayer so libvlc renders the video into it (HWND on Windows, X11 window
// id under Mono on Linux).
using System.ComponentModel;
using LibVLCSharp.Shared;

namespace LibVLCSharp.WinForms;

public class VideoView : Control, ISupportInitialize
{
    private MediaPlayer mediaPlayer;

    public VideoView()
    {
        this.BackColor = System.Drawing.Color.Black;
    }

    public MediaPlayer MediaPlayer
    {
        get => this.mediaPlayer;
        set
        {
            if (this.mediaPlayer == value)
                return;
            this.Detach();
            this.mediaPlayer = value;
            if (this.IsHandleCreated)
                this.Attach();
        }
    }

    public void BeginInit()
    {
    }

    public void EndInit()
    {
        if (this.IsHandleCreated)
            this.Attach();
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        this.Attach();
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
        this.Detach();
        base.OnHandleDestroyed(e);
    }

    private void Attach()
    {
        if (this.mediaPlayer == null)
            return;
        if (Environment.OSVersion.Platform == PlatformID.Unix)
            this.mediaPlayer.XWindow = (uint)this.Handle.ToInt64();
        else
            this.mediaPlayer.Hwnd = this.Handle;
    }

    private void Detach()
    {
        if (this.mediaPlayer == null)
            return;
        if (Environment.OSVersion.Platform == PlatformID.Unix)
            this.mediaPlayer.XWindow = 0;
        else
            this.mediaPlayer.Hwnd = IntPtr.Zero;
    }
}
