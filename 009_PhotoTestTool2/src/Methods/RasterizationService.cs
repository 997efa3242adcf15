using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Methods;

/// <summary>
/// Starts the method editor on a new rasterization of a user image onto a sprite (added to the list), or
/// on an existing one; either is selected and its position opened at once.
/// </summary>
public class RasterizationService(TemplateUserImageInfo userImage, TemplateSpriteInfo sprite,
    SQMethodRasterization? rasterization, RasterizationService.StartupAction action) : IStartupService<SQMethodBase>
{
    public enum StartupAction
    {
        New,
        Edit,
    }

    public SQMethodBase[] GetAdditionalItems(IItemDescriptor<SQMethodBase> descriptor)
    {
        if (action != StartupAction.New)
            return [];
        rasterization = (SQMethodRasterization)descriptor.CreateSilent(typeof(SQMethodRasterization));
        rasterization.Sprite = sprite;
        return [rasterization];
    }

    public SQMethodBase[] GetItemsToEdit(SQMethodBase[] additionalItems, out string caption)
    {
        caption = nameof(SQMethodRasterization.PositionParams);
        return [rasterization!];
    }
}
