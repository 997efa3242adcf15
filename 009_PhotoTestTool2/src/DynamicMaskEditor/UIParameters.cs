using System.Collections.Generic;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>What the mask editor shows: its rows, the ignore-PSD-mask flag and the position type.</summary>
public record UIParameters<T>(IReadOnlyList<T> UIItems, bool IgnorePsdMask, DynamicPositionType PositionType)
    where T : IUiItem;
