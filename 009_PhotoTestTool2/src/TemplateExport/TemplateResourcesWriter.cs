using PhotoTestTool2.Entities;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport.Xml;

namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// Writes a template's resources as the renderer reads them (and TemplateDebugger.Core, and a template ZIP's
/// resources folder): inserttemplate.xml (version 4.0) and every file it names, under the layers' own PNG names.
/// Each orientation gives its basis (BACKGROUND_BASIS) and its photo regions and graphic layers (LAYERS), bottom
/// first over all frames, a layer once (by its Photoshop id) with the frames it is on when the template is animated;
/// a region's enabled methods go as their Name and parameters, its displacement map as a file; the layers' dynamic masks
/// and positions go as mask expressions, with the detections they need. The PNGs of the
/// other layers (stickers, images, ...) go too where a method names them. The project, where there is one, gives
/// the transparency, the auto-resize and the preprocessing rules.
/// </summary>
public static class TemplateResourcesWriter
{
    private const string TemplateFileName = "inserttemplate.xml";

    /// <summary>Writes the resources into <paramref name="folder"/> (made when missing); the names of the files written, the template's file first.</summary>
    public static List<string> Write(TemplateInfo template, Ptt2Project project, string folder)
    {
        var info = new InsertTemplateInfo { Transparent = project?.SupportsTransparency == true ? NumericBooleans.True : NumericBooleans.False };
        if (project?.Preprocess?.Rules.Count > 0)
            info.PreProcess = project.Preprocess;
        if (project?.AutoResizeEnabled == true)
        {
            info.EnableAutoResize(0);
            info.Template.AutoResize.MinSize = project.AutoResizeMinSize;
        }

        var animated = project?.IsAnimated == true || template.FramesCount > 1;
        var layers = Layers(template);
        var named = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var basis in layers.Select(x => x.Layer).OfType<TemplateBasisLayerInfo>().GroupBy(x => x.Orientation).Select(x => x.First()))
            info.Template.BackgroundBasisLayers.Add(new BasisLayer { Filename = Named(named, basis), Proportion = Proportion(basis.Parent) });
        var written = layers.Where(x => x.Layer is TemplateUserImageInfo or TemplateLayerInfo).ToList();
        info.Template.Layers = written.Select((x, i) =>
        {
            var image = new InsertImage
            {
                Id = (uint)i,
                Opacity = x.Layer.Opacity,
                FrameIndex = animated ? string.Join(",", x.Frames) : null,
                Proportion = Proportion(x.Layer.Parent),
                InsertPoints = x.Layer.Bounds.IsEmpty ? null : Corners(x.Layer.Bounds),
            };
            if (x.Layer is TemplateUserImageInfo region)
            {
                image.ImageIndex = region.ImageIndex;
                image.DisplacementMap = region.DisplacementMap == null ? null : Named(named, region.DisplacementMap);
                image.MethodsList = region.MethodsList.Where(m => m.Enabled).Select((m, order) => new InsertMethod(order, m.Name, m.GetParamsString(false))).ToArray();
                named.UnionWith(image.MethodsList.SelectMany(m => m.Parameters.Split(';')).Select(p => p.Substring(p.IndexOf('=') + 1)));
            }
            else
                image.LayerImage = Named(named, x.Layer);
            return image;
        }).ToArray();
        WriteDynamicMasks(info, written, project);

