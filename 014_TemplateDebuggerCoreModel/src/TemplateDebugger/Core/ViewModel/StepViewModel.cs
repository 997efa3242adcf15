/*
 * Wraps a step model as a bindable tree node. The constructor resolves services, builds a child
 * view model for each model item recursively and subscribes to the model's StateChanged event,
 * whose handler re-raises change notifications for the derived properties on the main thread.
 * Selecting a node starts processing its step through StepsGenerator. ProcessingInProgress
 * combines a local flag with the model state so that a running step is not started again.
 */
using System.Drawing;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MvvmCross;
using MvvmCross.Base;
using MvvmCrossExtras.CommunityToolkit;
using TemplateDebugger.Core.Model;
using TemplateDebugger.Core.Model.Steps;
using TemplateDebugger.Core.Services;

namespace TemplateDebugger.Core.ViewModel
{
    public partial class StepViewModel : MvxObservableObjectViewModel
    {
        private readonly IStepNavigationService navService;
        private readonly IMvxMainThreadAsyncDispatcher mainThreadDispatcher;
        private readonly Func<CancellationToken> cancellationTokenProvider;

        private bool processingInProgress;

        public StepViewModel Parent { get; }

        internal StepBase StepModel { get; }

        /// <summary>
        /// Entry point for the root node, which has no Parent. The optional handler is attached
        /// here and passed to every descendant, so one subscriber hears property changes from the
        /// whole tree.
        /// </summary>
        internal StepViewModel(
            StepBase model,
            Func<CancellationToken> cancellationTokenProvider,
            System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = null
        )
        {
            navService = Mvx.IoCProvider.Resolve<IStepNavigationService>();
            mainThreadDispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
            this.cancellationTokenProvider = cancellationTokenProvider;
            StepModel = model;
            if (propertyChangedHandler != null)
            {
                PropertyChanged += propertyChangedHandler;
            }

            Items = model.Items.Select(x => new StepViewModel(x, this,
                cancellationTokenProvider, propertyChangedHandler)).ToList();

            StepModel.StateChanged += StepModel_StateChanged;
        }

        /// <summary>
        /// Builds a child node; the chained constructor runs first, so the child's own subtree
        /// already exists when Parent is set.
        /// </summary>
        private StepViewModel(
            StepBase model,
            StepViewModel parent,
            Func<CancellationToken> cancellationTokenProvider,
            System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = null
        )
            : this(model, cancellationTokenProvider, propertyChangedHandler)
        {
            Parent = parent;
        }

        private void StepModel_StateChanged(object sender, EventArgs e)
        {
            // Notifications go through the main-thread dispatcher, so bindings update on the main
            // thread whatever thread raised the event.
            mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                // Result path, message and availability are refreshed only once the step reaches
                // Processed; color and progress are refreshed on every state change.
                if (StepModel.State == StepState.Processed)
                {
                    OnPropertyChanged(nameof(ResultPath));
                    OnPropertyChanged(nameof(Message));
                    OnPropertyChanged(nameof(StepResultAvailable));
                }
                OnPropertyChanged(nameof(StateColor));
                OnPropertyChanged(nameof(ProcessingInProgress));
            }, true);
        }

        public string Name => StepModel.Name;

        public StepDescription Description => StepModel.Description;

        public string ResultPath => StepModel.ResultPath;

        public bool StepResultAvailable => !String.IsNullOrEmpty(ResultPath);

        public static readonly Color InactiveColor = Color.Transparent;
        public static readonly Color InProgressColor = Color.Yellow;
        public static readonly Color ReadyColor = Color.Green;
        public static readonly Color ErrorColor = Color.Red;

        public Color StateColor =>
            StepModel.State switch
            {
                StepState.NotProcessed => InactiveColor,
                > StepState.NotProcessed and < StepState.Processed => InProgressColor,
                StepState.Processed => StepResultAvailable ? ReadyColor : ErrorColor,
                _ => throw new ArgumentOutOfRangeException()
            };

        public List<StepViewModel> Items { get; }

        public bool ProcessingInProgress
        {
            // True while this view model is running the step, or while the model is in any
            // intermediate state.
            get => processingInProgress ||
                   StepModel.State != StepState.Processed && StepModel.State != StepState.NotProcessed;
            private set => SetProperty(ref processingInProgress, value);
        }

        public string Message => StepModel.Message;

        [ObservableProperty]
        public partial bool IsSelected { get; set; }

        partial void OnIsSelectedChanged(bool value)
        {
            // Only selection starts processing, not deselection; the task is discarded so the
            // setter returns without waiting.
            if (value)
                _ = ProcessStep();
        }

        [ObservableProperty]
        public partial bool IsExpanded { get; set; }

        [RelayCommand]
        private void DescriptionLink(LinkInfo linkInfo) => navService.Navigate(linkInfo.Uri);

        private async Task ProcessStep()
        {
            // Prevents a second run while one is active, for example when a node is selected again
            // during processing.
            if (ProcessingInProgress)
            {
                return;
            }

            using var processingKeeper = new ValueKeeper<bool>(() => ProcessingInProgress, v => ProcessingInProgress = v);

            // The token is read from the provider when processing starts, not at construction.
            await StepsGenerator.ProcessStepAsync(StepModel, cancellationTokenProvider());
        }
    }
}
