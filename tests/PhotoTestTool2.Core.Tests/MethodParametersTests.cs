/*
 * Builds each of four methods, writes a blank 100 x 50 PNG as the sticker's sprite, and compares
 * GetParamsString's output with the expected text. The string is then split with MethodFactory and
 * rebuilt key by key to confirm the split loses nothing. Every value under position, anchor and
 * rotation_points must also parse as a Point2D.
 */
using System.Drawing;
using GeometryPrimitives;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Methods.Reflection;
using PhotoTestTool2.TemplateExport;
using SpriteLib;
using static PhotoTestTool2.Methods.SQMethodRasterization;

namespace PhotoTestTool2.Core.Tests;

// The parameter strings the four methods with editors write into the template (the sticker's anchor read from its
// 100 x 50 image), as TemplateDebugger.Core's method factory reads them.
public sealed class MethodParametersTests : IDisposable
{
    /// <summary>
    /// xUnit creates one instance per test case and disposes it afterwards, so each case gets its
    /// own temp folder, which is deleted recursively.
    /// </summary>
    private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Theory]
    [InlineData("sticker", "image=hat.png;anchor=(0.6,0);type=1;position=(1004,1);generic_size=(0,120),(1003,1004);use_rotation=TRUE;rotation_points=(1003,1004);object_id=2;animal_type=0;found_detection=FALSE;use_blending=FALSE")]
    [InlineData("face_insertion", "type=1;position=(92,0.5),(93,0.25);special_position=TRUE")]
    [InlineData("light_artist", "lights=(2,0.5,0.5,0.5,0,0.5,-0.8660254,30,100,#FFFFFF);ambient_intensity=20;ambient_color=#FF0000;reflect_ratio=50;landscape=10;reflect_bitmap=reflect.png")]
    [InlineData("emotions", "model=basic;anger=0.5;disgust=0;fear=0.25;happiness=1;sadness=0;surprise=0.75")]
    public void Parameters_AreWhatTheTemplateHolds_AndParseBackAsTheDebuggerReadsThem(string name, string expected)
    {
        SQMethodBase method = name switch
        {
            "sticker" => new SQMethodRasterization
            {
                Sprite = new TemplateSpriteInfo { LayerPngPath = Path.Combine(folder, "hat.png") },
                PositionParams = new()
                {
                    PositionMode = PositionModeEnum.Skeleton, Position = [new() { facePoint = FacePoint.SkeletonRightWrist, weight = 1 }],
                    Size = new() { Value = 120, SizeBase = Tuple.Create(FacePoint.SkeletonRightElbow, FacePoint.SkeletonRightWrist) },
                    Rotation = Tuple.Create(FacePoint.SkeletonRightElbow, FacePoint.SkeletonRightWrist),
                    SpriteCenterOffset = new Point(10, 25), ObjectIndex = 2, FailOnDetectionErrors = false,
                },
            },
            "face_insertion" => new SQMethodFaceInsertion
            {
                SpecialPosition = true,
                PositionParams = new()
                {
                    PositionMode = SQMethodFaceInsertion.FacePositionMode.Refined,
                    Position = [new() { facePoint = FacePoint.LeftEyeCenter, weight = 0.5 }, new() { facePoint = FacePoint.RightEyeCenter, weight = 0.25 }],
                },
            },
            "light_artist" => new SQMethodLightArtist
            {
                EditableParams = new()
                {
                    LightSources = { new LightSource { Type = LightSourceType.Spot } }, AmbientIntensity = 20, AmbientColor = Color.Red,
                    ReflectDiffuseToMirrorRatio = 50, Landscape = 10, ReflectBitmapInfo = new() { LayerPngPath = "/layers/reflect.png" },
                },
            },
            _ => new SQMethodEmotions { EditableParams = new() { Values = [0.5f, 0, 0.25f, 1, 0, 0.75f] } },
        };
        // The sprite file is written after the method is built but before GetParamsString runs, so
        // the image is on disk when its size is needed.
        using (var image = new SixLabors.ImageSharp.Image<SixLabors.ImageSharp.PixelFormats.Rgba32>(100, 50))
            SixLabors.ImageSharp.ImageExtensions.SaveAsPng(image, Path.Combine(folder, "hat.png"));

        var parameters = method.GetParamsString(false);

        Assert.Equal((name, expected), (method.Name, parameters));
        var split = MethodFactory.EnumerateParametersSplit(parameters).ToList();
        // Rebuilding each key with its values joined by commas must reproduce the exact string,
        // e.g. position=(92,0.5),(93,0.25) splits into two values and joins back unchanged.
        Assert.Equal(parameters, string.Join(";", split.Select(x => MethodFactory.BuildKeyValue(x.Item1, string.Join(",", x.Item2)))));
        // Each point value, such as the anchor (0.6,0) or each element of a position list, must
        // parse without error.
        foreach (var point in split.Where(x => x.Item1 is "position" or "anchor" or "rotation_points").SelectMany(x => x.Item2))
            Assert.Equal(MethodFactory.ParseResult.Success, MethodFactory.ParseSingleParameter<Point2D>(point, out _));
    }
}
