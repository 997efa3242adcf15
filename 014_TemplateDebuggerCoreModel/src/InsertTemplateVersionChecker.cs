using PhotoTestTool2.TemplateExport.Xml;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


namespace TemplateDebugger.Core.Model;

[Serializable]
[XmlRoot(ElementName = "INSERT_TEMPLATE_INFO", IsNullable = false, Namespace = "")]
public class InsertTemplateVersionChecker
{
    // Указывать имя явно, чтоб можно было проверять ошибку о применении неверной версии (с кодом ошибки InsertTemplateError.WrongClientVersion)
    [XmlAttribute("version")]
    public string Version;

    /// <summary>
    /// Reads only the version attribute of the root element, so a file from another version can
    /// still be checked before full parsing.
    /// </summary>
    public static InsertTemplateVersionChecker Parse(Stream stream)
    {
        XmlReader reader = XmlReader.Create(stream, XmlUtils.GetReaderSettings());
        XmlSerializer serializer = new(typeof(InsertTemplateVersionChecker));
        return (InsertTemplateVersionChecker)serializer.Deserialize(reader);
    }
}
