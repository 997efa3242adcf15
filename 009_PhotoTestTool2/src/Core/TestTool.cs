using System.ComponentModel;
using System.Runtime.InteropServices;
using PhotoTestTool2.TemplateExport.Xml;
using PhotoshopInterop.Windows;
using PhotoTestTool2.Core.UI;
using PhotoTestTool2.Project;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.DataSavers;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Processing;
using PhotoTestTool2.Processing.Xml;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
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
    private void OpenDocuments(Ptt2Project opened) => TryWithPhotoshop(application =>
    {
        foreach (var documentPath in opened.Documents.Select(x => x.Path).Distinct(StringComparer.OrdinalIgnoreCase))
            application.Open(documentPath);
    });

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
            ShowError(e.Message);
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

        CopyDataFromTemplateToProject();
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
        if (!TryWithPhotoshop(application =>
            {
                foreach (var documentPath in project.Documents.Select(x => x.Path).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    newPaths[documentPath] = Path.Combine(folder, Path.GetFileName(documentPath));
                    application.Open(documentPath).SaveAs(newPaths[documentPath]);
                }
            }))
            return false;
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
        localProcessing.Dispose();
        remoteProcessing.Dispose();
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

    /// <summary>Where a parse exports the layers' PNGs: the project's data folder.</summary>
    private string LayersFolder => Path.Combine(project.DataBasePath, "layers");

    /// <summary>
    /// Reads the template from the project's documents in Photoshop (a temporary project takes the active document as
    /// its document): all of it, which becomes <see cref="Template"/>; or one frame, the frames' delays, or one layer
    /// in all frames or in one, in the template as it is. Each layer takes the settings the project keeps for its id,
    /// else those of the layer it replaces. No document or a missing file is told to the user, and nothing is read.
    /// </summary>
    public PSDParseResult ParsePSD(bool parseAllLayers, bool parseAllFrames, bool parseOnlyFramesDelays, TemplateLayerInfoBase layer, int frameIndex)
    {
        var result = new PSDParseResult();
        TemplateInfo parsed = null;
        result.Succeded = WithTemplateDocuments((parser, documents) =>
        {
            if (parseOnlyFramesDelays)
                ReadFrameDelays(parser, documents[0].Document);
            else if (layer != null)
                return ReparseLayer(parser, documents, layer, parseAllFrames ? null : frameIndex, result);
            else if (!parseAllFrames && template != null && frameIndex < template.FramesCount)
                template.Frames[frameIndex] = parser.ParseFrame(documents, frameIndex, project.IsAnimated, x => SavedSettings(x, frameIndex));
            else
                parsed = Parse(parser, documents);
            return true;
        });
        if (result.Succeded && !parseOnlyFramesDelays)
            ShowPhotosInRegions((parsed ?? template).Frames.SelectMany(x => x.orientations.Values).SelectMany(x => x.UserImages));
        if (parsed != null)
        {
            Template = parsed;
            CopyDataFromTemplateToProject();
        }
        return result;
    }

    /// <summary>
    /// Makes each region's PNG show the test photo of its photo index (the first photo when there is no such one)
    /// filling its shape, as the region's thumbnail and preview show it.
    /// </summary>
    private void ShowPhotosInRegions(IEnumerable<TemplateUserImageInfo> regions)
    {
        if (TestImages.Count == 0)
            return;
        foreach (var region in regions.Where(x => File.Exists(x.LayerPngPath)).GroupBy(x => x.LayerPngPath).Select(x => x.First()))
        {
            using var shape = SixLabors.ImageSharp.Image.Load<Rgba32>(region.LayerPngPath);
            using var photo = SixLabors.ImageSharp.Image.Load<Rgba32>(TestImages[region.ImageIndex < TestImages.Count ? region.ImageIndex : 0].Path);
            photo.Mutate(x => x.Resize(new ResizeOptions { Size = new SixLabors.ImageSharp.Size(shape.Width, shape.Height), Mode = ResizeMode.Crop }));
            photo.ProcessPixelRows(shape, (photoRows, shapeRows) =>
            {
                for (var y = 0; y < photoRows.Height; y++)
                    for (var x = 0; x < photoRows.Width; x++)
                        photoRows.GetRowSpan(y)[x].A = (byte)(photoRows.GetRowSpan(y)[x].A * shapeRows.GetRowSpan(y)[x].A / 255);
            });
            photo.SaveAsPng(region.LayerPngPath);
        }
    }

    /// <summary>The project's documents open in Photoshop with their orientations; null (the user told) when there are none or a file is missing.</summary>
    private List<(TemplateOrientation Orientation, Photoshop.Document Document)> TemplateDocuments(Photoshop.Application application)
    {
        if (project.IsTemporary && application.Documents.Count > 0)
        {
            var active = application.ActiveDocument;
            var orientation = TemplateOrientationExtensions.FromProportion((float)(active.Width / active.Height));
            orientation = orientation == TemplateOrientation.Panorama ? TemplateOrientation.Universal : orientation;
            project.Documents = [new Document { Orientation = orientation, Path = active.FullName }];
            OnPropertyChanged("Project.Documents");
            return [(orientation, active)];
        }
        var missing = project.Documents.FirstOrDefault(x => !File.Exists(x.Path));
        if (project.Documents.Count == 0 || missing != null)
        {
            ShowError(missing == null ? StringResources.MainFormMBNoDocumentOpen : string.Format(StringResources.MainFormMBDocumentNotFoundFmt, missing.Path));
            return null;
        }
        return project.Documents.Select(x => (x.Orientation, application.Open(x.Path))).ToList();
    }

    private TemplateInfo Parse(TemplateParser parser, List<(TemplateOrientation Orientation, Photoshop.Document Document)> documents)
    {
        var parsed = new TemplateInfo { Documents = documents.ToDictionary(x => x.Orientation, x => x.Document.FullName) };
        var frames = project.IsAnimated ? documents.Max(x => parser.FramesCount(x.Document)) : 1;
        for (var i = 0; i < frames; i++)
            parsed.Frames.Add(parser.ParseFrame(documents, i, project.IsAnimated, x => SavedSettings(x, i)));
        return parsed;
    }

    private void ReadFrameDelays(TemplateParser parser, Photoshop.Document document)
    {
        var count = parser.FramesCount(document);
        for (var i = 0; i < template.FramesCount; i++)
        {
            parser.SelectFrame(document, Math.Min(i, count - 1));
            template.Frames[i].Delay = parser.FrameDelay(document);
        }
    }

    /// <summary>Reads <paramref name="layer"/> again in each frame holding it (only in <paramref name="onlyFrame"/> when given); false (the user told) when it is gone.</summary>
    private bool ReparseLayer(TemplateParser parser, List<(TemplateOrientation Orientation, Photoshop.Document Document)> documents,
        TemplateLayerInfoBase layer, int? onlyFrame, PSDParseResult result)
    {
        var document = documents.First(x => x.Orientation == layer.Orientation).Document;
        foreach (var (old, frame) in SameLayers(layer).Where(x => onlyFrame == null || x.Frame == onlyFrame).ToList())
        {
            if (project.IsAnimated)
                parser.SelectFrame(document, Math.Min(frame, parser.FramesCount(document) - 1));
            var reparsed = parser.ReparseLayer(document, old);
            if (reparsed == null)
            {
                ShowError(string.Format(StringResources.MainFormMBLayerNotInDocumentFmt, layer.Name));
                return false;
            }
            result.ReparsedLayersInfo[frame] = reparsed;
        }
        return true;
    }

    /// <summary>The settings a parsed layer takes: those the project keeps for its id, else the template's layer of that id (in the same frame first).</summary>
    private TemplateLayerInfoBase SavedSettings(TemplateLayerInfoBase layer, int frameIndex) =>
        project.GetLayerSettings(layer) ?? (template?.Frames.Skip(frameIndex).Concat(template.Frames) ?? [])
            .Select(x => x.GetOrientationInfo(layer.Orientation)).Where(x => x != null)
            .SelectMany(x => x.Layers).FirstOrDefault(x => x.LayerPersistentId == layer.LayerPersistentId);

    /// <summary>The layer and the layers of the same id in its orientation of the template's other frames, with their frames.</summary>
    private IEnumerable<(TemplateLayerInfoBase Layer, int Frame)> SameLayers(TemplateLayerInfoBase layer) =>
        (template?.Frames ?? []).SelectMany((frame, i) => (frame.GetOrientationInfo(layer.Orientation)?.Layers ?? [])
            .Where(x => x.LayerPersistentId == layer.LayerPersistentId).Select(x => (x, i)));

    /// <summary>
    /// Exports again, from the documents open in Photoshop, the sprites the rasterizations of <paramref name="frame"/>
    /// (of every frame with <paramref name="getAnimations"/>) draw, only <paramref name="layer"/> when it is one of them:
    /// the template's resources then show them as the documents have them now.
    /// </summary>
    public void UpdateSpritesInResources(bool getAnimations, TemplateFrameInfo frame, TemplateLayerInfoBase layer)
    {
        var sprites = (getAnimations ? template?.Frames ?? [] : [frame]).SelectMany(x => x.orientations.Values).SelectMany(x => x.UserImages)
            .SelectMany(x => x.MethodsList.OfType<SQMethodRasterization>()).Select(x => x.Sprite)
            .Where(x => x != null && (layer is not TemplateSpriteInfo || x == layer)).Distinct().ToList();
        if (sprites.Count > 0)
            TryWithPhotoshop(application =>
            {
                var parser = new TemplateParser(application, LayersFolder);
                foreach (var sprite in sprites)
                {
                    var path = DocumentPath(sprite.Orientation);
                    var document = application.Documents.Cast<Photoshop.Document>().FirstOrDefault(x => string.Equals(x.FullName, path, StringComparison.OrdinalIgnoreCase));
                    if (document != null && TemplateParser.FindLayer(document, sprite.LayerPersistentId) is { } found)
                        parser.Export(document, found, sprite);
                }
            });
    }

    /// <summary>The path of the document holding <paramref name="orientation"/> (empty for a document without a file).</summary>
    private string DocumentPath(TemplateOrientation orientation) =>
        template != null && template.Documents.TryGetValue(orientation, out var path) ? path
        : project.Documents.FirstOrDefault(x => x.Orientation == orientation)?.Path ?? "";

    /// <summary>The document holding <paramref name="orientation"/>, opened (or brought to the front) in Photoshop.</summary>
    private Photoshop.Document OpenDocument(Photoshop.Application application, TemplateOrientation orientation) =>
        DocumentPath(orientation) is { Length: > 0 } path ? application.Open(path) : application.ActiveDocument;

    private TemplateOrientationInfo OrientationInfo(TemplateOrientation orientation, int frameIndex) =>
        template?.Frames.ElementAtOrDefault(frameIndex)?.GetOrientationInfo(orientation);

    public IEnumerable<TemplateImageLayerInfo> GetTemplateImageLayers(TemplateOrientation orientation, int frameIndex) =>
        OrientationInfo(orientation, frameIndex)?.ImageLayers ?? [];

    public IEnumerable<GradientMap> GetGradientMapItems(TemplateOrientation orientation, int frameIndex) =>
        OrientationInfo(orientation, frameIndex)?.GradientMaps ?? [];

    /// <summary>The document's gradient maps are offered while the template has the orientation in that frame.</summary>
    public bool IsGradientMapPsdSupported(TemplateOrientation orientation, int frameIndex) => OrientationInfo(orientation, frameIndex) != null;

    public void InsertFaceLayer(string name) => InsertLayer(name);
    public void InsertFrameLayer(string name) => InsertLayer(name);
    public void InsertStickerLayer(string name) => InsertLayer(name);
    public void InsertGraphicLayer(string name) => InsertLayer(name);
    public void InsertImageLayer(string name) => InsertLayer(name);
    public void InsertFaceWarpMeshLayer(string name) => InsertLayer(name);

    /// <summary>The figure's kind comes with its name: FSQR cropped, FSQ not.</summary>
    public void InsertFigureLayer(string name, bool crop) => InsertLayer(name);

    /// <summary>
    /// Adds a layer named <paramref name="name"/> to the active document, above its active layer, filled where a
    /// layer of the kind its name gives (<see cref="TemplateParser.CreateLayer"/>) is drawn at first.
    /// </summary>
    private void InsertLayer(string name) => TryWithPhotoshop(application =>
    {
        if (application.Documents.Count == 0)
        {
            ShowError(StringResources.MainFormMBNoDocumentOpen);
            return;
        }
        var document = application.ActiveDocument;
        var (x, y, width, height, color) = NewLayerPlace(TemplateParser.CreateLayer(name));
        AddFilledLayer(document, name, new System.Drawing.Rectangle((int)(x * document.Width), (int)(y * document.Height),
            (int)(width * document.Width), (int)(height * document.Height)), color);
    });

    /// <summary>Where a new layer of each kind is drawn, in parts of the document's width and height, and in which colour.</summary>
    private static (float X, float Y, float Width, float Height, System.Drawing.Color Color) NewLayerPlace(TemplateLayerInfoBase kind) => kind switch
    {
        TemplateUserImageInfo { UserImageType: UserImage.UserImageType.Face } => (0.35f, 0.2f, 0.3f, 0.4f, System.Drawing.Color.Khaki),
        TemplateUserImageInfo { UserImageType: UserImage.UserImageType.FigureUncropped } => (0, 0, 1, 1, System.Drawing.Color.PaleGreen),
        TemplateUserImageInfo { UserImageType: UserImage.UserImageType.FigureCropped } => (0.3f, 0.15f, 0.4f, 0.7f, System.Drawing.Color.PaleGreen),
        TemplateUserImageInfo => (0.1f, 0.1f, 0.8f, 0.8f, System.Drawing.Color.LightSkyBlue),
        TemplateSpriteInfo => (0.4f, 0.05f, 0.2f, 0.15f, System.Drawing.Color.Orange),
        TemplateImageLayerInfo => (0.05f, 0.05f, 0.25f, 0.25f, System.Drawing.Color.Plum),
        TemplateFaceWarpMeshInfo => (0.3f, 0.2f, 0.4f, 0.5f, System.Drawing.Color.Silver),
        _ => (0, 0.85f, 1, 0.15f, System.Drawing.Color.SteelBlue),
    };

    /// <summary>A new layer above the active one, <paramref name="area"/> filled with <paramref name="color"/>; a document with a file is saved.</summary>
    private static Photoshop.ArtLayer AddFilledLayer(Photoshop.Document document, string name, System.Drawing.Rectangle area, System.Drawing.Color color)
    {
        var layer = document.ArtLayers.Add();
        layer.Name = name;
        document.Selection.Select(new object[]
        {
            new object[] { (double)area.Left, (double)area.Top }, new object[] { (double)area.Right, (double)area.Top },
            new object[] { (double)area.Right, (double)area.Bottom }, new object[] { (double)area.Left, (double)area.Bottom },
        });
        document.Selection.Fill(new Photoshop.SolidColor { RGB = new Photoshop.RGBColor { Red = color.R, Green = color.G, Blue = color.B } });
        document.Selection.Deselect();
        SaveDocument(document);
        return layer;
    }

    /// <summary>Keeps what the program changed in a document in its file (a document without one stays unsaved).</summary>
    private static void SaveDocument(Photoshop.Document document)
    {
        if (document.FullName.Length > 0)
            document.Save();
    }

    /// <summary>Makes the layer the active layer of its document, in front; false (the user told) when the document no longer has it.</summary>
    public bool SelectLayerInPhotoshop(TemplateLayerInfoBase layer)
    {
        var selected = false;
        if (layer != null)
            TryWithPhotoshop(application =>
            {
                var document = OpenDocument(application, layer.Orientation);
                if (TemplateParser.FindLayer(document, layer.LayerPersistentId) is not { } found)
                {
                    ShowError(string.Format(StringResources.MainFormMBLayerNotInDocumentFmt, layer.Name));
                    return;
                }
                application.ActiveDocument = document;
                document.ActiveLayer = found;
                selected = true;
            });
        return selected;
    }

    /// <summary>Distortion mode of the region that is the active layer in Photoshop (of the template's first frame holding it).</summary>
    public void EditActiveLayerDisplacementMap()
    {
        TemplateUserImageInfo userImage = null;
        var reached = TryWithPhotoshop(application =>
        {
            var document = application.Documents.Count > 0 ? application.ActiveDocument : null;
            var active = (document?.ActiveLayer as Photoshop.Layer)?.id;
            userImage = (template?.Frames ?? []).SelectMany(x => x.orientations.Values)
                .Where(x => string.Equals(DocumentPath(x.Orientation), document?.FullName, StringComparison.OrdinalIgnoreCase))
                .SelectMany(x => x.UserImages).FirstOrDefault(x => x.LayerPersistentId == (ulong?)active);
        });
        if (!reached)
            return;
        if (userImage == null)
            ShowError(StringResources.MainFormMBActiveLayerNotRegion);
        else
            EditDisplacementMap(userImage);
    }

    /// <summary>
    /// Turns the region's distortion mode on (a grey displacement map layer over its bounds, named after it:
    /// <see cref="TemplateDisplacementMapInfo.NameFor"/>) or off (that layer deleted), in the document and the template.
    /// </summary>
    public void EditDisplacementMap(TemplateUserImageInfo userImage)
    {
        if (userImage == null)
            return;
        TryWithPhotoshop(application =>
        {
            var document = OpenDocument(application, userImage.Orientation);
            if (userImage.DisplacementMap is { } map)
            {
                TemplateParser.FindLayer(document, map.LayerPersistentId)?.Delete();
                SaveDocument(document);
                userImage.Parent.Layers.Remove(map);
                userImage.DisplacementMap = null;
                return;
            }
            if (TemplateParser.FindLayer(document, userImage.LayerPersistentId) is not { } region)
            {
                ShowError(string.Format(StringResources.MainFormMBLayerNotInDocumentFmt, userImage.Name));
                return;
            }
            application.ActiveDocument = document;
            document.ActiveLayer = region;
            var layer = AddFilledLayer(document, TemplateDisplacementMapInfo.NameFor(userImage.Name), userImage.Bounds, System.Drawing.Color.Gray);
            var read = new TemplateParser(application, LayersFolder).ReadLayer(document, layer, userImage.Orientation, [userImage.Name]);
            userImage.Parent.Add(read);
            userImage.TakeSettings(userImage);
        });
    }

    /// <summary>Fixed aspect ratio on or off for the region in every frame, kept in the project.</summary>
    public void ToggleFixedRatioMode(TemplateUserImageInfo userImage)
    {
        if (userImage == null)
            return;
        foreach (TemplateUserImageInfo layer in SameLayers(userImage).Select(x => x.Layer).Append(userImage).Distinct())
            layer.UserImageType ^= UserImage.UserImageType.FIXED_RATIO;
        UserImageSaver.UpdateUserImageInfo(userImage, project);
    }

    /// <summary>
    /// Makes the region another kind: its layer (and its displacement map) renamed in the document with the kind's
    /// prefix (<see cref="UserImage.Rename"/>), in every frame of the template. A layer the document no longer has
    /// gives <see cref="UserImageConverterException"/>.
    /// </summary>
    public void ConvertUserImageType(TemplateUserImageInfo userImage, UserImage.UserImageType type)
    {
        var name = UserImage.Rename(userImage.Name, type);
        var found = false;
        if (!TryWithPhotoshop(application =>
            {
                var document = OpenDocument(application, userImage.Orientation);
                if (TemplateParser.FindLayer(document, userImage.LayerPersistentId) is not { } layer)
                    return;
                layer.Name = name;
                if (userImage.DisplacementMap != null && TemplateParser.FindLayer(document, userImage.DisplacementMap.LayerPersistentId) is { } map)
                    map.Name = TemplateDisplacementMapInfo.NameFor(name);
                SaveDocument(document);
                found = true;
            }))
            return;
        if (!found)
            throw new UserImageConverterException(string.Format(StringResources.MainFormMBLayerNotInDocumentFmt, userImage.Name));

        foreach (TemplateUserImageInfo same in SameLayers(userImage).Select(x => x.Layer).Append(userImage).Distinct())
        {
            same.Name = name;
            same.UserImageType = type | same.UserImageType & UserImage.UserImageType.FIXED_RATIO;
            if (same.DisplacementMap != null)
                same.DisplacementMap.Name = TemplateDisplacementMapInfo.NameFor(name);
        }
        UserImageSaver.UpdateUserImageInfo(userImage, project);
        Template = template;
    }

    /// <summary>Copies frame <paramref name="frameIndex"/> after it in every document and reads the copy into the template.</summary>
    public (bool needReset, bool needReparse) DuplicateFrame(int frameIndex)
    {
        if (template == null)
            return (false, false);
        var duplicated = WithTemplateDocuments((parser, documents) =>
        {
            ChangeDocuments(documents, document => parser.DuplicateFrame(document, frameIndex));
            template.Frames.Insert(frameIndex + 1, parser.ParseFrame(documents, frameIndex + 1, true, x => SavedSettings(x, frameIndex)));
            return true;
        });
        if (duplicated)
            ShowPhotosInRegions(template.Frames[frameIndex + 1].orientations.Values.SelectMany(x => x.UserImages));
        return (duplicated, false);
    }

    /// <summary>
    /// Shows the tween form over its owner; on OK adds the frames it asks for between frame <paramref name="frameIndex"/>
    /// and its neighbour in every document. True when frames were added (the template is then read again).
    /// </summary>
    public bool TweenFrames(TweenForm form, int frameIndex)
    {
        return form.ShowDialog(form.Owner) == DialogResult.OK && WithTemplateDocuments((parser, documents) =>
        {
            ChangeDocuments(documents, document =>
                parser.TweenFrames(document, frameIndex, form.WithNextFrame, form.FramesToAdd, form.TweenPosition, form.TweenOpacity));
            return true;
        });
    }

    /// <summary>Makes <paramref name="change"/> in each document, then saves it.</summary>
    private static void ChangeDocuments(IEnumerable<(TemplateOrientation Orientation, Photoshop.Document Document)> documents, Action<Photoshop.Document> change)
    {
        foreach (var document in documents.Select(x => x.Document).Distinct())
        {
            change(document);
            SaveDocument(document);
        }
    }

    /// <summary>Runs <paramref name="action"/> on the project's documents open in Photoshop; false when they can't be had (the user told) or it fails.</summary>
    private bool WithTemplateDocuments(Func<TemplateParser, List<(TemplateOrientation Orientation, Photoshop.Document Document)>, bool> action)
    {
        var done = false;
        TryWithPhotoshop(application =>
        {
            var documents = TemplateDocuments(application);
            done = documents != null && action(new TemplateParser(application, LayersFolder), documents);
        });
        return done;
    }

    /// <summary>Runs <paramref name="action"/> with Photoshop; tells the user and returns false when Photoshop or a document fails.</summary>
    private bool TryWithPhotoshop(Action<Photoshop.Application> action)
    {
        try
        {
            ExecuteWithPsApplication(action);
            return true;
        }
        catch (Exception e) when (e is COMException || e is InvalidOperationException || e is IOException || e is UnauthorizedAccessException)
        {
            ShowError(e.Message);
            return false;
        }
    }

    private void ShowError(string message) => userInteraction.Show(message, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);

    /// <summary>
    /// Checks the template's frames (all, or frame <paramref name="frameIndex"/>): each problem found goes to
    /// <paramref name="showValidationError"/> (the problem, the heading), whose false fails the check. No template fails, and the user is told to reparse first.
    /// </summary>
    public ValidationResult ValidateTemplateBeforeProcessing(Func<string, string, bool> showValidationError, bool allFrames, int frameIndex)
    {
        if (!HasTemplate())
            return ValidationResult.Failed;
        var result = ValidationResult.OK;
        foreach (var (frame, number) in template.Frames.Select((x, i) => (x, i + 1)).Where(x => allFrames || x.Item2 == frameIndex + 1))
            foreach (var orientation in frame.orientations.Values)
            {
                var problems = orientation.UserImages.Where(x => !new MethodDescriptorWin(x).Validate(x.MethodsList))
                    .Select(x => string.Format(StringResources.ValidationInvalidRasterizationFmt, x.Name, number))
                    .Prepend(orientation.UserImages.Any() ? null : string.Format(StringResources.ValidationNoPhotoRegionFmt, number, orientation.Orientation));
                foreach (var problem in problems.Where(x => x != null))
                {
                    if (!showValidationError(problem, StringResources.ValidationHeading))
                        return ValidationResult.Failed;
                    result = ValidationResult.ContinueWithErrors;
                }
            }
        return result;
    }

    private readonly LocalProcessing localProcessing = new();
    private readonly RemoteProcessing remoteProcessing = new();
    /// <summary>The processing the template was last prepared in, and the lock of its preparation.</summary>
    private ProcessingBase preparedProcessing;
    private readonly object preparing = new();
    private CancellationTokenSource processingCancellation;

    /// <summary>Where a failed render is told: the main window's errors window.</summary>
    private IErrorCollector ErrorCollector => userInteraction as IErrorCollector;

    /// <summary>
    /// Renders the template on each photo in the background, as many at once as the parallelism settings allow: each
    /// photo rendered gets the new result as its current one (the one it had becomes its previous), <see cref="TPLDisplayElement"/> tells
    /// each (on the caller's thread), a failure goes to the errors window, and <see cref="ProcessingFinished"/> ends
    /// the run. False (nothing done) with no template or photo, or while a run is on.
    /// </summary>
    public bool ProcessTestImages(IEnumerable<TestImageInfo> images)
    {
        var list = images.ToList();
        if (IsProcessingInProgress || template == null || list.Count == 0)
            return false;
        IsProcessingInProgress = true;
        processingCancellation = new CancellationTokenSource();
        ErrorCollector?.Reset();
        foreach (var image in list)
            image.ViewState = TestImageInfo.State.Test;
        var context = SynchronizationContext.Current ?? new SynchronizationContext();
        var token = processingCancellation.Token;
        Task.Run(() => ProcessTestImagesAsync(list, context, token));
        return true;
    }

    private async Task ProcessTestImagesAsync(List<TestImageInfo> images, SynchronizationContext context, CancellationToken token)
    {
        AggregateException failure = null;
        using var provider = new PhotoTestTool2.Parallelism.ProcessingMaxDegreeOfParallelismProvider { UseLocalProcessing = Processing.UseLocalProcessing };
        using var throttler = new SemaphoreSlim(provider.GetMaxDegreeOfParallelism());
        try
        {
            await Task.WhenAll(images.Select(async image =>
            {
                await throttler.WaitAsync(token);
                try
                {
                    var result = await RenderAsync([image.Path], token);
                    var info = new TPLProcessingInfo<TestImageInfo> { procInfo = new() { testImages = [image] }, state = TPLProcessingState.Processed };
                    image.ResetProcessedResults();
                    if (result.Success)
                        (image.ProcessedImagePath, image.ViewState) = (result.ResultPath, TestImageInfo.State.VALID);
                    else
                    {
                        (info.state, image.ViewState) = (TPLProcessingState.Failed, TestImageInfo.State.RELOAD_REQUIRED);
                        ErrorCollector?.ReportError(Path.GetFileName(image.Path) + ": " + result.ErrorMessage);
                    }
                    context.Post(_ => TPLDisplayElement?.Invoke(info, token), null);
                }
                finally
                {
                    throttler.Release();
                }
            }));
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception e)
        {
            failure = new AggregateException(e);
        }
        foreach (var image in images.Where(x => x.ViewState == TestImageInfo.State.Test))
            image.ViewState = TestImageInfo.State.Default;
        remoteProcessing.AfterProcessing();
        IsProcessingInProgress = false;
        context.Post(_ => ProcessingFinished?.Invoke(failure), null);
    }

    /// <summary>
    /// Renders the template on <paramref name="photos"/> (the photo of each photo index, in order) as one, locally or on
    /// the processing server as <see cref="Processing"/> says; the template's resources are written and prepared there
    /// first when it asks for that. The result is a temporary file of the caller's.
    /// </summary>
    public async Task<ProcessingResult> RenderAsync(IList<string> photos, CancellationToken token)
    {
        var (preparation, processing) = await Task.Run(() => PrepareTemplate(token), token);
        if (!preparation.Success)
            return new ProcessingResult { ErrorMessage = preparation.ErrorMessage };
        var request = processing.PrepareTestImages(new CollageMethod { TemplateName = processing.TemplateName, Animation = project.IsAnimated }, photos);
        if (!request.Success)
            return new ProcessingResult { ErrorMessage = string.Concat(request.ErrorMessages) };
        var result = await processing.ProcessTemplateAsync(request.ipc, token);
        token.ThrowIfCancellationRequested();
        return CustomUI.CustomTemplateCreator.KeepResult(result);
    }

    /// <summary>The processing chosen, with the template's resources prepared there (again when the template or the choice changed).</summary>
    private (PreparationResult, ProcessingBase) PrepareTemplate(CancellationToken token)
    {
        lock (preparing)
        {
            var processing = Processing.UseLocalProcessing ? (ProcessingBase)localProcessing : remoteProcessing;
            if (!Processing.ShouldUploadTemplateAgain && preparedProcessing == processing)
                return (new PreparationResult { Success = true }, processing);
            preparedProcessing?.Dispose();
            preparedProcessing = null;
            var folder = IOLib.FilePathUtils.GetTempFilePath();
            try
            {
                var result = processing.PrepareTemplate(TemplateResourcesWriter.Write(template, project, folder), folder, token);
                if (result.Success)
                    (preparedProcessing, Processing.ShouldUploadTemplateAgain) = (processing, false);
                return (result, processing);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }

    /// <summary>Stops the run; false when none is on.</summary>
    public bool CancelProcessing()
    {
        if (!IsProcessingInProgress)
            return false;
        processingCancellation.Cancel();
        return true;
    }

    /// <summary>
    /// Copies an orientation of the template as one it lacks, as the user answers: its visible layers (hidden ones are not
    /// copied) into a new document sized for the new orientation (over that document's own background), or, in a document
    /// holding several orientations, its layer set as the new orientation's. The project and the template then name the
    /// new orientation's document, to be read again. A non-OK answer changes nothing.
    /// </summary>
    public SplitJoinResult CopyTemplateOrientation(ICopyOrientationSettingsProvider settingsProvider)
    {
        if (!HasTemplate())
            return new(false, false);
        var answer = settingsProvider.GetSettings(template, project.IsTemporary ? null : project.FilePath);
        if (answer.Response != UserResponse.OK)
            return new(false, false);
        var settings = answer.Settings;
        var path = settings.NewDocumentPath ?? DocumentPath(settings.Source);
        if (!TryWithPhotoshop(application =>
            {
                if (!settings.NewDocument)
                {
                    var joined = application.Open(path);
                    var set = OrientationSet(joined, settings.Source);
                    var copy = set.Duplicate(set, Photoshop.PsElementPlacement.psPlaceBefore);
                    copy.Name = settings.Target.ToString();
                    DeleteHidden(copy);
                    joined.Save();
                    return;
                }
                var layers = OrientationLayers(application, settings.Source).Cast<Photoshop.Layer>().Where(x => x.Visible).ToList();
                var (width, height) = newDocumentSizes[settings.Target];
                var document = application.Documents.Add(width, height, 72, Path.GetFileNameWithoutExtension(path));
                var background = (Photoshop.Layer)document.ActiveLayer;
                foreach (var layer in layers.Where(x => x is not Photoshop.ArtLayer { IsBackgroundLayer: true }))
                    DeleteHidden(Duplicate(layer, background, Photoshop.PsElementPlacement.psPlaceBefore));
                document.SaveAs(path);
                path = document.FullName;
            }))
            return new(false, false);
        project.Documents.Add(new Document { Orientation = settings.Target, Path = path });
        template.Documents[settings.Target] = path;
        OnPropertyChanged("Project.Documents");
        return new(true, true);
    }

    /// <summary>
    /// Joins the project's documents into one, as the user answers: a document of the canvas size chosen holding a layer
    /// set per orientation (named as it) with the orientation's layers, saved at the path chosen. A non-OK answer changes nothing.
    /// </summary>
    public SplitJoinResult JoinTemplateOrientations(IJoinOrientationSettingsProvider settingsProvider)
    {
        if (!HasTemplate())
            return new(false, false);
        var settings = settingsProvider.GetSettings(project, template);
        if (settings.Response != UserResponse.OK)
            return new(false, false);
        return ReplaceDocuments(settings.SourceFilesAction, (application, renamed) =>
        {
            var joined = application.Documents.Add(settings.CanvasSize.Width, settings.CanvasSize.Height, 72, Path.GetFileNameWithoutExtension(settings.TargetPath));
            var canvas = (Photoshop.Layer)joined.ActiveLayer;
            foreach (var orientation in project.Documents.Select(x => x.Orientation))
            {
                var set = joined.LayerSets.Add();
                set.Name = orientation.ToString();
                CopyOrientation(application, orientation, set, renamed);
            }
            canvas.Delete();
            joined.SaveAs(settings.TargetPath);
            return project.Documents.ToDictionary(x => x.Orientation, _ => joined.FullName);
        });
    }

    /// <summary>
    /// Splits the template's documents as the user answers: each orientation's layers into a document of its own, of the
    /// orientation's size, saved at the path chosen for it. A non-OK answer changes nothing.
    /// </summary>
    public SplitJoinResult SplitTemplateDocuments(ISplitOrientationSettingsProvider settingsProvider)
    {
        if (!HasTemplate())
            return new(false, false);
        var settings = settingsProvider.GetSettings(template);
        if (settings.Response != UserResponse.OK)
            return new(false, false);
        return ReplaceDocuments(settings.SourceFilesAction, (application, renamed) =>
        {
            var made = new Dictionary<TemplateOrientation, string>();
            foreach (var (orientation, path) in settings.Paths)
            {
                var info = template.Frames.Select(x => x.GetOrientationInfo(orientation)).FirstOrDefault(x => x?.Width > 0);
                var (width, height) = info != null ? (info.Width, info.Height) : newDocumentSizes[orientation];
                var document = application.Documents.Add(width, height, 72, Path.GetFileNameWithoutExtension(path));
                var canvas = (Photoshop.Layer)document.ActiveLayer;
                CopyOrientation(application, orientation, document, renamed);
                canvas.Delete();
                document.SaveAs(path);
                made[orientation] = document.FullName;
            }
            return made;
        });
    }

    private bool HasTemplate()
    {
        if (template == null)
            ShowError(StringResources.MainFormMBReloadPSDFirst);
        return template != null;
    }

    /// <summary>
    /// Makes the new documents in Photoshop (<paramref name="make"/> gives each orientation's path), then closes the old
    /// ones and keeps, renames (to .bak) or removes their files as <paramref name="action"/> says; the project and the
    /// template then name the new documents (to be read again), and the project's layer settings the copies' ids (the
    /// settings of layers not copied are dropped). Errors are told and give (false, false).
    /// </summary>
    private SplitJoinResult ReplaceDocuments(SourceFilesActions action,
        Func<Photoshop.Application, List<(TemplateLayerInfoBase Kept, ulong Id)>, Dictionary<TemplateOrientation, string>> make)
    {
        var renamed = new List<(TemplateLayerInfoBase Kept, ulong Id)>();
        Dictionary<TemplateOrientation, string> made = null;
        if (!TryWithPhotoshop(application =>
            {
                made = make(application, renamed);
                var sources = project.Documents.Select(x => x.Path).Except(made.Values, StringComparer.OrdinalIgnoreCase).ToList();
                foreach (var open in application.Documents.Cast<Photoshop.Document>().Where(x => sources.Contains(x.FullName, StringComparer.OrdinalIgnoreCase)).ToList())
                    open.Close();
                foreach (var source in sources.Where(_ => action != SourceFilesActions.Copy))
                {
                    File.Delete(source + ".bak");
                    if (action == SourceFilesActions.Move)
                        File.Move(source, source + ".bak");
                    else
                        File.Delete(source);
                }
            }))
            return new(false, false);
        foreach (var document in project.Documents)
            document.Path = made[document.Orientation];
        foreach (var orientation in template.Documents.Keys.Where(made.ContainsKey).ToList())
            template.Documents[orientation] = made[orientation];
        project.LayerSettings.RemoveAll(x => made.ContainsKey(x.Orientation) && renamed.All(r => r.Kept != x));
        foreach (var (kept, id) in renamed)
            kept.LayerPersistentId = id;
        OnPropertyChanged("Project.Documents");
        return new(true, true);
    }

    /// <summary>
    /// Copies the layers of <paramref name="orientation"/>, in order, to the end of <paramref name="into"/> (a document or
    /// a layer set); the project's settings of each layer copied are to follow its copy's id.
    /// </summary>
    private void CopyOrientation(Photoshop.Application application, TemplateOrientation orientation, object into, List<(TemplateLayerInfoBase Kept, ulong Id)> renamed)
    {
        foreach (var layer in OrientationLayers(application, orientation).Cast<Photoshop.Layer>().ToList())
        {
            var copy = Duplicate(layer, into, Photoshop.PsElementPlacement.psPlaceAtEnd);
            foreach (var (old, made) in TemplateParser.All(new[] { layer }).Zip(TemplateParser.All(new[] { copy }), (x, y) => (x, y)))
                renamed.AddRange(project.LayerSettings.Where(x => x.LayerPersistentId == (ulong)old.id && x.Orientation == orientation).Select(x => (x, (ulong)made.id)));
        }
    }

    private static Photoshop.Layer Duplicate(Photoshop.Layer layer, object into, Photoshop.PsElementPlacement placement) =>
        layer is Photoshop.LayerSet set ? set.Duplicate(into, placement) : ((Photoshop.ArtLayer)layer).Duplicate(into, placement);

    private static void DeleteHidden(Photoshop.Layer copy)
    {
        foreach (var hidden in TemplateParser.All(new[] { copy }).Where(x => !x.Visible).ToList())
            hidden.Delete();
    }

    /// <summary>The layers of <paramref name="orientation"/>: its layer set's in a document holding several orientations, else its document's.</summary>
    private Photoshop.Layers OrientationLayers(Photoshop.Application application, TemplateOrientation orientation)
    {
        var path = DocumentPath(orientation);
        var document = application.Open(path);
        return project.Documents.Count(x => string.Equals(x.Path, path, StringComparison.OrdinalIgnoreCase)) > 1
            ? OrientationSet(document, orientation).Layers
            : document.Layers;
    }

    /// <summary>The top-level layer set of a joined document named as <paramref name="orientation"/>.</summary>
    private static Photoshop.LayerSet OrientationSet(Photoshop.Document document, TemplateOrientation orientation) =>
        TemplateParser.OrientationSet(document, orientation)
        ?? throw new InvalidOperationException(string.Format(StringResources.MainFormMBLayerNotInDocumentFmt, orientation));

    /// <summary>
    /// Exports the template as a ZIP (<see cref="ZipExporter"/>) at the path the user gives, with no preview, the image the
    /// user picks, or the stub preview (Data/previewsStubs/preview.jpg); the main window checks the template first
    /// (<see cref="ValidateTemplateBeforeProcessing"/>). A question cancelled writes nothing.
    /// </summary>
    public void ExportTemplateToZip(ZipExporter.PreviewGeneration previewGeneration)
    {
        var preview = previewGeneration switch
        {
            ZipExporter.PreviewGeneration.UseFile => userInteraction.SelectFileToRead(new SelectFileToReadOptions(
                fileFilter: "Images|" + string.Join(";", TestPhotosSupportedExtensions.Select(x => "*" + x))))?.FirstOrDefault(),
            ZipExporter.PreviewGeneration.UsePlaceholder => FileResourcesPathResolver.Resolve("Data", "previewsStubs", ZipExporter.PreviewFileName),
            _ => null,
        };
        if (previewGeneration == ZipExporter.PreviewGeneration.UseFile && preview == null)
            return;
        var path = userInteraction.SelectFileToWrite(new SelectFileToWriteOptions(
            fileName: Path.ChangeExtension(project.FilePath ?? "template", ".zip"), fileFilter: "ZIP|*.zip", defaultExtension: ".zip"));
        if (path == null)
            return;
        try
        {
            ZipExporter.Export(template, project, preview, path);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is UnknownImageFormatException)
        {
            ShowError(e.Message);
        }
    }
}
