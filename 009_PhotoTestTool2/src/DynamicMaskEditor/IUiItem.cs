using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>One row of the mask editor: a mask source, the user image it comes from, and whether it is ticked (used).</summary>
public interface IUiItem
{
    DynamicMaskInfo MaskInfo { get; }

    TemplateUserImageInfo UserImage { get; }

    bool IsSelected { get; }
}
