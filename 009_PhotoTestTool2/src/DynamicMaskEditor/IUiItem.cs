using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>One row of the mask editor: a mask source and the user image it comes from.</summary>
public interface IUiItem
{
    DynamicMaskInfo MaskInfo { get; }

    TemplateUserImageInfo UserImage { get; }
}
