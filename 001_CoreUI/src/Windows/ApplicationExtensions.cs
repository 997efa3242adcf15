namespace CoreUI.Windows;

public static class ApplicationExtensions
{
    /// <summary>Ends the program from anywhere in the UI, also from a form's Load: every window closes and Application.Run returns.</summary>
    public static void Exit()
    {
        Application.Exit();
    }
}
