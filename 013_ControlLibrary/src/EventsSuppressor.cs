namespace ControlLibrary;

/// <summary>
/// Holds events back while a guard from CreateGuard is alive: use with using. Guards nest, and
/// events are enabled again when the last one is disposed.
/// </summary>
public class EventsSuppressor
{
    private int guards;

    public bool EventsEnabled => this.guards == 0;

    public IDisposable CreateGuard()
    {
        this.guards++;
        return new Guard(this);
    }

    private sealed class Guard(EventsSuppressor owner) : IDisposable
    {
        private EventsSuppressor owner = owner;

        public void Dispose()
        {
            // A second Dispose of the same guard does nothing.
            if (this.owner != null)
            {
                this.owner.guards--;
                this.owner = null;
            }
        }
    }
}
