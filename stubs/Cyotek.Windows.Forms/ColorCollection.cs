// Stand-in for Cyotek.Windows.Forms.ColorCollection: an ordered list of colours.
using System.Collections.ObjectModel;

namespace Cyotek.Windows.Forms;

public class ColorCollection : Collection<Color>
{
    public ColorCollection()
    {
    }

    public ColorCollection(IEnumerable<Color> colors) : base(colors.ToList())
    {
    }
}
