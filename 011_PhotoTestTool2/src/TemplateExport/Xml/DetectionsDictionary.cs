/*
 * Serializes the detections dictionary by hand. Each kind maps to a list, and each detection is
 * written as its own element named after that kind. Reading and writing both go through
 * SerializerFor. It builds one XmlSerializer per kind, using the kind's name as the root and the
 * matching Detection subclass as the type, and caches it under a lock.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport.Xml;

/// <summary>
/// The template's detections by kind, written as one element per detection named after its kind
/// (e.g. &lt;facePoints image_index="0" .../&gt;).
/// </summary>
public class DetectionsDictionary : Dictionary<DynamicMaskKind, List<Detection>>, IXmlSerializable
{
    private static readonly Dictionary<DynamicMaskKind, XmlSerializer> serializers = [];
    private static readonly XmlSerializerNamespaces noNamespaces = new([XmlQualifiedName.Empty]);

    private static XmlSerializer SerializerFor(DynamicMaskKind kind)
    {
        lock (serializers)
        {
            if (!serializers.TryGetValue(kind, out var serializer))
            {
                Type type = kind switch
                {
                    DynamicMaskKind.face => typeof(FaceDetection),
                    DynamicMaskKind.skin => typeof(SkinDetection),
                    DynamicMaskKind.faceSegments => typeof(FaceSegDetection),
                    _ => typeof(Detection),
                };
                serializers[kind] = serializer = new XmlSerializer(type, new XmlRootAttribute(kind.ToString()));
            }
            return serializer;
        }
    }

    public XmlSchema? GetSchema() => null;

    public void ReadXml(XmlReader reader)
    {
        // This is read before ReadStartElement, which moves past the element; an empty element has
        // no end element to consume.
        bool empty = reader.IsEmptyElement;
        reader.ReadStartElement();
        if (empty)
            return;
        while (reader.MoveToContent() == XmlNodeType.Element)
        {
            // Enum.Parse is case-sensitive here and throws on an element name that is not a
            // DynamicMaskKind member.
            var kind = (DynamicMaskKind)Enum.Parse(typeof(DynamicMaskKind), reader.LocalName);
            var detection = (Detection)SerializerFor(kind).Deserialize(reader);
            if (!TryGetValue(kind, out var list))
                this[kind] = list = [];
            list.Add(detection);
        }
        reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
        // A kind whose list is null writes nothing.
        foreach (var (kind, detections) in this)
            foreach (var detection in detections ?? [])
                SerializerFor(kind).Serialize(writer, detection, noNamespaces);
    }
}
