using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using PhotoTestTool2.TemplateExport;
using SpriteLib;

namespace PhotoTestTool2.Methods;

/// <summary>
/// Rasterizes a sprite layer onto the user image, positioned by face, skeleton, animal-face or tattoo
/// points; its position editor is the sprite editor. Callers use it both as a method and (via
/// <c>using static</c>) for its nested editor types. The template holds it as a sticker method: the
/// sprite's image, its anchor and the weighted points it is placed by.
/// </summary>
public class SQMethodRasterization : SQMethodBase
{
    public override string Name => "sticker";

    /// <summary>The sprite layer the method draws.</summary>
    public TemplateSpriteInfo Sprite { get; set; }

    /// <summary>Where and how large the sprite is drawn: the part the sprite editor edits.</summary>
    [Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.PositionEditors.StickerEditor.SpriteEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(UITypeEditor))]
    public EditableParams PositionParams { get; set; } = new();

    /// <summary>The sprite is blended into the photo (a group's sprites table sets it).</summary>
    public bool UseBlending { get; set; }

    protected override IEnumerable<(string Key, object Value)> GetParams()
    {
        var p = PositionParams;
        return
        [
            ("image", Path.GetFileName(Sprite?.LayerPngPath ?? "")),
            ("anchor", Anchor()),
            ("type", (int)p.PositionMode),
            ("position", FormatPosition(p.Position)),
            ("generic_size", $"({(int)p.Size.Feature},{p.Size.Value})" + (p.Size.SizeBase == null ? "" : "," + FormatPair(p.Size.SizeBase))),
            ("use_rotation", p.Rotation != null),
            ("rotation_points", FormatPair(p.Rotation)),
            ("object_id", p.ObjectIndex),
            ("animal_type", (int)p.AnimalType),
            ("found_detection", p.FailOnDetectionErrors),
            ("use_blending", UseBlending),
        ];
    }

    /// <summary>The sprite's centre as parts of its image's width and height from the top left: the offset (Y up) from the image's centre.</summary>
    private string Anchor()
    {
        var path = Sprite?.LayerPngPath;
        var image = File.Exists(path) ? SixLabors.ImageSharp.Image.Identify(path) : null;
        var offset = PositionParams.SpriteCenterOffset;
        return image == null ? "(0.5,0.5)" : FormattableString.Invariant($"({0.5 + (double)offset.X / image.Width},{0.5 - (double)offset.Y / image.Height})");
    }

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
    public record SpriteSize
    {
        public FaceFeature Feature { get; set; }
        public PositionModeEnum PositionMode { get; set; }
        public Tuple<FacePoint, FacePoint> SizeBase { get; set; }
        public uint Value { get; set; } = 100;
    }

    /// <summary>The part of the method the sprite editor edits; equal when every value is.</summary>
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

        /// <summary>A copy whose points and size are copies too.</summary>
        public EditableParams Clone()
        {
            var clone = (EditableParams)MemberwiseClone();
            clone.Position = ClonePosition(Position);
            clone.Size = Size with { };
            return clone;
        }

        public override bool Equals(object obj) => obj is EditableParams other && PositionMode == other.PositionMode &&
            SamePosition(Position, other.Position) && InnerRectPoint == other.InnerRectPoint && Equals(Size, other.Size) &&
            Equals(Rotation, other.Rotation) && SpriteCenterOffset == other.SpriteCenterOffset && ObjectIndex == other.ObjectIndex &&
            AnimalType == other.AnimalType && FailOnDetectionErrors == other.FailOnDetectionErrors;

        public override int GetHashCode() => (PositionMode, Position.Count, InnerRectPoint, SpriteCenterOffset, ObjectIndex).GetHashCode();
    }
}
