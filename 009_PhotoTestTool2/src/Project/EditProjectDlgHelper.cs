using PhotoTestTool2.Core;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using SystemDialogs;
using Document = PhotoTestTool2.Project.Xml.Document;

namespace PhotoTestTool2.Project;

/// <summary>
/// The project dialog's logic: the documents, the detector versions and applying the changes on OK.
/// </summary>
public class EditProjectDlgHelper
{
    private readonly TestTool tool;
    private readonly Ptt2Project project;
    private readonly TemplateInfo template;
    private readonly IEditProjectUI ui;
    private PreProcess preprocess;

    public EditProjectDlgHelper(TestTool tool, Ptt2Project project, TemplateInfo template, IEditProjectUI ui)
    {
        this.tool = tool;
        this.project = project;
        this.template = template;
        this.ui = ui;
        DetectorsVersions = Enum.GetValues(typeof(DynamicMaskKind)).Cast<DynamicMaskKind>()
            .Where(x => x < DynamicMaskKind.DynamicPosition) // the detectors; the kinds after them are the mask editor's own
            .ToDictionary(x => x, x => OfferedVersions(project.GetDetectorSettings(x)));
    }

    /// <summary>The versions offered for each detector: its default one, and the one the project keeps.</summary>
    public Dictionary<DynamicMaskKind, List<DetectorVersionDisplayInfo.VersionInfo>> DetectorsVersions { get; }

    public PreProcess Preprocess
    {
        get => preprocess ??= project.Preprocess ?? new PreProcess();
        set => preprocess = value;
    }

    public List<DisplayedDocInfo> GetDocumentsList() =>
        project.Documents.Select(x => new DisplayedDocInfo { Name = Path.GetFileName(x.Path), Path = x.Path, Orientation = x.Orientation }).ToList();

    public bool TryGetMinMaxDimOfSelectedDocs(IEnumerable<DisplayedDocInfo> documents, out int minDim) =>
        ProjectDlgCommons.TryGetMinMaxDim(tool, documents.Where(x => x.Orientation != TemplateOrientation.NONE).Select(x => x.Path), out minDim);

    /// <summary>
    /// Applies the dialog's values to the project, unless the documents' orientations are wrong or the user keeps
    /// the animation (turning it off on a template of several frames keeps the one frame the user names).
    /// <paramref name="shouldUpdateTemplate"/> tells that the project changed, <paramref name="templateIsInvalid"/>
    /// that its documents did, so the parsed template no longer matches them.
    /// </summary>
    public (bool success, UserResponse? response) OkHandler(bool useGlobalPalette, bool globalPaletteCycledAnimation,
        int globalPaletteFrameIndex, AnimationResultType resultType, bool useAnimation, ProjectType projectType,
        IEnumerable<DisplayedDocInfo> documents, bool supportsTransparency, bool useSubsizesChecked, ISet<int> subsizes,
        bool subsizesWereEnabled, bool autoResizeEnabled, int autoResizeDimensions, List<DetectorSettings> detectorsVersion,
        ref bool shouldUpdateTemplate, ref bool templateIsInvalid)
    {
        var error = ProjectDlgCommons.CheckDocuments(documents);
        if (error != null)
        {
            tool.UserInteraction.Show(error, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
            return (false, null);
        }
        if (!useAnimation && project.IsAnimated && template?.FramesCount > 1)
        {
            var frameToKeep = ui.AskToDisableAnimation() ? ui.AskUserForFrameIndexToKeep(template.FramesCount) : null;
            if (frameToKeep == null)
                return (false, null);
            template.Frames = [template.Frames[frameToKeep.Value]];
        }

        var projectBefore = TestTool.ProjectXml(project);
        var documentsBefore = DocumentsText(project.Documents);
        project.Type = projectType;
        project.IsAnimated = useAnimation;
        project.UseGlobalPalette = useGlobalPalette;
        project.GlobalPaletteCycledAnimation = globalPaletteCycledAnimation;
        project.GlobalPaletteFrameIndex = globalPaletteFrameIndex;
        project.AnimationResultType = resultType;
        project.SupportsTransparency = supportsTransparency;
        project.Subsizes.Clear();
        project.Subsizes.AddRange(subsizes.OrderBy(x => x));
        project.Subsizes.Enabled = useSubsizesChecked && subsizes.Count > 0;
        project.AutoResizeEnabled = autoResizeEnabled;
        project.AutoResizeMinSize = autoResizeDimensions;
        // Only the settings that differ from a detector's default are kept.
        project.Detectors = detectorsVersion.Where(x => x.Version != null || x.AdditionalSettings?.Count > 0).ToList();
        project.Preprocess = Preprocess.Rules.Count > 0 ? Preprocess : null;
        project.Documents = documents.Where(x => x.Orientation != TemplateOrientation.NONE)
            .Select(x => new Document { Orientation = x.Orientation, Path = x.Path }).ToList();

        templateIsInvalid = DocumentsText(project.Documents) != documentsBefore;
        shouldUpdateTemplate = TestTool.ProjectXml(project) != projectBefore;
        return (true, UserResponse.OK);
    }

    private static string DocumentsText(IEnumerable<Document> documents) => string.Join("|", documents.Select(x => x.Type + ">" + x.Path));

    private static List<DetectorVersionDisplayInfo.VersionInfo> OfferedVersions(DetectorSettings kept)
    {
        var versions = new List<DetectorVersionDisplayInfo.VersionInfo>
        {
            new() { Text = StringResources.ProjectDlgDetectorDefaultVersion, AdditionalSettings = new(kept.Version == null ? kept.AdditionalSettings ?? [] : []) },
        };
        if (kept.Version != null)
            versions.Add(new() { Text = kept.Version, Version = kept.Version, AdditionalSettings = new(kept.AdditionalSettings ?? []) });
        return versions;
    }
}
