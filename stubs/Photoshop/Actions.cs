// Stand-in for Photoshop's action manager objects (ActionDescriptor, ActionList, ActionReference) and for the
// commands the program reaches only through them (Application.ExecuteAction / ExecuteActionGet), on the active
// document:
//   get  property frameCount of animationClass                  -> frameCount (1 for a document without frames)
//   get  property animationFrameDelay of the target animationFrameClass -> animationFrameDelay (seconds)
//   get  layer by identifier                                      -> for a gradient map adjustment layer:
//        adjustment [gradientMapClass { gradient { gradientForm (customStops / colorNoise), colors [{ color
//        { red, grain, blue }, location 0..4096, midpoint 0..100 }], transparency [{ opacity %, location, midpoint }] } }]
//   select       null: animationFrameClass by index (1-based)     -> shows that frame's layers
//   duplicate    null: the target animationFrameClass             -> a copy after it, which becomes the target
//   animationTween  null: the target frame; using animationTweenWithNextFrame / animationTweenWithPrevFrame;
//        animationNumFrames -> that many frames between the target and the next (previous) frame, each showing the
//        layers of the nearer of the two. Frames hold no per-frame positions or opacities here, so the position and
//        opacity options change nothing.
// Ids are the application's StringIDToTypeID ids. Anything else is refused as Photoshop refuses it.
using System.Runtime.InteropServices;

namespace Photoshop;

public class ActionDescriptor
{
    private readonly Dictionary<int, object> values = [];

    public bool HasKey(int Key) => this.values.ContainsKey(Key);

    public void PutReference(int Key, ActionReference Value) => this.values[Key] = Value;

    public void PutInteger(int Key, int Value) => this.values[Key] = Value;

    public void PutDouble(int Key, double Value) => this.values[Key] = Value;

    public void PutUnitDouble(int Key, int UnitID, double Value) => this.values[Key] = Value;

    public void PutBoolean(int Key, bool Value) => this.values[Key] = Value;

    public void PutEnumerated(int Key, int EnumType, int Value) => this.values[Key] = Value;

    public void PutList(int Key, ActionList Value) => this.values[Key] = Value;

    public void PutObject(int Key, int ClassID, ActionDescriptor Value) => this.values[Key] = Value;

    public ActionReference GetReference(int Key) => (ActionReference)this.Get(Key);

    public int GetInteger(int Key) => Convert.ToInt32(this.Get(Key));

    public double GetDouble(int Key) => Convert.ToDouble(this.Get(Key));

    public double GetUnitDoubleValue(int Key) => Convert.ToDouble(this.Get(Key));

    public int GetEnumerationValue(int Key) => (int)this.Get(Key);

    public ActionList GetList(int Key) => (ActionList)this.Get(Key);

    public ActionDescriptor GetObjectValue(int Key) => (ActionDescriptor)this.Get(Key);

    private object Get(int Key) => this.values.TryGetValue(Key, out var value) ? value : throw new COMException("The key is not in the descriptor.");
}

public class ActionList
{
    private readonly List<ActionDescriptor> items = [];

    public int Count => this.items.Count;

    public void PutObject(int ClassID, ActionDescriptor Value) => this.items.Add(Value);

    public ActionDescriptor GetObjectValue(int Index) => this.items[Index];
}

public class ActionReference
{
    internal List<(int DesiredClass, string Form, int Value)> Entries { get; } = [];

    public void PutProperty(int DesiredClass, int Value) => this.Entries.Add((DesiredClass, "property", Value));

    public void PutClass(int DesiredClass) => this.Entries.Add((DesiredClass, "class", 0));

    public void PutIndex(int DesiredClass, int Value) => this.Entries.Add((DesiredClass, "index", Value));

    public void PutIdentifier(int DesiredClass, int Value) => this.Entries.Add((DesiredClass, "identifier", Value));

    public void PutEnumerated(int DesiredClass, int EnumType, int Value) => this.Entries.Add((DesiredClass, "enumerated", Value));
}

