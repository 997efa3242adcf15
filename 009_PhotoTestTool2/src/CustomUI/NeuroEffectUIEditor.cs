/*
 * Dropdown editor that lists every NeuroEffect value with its friendly name and an 80×112 preview.
 * The list is built once through a static Lazy and shared by all editor instances. Each thumbnail
 * is loaded from "<value>.jpg" in the NeuroThumbs resource folder; if loading throws, the shared
 * preview stub image is used instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using PhotoTestTool2.Core;

namespace PhotoTestTool2.CustomUI;

internal class NeuroEffectUIEditor : ImagesDropdownUIEditor<NeuroEffect?>
{
	public NeuroEffectUIEditor() : base()
	{
		this.parameters = new()
		{
			PreviewSize = new(80, 112),
			DropdownSize = new(522, 422),
		};
	}

	private static readonly Lazy<IEnumerable<ItemInfo>> items = new(CreateItems);

	protected override IEnumerable<ItemInfo> GetItems(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		return items.Value;
	}
		
	protected static IEnumerable<ItemInfo> CreateItems()
	{
		var values = Enum.GetValues<NeuroEffect>();
		List<ItemInfo> itemsList = new(values.Length);
			
		foreach (var effect in values)
		{
			Image image;
			try
			{
				image = Image.FromFile(FileResourcesPathResolver.Resolve("NeuroThumbs", $"{effect}.jpg"));
			}
			catch (Exception)
			{
				image = previewStubImage.Value;
			}

			itemsList.Add(new(effect.GetFriendlyName(), image, effect));
		}

		return itemsList;
	}
}
