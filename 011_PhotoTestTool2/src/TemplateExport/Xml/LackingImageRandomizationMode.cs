using System.ComponentModel;
using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport.Xml;

/// <summary>How the input photos that a template needs but the user did not give are filled in.</summary>
public enum LackingImageRandomizationMode
{
    [XmlEnum("none"), Description("Не дополнять")] None,
    [XmlEnum("random"), Description("Случайными фото")] Random,
    [XmlEnum("repeat"), Description("Повтором данных фото")] Repeat,
}
