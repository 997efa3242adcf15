using System.ComponentModel;
using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport.Xml;

/// <summary>Booleans written as 0/1; Enabled and Disabled are other names of True and False.</summary>
public enum NumericBooleans
{
    [XmlEnum("0")] False = 0,
    [XmlEnum("1")] True = 1,
    [XmlIgnore] Disabled = False,
    [XmlIgnore] Enabled = True,
}

public enum BlendingModes
{
    [XmlEnum("normal")] Normal,
    [XmlEnum("disabled")] Disabled,
    [XmlEnum("blend_on_opacity")] BlendOnOpacity,
}

public enum ImageLayouts
{
    [XmlEnum("stretch"), Description("Растянуть")] Stretch,
    [XmlEnum("fit"), Description("Вписать")] Fit,
    [XmlEnum("fill"), Description("Заполнить")] Fill,
}
