using Photoshop;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;
using Rectangle = SixLabors.ImageSharp.Rectangle;

namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// Reads a template from its PSD documents through Photoshop: the visible layers of each orientation in an animation
/// frame, bottom first (the kinds their names give, their bounds and opacity, each exported as a PNG covering its
/// bounds into <paramref name="layersFolder"/>), the frame's delay and the gradient map layers; and the frame commands
/// Photoshop reaches only through its action manager. A document holding several orientations holds one top-level
/// layer set per orientation, named as the orientation.
/// </summary>
public class TemplateParser(Photoshop.Application application, string layersFolder)
{
    /// <summary>A layer read again and the layers that depend on it.</summary>
    public class ReparseLayerInfo
    {
        public TemplateLayerInfoBase reparsedLayerInfo;
        public List<TemplateLayerInfoBase> relatedLayers = [];
    }

    /// <summary>The PNG of each layer exported in this parse, by orientation and id (a layer visible on several frames is exported once).</summary>
    private readonly HashSet<string> exported = [];

    /// <summary>
    /// A new layer of the kind its name gives: a region (<see cref="UserImage.TypeFromName"/>), else a sticker, an
    /// image or a face warp mesh by their prefixes (<see cref="Entities.Layers"/>), else a graphic layer.
    /// </summary>
    public static TemplateLayerInfoBase CreateLayer(string name) =>
        UserImage.TypeFromName(name) is var type && type != UserImage.UserImageType.NONE ? new TemplateUserImageInfo { UserImageType = type }
        : Entities.Layers.IsStickerName(name) ? new TemplateSpriteInfo()
        : Entities.Layers.IsImageLayerName(name) ? new TemplateImageLayerInfo()
        : Entities.Layers.IsFaceWarpMeshLayerName(name) ? new TemplateFaceWarpMeshInfo()
        : new TemplateLayerInfo();

    /// <summary>
    /// Reads frame <paramref name="frameIndex"/> (of an animated template, else what the documents show); each layer
    /// then takes the settings <paramref name="savedSettings"/> gives for it.
    /// </summary>
    public TemplateFrameInfo ParseFrame(IEnumerable<(TemplateOrientation Orientation, Document Document)> documents, int frameIndex, bool animated,
        Func<TemplateLayerInfoBase, TemplateLayerInfoBase> savedSettings)
    {
        var frame = new TemplateFrameInfo();
        foreach (var document in documents.GroupBy(x => x.Document))
        {
            if (animated)
            {
                SelectFrame(document.Key, Math.Min(frameIndex, FramesCount(document.Key) - 1));
                frame.Delay = FrameDelay(document.Key);
            }
            foreach (var (orientation, _) in document)
                frame.orientations[orientation] = ParseOrientation(document.Key, orientation, document.Count() > 1, savedSettings);
        }
        return frame;
    }

    private TemplateOrientationInfo ParseOrientation(Document document, TemplateOrientation orientation, bool joined,
        Func<TemplateLayerInfoBase, TemplateLayerInfoBase> savedSettings)
    {
        var info = new TemplateOrientationInfo { Orientation = orientation, Width = (int)document.Width, Height = (int)document.Height };
        var root = joined ? OrientationSet(document, orientation) : null;
        if (root != null)
            (info.Width, info.Height) = (BoundsOf(root).Width, BoundsOf(root).Height);
        if (joined && root == null)
            return info;

        var visible = Visible(root?.Layers ?? document.Layers, null).Reverse().ToList();
        var regions = visible.Select(x => x.Layer.Name).Where(x => UserImage.TypeFromName(x) != UserImage.UserImageType.NONE).ToList();
        var groups = new Dictionary<LayerSet, TemplateSpriteInfo.GroupInfo>();
        foreach (var (layer, group) in visible)
        {
            if (layer is ArtLayer { Kind: PsLayerKind.psGradientMapLayer } gradientMap)
                info.GradientMaps.Add(ReadGradientMap(gradientMap));
            else if (ReadLayer(document, layer, orientation, regions) is { } read)
            {
                if (read is TemplateSpriteInfo sprite && group != null)
                    sprite.group = groups.TryGetValue(group, out var shared) ? shared : groups[group] = new() { Bounds = Model(BoundsOf(group)) };
                info.Add(read);
            }
        }
        info.Layers.ForEach(x => x.TakeSettings(savedSettings(x) ?? x));
        return info;
    }

