/*
 * Lets a WPF MvvmCross app show its start view model in the existing main window instead of
 * opening a new one. It also gives new windows an owner and adds delayed cleanup on close. The
 * setup passes the main view model type to both a custom views container and a custom presenter.
 * The container answers a request for that type with Application.Current.MainWindow after giving
 * it the view model. When that window is the presenter's root, the presenter pushes its content
 * onto the root stack instead of showing a window. A separate extension hooks a window's Closing
 * event so its view model can refuse the close and be disposed asynchronously before the window
 * really closes.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Platforms.Wpf.Core;
using MvvmCross.Platforms.Wpf.Presenters;
using MvvmCross.Platforms.Wpf.Presenters.Attributes;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using MvvmCrossExtras.Core;

namespace MvvmCrossExtras.WPF
{
    /// <summary>
    /// The second type argument names the view model hosted by the main window; in DEBUG builds it
    /// is compared with the type given to RegisterAppStart where that can be read.
    /// </summary>
    public abstract class MvxWpfAppWithMainWindowSetup<TMvxApplication, TMainWindowViewModel>
        : MvxWpfSetup<TMvxApplication>
        where TMvxApplication : class, IMvxApplication, new()
        where TMainWindowViewModel : class, IMvxViewModel
    {
        protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
            base.InitializeLastChance(iocProvider);

            // Runs after the base last-chance work; because the target method is marked
            // Conditional("DEBUG"), this call is left out of builds without DEBUG, so those builds
            // do no check.
            ThrowIfMainWindowViewModelTypeMismatch(iocProvider);
        }

        protected override IMvxWpfViewsContainer CreateWpfViewsContainer()
        {
            // Passing the same type to the container and the presenter lets the container return
            // the existing main window and the presenter recognise it.
            return new MyMvxWpfViewsContainer(typeof(TMainWindowViewModel));
        }

        protected override IMvxWpfViewPresenter CreateViewPresenter(ContentControl root)
        {
            return new MyMvxWpfViewPresenter(root, typeof(TMainWindowViewModel));
        }

        [Conditional("DEBUG")]
        protected virtual void ThrowIfMainWindowViewModelTypeMismatch(IMvxIoCProvider iocProvider)
        {
            var mainViewModelType = typeof(TMainWindowViewModel);
            var mvxAppStart = iocProvider.Resolve<IMvxAppStart>();
            var mvxAppStartType = mvxAppStart.GetType();
            // The view model type can be read only when the runtime type of the registered app
            // start is itself MvxAppStart<T> or MvxAppStart<T, TParam>, where it is the first
            // generic argument.
            if (mvxAppStartType.IsGenericType)
            {
                var genericTypeDefinition = mvxAppStartType.GetGenericTypeDefinition();
                if (genericTypeDefinition == typeof(MvxAppStart<>) || genericTypeDefinition == typeof(MvxAppStart<,>))
                {
                    // Example: RegisterAppStart<ShellViewModel> yields
                    // MvxAppStart<ShellViewModel>, so index 0 is ShellViewModel; if the setup was
                    // declared with MainViewModel, the two differ and startup throws.
                    var receivedMainViewModelType = mvxAppStartType.GetGenericArguments()[0];
                    if (mainViewModelType != receivedMainViewModelType)
                    {
                        throw new InvalidOperationException(
                            $"Main window view model type mismatch. Expected {mainViewModelType}, but got {receivedMainViewModelType}.\r\n"
                            + $"Make sure that you used the same type both in the MvxApplication.RegisterAppStart<T> and in MvxAppWithMainWindowSetup");
                    }
                }
                else
                {
                    // Other generic app-start types cannot be inspected, so only an informational
                    // message is written, and only if a logger is available.
                    var log = MvxLogHost.GetLog<MvxWpfAppWithMainWindowSetup<TMvxApplication, TMainWindowViewModel>>();
                    log?.LogInformation("Custom IMvxAppStart implementation was used. Unable to check for main view model type mismatch\r\n"
                        + "Manually check that you used the same type both in the MvxApplication.RegisterAppStart<T> and in MvxAppWithMainWindowSetup");
                }
            }
            else
            {
                // Reached by any non-generic app start, including a class that derives from
                // MvxAppStart<T> without generic parameters of its own; startup continues after
                // the log.
                var log = MvxLogHost.GetLog<MvxWpfAppWithMainWindowSetup<TMvxApplication, TMainWindowViewModel>>();
                log?.LogInformation("Non-generic MvxAppStart was used. Unable to check for main view model type mismatch.\r\n"
                    + "Manually check that you used the same type both in the MvxApplication.RegisterAppStart<T> and in MvxAppWithMainWindowSetup");
            }
        }
    }

    /// <summary>
    /// Reuses the application's main window as the view for the main view model type and leaves
    /// every other type to the base container.
    /// </summary>
    public class MyMvxWpfViewsContainer : MvxWpfViewsContainer
    {
        private readonly Type mainViewModelType;

        public MyMvxWpfViewsContainer(Type mainViewModelType)
        {
            this.mainViewModelType = mainViewModelType;
        }

        public override FrameworkElement CreateView(MvxViewModelRequest request)
        {
            if (request.ViewModelType != mainViewModelType)
                return base.CreateView(request);

            var mainWindow = Application.Current.MainWindow;
            // The pattern test also fails on null, so a missing main window lands here.
            if (!(mainWindow is IMvxWindow))
                throw new MvxException("Main window is null or not implement IMvxWindow");

            // Needed separately because the view model is set through IMvxWpfView.
            if (!(mainWindow is IMvxWpfView view))
                throw new MvxException("Main window does not implement IMvxWpfView, can't set ViewModel");

            // An instance request already carries its view model; otherwise the loader creates one
            // with no parameter values and no saved state.
            if (request is MvxViewModelInstanceRequest instanceRequest)
            {
                view.ViewModel = instanceRequest.ViewModelInstance;
            }
            else
            {
                var loader = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
                view.ViewModel = loader.LoadViewModel(request, null, null);
            }
            // The view model is set before returning, so the presenter receives a window that is
            // already bound.
            return mainWindow;
        }
    }

    public class MyMvxWpfViewPresenter : MvxWpfViewPresenter
    {
        private readonly FrameworkElement root;
        private readonly Type mainViewModelType;

        public MyMvxWpfViewPresenter(ContentControl root, Type mainViewModelType) : base(root)
        {
            // Kept for the reference comparison in ShowWindow.
            this.root = root;
            this.mainViewModelType = mainViewModelType;
        }

        protected override Task<bool> ShowWindow(FrameworkElement element, MvxWindowPresentationAttribute? attribute, MvxViewModelRequest request)
        {
            if (request.ViewModelType == mainViewModelType)
            {
                // Only the root itself takes this shortcut; any other element, even for the main
                // view model, goes through normal presentation.
                if (ReferenceEquals(element, root))
                {
                    var window = (Window)element;
                    // The cast assumes the root is a Window. Its current content is pushed onto
                    // the stack the base presenter keeps for that window, which must already have
                    // an entry for it, and true reports the request as shown without opening
                    // anything.
                    FrameworkElementsDictionary[window].Push((FrameworkElement)window.Content);
                    return Task.FromResult(true);
                }
            }

            // Every other element is offered an owner before the base presentation runs.
            AssignWindowOwner(element);

            return base.ShowWindow(element, attribute, request);
        }

        private static void AssignWindowOwner(FrameworkElement element)
        {
            if (element is not Window newWindow)
            {
                // Non-window elements get no owner; only a debug message is written.
                MvxLogHost.Default?.LogDebug("Show non-window element {ElementType} with a window presentation. Skipping owner assignment", element.GetType().Name);
                return;
            }

            var ownerWindow = GetDeepestActiveOwnerWindow();

            // Skipped when there is no main window, or when the new window is itself the deepest
            // active window, since a window cannot own itself.
            if (ownerWindow is not null && ownerWindow != newWindow)
            {
                try
                {
                    newWindow.Owner = ownerWindow;
                }
                catch (Exception)
                {
                    // newWindow will itself become ownerWindow's Owner.
                    // Wpf can't accommodate the Circular Owner relationship.
                    // This means that an owner window is trying to open a new child window.
                    // Consider changing to another overload of MvxWindowPresentationAttribute for the new window presentation.
                }
            }
        }

        /// <summary>
        /// Starts at the main window and walks down the ownership chain, at each level taking the
        /// first owned window that is both visible and active, and stops at the first level with
        /// none. Example: main owns A (visible, active) and A owns B (hidden), so the result is A.
        /// Null only when there is no application or main window.
        /// </summary>
        private static Window? GetDeepestActiveOwnerWindow()
        {
            var topWindow = Application.Current?.MainWindow;
            if (topWindow is null)
                return null;

            while (true)
            {
                var activeOwnedWindow = topWindow.OwnedWindows.OfType<Window>()
                    .Where(w => w.IsVisible)
                    .FirstOrDefault(w => w.IsActive);

                if (activeOwnedWindow is null)
                    return topWindow;

                topWindow = activeOwnedWindow;
            }
        }
    }

    public static class WindowExtensions
    {
        public static void AttachDelayedCloseHelper(this MvxWindow wnd)
        {
            // The helper is not stored; the Closing subscription keeps it reachable for as long as
            // the handler stays attached.
            new MvxWindowAsyncCleanupHelper(wnd);
        }

        /// <summary>
        /// Per-window state that lets the view model refuse a close, then disposes the view model
        /// after the Closing call has returned, then closes the window for real.
        /// </summary>
        private class MvxWindowAsyncCleanupHelper
        {
            private readonly MvxWindow window;
            /// <summary>
            /// Only moves forward: NotRunning to InProgress to Completed, or straight to Completed
            /// when there is no view model.
            /// </summary>
            private CleanupStage cleanupStage = CleanupStage.NotRunning;

            // Debounce concurrent Closing calls while a user confirmation dialog is visible.
            private bool closeDecisionInProgress;

            public MvxWindowAsyncCleanupHelper(MvxWindow window)
            {
                this.window = window;
                window.Closing += WindowOnClosing;
            }

            /// <summary>
            /// WPF reads e.Cancel only while the handler runs synchronously, so every cancel here
            /// is set before the first await.
            /// </summary>
            private async void WindowOnClosing(object? sender, System.ComponentModel.CancelEventArgs e)
            {
                // If cleanup is already running (user pressed X twice during async disposal),
                // just suppress the second attempt. Do NOT re-enter cleanup.
                if (cleanupStage == CleanupStage.InProgress)
                {
                    e.Cancel = true;
                    return;
                }

                // Cleanup already done; let the close proceed naturally.
                if (cleanupStage == CleanupStage.Completed)
                {
                    // After this, later Closing events are no longer intercepted and the window no
                    // longer references this helper.
                    window.Closing -= WindowOnClosing;
                    return;
                }

                // Prevent a second concurrent Closing call while a confirmation dialog is open.
                if (closeDecisionInProgress)
                {
                    e.Cancel = true;
                    return;
                }

                var vm = FindTopMostViewModel(window);
                if (vm != null)
                {
                    // Set around CanClose because a confirmation dialog may be open during that
                    // call and a second Closing can arrive; finally clears the flag even if
                    // CanClose throws.
                    closeDecisionInProgress = true;
                    bool canProceed;
                    try
                    {
                        // A view model without ICanClose always allows the close.
                        canProceed = vm is not ICanClose canClose || canClose.CanClose();
                    }
                    finally
                    {
                        closeDecisionInProgress = false;
                    }

                    if (!canProceed)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // From here on, further Closing calls are cancelled until disposal finishes.
                    cleanupStage = CleanupStage.InProgress;

                    // Hide first so the user returns to the main app immediately.
                    window.Hide();

                    // This close is cancelled before the first await; the real close comes later
                    // through Close in finally.
                    e.Cancel = true;
                    try
                    {
                        // Allow the original Closing event to complete before starting async disposal.
                        await Task.Yield();

                        // A view model implementing both interfaces gets DisposeAsync and then
                        // Dispose.
                        if (vm is IAsyncDisposable asyncDisposable)
                        {
                            await asyncDisposable.DisposeAsync();
                        }
                        if (vm is IDisposable disposable)
                        {
                            disposable.Dispose();
                        }
                    }
                    catch
                    {
                        // Non-fatal – the app is still functional.
                    }
                    finally
                    {
                        // Completed is set before Close even when disposal threw, so the window
                        // still closes.
                        cleanupStage = CleanupStage.Completed;
                        window.Close(); // second Closing → passes through the Completed guard above
                    }
                }
                else
                {
                    // Nothing to refuse the close or to dispose, so this close goes ahead
                    // uncancelled, and any later Closing only detaches the handler.
                    cleanupStage = CleanupStage.Completed;
                }
            }

            private enum CleanupStage
            {
                /// <summary>The cleanup has not started yet.</summary>
                NotRunning,
                /// <summary>The cleanup is in progress. Any second close attempt should be suppressed.</summary>
                InProgress,
                /// <summary>The cleanup is completed, and the window should be closed naturally.</summary>
                Completed,
            }

            /// <summary>
            /// Tries the window's own ViewModel first, then the DataContext of the content when
            /// that content is an MvvmCross view; null when neither yields a view model.
            /// </summary>
            private static IMvxViewModel? FindTopMostViewModel(MvxWindow window)
            {
                if (window.ViewModel != null)
                    return window.ViewModel;
                if (window.Content is IMvxView v && v.DataContext is IMvxViewModel vm)
                    return vm;
                return null;
            }
        }
    }
}
