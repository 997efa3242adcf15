using System.ComponentModel;
using System.Runtime.InteropServices;
using PhotoTestTool2.TemplateExport.Xml;
using PhotoshopInterop.Windows;
using PhotoTestTool2.Core.UI;
using PhotoTestTool2.Project;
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

    private readonly IUserInteractionProvider userInteraction;
    private Ptt2Project project;
    private TemplateInfo? template;
    /// <summary>The project as it was last opened or saved, to tell whether it changed since.</summary>
    private string savedProjectXml;

    public TestTool(IUserInteractionProvider userInteraction, IRestoreDocumentsProvider restoreDocuments)
    {
        this.userInteraction = userInteraction;
        SetProject(new Ptt2Project());
        Directory.CreateDirectory(project.DataBasePath);
        Settings.Default.PropertyChanged += Settings_PropertyChanged;
    }

    public Ptt2Project Project => project;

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

    /// <summary>Opens a *.pttp2 project; tells the user and returns false when it cannot be read.</summary>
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

        SetProject(opened);
        RecentFiles.Add(opened.FilePath);
        OnPropertyChanged(nameof(RecentFiles));
        Template = opened.Template;
        return true;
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

    /// <summary>Saves the project to its file, asking for one for Save As or a temporary project; false when the user cancels.</summary>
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
        project.Save(path);
        savedProjectXml = ProjectXml(project);
        RecentFiles.Add(project.FilePath);
        OnPropertyChanged(nameof(RecentFiles));
        OnPropertyChanged("Project.FilePath");
        return true;
    }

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

    private static string ProjectXml(Ptt2Project value)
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

    // The members below belong to later jobs (projects, PSD parsing, layers, processing, export,
    // orientations, animation frames) and are not written yet.
    public bool CreateProject(Photoshop.Application application, ProjectCreationOptions options) => throw new NotImplementedException();
    public IEditProjectUI.EditProjectResult EditProject(IEditProjectUI ui) => throw new NotImplementedException();
    public void CopyDataFromTemplateToProject() => throw new NotImplementedException();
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
