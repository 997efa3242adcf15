/*
 * Turns off AllowDrop on the given controls while the object lives and, on Dispose, puts back each
 * control's own earlier setting by index. This suits a using block around work that must not
 * accept drops.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ControlLibrary
{
    public class DragDropBlocker : IDisposable
    {
        private readonly Control[] controls;
        private readonly bool[] initialValues;

        public DragDropBlocker(params Control[] controls)
        {
            this.controls = controls;
            initialValues = this.controls.Select(x => x.AllowDrop).ToArray();

            foreach (var c in this.controls)
            {
                c.AllowDrop = false;
            }
        }

        public void Dispose()
        {
            for (var i = 0; i < controls.Length; i++)
            {
                controls[i].AllowDrop = initialValues[i];
            }
        }
    }
}
