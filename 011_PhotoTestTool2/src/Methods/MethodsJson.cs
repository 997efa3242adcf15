using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Methods;

/// <summary>
/// The one text form of a layer's methods (on the clipboard and in the project) and of its other settings that
/// name layers (dynamic masks and position, detection): JSON, where a layer is its name and comes back as the layer
/// of that name and kind beside the layer that takes the settings.
/// </summary>
public static class MethodsJson
{
    private static readonly JsonSerializerOptions writeOptions = Options(null);

    /// <summary>
    /// The method types that can be created: every concrete SQMethodBase with a parameterless constructor, but the
    /// detection settings (<see cref="SQMethodMasksControl"/>), which are no filters.
    /// </summary>
    public static IEnumerable<Type> MethodTypes => typeof(SQMethodBase).Assembly.GetTypes()
        .Where(t => t.IsSubclassOf(typeof(SQMethodBase)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
            && !typeof(SQMethodMasksControl).IsAssignableFrom(t));

    /// <summary>The methods as a JSON list of their types and values.</summary>
    public static string Serialize(IEnumerable<SQMethodBase> methods) => JsonSerializer.Serialize(
        methods.Select(x => new Item(x.GetType().Name, JsonSerializer.SerializeToElement(x, x.GetType(), writeOptions))).ToArray(), writeOptions);

    /// <summary>New methods of <paramref name="owner"/> from their JSON list; none when the text is not one.</summary>
    public static SQMethodBase[] Deserialize(string json, TemplateUserImageInfo owner)
    {
        try
        {
            var options = Options(owner);
            var types = MethodTypes.ToDictionary(x => x.Name);
            return JsonSerializer.Deserialize<Item[]>(json, options).Select(x =>
            {
                var method = (SQMethodBase)x.Method.Deserialize(types[x.Type], options);
                method.UserImage = owner;
                return method;
            }).ToArray();
        }
        catch (Exception ex) when (ex is JsonException or KeyNotFoundException or NotSupportedException or ArgumentNullException)
        {
            return [];
        }
    }

    /// <summary>A setting's value as JSON; null stays null.</summary>
    public static string SerializeValue(object value) => value == null ? null : JsonSerializer.Serialize(value, value.GetType(), writeOptions);

    /// <summary>A setting's value of <paramref name="owner"/> from its JSON; null or unreadable text gives null.</summary>
    public static T DeserializeValue<T>(string json, TemplateLayerInfoBase owner) where T : class
    {
        try
        {
            return json == null ? null : JsonSerializer.Deserialize<T>(json, Options(owner));
        }
        catch (Exception ex) when (ex is JsonException or NotSupportedException)
        {
            return null;
        }
    }

    private record Item(string Type, JsonElement Method);

    private static JsonSerializerOptions Options(TemplateLayerInfoBase owner) => new()
    {
        IncludeFields = true,
        Converters = { new ColorConverter(), new LayerConverterFactory(owner) },
    };

    private sealed class ColorConverter : JsonConverter<Color>
    {
        public override Color Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => Color.FromArgb(reader.GetInt32());

        public override void Write(Utf8JsonWriter writer, Color value, JsonSerializerOptions options) => writer.WriteNumberValue(value.ToArgb());
    }

    /// <summary>A layer travels as its name and comes back as the layer of that name and kind beside the owner.</summary>
    private sealed class LayerConverterFactory(TemplateLayerInfoBase owner) : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert) => typeof(TemplateLayerInfoBase).IsAssignableFrom(typeToConvert);

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options) =>
            (JsonConverter)Activator.CreateInstance(typeof(LayerConverter<>).MakeGenericType(typeToConvert), owner);
    }

    private sealed class LayerConverter<TLayer>(TemplateLayerInfoBase owner) : JsonConverter<TLayer>
        where TLayer : TemplateLayerInfoBase
    {
        public override TLayer Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var name = reader.GetString();
            return owner?.Parent?.Layers.OfType<TLayer>().FirstOrDefault(x => x.Name == name);
        }

        public override void Write(Utf8JsonWriter writer, TLayer value, JsonSerializerOptions options) => writer.WriteStringValue(value.Name);
    }
}
