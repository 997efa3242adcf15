using System.ComponentModel;
using System.Runtime.CompilerServices;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.CustomUI.LightArtistEditorInternals;

/// <summary>
/// One light source as the light artist editor binds it: its name in the list, its type, and which
/// editors apply to that type. The values of the per-source editors belong to the filter-editor job.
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
        set => source.Position = value;
    }

    public Point3F Direction
    {
        get => source.Direction;
        set => source.Direction = value;
    }

    public int Divergence
    {
        get => (int)source.Divergence;
        set => source.Divergence = value;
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

    public bool PositionEditorsEnabled
    {
        get => positionEditorsEnabled;
        protected set { positionEditorsEnabled = value; OnPropertyChanged(); }
    }

    public int PositionXMax
    {
        get => positionXMax;
        protected set { positionXMax = value; OnPropertyChanged(); }
    }

    public int PositionYMax
    {
        get => positionYMax;
        protected set { positionYMax = value; OnPropertyChanged(); }
    }

    public int X { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public int Y { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public int Height { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public int Angle { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public int Rotation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public int Intensity { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public System.Drawing.Color Color { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