    /// <summary>
    /// Reads <paramref name="old"/>'s layer again (by its Photoshop id) in place of it: it keeps its settings and its
    /// group, and the layers beside it name the new one. Null when the document no longer has it.
    /// </summary>
    public ReparseLayerInfo ReparseLayer(Document document, TemplateLayerInfoBase old)
    {
        var layer = FindLayer(document, old.LayerPersistentId);
        var parent = old.Parent;
        var regions = parent.UserImages.Select(x => x.Name).ToList();
        if (layer == null || ReadLayer(document, layer, old.Orientation, regions) is not { } read)
            return null;

        if (read is TemplateSpriteInfo sprite)
            sprite.group = (old as TemplateSpriteInfo)?.group;
        read.Parent = parent;
        parent.Layers[parent.Layers.IndexOf(old)] = read;
        read.TakeSettings(old);
        parent.Layers.ForEach(x => x.TakeSettings(x));
        var related = new ReparseLayerInfo { reparsedLayerInfo = read, relatedLayers = [read] };
        if ((read as TemplateUserImageInfo)?.DisplacementMap is { } map)
            related.relatedLayers.Add(map);
        return related;
    }

    /// <summary>
    /// The model of one art layer (of the kind its name gives; the background is the basis, a region's namesake
    /// <see cref="TemplateDisplacementMapInfo.NameFor"/> its displacement map), its PNG exported; null for an empty layer.
    /// </summary>
    public TemplateLayerInfoBase ReadLayer(Document document, Photoshop.Layer layer, TemplateOrientation orientation, List<string> regions)
    {
        var name = layer.Name;
        var read = layer is ArtLayer { IsBackgroundLayer: true } ? new TemplateBasisLayerInfo()
            : regions.Any(x => TemplateDisplacementMapInfo.NameFor(x) == name) ? new TemplateDisplacementMapInfo()
            : CreateLayer(name);
        read.Name = name;
        read.LayerPersistentId = (ulong)layer.id;
        read.Opacity = (int)Math.Round(layer.Opacity);
        read.LayerPngPath = Path.Combine(layersFolder, $"{orientation.GetSuffix()}_{layer.id}.png");
        return Export(document, layer, read) ? read : null;
    }

    /// <summary>
    /// Exports the layer into <paramref name="model"/>'s PNG (once in this parse), which covers the layer's bounds in the
    /// document, kept as the model's bounds; false for a layer with no pixels in the document.
    /// </summary>
    public bool Export(Document document, Photoshop.Layer layer, TemplateLayerInfoBase model)
    {
        var bounds = Rectangle.Intersect(BoundsOf(layer), new Rectangle(0, 0, (int)document.Width, (int)document.Height));
        if (bounds.Width <= 0 || bounds.Height <= 0)
            return false;
        model.Bounds = Model(bounds);
        if (exported.Add(model.LayerPngPath))
            ExportLayer(document, layer, bounds, model.LayerPngPath);
        return true;
    }

