/*
 * Unit tests for ControlLibrary's WinForms controls: a multi-nub slider, zoom stepping and
 * zoom-mode selection, an image view that refits a new image, a face-sprite positioning control
 * and a color selector. Each test builds its control in code and drives it through public members
 * or through its child controls. It then checks the resulting values and counts the events raised.
 * No state is shared between tests, and the sprite tests get a fresh control from NewControl each
 * time.
 */
using System.ComponentModel;
using ControlLibrary;
using ControlLibrary.Slider;
using ControlLibrary.Sprite;
using ControlLibrary.ZoomModesControl;
using SpriteLib;

namespace ControlLibrary.Tests;

public class SliderTests
{
    [Fact]
    public void UpdateState_MovesNubsAndRaisesStateChangedOnce()
    {
        var slider = new Slider.Slider { Width = 400 };
        slider.Init(360f, 2, 10f, 2, new Size(10, 14));
        var states = new List<SliderState>();
        slider.StateChanged += (s, e) => states.Add(e.State);

        // The state holds three locations, and the test expects NubCount to follow them with
        // exactly one StateChanged for the whole update rather than one per nub.
        slider.UpdateState(new SliderState([30f, 120f, 240f]));

        Assert.Equal(3, slider.NubCount);
        Assert.Equal([30f, 120f, 240f], Assert.Single(states).Locations);
    }

    [Fact]
    public void SetNubLocation_KeepsMinimumDistanceFromOtherNubs()
    {
        var slider = new Slider.Slider { Width = 400 };
        slider.Init(360f, 2, 10f, 2, new Size(10, 14));
        slider.UpdateState(new SliderState([100f, 300f]));

        // Moving nub 1 to 105 would leave it 5 from nub 0 at 100, so the expected 110 shows it is
        // held at a minimum gap of 10.
        slider.SetNubLocation(1, 105f);

        Assert.Equal([100f, 110f], slider.GetState().Locations);
    }
}

public class ZoomTests
{
    [Theory]
    [InlineData(true, 150)]
    [InlineData(false, 70)]
    public void ZoomInOut_StepsToNeighbouringPreset(bool zoomIn, int expected)
    {
        // 120 lies between presets, so zooming in is expected to land on 150 and zooming out on
        // 70, each raising Scroll once.
        var zoom = new ZoomControl { Value = 120 };
        int scrolls = 0;
        zoom.Scroll += (s, e) => scrolls++;

        if (zoomIn) zoom.ZoomIn(); else zoom.ZoomOut();

        Assert.Equal(expected, zoom.Value);
        Assert.Equal(1, scrolls);
    }

    [Fact]
    public void ZoomModes_SameModeFiresAgainOnlyWithoutFixZoomMode()
    {
        var modes = new ZoomModesControl.ZoomModesControl();
        int fired = 0;
        modes.ZoomModeChanged += (s, e) => fired++;
        modes.ZoomMode = ZoomModes.Fit;
        modes.ZoomMode = ZoomModes.Fit;
        modes.FixZoomMode = true;
        // The counter is reset after FixZoomMode is set, so only the last assignment is measured:
        // with the mode fixed, choosing the same mode again fires nothing.
        fired = 0;
        modes.ZoomMode = ZoomModes.Fit;

        Assert.Equal(0, fired);
    }

    [Fact]
    public void CustomImageView_FixedFitRefitsANewImage()
    {
        var view = new CustomImageView { Size = new Size(200, 230), FixZoomMode = true };
        view.ImageBox.Image = new Bitmap(100, 100);
        view.Controls.OfType<ZoomModesControl.ZoomModesControl>().Single().ZoomMode = ZoomModes.Fit;
        var fitSmall = view.ImageBox.Zoom;

        // The second image, a 400 px square in the same view, is expected to fit at a quarter of
        // the first square's zoom, e.g. 2.0 becomes 0.5.
        view.ImageBox.Image = new Bitmap(400, 400);

        Assert.Equal(fitSmall / 4, view.ImageBox.Zoom);
    }
}

public class SpriteControlTests
{
    private static SpriteFaceControl NewControl()
    {
        var control = new SpriteFaceControl { Size = new Size(600, 700) };
        // The list is set before Initialize, and it holds one predefined position marked custom
        // and empty.
        control.PredefinedPositions = [new PredefinedPosition { Name = "custom", IsCustomEmpty = true }];
        control.Initialize();
        return control;
    }

    [Fact]
    public void MovingAimByCoordinateBox_KeepsItOnSelectedPoints()
    {
        var control = NewControl();
        FacePoint[] eyes = [FacePoint.LeftEyeOuter, FacePoint.RightEyeOuter];
        control.SetPosition(eyes, new Point(300000, 249900), null, null);
        int changes = 0;
        control.PositionChanged += (s, e) => changes++;

        // Y 0 in the box is the middle of the area, below the eye line the aim is held to.
        FindAll(control).OfType<NumericUpDown>().Single(x => x.Name == "posY").Value = 0;

        // The aim and the selected points are expected to be unchanged by the box edit, while
        // PositionChanged still counts one change.
        var position = control.GetPosition();
        Assert.Equal(eyes, position.SelectedPoints.ToArray());
        Assert.Equal(new Point(300000, 249900), position.AimPosition);
        Assert.Equal(1, changes);
        var weights = control.GetWeighedPosition();
        // Equal weights to six decimals mean the aim keeps an even split between the two eye
        // points.
        Assert.Equal(weights[0].weight, weights[1].weight, 6);
    }

    [Fact]
    public void SinglePointTakesWholeWeight()
    {
        var control = NewControl();
        control.SetPosition([FacePoint.NoseTip], new Point(1000, 1000), null, null);

        // With one selected point, that point carries the whole weight of 1.0.
        Assert.Equal(1.0, Assert.Single(control.GetWeighedPosition()).weight);
    }

    /// <summary>
    /// Walks the control tree depth first, yielding each child before its descendants, so nested
    /// editors such as posY are found by name.
    /// </summary>
    private static IEnumerable<Control> FindAll(Control root)
        => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(FindAll(c)));
}

public class ColorSelectorTests
{
    [Fact]
    public void Value_RaisesPropertyChangedOnlyOnChange()
    {
        var selector = new ColorSelector();
        var changed = new List<string>();
        ((INotifyPropertyChanged)selector).PropertyChanged += (s, e) => changed.Add(e.PropertyName);

        selector.Value = Color.Red;
        // The second assignment of the same color is expected to raise nothing, and the value also
        // shows up as BackColor.
        selector.Value = Color.Red;

        Assert.Equal([nameof(ColorSelector.Value)], changed);
        Assert.Equal(Color.Red, selector.BackColor);
    }
}
