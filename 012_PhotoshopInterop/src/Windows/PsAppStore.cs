namespace PhotoshopInterop.Windows;

// Keeps the one Photoshop application the program talks to and lends it out, one borrower at a time.
public static class PsAppStore
{
    private static readonly object sync = new();
    private static Photoshop.Application? application;

    // Gives the application to action, creating it first (which may start Photoshop) if none is held and
    // shouldStartNewInstanceIfNotStarted allows it.
    public static void BorrowApplication(bool shouldStartNewInstanceIfNotStarted, Action<Photoshop.Application> action)
    {
        lock (sync)
        {
            if (application == null)
            {
                if (!shouldStartNewInstanceIfNotStarted)
                {
                    throw new InvalidOperationException("Photoshop is not started.");
                }

                application = PS.Factory.CreateApplication() ?? throw new InvalidOperationException("Photoshop could not be started.");
            }

            action(application);
        }
    }
}