    /// <summary>
    /// Saves the layer alone, opaque, as a PNG covering <paramref name="bounds"/>: every other layer hidden while the
    /// document is saved as a PNG copy, then everything put back.
    /// </summary>
    private static void ExportLayer(Document document, Photoshop.Layer layer, Rectangle bounds, string path)
    {
        var all = All(document.Layers).ToList();
        var ancestors = Ancestors(document.Layers, layer) ?? [];
        var saved = all.Select(x => (x.Visible, x.Opacity)).ToList();
        var temporary = IOLib.FilePathUtils.GetTempFilePath(".png");
        try
        {
            all.ForEach(x => x.Visible = ancestors.Contains(x) || x == layer);
            foreach (var x in ancestors.Append(layer))
                x.Opacity = 100;
            document.SaveAs(temporary, new PNGSaveOptions(), true);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using var image = SixLabors.ImageSharp.Image.Load(temporary);
            image.Mutate(x => x.Crop(bounds));
            image.SaveAsPng(path);
        }
        finally
        {
            for (var i = 0; i < all.Count; i++)
                (all[i].Visible, all[i].Opacity) = saved[i];
            File.Delete(temporary);
        }
    }

    /// <summary>The top-level layer set of a document holding several orientations named as <paramref name="orientation"/>, if any.</summary>
    public static LayerSet OrientationSet(Document document, TemplateOrientation orientation) =>
        document.LayerSets.Cast<LayerSet>().FirstOrDefault(x => string.Equals(x.Name, orientation.ToString(), StringComparison.OrdinalIgnoreCase));

    /// <summary>The layer of the document (in any layer set) with the Photoshop id, if any.</summary>
    public static Photoshop.Layer FindLayer(Document document, ulong? id) => All(document.Layers).FirstOrDefault(x => (ulong)x.id == id);

    /// <summary>The layers and, after each layer set, the layers it holds, top first.</summary>
    internal static IEnumerable<Photoshop.Layer> All(System.Collections.IEnumerable layers) =>
        layers.Cast<Photoshop.Layer>().SelectMany(x => new[] { x }.Concat(x is LayerSet set ? All(set.Layers) : []));

    /// <summary>The layer sets holding <paramref name="layer"/>, outermost first; null when it is not in <paramref name="layers"/>.</summary>
    private static List<Photoshop.Layer> Ancestors(Photoshop.Layers layers, Photoshop.Layer layer)
    {
        foreach (Photoshop.Layer x in layers)
        {
            if (x == layer)
                return [];
            if (x is LayerSet set && Ancestors(set.Layers, layer) is { } inner)
                return [x, .. inner];
        }
        return null;
    }

    /// <summary>The visible art layers, top first, each with the layer set holding it (none at the top).</summary>
    private static IEnumerable<(Photoshop.Layer Layer, LayerSet Group)> Visible(Photoshop.Layers layers, LayerSet group) =>
        layers.Cast<Photoshop.Layer>().Where(x => x.Visible)
            .SelectMany(x => x is LayerSet set ? Visible(set.Layers, set) : new[] { (x, group) });

    public static Rectangle BoundsOf(Photoshop.Layer layer)
    {
        var bounds = ((IEnumerable<object>)layer.Bounds).Select(Convert.ToDouble).Select(x => (int)Math.Round(x)).ToArray();
        return Rectangle.FromLTRB(bounds[0], bounds[1], bounds[2], bounds[3]);
    }

    private static System.Drawing.Rectangle Model(Rectangle bounds) => new(bounds.X, bounds.Y, bounds.Width, bounds.Height);

    private GradientMap ReadGradientMap(ArtLayer layer)
    {
        var reference = new ActionReference();
        reference.PutIdentifier(Id("layer"), layer.id);
        var gradient = application.ExecuteActionGet(reference).GetList(Id("adjustment")).GetObjectValue(0).GetObjectValue(Id("gradient"));
        var map = new GradientMap { LayerName = layer.Name, Noise = gradient.GetEnumerationValue(Id("gradientForm")) == Id("colorNoise") };
        foreach (var (stop, location, midpoint) in Stops(gradient, "colors"))
        {
            var color = stop.GetObjectValue(Id("color"));
            map.ColorStops.Add(new GradientMap.Stop
            {
                Location = location, Midpoint = midpoint,
                Color = System.Drawing.Color.FromArgb((int)color.GetDouble(Id("red")), (int)color.GetDouble(Id("grain")), (int)color.GetDouble(Id("blue"))),
            });
        }
        foreach (var (stop, location, midpoint) in Stops(gradient, "transparency"))
            map.TransparencyStops.Add(new GradientMap.Stop { Location = location, Midpoint = midpoint, Opacity = stop.GetUnitDoubleValue(Id("opacity")) });
        return map;
    }

