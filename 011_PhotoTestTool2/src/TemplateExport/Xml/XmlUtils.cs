/*
 * Writes model objects as indented XML with no namespace declarations, either to a stream as UTF-8
 * without a byte-order mark or to a text writer without an XML declaration, and supplies the
 * reader settings used to load template files.
 */
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport.Xml;

public static class XmlUtils
{
    /// <summary>
    /// An empty qualified name as the only entry stops XmlSerializer from adding the xsi and xsd
    /// namespace attributes to the root element.
    /// </summary>
    private static readonly XmlSerializerNamespaces noNamespaces = new([XmlQualifiedName.Empty]);

    /// <summary>Reader settings for template files: no DTDs, comments and whitespace skipped.</summary>
    public static XmlReaderSettings GetReaderSettings() => new()
    {
        DtdProcessing = DtdProcessing.Prohibit,
        IgnoreComments = true,
        IgnoreWhitespace = true,
    };

    public static void Serialize(Stream stream, object value)
    {
        // Disposing the writer at the end of the method flushes it; CloseOutput keeps its default
        // of false, so the caller's stream stays open.
        using var writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) });
        // The serializer is built for the runtime type, so a derived object is written with its
        // own members.
        new XmlSerializer(value.GetType()).Serialize(writer, value, noNamespaces);
    }

    public static void Serialize(TextWriter textWriter, object value)
    {
        using var writer = XmlWriter.Create(textWriter, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true });
        new XmlSerializer(value.GetType()).Serialize(writer, value, noNamespaces);
    }
}
