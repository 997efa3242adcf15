using System.ComponentModel;
using System.Runtime.CompilerServices;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.CustomUI.LightArtistEditorInternals;

/// <summary>
/// One light source as the light artist editor binds it: its name in the list, its type, which editors
/// apply to that type, and its values as the editors show them: X and Y in pixels of the preview image,
/// Height in percent of the image's smaller side, Angle the tilt of the light from the vertical and
/// Rotation its heading in the image, both in degrees, as <see cref="LightSourcePainter"/> draws them.
/// </summary>
public class LightSourceViewModel(string name, LightSource source) : INotifyPropertyChanged
{
    private bool positionEditorsEnabled;
    private int positionXMax;
    private int positionYMax;

    public event PropertyChangedEventHandler? PropertyChanged;

    public string Name { get; } = name;

    public LightSourceType Type
    {
        get => source.Type;
        set
        {
            source.Type = value;
            // Every availability flag and type radio button depends on the type.
            OnPropertyChanged(string.Empty);
        }
    }

    public Point3F Position
    {
        get => source.Position;
        set { source.Position = value; OnPropertyChanged(string.Empty); }
    }

    public Point3F Direction
    {
        get => source.Direction;
        set { source.Direction = value; OnPropertyChanged(string.Empty); }
    }

    public int Divergence
    {
        get => (int)source.Divergence;
        set { source.Divergence = value; OnPropertyChanged(); }
    }

    /// <summary>Omni and spot lights have a height (Position.Z).</summary>
    public bool HeightEditorAvailable => Type is LightSourceType.Omni or LightSourceType.Spot;

    /// <summary>Only a spot light has a cone.</summary>
    public bool DivergenceEditorAvailable => Type == LightSourceType.Spot;

    /// <summary>Parallel and spot lights have a direction.</summary>
    public bool TiltAngleEditorAvailable => Type is LightSourceType.Parallel or LightSourceType.Spot;

    public bool RotationEditorAvailable => Type is LightSourceType.Parallel or LightSourceType.Spot;

    public bool OmniTypeSelected
    {
        get => Type == LightSourceType.Omni;
        set { if (value) Type = LightSourceType.Omni; }
    }

    public bool ParallelTypeSelected
    {
        get => Type == LightSourceType.Parallel;
        set { if (value) Type = LightSourceType.Parallel; }
    }

    public bool SpotTypeSelected
    {
        get => Type == LightSourceType.Spot;
        set { if (value) Type = LightSourceType.Spot; }
    }

    // The image's size changes X and Y too: these refresh every binding (Mono refreshes only the named property's),
    // and only on a change, as each refresh renders the preview again.
    public bool PositionEditorsEnabled
    {
        get => positionEditorsEnabled;
        protected set { if (positionEditorsEnabled != value) { positionEditorsEnabled = value; OnPropertyChanged(string.Empty); } }
    }

    public int PositionXMax
    {
        get => positionXMax;
        protected set { if (positionXMax != value) { positionXMax = value; OnPropertyChanged(string.Empty); } }
    }

    public int PositionYMax
    {
        get => positionYMax;
        protected set { if (positionYMax != value) { positionYMax = value; OnPropertyChanged(string.Empty); } }
    }

    public int X
    {
        get => (int)Math.Round(Position.X * PositionXMax);
        set { if (PositionXMax > 0 && value != X) Position = new Point3F(value / (float)PositionXMax, Position.Y, Position.Z); }
    }

    public int Y
    {
        get => (int)Math.Round(Position.Y * PositionYMax);
        set { if (PositionYMax > 0 && value != Y) Position = new Point3F(Position.X, value / (float)PositionYMax, Position.Z); }
    }

    public int Height
    {
        get => (int)Math.Round(Position.Z * 100);
        set { if (value != Height) Position = new Point3F(Position.X, Position.Y, value / 100f); }
    }

    public int Angle
    {
        get => (int)Math.Round(Math.Acos(Math.Min(1, Math.Abs(Direction.Z))) * 180 / Math.PI);
        set { if (value != Angle) SetDirection(value, RotationRadians); }
    }

    public int Rotation
    {
        get => (int)Math.Round(RotationRadians * 180 / Math.PI);
        set { if (value != Rotation) SetDirection(Angle, value * Math.PI / 180); }
    }

    public int Intensity
    {
        get => source.Intensity;
        set { source.Intensity = value; OnPropertyChanged(); }
    }

    public System.Drawing.Color Color
    {
        get => source.Color;
        set { source.Color = value; OnPropertyChanged(); }
    }

    private double RotationRadians => Math.Atan2(Direction.Y, Direction.X);

    /// <summary>A direction down into the image, tilted by <paramref name="angle"/> degrees towards <paramref name="rotation"/>.</summary>
    private void SetDirection(int angle, double rotation)
    {
        var tilt = angle * Math.PI / 180;
        Direction = new Point3F((float)(Math.Sin(tilt) * Math.Cos(rotation)), (float)(Math.Sin(tilt) * Math.Sin(rotation)), -(float)Math.Cos(tilt));
    }

    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
