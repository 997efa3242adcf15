/*
 * Drop-down editor that picks a face warp mesh layer from its siblings and shows them as 84-pixel
 * square thumbnails. EditValue keeps the incoming value. GetItems builds one item per layer in
 * that value's Parent.FaceWarpMeshLayers, labelled by the layer's name and carrying the layer
 * itself as its value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using PhotoTestTool2.Images;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.CustomUI
{
    public class FaceWarpMeshUIEditor : ImagesDropdownUIEditor<TemplateFaceWarpMeshInfo>
    {
        private const int PreviewSize = 84;
        private TemplateFaceWarpMeshInfo oldValue;

        public FaceWarpMeshUIEditor()
        {
            parameters = new DropdownParameters
            {
                PreviewSize = new Size(PreviewSize, PreviewSize)
            };
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // GetItems reads this field instead of its own value argument, so it relies on
            // EditValue having stored the current value first.
            oldValue = (TemplateFaceWarpMeshInfo) value;
            return base.EditValue(context, provider, value);
        }

        protected override IEnumerable<ItemInfo> GetItems(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var result = new List<ItemInfo>();
            foreach (TemplateFaceWarpMeshInfo templateFaceWarpMeshInfo in oldValue.Parent.FaceWarpMeshLayers)
            {
                var item = new ItemInfo();
                try
                {
                    // A layer whose PNG cannot be loaded or thumbnailed gets the shared stub image
                    // and still stays in the list.
                    using (Image preview = Image.FromFile(templateFaceWarpMeshInfo.LayerPngPath))
                        item.Thumbnail = ImageUtils.GetThumbnailImage(preview, parameters.PreviewSize, true, true);
                }
                catch (Exception)
                {
                    item.Thumbnail = previewStubImage.Value;
                }

                item.Label = templateFaceWarpMeshInfo.Name;
                item.Value = templateFaceWarpMeshInfo;
                result.Add(item);
            }
            return result;
        }
    }
}
