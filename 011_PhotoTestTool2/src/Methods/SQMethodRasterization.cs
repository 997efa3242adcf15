using System.Drawing;
using PhotoTestTool2.TemplateExport;
using SpriteLib;

namespace PhotoTestTool2.Methods;

/// <summary>
/// Rasterizes a sprite layer onto the user image, positioned by face, skeleton, animal-face or tattoo
/// points; its position editor is the sprite editor. Callers use it both as a method and (via
/// <c>using static</c>) for its nested editor types.
/// </summary>
public class SQMethodRasterization : SQMethodBase
{
    public override string Name => "rasterization";

    /// <summary>The sprite layer the method draws.</summary>
    public TemplateSpriteInfo Sprite { get; set; }

    /// <summary>Where and how large the sprite is drawn: the part the sprite editor edits.</summary>
    public EditableParams PositionParams { get; set; } = new();

    // Written into the template by the processing job (a later issue).
    protected override IEnumerable<(string Key, object Value)> GetParams() => throw new NotImplementedException();

    /// <summary>What the sprite is positioned by.</summary>
    public enum PositionModeEnum
    {
        Face,
        Skeleton,
        AnimalFace,
        Tattoo,
    }

    /// <summary>The animal the animal-face detector looks for; Auto takes any.</summary>
    public enum AnimalTypes
    {
        Auto,
        Cat,
        Dog,
    }

    /// <summary>The feature the sprite's size is measured against.</summary>
    public enum FaceFeature
    {
        FaceWidth,
        FaceHeight,
        EyesDistance,
    }

    /// <summary>A sprite's size: a percentage of a feature (face) or of the distance between two points.</summary>
    public class SpriteSize
    {
        public FaceFeature Feature { get; set; }
        public PositionModeEnum PositionMode { get; set; }
        public Tuple<FacePoint, FacePoint> SizeBase { get; set; }
        public uint Value { get; set; }
    }

    /// <summary>The part of the method the sprite editor edits.</summary>
    public class EditableParams
    {
        public PositionModeEnum PositionMode { get; set; }
        public List<PositionPoint> Position { get; set; } = [];
        public Point InnerRectPoint { get; set; }
        public SpriteSize Size { get; set; } = new();
        public Tuple<FacePoint, FacePoint> Rotation { get; set; }
        /// <summary>The sprite's centre offset from the sprite image's centre, Y up.</summary>
        public Point SpriteCenterOffset { get; set; }
        /// <summary>The zero-based object index to process, -1 for all.</summary>
        public int ObjectIndex { get; set; } = -1;
        public AnimalTypes AnimalType { get; set; }
        public bool FailOnDetectionErrors { get; set; } = true;
    }
}