    /// <summary>A gradient's stops of one list, with their location (Photoshop's 0..4096) and midpoint in percent.</summary>
    private IEnumerable<(ActionDescriptor Stop, double Location, double Midpoint)> Stops(ActionDescriptor gradient, string list)
    {
        var stops = gradient.HasKey(Id(list)) ? gradient.GetList(Id(list)) : new ActionList();
        for (var i = 0; i < stops.Count; i++)
        {
            var stop = stops.GetObjectValue(i);
            yield return (stop, Math.Round(stop.GetInteger(Id("location")) * 100 / 4096.0, 1), stop.GetInteger(Id("midpoint")));
        }
    }

    /// <summary>How many animation frames the document has (1 when it is not animated).</summary>
    public int FramesCount(Document document)
    {
        application.ActiveDocument = document;
        var reference = new ActionReference();
        reference.PutProperty(Id("property"), Id("frameCount"));
        reference.PutClass(Id("animationClass"));
        return application.ExecuteActionGet(reference).GetInteger(Id("frameCount"));
    }

    /// <summary>The delay, in seconds, of the frame the document shows.</summary>
    public double FrameDelay(Document document)
    {
        application.ActiveDocument = document;
        var reference = TargetFrame();
        reference.PutProperty(Id("property"), Id("animationFrameDelay"));
        return application.ExecuteActionGet(reference).GetDouble(Id("animationFrameDelay"));
    }

    /// <summary>Shows frame <paramref name="index"/> (0-based) of the document.</summary>
    public void SelectFrame(Document document, int index)
    {
        application.ActiveDocument = document;
        var reference = new ActionReference();
        reference.PutIndex(Id("animationFrameClass"), index + 1);
        Execute("select", reference, _ => { });
    }

    /// <summary>Adds a copy of frame <paramref name="index"/> after it.</summary>
    public void DuplicateFrame(Document document, int index)
    {
        SelectFrame(document, index);
        Execute("duplicate", TargetFrame(), _ => { });
    }

    /// <summary>Adds <paramref name="count"/> frames between frame <paramref name="index"/> and the next (or previous) one.</summary>
    public void TweenFrames(Document document, int index, bool withNext, int count, bool position, bool opacity)
    {
        SelectFrame(document, index);
        Execute("animationTween", TargetFrame(), descriptor =>
        {
            descriptor.PutEnumerated(Id("using"), Id("animationTweenWithEnum"), Id(withNext ? "animationTweenWithNextFrame" : "animationTweenWithPrevFrame"));
            descriptor.PutInteger(Id("animationNumFrames"), count);
            descriptor.PutBoolean(Id("animationTweenAllLayers"), true);
            descriptor.PutBoolean(Id("animationTweenPosition"), position);
            descriptor.PutBoolean(Id("animationTweenOpacity"), opacity);
        });
    }

    private ActionReference TargetFrame()
    {
        var reference = new ActionReference();
        reference.PutEnumerated(Id("animationFrameClass"), Id("ordinal"), Id("targetEnum"));
        return reference;
    }

    private void Execute(string command, ActionReference target, Action<ActionDescriptor> fill)
    {
        var descriptor = new ActionDescriptor();
        descriptor.PutReference(Id("null"), target);
        fill(descriptor);
        application.ExecuteAction(Id(command), descriptor, PsDialogModes.psDisplayNoDialogs);
    }

    private int Id(string stringId) => application.StringIDToTypeID(stringId);
}
