/*
 * Offers the integers 0 through 5 in an image dropdown, each with a thumbnail read from a data
 * folder. The item list is built once, on first request, and shared by all instances, while the
 * constructor gives the base class its preview and dropdown sizes.
 */
using PhotoTestTool2.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace PhotoTestTool2.CustomUI
{
    // Values: 0, 1, 2, 3, 4, 5
    internal class EdgeDetectionGpuExponentUiEditor : ImagesDropdownUIEditor<int>
    {
        const int ThumbWidth = 200;
        const int ThumbHeight = 150;
        /// <summary>
        /// The six image files are read only when the items are first needed, not when the type
        /// loads.
        /// </summary>
        static readonly Lazy<IEnumerable<ItemInfo>> items = new Lazy<IEnumerable<ItemInfo>>(CreateItems);

        public EdgeDetectionGpuExponentUiEditor()
        {
            this.parameters = new DropdownParameters()
            {
                PreviewSize = new Size(ThumbWidth, ThumbHeight),
                DropdownSize = new Size(800, 400)
            };
        }

        protected override IEnumerable<ItemInfo> GetItems(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return items.Value;
        }

        static IEnumerable<ItemInfo> CreateItems()
        {
            // Range(0, 6) yields 0 through 5. Item 3, for example, gets label "3", value 3 and
            // image "3.jpg". ToList reads the files once rather than on each enumeration.
            return Enumerable.Range(0, 6).Select(i => new ItemInfo()
            {
                Label = i.ToString(),
                Thumbnail = Image.FromFile(FileResourcesPathResolver.Resolve("Data", "EdgeDetectionGpuThumbs", $"{i}.jpg")),
                Value = i
            }).ToList();
        }
    }
}
