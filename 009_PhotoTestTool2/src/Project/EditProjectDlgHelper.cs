using PhotoTestTool2.Core;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using SystemDialogs;

namespace PhotoTestTool2.Project;

/// <summary>
/// The project dialog's logic: the documents, the detector versions and applying the changes on OK.
/// Written with the projects job (a later issue of issue 8's list).
/// </summary>
public class EditProjectDlgHelper
{
    public EditProjectDlgHelper(TestTool tool, Ptt2Project project, TemplateInfo template, IEditProjectUI ui) =>
        throw new NotImplementedException();

    public Dictionary<DynamicMaskKind, List<DetectorVersionDisplayInfo.VersionInfo>> DetectorsVersions => throw new NotImplementedException();

    public PreProcess Preprocess
    {
        get => throw new NotImplementedException();
        set => throw new NotImplementedException();
    }

    public List<DisplayedDocInfo> GetDocumentsList() => throw new NotImplementedException();

    public bool TryGetMinMaxDimOfSelectedDocs(IEnumerable<DisplayedDocInfo> documents, out int minDim) =>
        throw new NotImplementedException();

    public (bool success, UserResponse? response) OkHandler(bool useGlobalPalette, bool globalPaletteCycledAnimation,
        int globalPaletteFrameIndex, AnimationResultType resultType, bool useAnimation, ProjectType projectType,
        IEnumerable<DisplayedDocInfo> documents, bool supportsTransparency, bool useSubsizesChecked, ISet<int> subsizes,
        bool subsizesWereEnabled, bool autoResizeEnabled, int autoResizeDimensions, List<DetectorSettings> detectorsVersion,
        ref bool shouldUpdateTemplate, ref bool templateIsInvalid) =>
        throw new NotImplementedException();
}
