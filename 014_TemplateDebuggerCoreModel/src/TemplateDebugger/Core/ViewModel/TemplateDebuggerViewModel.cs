/*
 * Drives a template debugging screen: it keeps a list of input image paths, loads a template from
 * a folder or a zip, builds a tree of step models with StepsGenerator and wraps them in
 * StepViewModel items for display. A load replaces the previous steps only after the new ones were
 * built, then disposes the old step models and deletes any earlier unpack folder. Processing all
 * steps runs through a relay command with its own cancellation, while single steps read a token
 * from a shared CancellationTokenSource that WrapSteps and StopProcessing replace. Command
 * availability is recomputed through InvalidateCommandsCanExecute. The instance also registers
 * itself as the step navigation service and reacts to Navigate by selecting a step and expanding
 * its ancestors.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using IOLib;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCrossExtras.CommunityToolkit;
using MoreLinq;
using SystemDialogs;
using TemplateDebugger.Core;
using TemplateDebugger.Core.Model;
using TemplateDebugger.Core.Model.Steps;
using TemplateDebugger.Core.Services;
using CommunityToolkit.Mvvm.ComponentModel;

namespace TemplateDebugger.Core.ViewModel;

public sealed partial class TemplateDebuggerViewModel : MvxObservableObjectViewModel, IAsyncDisposable, IStepNavigationService
{
    private readonly IFileSelectionService fileSelector;
    private readonly IMvxNavigationService navigationService;
    private readonly IMessageBoxProvider messageBoxProvider;
    private const string DefaultUserImage = "3.jpg";
    public const string ImagesFileFilter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";
    /// <summary>
    /// Starts with one resolved default image so image-dependent commands are enabled at once; the
    /// list is changed in place with Clear and AddRange and never reassigned.
    /// </summary>
    private readonly List<string> images;
    /// <summary>
    /// Step models owned by the current template; they are disposed when a new template replaces
    /// them and in DisposeAsync.
    /// </summary>
    private List<StepBase> stepModels = new List<StepBase>();

    public TemplateDebuggerViewModel(IFileSelectionService fileSelector, IFileResourcesPathResolver resourceResolver,
        IMvxNavigationService navigationService, IMessageBoxProvider messageBoxProvider)
    {
        // Components that resolve IStepNavigationService from the container reach this instance;
        // registration happens before any field is assigned.
        Mvx.IoCProvider.RegisterSingleton<IStepNavigationService>(this);
        this.fileSelector = fileSelector;
        this.navigationService = navigationService;
        this.messageBoxProvider = messageBoxProvider;
        images = new List<string>([resourceResolver.Resolve(DefaultUserImage)]);
        WelcomeMessage = $"Для обработки шаблона:{Environment.NewLine}" +
$"1. Нажмите \"Загрузить изображение\" и выберите фото для обработки " +
$"(нажмите \"+\" для выбора нескольких фото с указанием порядка){Environment.NewLine}" +
$"2. Нажмите \"Загрузить шаблон\" для загрузки ресурсов шаблона (указывать путь, содержащий папку resources){Environment.NewLine}" +
$"3. Выберите нужный шаг в дереве шагов для просмотра результатов выполнения шага или " +
$"нажмите \"Обработать всё\" для обработки всех шагов.{Environment.NewLine}";
    }

    /// <summary>
    /// Stays null until the first successful load, and Navigate does nothing while it is null.
    /// </summary>
    private StepsNavigator? stepsNavigator;
    /// <summary>
    /// Folder a zip template was unpacked into; null for templates loaded straight from a folder.
    /// </summary>
    private string? templateTmpPath;
    public MvxObservableCollection<StepViewModel> Steps { get; } = new();

    public bool UseLocalProcessing { get; set; } = true;
    private bool processingAllInProgress;
    /// <summary>
    /// Each StepViewModel reads the token of this source through a delegate, so replacing the
    /// source gives later step runs a fresh token.
    /// </summary>
    private CancellationTokenSource? cts;

    private void DisposeCts()
    {
        // Cancelling before disposing lets step operations holding the old token observe
        // cancellation.
        cts?.Cancel();
        cts?.Dispose();
        cts = null;
    }

    public string WelcomeMessage { get; }

    public string? TemplatePath { get; set; }

    [MemberNotNullWhen(true, nameof(TemplatePath))]
    [ObservableProperty]
    public partial bool TemplateLoaded { get; [MemberNotNullWhen(true, nameof(TemplatePath))] set; }

    /// <summary>
    /// Computed on every read and never raises its own change notice, so bindings learn of changes
    /// only through InvalidateCommandsCanExecute.
    /// </summary>
    public bool ProcessingInProgress
    {
        get
        {
            // Depth-first search over the step tree that stops at the first step still processing.
            static bool CheckRecursive(IEnumerable<StepViewModel> models)
            {
                foreach (var model in models)
                {
                    if (model.ProcessingInProgress)
                        return true;
                    if (CheckRecursive(model.Items))
                        return true;
                }
                return false;
            }
            return processingAllInProgress || CheckRecursive(Steps);
        }
    }

    /// <inheritdoc/>
    protected override void InvalidateCommandsCanExecute()
    {
        base.InvalidateCommandsCanExecute();
        OnPropertyChanged(nameof(ProcessingInProgress));
    }

    /// <summary>
    /// Loading needs at least one image because the image list is handed to step generation.
    /// </summary>
    private bool CanLoadTemplate() => !ProcessingInProgress && images.Any();

    [RelayCommand(CanExecute = nameof(CanLoadTemplate))]
    private void LoadTemplate()
    {
        string[] path = fileSelector.SelectFolder(new SelectFolderOptions("Выбрать путь к шаблону (папка, которая содержит папку resources)",
            TemplatePath, allowCreateFolder: true));
        // A null result means the dialog was cancelled; otherwise only the first selected folder
        // is used.
        if (path != null)
            LoadTemplate(path[0]);
    }

    [RelayCommand(CanExecute = nameof(CanLoadTemplate))]
    private void LoadTemplateZip()
    {
        string? path = fileSelector.SelectFileToRead(new SelectFileToReadOptions(TemplatePath, null, null,
            "ZIP | *.zip"))?[0];
        if (path != null)
            LoadTemplate(path);
    }

    private bool CanReloadTemplate() => TemplateLoaded && !ProcessingInProgress && images.Any();

    [RelayCommand(CanExecute = nameof(CanReloadTemplate))]
    private void ReloadTemplate()
    {
        if (TemplateLoaded)
            LoadTemplate(TemplatePath);
    }

    /// <summary>
    /// Accepts a zip file or a folder: "a.zip" is unpacked to a temporary folder and searched for
    /// resources, while a folder "t" uses "t/resources" without checking here that it exists.
    /// </summary>
    private void LoadTemplate(string path)
    {
        string? unpackedTemplatePath = null;
        try
        {
            string resourcesPath;
            if (File.Exists(path) && Path.GetExtension(path).ToLowerInvariant() == ".zip")
            {
                unpackedTemplatePath = UnpackZippedTemplate(path);
                resourcesPath = GetResourcesPath(unpackedTemplatePath, path);
            }
            else if (Directory.Exists(path))
            {
                resourcesPath = Path.Combine(path, "resources");
            }
            else
                throw new InvalidOperationException($"Путь {path} не указывает ни на существующий zip, ни на существующую папку.");

            // The factory reads UseLocalProcessing when it runs, so the setting takes effect on
            // the next load.
            var newStepModels = StepsGenerator.GenerateSteps(resourcesPath, images, ()
                => new ImageProcessingWrapper { UseLocalProcessing = UseLocalProcessing });

            // WrapSteps runs before the old models are torn down, so a failure here or in
            // generation leaves the previous template fully intact.
            var newSteps = WrapSteps(newStepModels);

            foreach (var stepModel in stepModels)
                stepModel.Dispose();
            if (templateTmpPath != null)
            {
                DeleteDirectory(templateTmpPath);
                templateTmpPath = null;
            }

            // Commit phase: nothing from here on should fail, so the template state switches as a
            // whole.
            templateTmpPath = unpackedTemplatePath;
            TemplatePath = path;
            stepModels = newStepModels;
            Steps.SwitchTo(newSteps);
            stepsNavigator = new StepsNavigator(newStepModels);
            // Set last so the MemberNotNullWhen promise about TemplatePath holds once it is true.
            TemplateLoaded = true;
        }
        catch (Exception ex)
        {
            messageBoxProvider.Show("Ошибка загрузки шаблона: " + ex.Message, "Ошибка", UserResponseOption.OK,
                MessageType.Error, MessageDefaultButton.Button1);
            // Only the folder unpacked by this attempt is removed; the current template's folder
            // is kept.
            if (unpackedTemplatePath != null)
                DeleteDirectory(unpackedTemplatePath);
        }
        // Runs after both success and failure so command states reflect the outcome.
        InvalidateCommandsCanExecute();
    }

    private static string UnpackZippedTemplate(string templatePath)
    {
        // The temporary folder sits in the configured folder or, when none is set, in the system
        // temp path.
        string tmpPath = FilePathUtils.GetTempFilePathInFolder(TempFolder);
        try
        {
            using FileStream fileStream = File.OpenRead(templatePath);
            using var archive = new System.IO.Compression.ZipArchive(fileStream);

            Directory.CreateDirectory(tmpPath);
            archive.ExtractToDirectory(tmpPath);
            return tmpPath;
        }
        catch (Exception)
        {
            // A partly extracted folder is removed before the error is rethrown to LoadTemplate,
            // which reports it.
            DeleteDirectory(tmpPath);
            throw;
        }
    }

    private static string GetResourcesPath(string rootPath, string templatePath)
    {
        // Структура шаблона по стандартным требованиям
        string path = Path.Combine(rootPath, "resources");
        if (Directory.Exists(path))
            return path;

        // Структура шаблона выгруженного из RedactorPro
        path = Path.Combine(rootPath, "1080 size");
        if (Directory.Exists(path))
        {
            // With several template subfolders, only the one GetDirectories returns first is
            // checked.
            path = Directory.GetDirectories(path).FirstOrDefault();
            if (path != null)
            {
                path = Path.Combine(path, "resources");
                if (Directory.Exists(path))
                    return path;
            }
        }

        throw new InvalidOperationException($"Не найдены ресурсы внутри {templatePath} по путям " +
            $"{Path.Combine(".", "resources")} и {Path.Combine(".", "1080 size", "template name", "resources")}");
    }

    private bool CanLoadImages() => !ProcessingInProgress;

    [RelayCommand(CanExecute = nameof(CanLoadImages))]
    private void LoadImages()
    {
        string[]? newImages = fileSelector.SelectFileToRead(new SelectFileToReadOptions(fileFilter: ImagesFileFilter));
        if (newImages != null)
        {
            // The images are replaced only when files were chosen; a loaded template is then
            // rebuilt, dropping results of steps already processed.
            images.Clear();
            images.AddRange(newImages);
            // Raised before reloading because the image count decides whether loading is allowed.
            InvalidateCommandsCanExecute();
            if (TemplateLoaded)
                LoadTemplate(TemplatePath);
        }
    }

    private bool CanSelectTempFolder() => !ProcessingInProgress;

    [RelayCommand(CanExecute = nameof(CanSelectTempFolder))]
    private void SelectTempFolder()
    {
        string[] path = fileSelector.SelectFolder(new SelectFolderOptions("Выберите папку для временных файлов",
            TempFolder, allowCreateFolder: true));
        // Nothing happens when the dialog is cancelled or the same folder is picked again.
        if (path != null && TempFolder != path[0])
        {
            TempFolder = path[0];
            // The new folder only affects later unpacks, so the reload is offered only when steps
            // exist, with No as the default button.
            if (Steps.Any()
                && messageBoxProvider.Show("Для применения изменений требуется перезагрузить шаблон. При этом данные уже обработанных шагов будут потеряны. Перезагрузить?",
                    "Внимание", UserResponseOption.YesNo, MessageType.Question, MessageDefaultButton.Button2) == UserResponse.Yes)
                ReloadTemplate();
        }
    }

    private bool CanMultiPhoto() => !ProcessingInProgress;

    [RelayCommand(CanExecute = nameof(CanMultiPhoto))]
    private async Task MultiPhoto()
    {
        // The current list is passed to the selection page; the result replaces it only when OK
        // was clicked and a list came back.
        var result = await navigationService.WithParameter(images).Navigate<MultiPhotoSelectionViewModel, List<string>>();
        if (result != null && result.OkClicked && result.Result != null)
        {
            images.Clear();
            images.AddRange(result.Result);
            InvalidateCommandsCanExecute();
            // An empty result skips the reload and leaves the old steps on screen.
            if (TemplateLoaded && images.Any())
                LoadTemplate(TemplatePath);
        }
    }

    /// <summary>
    /// An empty setting falls back to the system temp path; the setter saves the settings at once.
    /// </summary>
    private static string? TempFolder
    {
        get
        {
            string? path = Properties.Settings.Default.TempFolder;
            if (string.IsNullOrEmpty(path))
                path = Path.GetTempPath();
            return path;
        }
        set
        {
            Properties.Settings.Default.TempFolder = value;
            Properties.Settings.Default.Save();
        }
    }

    /// <summary>
    /// Also replaces the shared token source, cancelling runs of the previous step tree.
    /// </summary>
    private List<StepViewModel> WrapSteps(List<StepBase> steps)
    {
        DisposeCts();
        cts = new CancellationTokenSource();

        var stepsList = steps.ToList();

        // Move Animation steps One Level Up
        var animationStep = stepsList.OfType<AnimationFrameStep>().First();
        // With FrameIndex -1 the frames are lifted into the top level in place of the parent, e.g.
        // [A, Anim{F0, F1}, B] becomes [A, F0, F1, B].
        if (animationStep.FrameIndex == -1)
        {
            int indexOfStep = stepsList.IndexOf(animationStep);
            stepsList.InsertRange(indexOfStep, animationStep.Items);
            stepsList.Remove(animationStep);
        }

        // The token is fetched when a step runs, so a source swapped by StopProcessing is picked
        // up; after DisposeAsync cts is null and the delegate throws.
        return stepsList.Select(x => new StepViewModel(x, () => (cts ?? throw new InvalidOperationException()).Token,
            StepViewModel_PropertyChanged)).ToList();
    }

    private void StepViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(StepViewModel.ProcessingInProgress))
            InvalidateCommandsCanExecute();
    }

    /// <summary>
    /// No processing check here; AllowConcurrentExecutions = false keeps a second run from
    /// starting.
    /// </summary>
    private bool CanProcessTemplate() => TemplateLoaded && images.Any();

    [RelayCommand(AllowConcurrentExecutions = false, FlowExceptionsToTaskScheduler = false, CanExecute = nameof(CanProcessTemplate))]
    private async Task ProcessTemplateAsync(CancellationToken cancellationToken)
    {
        // The flag is held true by ValueKeeper while the block runs, making ProcessingInProgress
        // true for the whole run.
        using (new ValueKeeper<bool>(() => processingAllInProgress, v => processingAllInProgress = v, true))
        {
            InvalidateCommandsCanExecute();
            try
            {
                await StepsGenerator.ProcessTreeAsync(stepModels, cancellationToken);
            }
            catch (OperationCanceledException) { }
        }
        // Re-evaluated after the using block so commands see the flag change.
        InvalidateCommandsCanExecute();
    }

    /// <summary>
    /// Deletion is best effort; any error is ignored.
    /// </summary>
    private static void DeleteDirectory(string path)
    {
        try
        {
            Directory.Delete(path, true);
        }
        catch (Exception) { }
    }

    private bool CanStopProcessing() => ProcessingInProgress;

    [RelayCommand(CanExecute = nameof(CanStopProcessing))]
    private void StopProcessing()
    {
        // Cancels both kinds of work: the process-all run through its command and single steps
        // through a new token source.
        ProcessTemplateCommand.Cancel();
        DisposeCts();
        cts = new CancellationTokenSource();
    }

    private bool CanExpandOrCollapseAllSteps() => TemplateLoaded;

    [RelayCommand(CanExecute = nameof(CanExpandOrCollapseAllSteps))]
    private void ExpandAllSteps() => SetExpandedStateRecursively(Steps, true);

    [RelayCommand(CanExecute = nameof(CanExpandOrCollapseAllSteps))]
    private void CollapseAllSteps() => SetExpandedStateRecursively(Steps, false);

    private static void SetExpandedStateRecursively(IEnumerable<StepViewModel> steps, bool isExpanded)
    {
        foreach (var step in steps)
        {
            step.IsExpanded = isExpanded;
            SetExpandedStateRecursively(step.Items, isExpanded);
        }
    }

    /// <summary>
    /// Waits for pending StepsGenerator work; a cancellation ending it is not an error.
    /// </summary>
    public async Task WaitAsync()
    {
        try
        {
            await StepsGenerator.WaitAsync();
        }
        catch (OperationCanceledException) { }
    }

    /// <summary>
    /// Stops and awaits all work before deleting the temp folder and disposing the step models, so
    /// nothing still running uses them; no new token source is created after DisposeCts here.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        StopProcessing();
        await WaitAsync();
        DisposeCts();
        await (ProcessTemplateCommand.ExecutionTask ?? Task.CompletedTask);

        if (templateTmpPath != null)
            DeleteDirectory(templateTmpPath);

        foreach (var stepModel in stepModels)
            stepModel.Dispose();
    }

    public void Navigate(Uri uri)
    {
        var stepModel = stepsNavigator?.FindStep(uri);
        if (stepModel != null)
        {
            // The search runs over the view-model tree because animation frames may have been
            // lifted out of their parent.
            var startStep = Steps.SelectMany(x => x.TraverseDepthFirst(t => t.Items)).FirstOrDefault(x => x.StepModel == stepModel);
            if (startStep != null)
            {
                startStep.IsSelected = true;
                var parent = startStep.Parent;
                // Every ancestor is expanded so the selected step is visible in the tree.
                while (parent != null)
                {
                    parent.IsExpanded = true;
                    parent = parent.Parent;
                }
            }
        }
    }
}
