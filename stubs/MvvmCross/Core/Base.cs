// Stand-in for MvvmCross.Base: the data-consumer interface, DisposeIfDisposable, and the main-thread
// dispatcher, which here runs the action on the caller's thread.
namespace MvvmCross.Base
{
    public interface IMvxDataConsumer
    {
        object? DataContext { get; set; }
    }

    public static class MvxCoreExtensions
    {
        public static void DisposeIfDisposable(this object? thing)
        {
            (thing as IDisposable)?.Dispose();
        }
    }

    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
    }

    /// <summary>Runs each action at once on the calling thread.</summary>
    public class MvxMainThreadAsyncDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            try
            {
                action();
            }
            catch (Exception) when (maskExceptions)
            {
                // Masked exceptions are dropped, as the caller asked.
            }
            return Task.CompletedTask;
        }
    }
}

namespace MvvmCross.Commands
{
    /// <summary>MvvmCross's command interface; the suite imports the namespace only.</summary>
    public interface IMvxCommand : System.Windows.Input.ICommand
    {
    }
}
