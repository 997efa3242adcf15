/*
 * Tests for the MvvmCross view-model bases of MvvmCrossExtras. They cover dialogs that take an
 * input and hand back a result through navigation, the order of lifecycle calls, and refreshing
 * every command's CanExecute. NewNavigation builds a minimal container around a real
 * MvxNavigationService. The task that Navigate returns completes only after the view model sets
 * its dialog result and closes itself.
 */
using CommunityToolkit.Mvvm.Input;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCrossExtras.CommunityToolkit;

namespace MvvmCrossExtras.Tests;

/// <summary>A list-editing dialog shaped like TemplateDebugger's photo selection.</summary>
public class ReorderDialogViewModel(IMvxNavigationService navigationService)
    : MvxObservableObjectViewModel<ModalDialogInput<List<string>, List<string>>>
{
    /// <summary>
    /// Static so that the test can reach the instance the navigation service created; the most
    /// recently prepared dialog replaces any earlier one.
    /// </summary>
    public static ReorderDialogViewModel? Shown;
    private ModalDialogInput<List<string>, List<string>> dialog = null!;

    public override void Prepare(ModalDialogInput<List<string>, List<string>> dlgInputOutput)
    {
        dialog = dlgInputOutput;
        Shown = this;
    }

    public async Task Ok()
    {
        // Reverses the input as the output, e.g. [a.jpg, b.jpg] becomes [b.jpg, a.jpg], and the
        // result is set before Close ends the navigation.
        dialog.SetResult(true, Enumerable.Reverse(dialog.Input).ToList());
        await navigationService.Close(this);
    }
}

/// <summary>Records every lifecycle call that reaches its overrides.</summary>
public class RecordingViewModel(IMvxNavigationService navigationService) : MvxObservableValidatorViewModel<ModalDialogInputOnly<string>>
{
    public readonly List<string> Calls = [];
    private ModalDialogInputOnly<string> dialog = null!;

    /// <summary>
    /// Each override only records its name, so the test can compare the full call order.
    /// </summary>
    protected override void InitFromBundle(IMvxBundle? parameters) => Calls.Add("Init");
    public override void Start() => Calls.Add("Start");
    public override void Prepare() => Calls.Add("Prepare");
    public override void Prepare(ModalDialogInputOnly<string> parameter)
    {
        dialog = parameter;
        Calls.Add("Prepare " + parameter.Input);
    }
    public override Task Initialize()
    {
        Calls.Add("Initialize");
        return Task.CompletedTask;
    }
    public override void ViewCreated() => Calls.Add("ViewCreated");
    public override void ViewAppearing() => Calls.Add("ViewAppearing");
    public override void ViewAppeared() => Calls.Add("ViewAppeared");
    public override void ViewDisappearing() => Calls.Add("ViewDisappearing");
    public override void ViewDisappeared() => Calls.Add("ViewDisappeared");
    public override void ViewDestroy(bool viewFinishing = true) => Calls.Add("ViewDestroy");

    public async Task Cancel()
    {
        // SetResult(false) marks a cancel, which the test sees as OkClicked being false.
        dialog.SetResult(false);
        await navigationService.Close(this);
    }
}

public class CommandsViewModel : MvxObservableObjectViewModel
{
    /// <summary>
    /// Save is get-only while Undo is settable, letting the test replace Undo and check that
    /// invalidation reads the property's current command.
    /// </summary>
    public IRelayCommand Save { get; } = new RelayCommand(() => { });
    public IRelayCommand Undo { get; set; } = new RelayCommand(() => { });

    public void Invalidate() => InvalidateCommandsCanExecute();
}

public class ViewModelTests
{
    private static IMvxNavigationService NewNavigation()
    {
        var ioc = new MvxIoCProvider();
        // The container registers itself so that the loader and the navigation service can resolve
        // dependencies through it.
        ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
        ioc.RegisterType<IMvxViewModelLoader, MvxViewModelLoader>();
        ioc.RegisterSingleton<IMvxNavigationService>(ioc.IoCConstruct<MvxNavigationService>());
        return ioc.Resolve<IMvxNavigationService>();
    }

    [Fact]
    public async Task ADialogNavigatedWithAParameterReturnsItsResultWhenClosed()
    {
        var navigation = NewNavigation();

        var navigating = navigation.WithParameter(new List<string> { "a.jpg", "b.jpg" })
            .Navigate<ReorderDialogViewModel, List<string>>();
        // Navigation waits on the dialog result, so the task is still running right after Navigate
        // returns.
        Assert.False(navigating.IsCompleted);

        await ReorderDialogViewModel.Shown!.Ok();
        var output = await navigating;

        Assert.True(output.OkClicked);
        Assert.Equal(["b.jpg", "a.jpg"], output.Result);
        // Closing again finds no open view model.
        Assert.False(await navigation.Close(ReorderDialogViewModel.Shown));
    }

    [Fact]
    public async Task NavigationAndCloseRunTheViewModelLifecycleInOrder()
    {
        var navigation = NewNavigation();
        var viewModel = new RecordingViewModel(navigation);

        // Navigates an existing instance, and the string parameter reaches Prepare wrapped as
        // ModalDialogInputOnly<string>.
        var navigating = navigation.WithParameter("photo.png").Navigate(viewModel);
        await viewModel.Cancel();
        var output = await navigating;

        Assert.False(output.OkClicked);
        Assert.Equal(["Init", "Start", "Prepare", "Prepare photo.png", "Initialize", "ViewCreated", "ViewAppearing",
            "ViewAppeared", "ViewDisappearing", "ViewDisappeared", "ViewDestroy"], viewModel.Calls);
    }

    [Fact]
    public void InvalidatingRaisesCanExecuteChangedOnEveryCommandAndRereadsSettableOnes()
    {
        var viewModel = new CommandsViewModel();
        var raised = new List<string>();
        viewModel.Save.CanExecuteChanged += (_, _) => raised.Add("Save");
        viewModel.Undo.CanExecuteChanged += (_, _) => raised.Add("Undo");

        // The first invalidation raises the event on both original commands.
        viewModel.Invalidate();
        viewModel.Undo = new RelayCommand(() => { });
        viewModel.Undo.CanExecuteChanged += (_, _) => raised.Add("new Undo");
        // The bindable trigger refreshes them all too.
        viewModel.InvalidateAllCommandsCommand.NotifyCanExecuteChanged();

        // After Undo is replaced, only the new command's handler fires, so the list ends with "new
        // Undo" and has no second "Undo".
        Assert.Equal(["Save", "Undo", "Save", "new Undo"], raised);
    }
}
