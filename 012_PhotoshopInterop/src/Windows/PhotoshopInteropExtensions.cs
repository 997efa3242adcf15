using System.Runtime.InteropServices;
using Autofac;

namespace PhotoshopInterop.Windows;

public static class PhotoshopInteropExtensions
{
    // Photoshop through COM where COM activation exists (Windows); elsewhere the Photoshop stand-in.
    // PS and PsAppStore reach the registered factory once the container is built.
    public static ContainerBuilder UseWindowsPhotoshopInterop(this ContainerBuilder builder)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            builder.UsePhotoshopComInterop();
        }
        else
        {
            builder.RegisterType<PhotoshopFactoryStandIn>().As<IPhotoshopFactory>().SingleInstance();
        }

        builder.RegisterBuildCallback(scope => PS.Factory = scope.Resolve<IPhotoshopFactory>());
        return builder;
    }
}