        Directory.CreateDirectory(folder);
        using (var stream = File.Create(Path.Combine(folder, TemplateFileName)))
            XmlUtils.Serialize(stream, info);
        var files = new List<string> { TemplateFileName };
        // The methods' layers: those of the template, and those beside the layers the methods belong to.
        var methodLayers = layers.Select(x => x.Layer).OfType<TemplateUserImageInfo>().SelectMany(x => x.MethodsList)
            .SelectMany(x => x.UserImage?.Parent?.Layers ?? []);
        foreach (var layer in layers.Select(x => x.Layer).Concat(methodLayers))
        {
            var name = Path.GetFileName(layer.LayerPngPath ?? "");
            if (name.Length > 0 && named.Contains(name) && !files.Contains(name, StringComparer.OrdinalIgnoreCase) && File.Exists(layer.LayerPngPath))
            {
                File.Copy(layer.LayerPngPath, Path.Combine(folder, name), true);
                files.Add(name);
            }
        }
        return files;
    }

    /// <summary>
    /// The layers of every orientation over all frames, bottom first, each (by its Photoshop id in its orientation)
    /// once with the frames it is on: a layer new in a frame goes right above the layer below it there.
    /// </summary>
    private static List<(TemplateLayerInfoBase Layer, List<int> Frames)> Layers(TemplateInfo template)
    {
        var merged = new List<(TemplateLayerInfoBase Layer, List<int> Frames)>();
        for (var frame = 0; frame < template.FramesCount; frame++)
            foreach (var orientation in template.Frames[frame].orientations.Values)
            {
                var below = -1;
                foreach (var layer in orientation.Layers)
                {
                    var at = merged.FindIndex(x => Same(x.Layer, layer));
                    if (at < 0)
                        merged.Insert(at = below + 1, (layer, []));
                    merged[at].Frames.Add(frame);
                    below = at;
                }
            }
        return merged;
    }

    /// <summary>The same layer, or one of the same Photoshop id in the same orientation (another frame's).</summary>
    private static bool Same(TemplateLayerInfoBase a, TemplateLayerInfoBase b) =>
        a == b || a.LayerPersistentId != null && a.LayerPersistentId == b.LayerPersistentId && a.Orientation == b.Orientation;

    /// <summary>
    /// Each layer's dynamic mask (input_dynamic_mask) and dynamic position (INSERT_POINTS' dynamic_rect) as a mask expression
    /// of its sources in order: a source's mask ("!" before it when inverted) joined to those before it by its blend mode
    /// ('*' multiply, '+' add, '-' subtract). A detector's mask is its detection's (TEMPLATE/DETECTIONS, one per mask name:
    /// kind, parts and photo index); the program's own kinds (position, sticker, local, photo) take the mask the source's
    /// layer publishes (output_dynamic_mask, one per layer).
    /// </summary>
    private static void WriteDynamicMasks(InsertTemplateInfo info, List<(TemplateLayerInfoBase Layer, List<int> Frames)> written, Ptt2Project project)
    {
        string MaskName(DynamicMaskInfo mask)
        {
            var (source, kind) = (mask.UserImageInfo, mask.FilterType.MaskKind);
            if (kind >= DynamicMaskKind.DynamicPosition)
            {
                var at = written.FindIndex(x => Same(x.Layer, source));
                var image = info.Template.Layers[at];
                return image.OutputDynamicMaskName ??= MaskDetection.GetOutputMaskName(written[at].Frames[0], image.Id, mask.FilterType, source.Orientation);
            }
            var name = MaskDetection.GetDetectionMaskName(source.ImageIndex, mask.FilterType);
            if (!info.Template.Detections.TryGetValue(kind, out var detections))
                info.Template.Detections[kind] = detections = [];
            if (detections.All(x => x.MaskName != name))
            {
                var control = source.DetectionInfo.EnumerateMaskControls().FirstOrDefault(x => x.MaskType == kind);
                Detection detection = kind switch
                {
                    DynamicMaskKind.face => new FaceDetection { UploadMask = control is SQMethodFaceMaskControl { UploadMask: true } },
                    DynamicMaskKind.skin => new SkinDetection
                    {
                        FillHoles = control is SQMethodSkinMaskControl { FillHoles: true }, UploadMask = control is SQMethodSkinMaskControl { UploadMask: true },
                    },
                    DynamicMaskKind.faceSegments => new FaceSegDetection { MaskParts = mask.FilterType.MaskParts },
                    _ => new Detection(),
                };
                (detection.ImageIndex, detection.MaskName, detection.Version) = (source.ImageIndex, name, project?.GetDetectorSettings(kind).Version);
                (detection.IgnoreDetectionErrors, detection.NoMeta) = (mask.IgnoreDetectionErrors, source.NoMeta.Contains(kind));
                detections.Add(detection);
            }
            return name;
        }

        string Expression(DynamicMaskGeometry geometry) => geometry?.Masks.Count > 0
            ? string.Concat(geometry.Masks.Select((x, i) => (i == 0 ? "" : BlendOperators[x.MaksBlendMode]) + (x.InvertMask ? "!" : "") + MaskName(x)))
            : null;

        for (var i = 0; i < written.Count; i++)
        {
            if (written[i].Layer is IDynamicMaskTarget masked)
                info.Template.Layers[i].InputDynamicMask = Expression(masked.DynamicMask);
            if (written[i].Layer is IDynamicPositionTarget placed && Expression(placed.DynamicPosition) is { } rect)
                (info.Template.Layers[i].InsertPoints ??= new()).DynamicRect = rect;
        }
    }

    private static readonly Dictionary<DynamicMaskInfo.MaskBlendModeEnum, string> BlendOperators = new()
    {
        [DynamicMaskInfo.MaskBlendModeEnum.Multiply] = "*",
        [DynamicMaskInfo.MaskBlendModeEnum.Add] = "+",
        [DynamicMaskInfo.MaskBlendModeEnum.Subtract] = "-",
    };

    /// <summary>The file name of the layer's PNG, as the template names it.</summary>
    private static string Named(HashSet<string> named, TemplateLayerInfoBase layer)
    {
        var name = Path.GetFileName(layer.LayerPngPath ?? "");
        named.Add(name);
        return name;
    }

    /// <summary>Width / height of the orientation's document; 0 (every proportion) for a universal template or an unknown size.</summary>
    private static float Proportion(TemplateOrientationInfo orientation) =>
        orientation == null || orientation.Orientation == TemplateOrientation.Universal || orientation.Height == 0 ? 0 : (float)orientation.Width / orientation.Height;

    private static InsertPoints Corners(System.Drawing.Rectangle bounds) => new()
    {
        TopLeft = new() { X = bounds.Left, Y = bounds.Top },
        TopRight = new() { X = bounds.Right, Y = bounds.Top },
        BottomRight = new() { X = bounds.Right, Y = bounds.Bottom },
        BottomLeft = new() { X = bounds.Left, Y = bounds.Bottom },
    };
}
