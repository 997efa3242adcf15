using System.Reflection;
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Turns on the control's protected DoubleBuffered, which stops flicker while it repaints.
        /// </summary>
        public static void EnableDoubleBuffer(this Control control)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(control, true, null);
        }
    }
}
