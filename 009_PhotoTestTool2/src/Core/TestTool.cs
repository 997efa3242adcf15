using System.ComponentModel;
using System.Runtime.InteropServices;
using PhotoTestTool2.TemplateExport.Xml;
using PhotoshopInterop.Windows;
using PhotoTestTool2.Core.UI;
using PhotoTestTool2.Project;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using SixLabors.ImageSharp;
using SystemDialogs;

namespace PhotoTestTool2.Core;

/// <summary>
/// The main window's model: the open project (a temporary one until a project is opened or
/// saved), its parsed template, the test photos and their processing.
/// </summary>
public class TestTool : INotifyPropertyChanged, IDisposable
{
    public static readonly string[] TestPhotosSupportedExtensions = [".jpg", ".jpeg", ".png", ".bmp"];

    /// <summary>A size of the project's subsizes list, or Original (the photo as it is).</summary>
    public class SubsizeInfo
    {
        public static readonly SubsizeInfo OriginalSubsize = new() { size = -1 };

        public int size;

        public override string ToString() => size < 0 ? StringResources.MainFormOriginalSize : size.ToString();
    }

    public delegate void TPLDisplayElementHandler(TPLProcessingInfo<TestImageInfo> tplProcInfo, CancellationToken token);

    public delegate void ProcessingFinishedHandler(AggregateException ae);

    public event PropertyChangedEventHandler? PropertyChanged;
    public event TPLDisplayElementHandler? TPLDisplayElement;
    public event ProcessingFinishedHandler? ProcessingFinished;
    public event EventHandler? ProcessingSettingsChanged;

    /// <summary>The longer side of new documents, in pixels.</summary>
    public const int NewDocumentLongerSide = 1600;

    /// <summary>New documents' sizes by the orientation they hold (a document for several takes its first one's).</summary>
    private static readonly Dictionary<TemplateOrientation, (int Width, int Height)> newDocumentSizes = new()
    {
        [TemplateOrientation.Vertical] = (1200, NewDocumentLongerSide),
        [TemplateOrientation.Horizontal] = (NewDocumentLongerSide, 1200),
        [TemplateOrientation.Square] = (NewDocumentLongerSide, NewDocumentLongerSide),
        [TemplateOrientation.Strip] = (900, NewDocumentLongerSide),
        [TemplateOrientation.Universal] = (NewDocumentLongerSide, NewDocumentLongerSide),
    };

    private readonly IUserInteractionProvider userInteraction;
    private readonly IRestoreDocumentsProvider restoreDocuments;
    private Ptt2Project project;
    private TemplateInfo? template;
    /// <summary>The project as it was last opened or saved, to tell whether it changed since.</summary>
    private string savedProjectXml;

    public TestTool(IUserInteractionProvider userInteraction, IRestoreDocumentsProvider restoreDocuments)
    {
        this.userInteraction = userInteraction;
        this.restoreDocuments = restoreDocuments;
        SetProject(new Ptt2Project());
        Directory.CreateDirectory(project.DataBasePath);
        Settings.Default.PropertyChanged += Settings_PropertyChanged;
    }

    public Ptt2Project Project => project;

    /// <summary>Where the tool's questions and messages go.</summary>
    public IUserInteractionProvider UserInteraction => userInteraction;

    public TemplateInfo? Template
    {
        get => template;
        set
        {
            template = value;
            OnPropertyChanged(nameof(Template));
        }
    }

    public List<TestImageInfo> TestImages { get; } = [];

    public ProcessingManager Processing { get; } = new();

    public bool IsProcessingInProgress { get; private set; }

