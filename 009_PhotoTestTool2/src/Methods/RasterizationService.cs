using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Methods;

/// <summary>Starts the method editor on a new or an existing rasterization of a user image onto a sprite
/// (the filter-editors job, a later issue of issue 8's list).</summary>
public class RasterizationService(TemplateUserImageInfo userImage, TemplateSpriteInfo sprite,
    SQMethodRasterization? rasterization, RasterizationService.StartupAction action) : IStartupService<SQMethodBase>
{
    public enum StartupAction
    {
        New,
        Edit,
    }

    public SQMethodBase[] GetAdditionalItems(IItemDescriptor<SQMethodBase> descriptor) => throw new NotImplementedException();

    public SQMethodBase[] GetItemsToEdit(SQMethodBase[] additionalItems, out string caption) => throw new NotImplementedException();
}
