using Autofac;

using PhotoTestTool2.GoogleAnalytics;

namespace PhotoTestTool2;

internal static class Program
{
    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        // GA reads the screen through this provider from its first use on; GAWinForms reports UI-thread exceptions.
        PlatformInfoProvider.CustomScreenInfoProvider = new CoreUI.GoogleAnalytics.WinFormsScreenInfoProvider();
        CoreUI.GoogleAnalytics.GAWinForms.Init();

        // Регистрируемся
        var builder = new ContainerBuilder()
            .UseWindowsPhotoshopInterop()
            .UseCore()
            .UseWindowsServices();

        // The lambda captures args, so the main form gets the command-line arguments.
        builder.Register(x => new frmMain(args))
             .AsSelf();

        // собираем контейнер
        var container = builder.Build();

        GA.ProgramEvent.Send("main");

        Startup.CheckSettings();
        Startup.UpgradeSettings();

        // These calls must come before any window exists; frmMain is resolved only after them.
        Application.SetHighDpiMode(HighDpiMode.PerMonitorV2);
        Application.EnableVisualStyles();
        Application.SetDefaultFont(new Font(new FontFamily("Microsoft Sans Serif"), 8));
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(container.Resolve<frmMain>());

        GA.ProgramEvent.Send("exit");
        // Bounded wait so the exit event has time to send before the process ends.
        GA.FlushAndWait(3000);
    }
}
