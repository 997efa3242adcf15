using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;
using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.TemplateExport;
using SystemDialogs;

namespace PhotoTestTool2.Methods;

/// <summary>
/// Describes the filter methods of one user image layer to the collection editor; the platform's
/// descriptor shows the creation dialog and installs the clipboard worker.
/// </summary>
public abstract class MethodDescriptorBase(TemplateUserImageInfo userImage) : IItemDescriptor<SQMethodBase>
{
    protected static IClipboardWorker clipboardWorker;

    protected IMessageBoxProvider messageBoxProvider;

    public void Init(IMessageBoxProvider messageBoxProvider) => this.messageBoxProvider = messageBoxProvider;

    public string GetItemSourceName() => userImage.Name;

    /// <summary>The method types that can be created: every concrete SQMethodBase with a parameterless constructor.</summary>
    public IEnumerable<Type> CreateNewItemTypes() => typeof(SQMethodBase).Assembly.GetTypes()
        .Where(t => t.IsSubclassOf(typeof(SQMethodBase)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);

    public abstract SQMethodBase Create();

    public SQMethodBase CreateSilent(Type type)
    {
        var method = (SQMethodBase)Activator.CreateInstance(type);
        PrepareCreatedMethod(ref method);
        return method;
    }

    /// <summary>Attaches a created method (if any) to the layer.</summary>
    protected void PrepareCreatedMethod(ref SQMethodBase method)
    {
        if (method != null)
            method.UserImage = userImage;
    }

    public string GetName(SQMethodBase item) => item.FriendlyName;

    public string DocumentationId(SQMethodBase item) => item.Name;

    public string DocumentationId(Type type) => ((SQMethodBase)Activator.CreateInstance(type)).Name;

    public bool GetEnabled(SQMethodBase item) => item.Enabled;

    public void SetEnabled(SQMethodBase item, bool enabled) => item.Enabled = enabled;

    public bool CanCopy(SQMethodBase item) => true;

    public bool CanDelete(SQMethodBase item) => true;

    public bool CanDisable(SQMethodBase item) => true;

    /// <summary>A rasterization fits the layer only when it draws a sprite of the layer's own layer set.</summary>
    public bool Validate(List<SQMethodBase> items) =>
        items.OfType<SQMethodRasterization>().All(x => x.Sprite != null && x.Sprite.Parent == userImage.Parent);

    /// <summary>The editor works on the layer's own method objects.</summary>
    public IEnumerable<SQMethodBase> Wrap(IEnumerable<SQMethodBase> items) => items;

    public IEnumerable<SQMethodBase> Unwrap(IEnumerable<SQMethodBase> items) => items;

    public bool ClipboardHasItems() => CopyFromClipboard().Length > 0;

    public void CopyToClipboard(SQMethodBase[] items) => clipboardWorker.SetText(ClipboardPrefix + JsonSerializer.Serialize(
        items.Select(x => new ClipboardItem(x.GetType().Name, JsonSerializer.SerializeToElement(x, x.GetType(), ClipboardOptions))).ToArray(),
        ClipboardOptions));

    /// <summary>The methods on the clipboard, new objects bound to this layer; none for any other text.</summary>
    public SQMethodBase[] CopyFromClipboard()
    {
        var text = clipboardWorker.ContainsText() ? clipboardWorker.GetText() : null;
        if (text == null || !text.StartsWith(ClipboardPrefix))
            return [];
        try
        {
            var types = CreateNewItemTypes().ToDictionary(x => x.Name);
            return JsonSerializer.Deserialize<ClipboardItem[]>(text[ClipboardPrefix.Length..], ClipboardOptions).Select(x =>
            {
                var method = (SQMethodBase)x.Method.Deserialize(types[x.Type], ClipboardOptions);
                PrepareCreatedMethod(ref method);
                return method;
            }).ToArray();
        }
        catch (Exception ex) when (ex is JsonException or KeyNotFoundException or NotSupportedException or ArgumentNullException)
        {
            return [];
        }
    }

    /// <summary>Marks the clipboard text of methods: the prefix, then a JSON list of their types and values.</summary>
    private const string ClipboardPrefix = "PhotoTestTool2.Methods:";

    private record ClipboardItem(string Type, JsonElement Method);

    private JsonSerializerOptions clipboardOptions;

    private JsonSerializerOptions ClipboardOptions => clipboardOptions ??= new JsonSerializerOptions
    {
        IncludeFields = true,
        Converters = { new ColorConverter(), new LayerConverterFactory(userImage) },
    };

    private sealed class ColorConverter : JsonConverter<Color>
    {
        public override Color Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => Color.FromArgb(reader.GetInt32());

        public override void Write(Utf8JsonWriter writer, Color value, JsonSerializerOptions options) => writer.WriteNumberValue(value.ToArgb());
    }

    /// <summary>A layer travels as its name and comes back as the layer of that name and kind beside the target layer.</summary>
    private sealed class LayerConverterFactory(TemplateUserImageInfo userImage) : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert) => typeof(TemplateLayerInfoBase).IsAssignableFrom(typeToConvert);

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options) =>
            (JsonConverter)Activator.CreateInstance(typeof(LayerConverter<>).MakeGenericType(typeToConvert), userImage);
    }

    private sealed class LayerConverter<TLayer>(TemplateUserImageInfo userImage) : JsonConverter<TLayer>
        where TLayer : TemplateLayerInfoBase
    {
        public override TLayer Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var name = reader.GetString();
            return userImage.Parent?.Layers.OfType<TLayer>().FirstOrDefault(x => x.Name == name);
        }

        public override void Write(Utf8JsonWriter writer, TLayer value, JsonSerializerOptions options) => writer.WriteStringValue(value.Name);
    }
}
