/*
 * Shows an owner-drawn list view that paints a small status image beside each item before the
 * default item drawing. The constructor loads three static images and an animation sequence into
 * one array, then sets up a disabled timer. While the timer runs, each tick advances a shared
 * frame index and repaints the control. CustomDrawItem reads each item's Tag as a TestImageInfo
 * and picks either the current animation frame or a static image from its ViewState.
 */
#nullable enable

using System;
using System.Drawing;
using System.Windows.Forms;

using PhotoTestTool2.Core;

using Timer = System.Windows.Forms.Timer;

namespace PhotoTestTool2;

#pragma warning disable CA1001 // Timer disposed through overridden Dispose()

public sealed class CustomListView : ListView
{
    /// <summary>
    /// Indices 0 to 2 hold the static images and indices 3 to 41 hold the 39 animation frames, 42
    /// images in all; it stays null if any file fails to load.
    /// </summary>
    private readonly Image[] frames;
    /// <summary>
    /// Index of the animation frame drawn for items in the Test state; the tick handler keeps it
    /// between 3 and the last index.
    /// </summary>
    private int currentFrame;
    private readonly Timer timer;
    /// <summary>
    /// Pixel shift of the status image from each item's top-left corner.
    /// </summary>
    private readonly Size offset;

    public CustomListView() : base()
    {
        // Double buffering limits flicker, since the timer repaints the whole control every 50 ms.
        DoubleBuffered = true;
        // Without OwnerDraw the DrawItem event is not raised, so no status images would appear.
        OwnerDraw = true;
        DrawItem += CustomDrawItem;
        offset = new Size(17, 2);

        // A failure on any image leaves the whole array unassigned, and drawing then skips the
        // custom images.
        try
        {
            frames =
            [
                // ********************
                // * Static snapshots *
                // ********************
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "smallstate_3.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "smallstate_2.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "smallstate_1.png")),

                // ******************
                // * Animation sequence *
                // ******************
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_1.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_2.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_3.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_4.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_5.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_6.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_7.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_8.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_9.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_10.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_11.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_12.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_13.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_14.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_15.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_16.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_17.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_18.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_19.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_20.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_21.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_22.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_23.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_24.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_25.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_26.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_27.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_28.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_29.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_30.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_31.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_32.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_33.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_34.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_35.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_36.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_37.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_38.png")),
                Image.FromFile(FileResourcesPathResolver.Resolve("Data", "frames", "ani_39.png")),
            ];
        }
        catch (Exception)
        {
            // Ignored
        }

        // Starts on index 3, the first animation image, skipping the static ones.
        currentFrame = 3;

        // 50 ms gives about 20 frames per second, so one pass through the 39 frames takes about
        // 1.95 s; the timer does nothing until StartTimer is called.
        timer = new Timer
        {
            Interval = 50,
            Enabled = false
        };

        timer.Tick += (_, _) =>
        {
            currentFrame++;
            // With 42 images, index 41 is the last frame; the increment to 42 wraps it back to 3,
            // and if no images loaded the index is reset on every tick.
            if (frames == null || currentFrame >= frames.Length)
            {
                currentFrame = 3; // Loop back to the first animation frame
            }
            Invalidate(); // triggers DrawItem
        };
    }

    /// <summary>
    /// Only needed while some item is in the Test state; static images do not need ticks to show.
    /// </summary>
    public void StartTimer()
    {
        timer.Enabled = true;
    }

    /// <summary>
    /// Stopping leaves currentFrame where it is, so a later start resumes from that frame.
    /// </summary>
    public void StopTimer()
    {
        timer.Enabled = false;
    }

    private void CustomDrawItem(object? sender, DrawListViewItemEventArgs e)
    {
        // Example: an item whose bounds start at (0, 40) gets its image drawn at (17, 42).
        Point p = e.Bounds.Location + offset;

        // Each item's Tag must hold a TestImageInfo for its state to be read.
        TestImageInfo.State state = (e.Item.Tag as TestImageInfo).ViewState;

        if (frames == null)
        {
            // No frames loaded
        }
        else if (state == TestImageInfo.State.Test)
        {
            // Draw current animation frame
            e.Graphics.DrawImage(frames[currentFrame], p);
        }
        else
        {
            // Draw static snapshot
            int snap = (int)state;
            // The state's integer value is used directly as an index into the static images, so 0
            // draws smallstate_3, 1 draws smallstate_2 and 2 draws smallstate_1; any other value
            // draws nothing.
            if (snap is >= 0 and <= 2)
            {
                e.Graphics.DrawImage(frames[snap], p);
            }
        }

        // Set after the custom image is drawn, so the default item text and icon are painted over
        // it.
        e.DrawDefault = true; // default drawing on top
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Only the timer is released here; the base class then disposes the control itself.
            timer.Dispose();
        }
        base.Dispose(disposing);
    }
}
#pragma warning restore CA1001
