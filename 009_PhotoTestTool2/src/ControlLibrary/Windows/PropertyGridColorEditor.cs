/*
 * Lets a property grid edit a Color through a modal dialog and draw a swatch beside the value.
 * Because GetEditStyle reports Modal, the grid shows a button that calls EditValue, which opens a
 * ColorPickerDialog through the grid's editor service, starts it on the current color and returns
 * the picked color only on OK. GetPaintValueSupported turns on PaintValue, which draws the swatch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Cyotek.Windows.Forms;
using ControlLibrary.Properties;

namespace ControlLibrary.Windows
{
    public class PropertyGridColorEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // The "as" cast yields null for a null value or anything that isn't a boxed Color, and
            // the dialog then opens on its own default color.
            Nullable<Color> color = value as Nullable<Color>;
            IWindowsFormsEditorService service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (service != null)
            {
                using (ColorPickerDialog dialog = new ColorPickerDialog())
                {
                    dialog.ShowAlphaChannel = false;
                    dialog.Text = Resources.Color;

                    if (color != null)
                    {
                        dialog.Color = color.Value;
                    }

                    if (service.ShowDialog(dialog) == System.Windows.Forms.DialogResult.OK)
                    {
                        return dialog.Color;
                    }
                }
            }

            // Reached when there is no editor service or the dialog is cancelled, so the property
            // keeps its original value.
            return value;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value != null)
            {
                using (SolidBrush brush = new SolidBrush((Color)e.Value))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }

                // The border is drawn after the fill so it stays visible over the color.
                e.Graphics.DrawRectangle(Pens.Black, e.Bounds);
            }
            else
            {
                Rectangle rectangle;

                rectangle = e.Bounds;
                e.Graphics.DrawRectangle(Pens.Red, rectangle);
                e.Graphics.DrawLine(Pens.Red, rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
                e.Graphics.DrawLine(Pens.Red, rectangle.Left, rectangle.Bottom, rectangle.Right, rectangle.Top);
            }
        }
    }
}