internal static class ActionManager
{
    public static ActionDescriptor Get(Application application, ActionReference reference)
    {
        int s(string id) => application.StringIDToTypeID(id);
        var document = application.ActiveDocument;
        var property = reference.Entries.FirstOrDefault(x => x.Form == "property").Value;
        var result = new ActionDescriptor();
        if (reference.Entries.Any(x => x.DesiredClass == s("animationClass")) && property == s("frameCount"))
        {
            result.PutInteger(s("frameCount"), Math.Max(1, document.Frames.Count));
        }
        else if (reference.Entries.Any(x => x.DesiredClass == s("animationFrameClass")) && property == s("animationFrameDelay"))
        {
            document.EnsureFrames();
            result.PutDouble(s("animationFrameDelay"), document.Frames[document.CurrentFrame].Delay);
        }
        else if (reference.Entries.FirstOrDefault(x => x.DesiredClass == s("layer") && x.Form == "identifier") is { Form: not null } layerEntry)
        {
            var node = document.AllNodes().FirstOrDefault(x => x.Id == layerEntry.Value) ?? throw new COMException("No such layer.");
            if (node.Gradient != null)
            {
                var adjustment = new ActionList();
                var map = new ActionDescriptor();
                map.PutObject(s("gradient"), s("gradientClassEvent"), Gradient(node.Gradient, s));
                adjustment.PutObject(s("gradientMapClass"), map);
                result.PutList(s("adjustment"), adjustment);
            }
        }
        else
        {
            throw new COMException("The property is not available.");
        }

        return result;
    }

    public static void Execute(Application application, int eventId, ActionDescriptor descriptor)
    {
        int s(string id) => application.StringIDToTypeID(id);
        var document = application.ActiveDocument;
        var frame = descriptor.HasKey(s("null"))
            ? descriptor.GetReference(s("null")).Entries.FirstOrDefault(x => x.DesiredClass == s("animationFrameClass"))
            : default;
        if (frame.Form == null)
        {
            throw new COMException("The command is not available.");
        }

        document.EnsureFrames();
        var frames = document.Frames;
        var current = document.CurrentFrame;
        if (eventId == s("select") && frame.Form == "index" && frame.Value >= 1 && frame.Value <= frames.Count)
        {
            document.SelectFrame(frame.Value - 1);
        }
        else if (eventId == s("duplicate"))
        {
            frames.Insert(current + 1, Copy(frames[current], frames[current]));
            document.SelectFrame(current + 1);
        }
        else if (eventId == s("animationTween")
            && (descriptor.GetEnumerationValue(s("using")) == s("animationTweenWithNextFrame") ? current + 1 : current - 1) is var other
            && other >= 0 && other < frames.Count)
        {
            // The new frames go between the two, the nearer one's layers shown in each; the target frame stays the target.
            var count = descriptor.GetInteger(s("animationNumFrames"));
            var (first, last) = (frames[Math.Min(current, other)], frames[Math.Max(current, other)]);
            frames.InsertRange(Math.Max(current, other), Enumerable.Range(1, count).Select(i => Copy(2 * i <= count ? first : last, frames[current])).ToList());
            document.SelectFrame(other > current ? current : current + count);
        }
        else
        {
            throw new COMException("The command is not available.");
        }
    }

    private static AnimationFrame Copy(AnimationFrame layers, AnimationFrame delay)
    {
        var copy = new AnimationFrame { Delay = delay.Delay };
        copy.VisibleLayerIds.AddRange(layers.VisibleLayerIds);
        return copy;
    }

    private static ActionDescriptor Gradient(GradientStops gradient, Func<string, int> s)
    {
        var result = new ActionDescriptor();
        result.PutEnumerated(s("gradientForm"), s("gradientForm"), s(gradient.Noise ? "colorNoise" : "customStops"));
        var colors = new ActionList();
        foreach (var (location, midpoint, color) in gradient.Colors)
        {
            var rgb = color.ToPixel<SixLabors.ImageSharp.PixelFormats.Rgba32>();
            var colorValue = new ActionDescriptor();
            colorValue.PutDouble(s("red"), rgb.R);
            colorValue.PutDouble(s("grain"), rgb.G);
            colorValue.PutDouble(s("blue"), rgb.B);
            var stop = Stop(location, midpoint, s);
            stop.PutObject(s("color"), s("RGBColor"), colorValue);
            colors.PutObject(s("colorStop"), stop);
        }

        var transparency = new ActionList();
        foreach (var (location, midpoint, opacity) in gradient.Transparency)
        {
            var stop = Stop(location, midpoint, s);
            stop.PutUnitDouble(s("opacity"), s("percentUnit"), opacity);
            transparency.PutObject(s("transferSpec"), stop);
        }

        result.PutList(s("colors"), colors);
        result.PutList(s("transparency"), transparency);
        return result;
    }

    // Photoshop's gradient locations run 0..4096.
    private static ActionDescriptor Stop(double location, double midpoint, Func<string, int> s)
    {
        var stop = new ActionDescriptor();
        stop.PutInteger(s("location"), (int)Math.Round(location * 4096 / 100));
        stop.PutInteger(s("midpoint"), (int)Math.Round(midpoint));
        return stop;
    }
}
