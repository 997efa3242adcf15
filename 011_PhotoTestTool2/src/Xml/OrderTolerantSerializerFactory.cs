using System.Xml.Serialization;

namespace PhotoTestTool2.Xml;

/// <summary>
/// One shared serializer for <typeparamref name="T"/>. The model types declare no element Order,
/// so it accepts their child elements in any order.
/// </summary>
public static class OrderTolerantSerializerFactory<T>
{
    public static XmlSerializer Instance { get; } = new(typeof(T));
}
