using System.ComponentModel;

namespace ControlLibrary.Windows
{
    /// <summary>
    /// Colour text conversion without the list of named colours, so the property grid offers only the
    /// picker of <see cref="PropertyGridColorEditor"/>.
    /// </summary>
    public class PttColorConverter : ColorConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => false;
    }
}
