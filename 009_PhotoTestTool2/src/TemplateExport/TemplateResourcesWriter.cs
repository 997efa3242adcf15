using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport.Xml;

namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// Writes a template's resources as the renderer reads them (and TemplateDebugger.Core, and a template ZIP's
/// resources folder): inserttemplate.xml (version 4.0) and every file it names, under the layers' own PNG names.
/// Each orientation gives its basis (BACKGROUND_BASIS) and its photo regions and graphic layers (LAYERS), bottom
/// first over all frames, a layer once (by its Photoshop id) with the frames it is on when the template is animated;
/// a region's enabled methods go as their Name and parameters, its displacement map as a file. The PNGs of the
/// other layers (stickers, images, ...) go too where a method names them. The project, where there is one, gives
/// the transparency, the auto-resize and the preprocessing rules.
/// </summary>
public static class TemplateResourcesWriter
{
    public const string TemplateFileName = "inserttemplate.xml";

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
        info.Template.Layers = layers.Where(x => x.Layer is TemplateUserImageInfo or TemplateLayerInfo).Select((x, i) =>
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
                    var at = merged.FindIndex(x => x.Layer == layer
                        || x.Layer.LayerPersistentId != null && x.Layer.LayerPersistentId == layer.LayerPersistentId && x.Layer.Orientation == layer.Orientation);
                    if (at < 0)
                        merged.Insert(at = below + 1, (layer, []));
                    merged[at].Frames.Add(frame);
                    below = at;
                }
            }
        return merged;
    }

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