    /// <summary>
    /// Checks that Photoshop can be reached (starting it if needed); tells the user and returns
    /// false when it cannot. <paramref name="activateSplash"/> brings the splash screen back in front.
    /// </summary>
    public bool CheckPhotoshop(Action activateSplash)
    {
        try
        {
            PsAppStore.BorrowApplication(shouldStartNewInstanceIfNotStarted: true, _ => { });
            return true;
        }
        catch (Exception e) when (e is COMException || e is InvalidOperationException)
        {
            activateSplash();
            userInteraction.Show(e.Message, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
            return false;
        }
    }

    /// <summary>Adds the photos that are not listed yet; returns how many were added.</summary>
    public int LoadTestPhotos(IEnumerable<string> fileNames, SixLabors.ImageSharp.Size previewSize)
    {
        var loaded = 0;
        foreach (var fileName in fileNames)
        {
            var path = Path.GetFullPath(fileName);
            if (TestImages.Any(x => string.Equals(x.Path, path, StringComparison.OrdinalIgnoreCase)))
                continue;
            try
            {
                TestImages.Add(new TestImageInfo(path));
                loaded++;
            }
            catch (Exception e) when (e is IOException || e is UnknownImageFormatException)
            {
                userInteraction.Show(e.Message, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
            }
        }
        return loaded;
    }

    /// <summary>Loads the photos shipped in TestPhotos/30faces and TestPhotos/30other beside the program.</summary>
    public void LoadDefaultTestPhotos(SixLabors.ImageSharp.Size previewSize)
    {
        var photos = new[] { "30faces", "30other" }
            .Select(folder => FileResourcesPathResolver.Resolve("TestPhotos", folder))
            .Where(Directory.Exists)
            .SelectMany(Directory.EnumerateFiles)
            .Where(file => TestPhotosSupportedExtensions.Contains(Path.GetExtension(file), StringComparer.OrdinalIgnoreCase))
            .OrderBy(file => file, StringComparer.OrdinalIgnoreCase);
        LoadTestPhotos(photos, previewSize);
    }

    /// <summary>Opens the recent project whose documents include the document active in Photoshop, if any.</summary>
    public void TryToOpenProjectForActivePSD()
    {
        string? activeDocument = null;
        try
        {
            PsAppStore.BorrowApplication(shouldStartNewInstanceIfNotStarted: false, application =>
            {
                if (application.Documents.Count > 0)
                    activeDocument = application.ActiveDocument.FullName;
            });
        }
        catch (Exception e) when (e is COMException || e is InvalidOperationException)
        {
            return;
        }
        if (activeDocument == null)
            return;

        foreach (var entry in RecentFiles.GetEntries())
        {
            try
            {
                var candidate = Ptt2Project.Load(entry.path);
                if (candidate.Documents.Any(d => string.Equals(Path.GetFullPath(d.Path), activeDocument, StringComparison.OrdinalIgnoreCase)))
                {
                    OpenProject(entry.path);
                    return;
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidOperationException || e is UnauthorizedAccessException)
            {
            }
        }
    }

    /// <summary>
    /// Opens a *.pttp2 project and its documents in Photoshop; tells the user and returns false when it cannot be
    /// read. Missing documents are asked for: found again, or the project opens with its kept template and no
    /// documents, or (Cancel) the current project stays.
    /// </summary>
    public bool OpenProject(string path)
    {
        Ptt2Project opened;
        try
        {
            opened = Ptt2Project.Load(path);
        }
        catch (Exception e) when (e is IOException || e is InvalidOperationException || e is UnauthorizedAccessException)
        {
            userInteraction.Show(e.InnerException?.Message ?? e.Message, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
            RecentFiles.Remove(path);
            OnPropertyChanged(nameof(RecentFiles));
            return false;
        }

        var missing = opened.Documents.Where(x => !File.Exists(x.Path)).Select(x => x.Type).ToList();
        var restored = missing.Count == 0 ? null
            : restoreDocuments.RestoreDocuments(opened.Documents.ToDictionary(x => x.Type, x => x.Path), missing, opened.Template != null);
        if (restored?.Mode == IRestoreDocumentsProvider.OpenMode.Cancel)
            return false;

        SetProject(opened);
        if (restored?.Mode == IRestoreDocumentsProvider.OpenMode.TryOpenInPhotoshop)
            MoveDocuments(opened.Documents.GroupBy(x => x.Path, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(x => x.Key, x => restored.DocPaths[x.First().Type], StringComparer.OrdinalIgnoreCase), opened.Template);
        if (restored?.Mode != IRestoreDocumentsProvider.OpenMode.OpenWithNewTemplate)
            OpenDocuments(opened);
        RecentFiles.Add(opened.FilePath);
        OnPropertyChanged(nameof(RecentFiles));
        Template = opened.Template;
        return true;
    }

    /// <summary>Opens the project's documents in Photoshop; tells the user when it cannot.</summary>
    private void OpenDocuments(Ptt2Project opened)
    {
        try
        {
            ExecuteWithPsApplication(application =>
            {
                foreach (var documentPath in opened.Documents.Select(x => x.Path).Distinct(StringComparer.OrdinalIgnoreCase))
                    application.Open(documentPath);
            });
        }
        catch (Exception e) when (e is COMException || e is InvalidOperationException)
        {
            userInteraction.Show(e.Message, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
        }
    }

    /// <summary>Points the project's documents, and the template's, from their old paths to the new ones.</summary>
    private void MoveDocuments(Dictionary<string, string> newPaths, TemplateInfo? movedTemplate)
    {
        foreach (var document in project.Documents)
            document.Path = newPaths[document.Path];
        foreach (var orientation in movedTemplate?.Documents.Keys.ToList() ?? [])
            if (newPaths.TryGetValue(movedTemplate!.Documents[orientation], out var newPath))
                movedTemplate.Documents[orientation] = newPath;
    }

    /// <summary>
    /// Creates the project <paramref name="options"/> describe and makes it current. Its documents are the open
    /// documents chosen, else new ones (one per orientation when they are separate, else one for all), sized for
    /// their orientation and saved beside the project file. Tells the user and returns false when that fails.
    /// </summary>
    public bool CreateProject(Photoshop.Application application, ProjectCreationOptions options)
    {
        var created = new Ptt2Project
        {
            Type = options.Type,
            IsAnimated = options.UseAnimation,
            SupportsTransparency = options.Transparency,
            AutoResizeEnabled = options.AutoResizeEnabled,
            AutoResizeMinSize = options.AutoResizeMinValue,
        };
        created.Subsizes.Enabled = options.SubsizesEnabled;
        created.Subsizes.AddRange(options.Subsizes.OrderBy(x => x));
        try
        {
            created.Documents.AddRange(options.ExistingDocuments.Count > 0
                ? options.ExistingDocuments.Select(x => new Document { Orientation = x.Key, Path = x.Value })
                : CreateDocuments(application, options));
            created.Save(options.Path);
        }
        catch (Exception e) when (e is COMException || e is IOException || e is UnauthorizedAccessException)
        {
            userInteraction.Show(e.Message, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
            return false;
        }

        SetProject(created);
        RecentFiles.Add(created.FilePath);
        OnPropertyChanged(nameof(RecentFiles));
        Template = null;
        return true;
    }

    private static IEnumerable<Document> CreateDocuments(Photoshop.Application application, ProjectCreationOptions options)
    {
        var orientations = newDocumentSizes.Keys.Where(x => options.Orientations.HasFlag(x)).ToList();
        foreach (var documentOrientations in options.MultipleNewDocuments ? orientations.Select(x => new List<TemplateOrientation> { x }) : [orientations])
        {
            var path = Path.ChangeExtension(options.Path, null) + (options.MultipleNewDocuments ? "_" + documentOrientations[0].GetSuffix() : "") + ".psd";
            var (width, height) = newDocumentSizes[documentOrientations[0]];
            var document = application.Documents.Add(width, height, 72, Path.GetFileNameWithoutExtension(path));
            document.SaveAs(path);
            foreach (var orientation in documentOrientations)
                yield return new Document { Orientation = orientation, Path = document.FullName };
        }
    }

    public string GenerateMainWindowName(string version)
    {
        var name = "PhotoTestTool2 " + version;
        return project.IsTemporary ? name : name + " - " + Path.GetFileName(project.FilePath);
    }

    /// <summary>
    /// When the project changed since it was opened or saved, asks whether to save it: Yes saves
    /// (Cancel in the save dialog cancels), No goes on without saving.
    /// </summary>
    public UserResponse ProposeProjectSaveIfNotSaved()
    {
        if (!IsProjectChanged)
            return UserResponse.None;

        var answer = userInteraction.Show(StringResources.ThereAreUnsavedChangesQuestion, StringResources.MBTitleConfirm,
            UserResponseOption.YesNoCancel, MessageType.Question);
        if (answer == UserResponse.Yes && !SaveProject(SaveMode.Save))
            return UserResponse.Cancel;
        return answer;
    }

    /// <summary>A temporary project counts as changed once it holds documents.</summary>
    public bool IsProjectChanged => project.IsTemporary ? !project.IsEmpty : ProjectXml(project) != savedProjectXml;

    /// <summary>
    /// Saves the project to its file, asking for one for Save As or a temporary project; Save As also saves its
    /// documents beside the new file. False when the user cancels or the documents can't be saved.
    /// </summary>
    public bool SaveProject(SaveMode mode)
    {
        var path = project.FilePath;
        if (mode == SaveMode.SaveAs || project.IsTemporary)
        {
            path = userInteraction.SelectFileToWrite(new SelectFileToWriteOptions(
                fileName: path, fileFilter: "Photo Test Tool Projects|*" + Ptt2Project.FileExtension, defaultExtension: Ptt2Project.FileExtension));
            if (path == null)
                return false;
        }

        project.Template = template;
        if (mode == SaveMode.SaveAs && !SaveDocumentsBeside(path))
            return false;
        project.Save(path);
        savedProjectXml = ProjectXml(project);
        RecentFiles.Add(project.FilePath);
        OnPropertyChanged(nameof(RecentFiles));
        OnPropertyChanged("Project.FilePath");
        return true;
    }

    /// <summary>Saves the project's documents (through Photoshop) into the folder of <paramref name="projectPath"/>, which the project then names.</summary>
    private bool SaveDocumentsBeside(string projectPath)
    {
        var folder = Path.GetDirectoryName(Path.GetFullPath(projectPath));
        var newPaths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        try
        {
            ExecuteWithPsApplication(application =>
            {
                foreach (var documentPath in project.Documents.Select(x => x.Path).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    newPaths[documentPath] = Path.Combine(folder, Path.GetFileName(documentPath));
                    application.Open(documentPath).SaveAs(newPaths[documentPath]);
                }
            });
        }
        catch (Exception e) when (e is COMException || e is InvalidOperationException)
        {
            userInteraction.Show(e.Message, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
            return false;
        }
        MoveDocuments(newPaths, template);
        return true;
    }

    /// <summary>
    /// Shows the project dialog, which applies its changes to the project on OK; the result tells the main window
    /// to drop the parsed template (the documents changed) and to reset it (the project changed).
    /// </summary>
    public IEditProjectUI.EditProjectResult EditProject(IEditProjectUI ui) =>
        ui.ShowDialog() == UserResponse.OK
            ? new IEditProjectUI.EditProjectResult(true, ui.TemplateIsInvalid, ui.ShouldUpdateTemplate)
            : new IEditProjectUI.EditProjectResult(false, false, false);

    /// <summary>Keeps the parsed template, as it is now, in the project.</summary>
    public void CopyDataFromTemplateToProject() => project.Template = template;

    /// <summary>The largest project subsize that the photo's longer side reaches, or -1 when it reaches none.</summary>
    public int GetSubsize(int width, int height)
    {
        var side = Math.Max(width, height);
        return project.Subsizes.Where(size => size <= side).DefaultIfEmpty(-1).Max();
    }

    public bool AnyImageProcessed() => TestImages.Any(x => x.ProcessedImagePathSet);

    public void EmptyRecentFilesList()
    {
        RecentFiles.Clear();
        OnPropertyChanged(nameof(RecentFiles));
    }

    public void Dispose()
    {
        Settings.Default.PropertyChanged -= Settings_PropertyChanged;
        foreach (var image in TestImages)
            image.Dispose();
    }

    private void SetProject(Ptt2Project newProject)
    {
        project = newProject;
        savedProjectXml = ProjectXml(newProject);
        OnPropertyChanged(nameof(Project));
    }

    internal static string ProjectXml(Ptt2Project value)
    {
        using var writer = new StringWriter();
        XmlUtils.Serialize(writer, value);
        return writer.ToString();
    }

    private void Settings_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(Settings.TestProcessingHost) or nameof(Settings.WorkerPath) or nameof(Settings.BrokerPath))
            ProcessingSettingsChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnPropertyChanged(string propertyName) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    public static bool ValidationIsFailed(ValidationResult result) => result == ValidationResult.Failed;

    /// <summary>Runs <paramref name="action"/> with the Photoshop application (starting it when needed).</summary>
    public void ExecuteWithPsApplication(Action<Photoshop.Application> action) =>
        PsAppStore.BorrowApplication(shouldStartNewInstanceIfNotStarted: true, action);

    // The members below belong to later jobs (PSD parsing, layers, processing, export,
    // orientations, animation frames) and are not written yet.
    public PSDParseResult ParsePSD(bool parseAllLayers, bool parseAllFrames, bool parseOnlyFramesDelays, TemplateLayerInfoBase layer, int frameIndex) => throw new NotImplementedException();
    public void UpdateSpritesInResources(bool getAnimations, TemplateFrameInfo frame, TemplateLayerInfoBase layer) => throw new NotImplementedException();
    public ValidationResult ValidateTemplateBeforeProcessing(Func<string, string, bool> showValidationError, bool allFrames, int frameIndex) => throw new NotImplementedException();
    public bool ProcessTestImages(IEnumerable<TestImageInfo> images) => throw new NotImplementedException();
    public bool CancelProcessing() => throw new NotImplementedException();
    public IEnumerable<TemplateImageLayerInfo> GetTemplateImageLayers(TemplateOrientation orientation, int frameIndex) => throw new NotImplementedException();
    public IEnumerable<GradientMap> GetGradientMapItems(TemplateOrientation orientation, int frameIndex) => throw new NotImplementedException();
    public bool IsGradientMapPsdSupported(TemplateOrientation orientation, int frameIndex) => throw new NotImplementedException();
    public void InsertFaceLayer(string name) => throw new NotImplementedException();
    public void InsertFrameLayer(string name) => throw new NotImplementedException();
    public void InsertStickerLayer(string name) => throw new NotImplementedException();
    public void InsertGraphicLayer(string name) => throw new NotImplementedException();
    public void InsertImageLayer(string name) => throw new NotImplementedException();
    public void InsertFaceWarpMeshLayer(string name) => throw new NotImplementedException();
    public void InsertFigureLayer(string name, bool crop) => throw new NotImplementedException();
    public bool SelectLayerInPhotoshop(TemplateLayerInfoBase layer) => throw new NotImplementedException();
    public void EditActiveLayerDisplacementMap() => throw new NotImplementedException();
    public void EditDisplacementMap(TemplateUserImageInfo userImage) => throw new NotImplementedException();
    public void ToggleFixedRatioMode(TemplateUserImageInfo userImage) => throw new NotImplementedException();
    public void ConvertUserImageType(TemplateUserImageInfo userImage, UserImage.UserImageType type) => throw new NotImplementedException();
    public SplitJoinResult CopyTemplateOrientation(ICopyOrientationSettingsProvider settingsProvider) => throw new NotImplementedException();
    public SplitJoinResult JoinTemplateOrientations(IJoinOrientationSettingsProvider settingsProvider) => throw new NotImplementedException();
    public SplitJoinResult SplitTemplateDocuments(ISplitOrientationSettingsProvider settingsProvider) => throw new NotImplementedException();
    public (bool needReset, bool needReparse) DuplicateFrame(int frameIndex) => throw new NotImplementedException();
    public bool TweenFrames(TweenForm form, int frameIndex) => throw new NotImplementedException();
    public void ExportTemplateToZip(ZipExporter.PreviewGeneration previewGeneration) => throw new NotImplementedException();
}
