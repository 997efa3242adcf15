using Autofac;
using IOLib;
using PhotoTestTool2.Core;
using SystemDialogs;

namespace PhotoTestTool2;

/// <summary>The program's registrations, called by Program.Main.</summary>
public static class ContainerBuilderExtensions
{
    /// <summary>The core services: resource files resolved against the program's folder (also for FileResourcesPathResolver).</summary>
    public static ContainerBuilder UseCore(this ContainerBuilder builder)
    {
        builder.RegisterType<WinResolver>().As<IFileResourcesPathResolver>().SingleInstance();
        builder.RegisterBuildCallback(scope => FileResourcesPathResolver.Resolver = scope.Resolve<IFileResourcesPathResolver>());
        return builder;
    }

    /// <summary>The WinForms implementations of the dialog services, owned by the active window.</summary>
    public static ContainerBuilder UseWindowsServices(this ContainerBuilder builder)
    {
        builder.Register(_ => new UserInteractionProviderWinForms(Form.ActiveForm))
            .As<IUserInteractionProvider>().As<IMessageBoxProvider>().As<IFileSelectionService>().As<IShowInExplorer>();
        return builder;
    }
}
