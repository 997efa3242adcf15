// Stand-in for MvvmCross.Logging.MvxLogHost: loggers come from the ILoggerFactory registered in the IoC
// provider, or are null when none is registered.
using Microsoft.Extensions.Logging;

namespace MvvmCross.Logging
{
    public static class MvxLogHost
    {
        private static ILoggerFactory? Factory
            => Mvx.IoCProvider is { } ioc && ioc.TryResolve<ILoggerFactory>(out var factory) ? factory : null;

        public static ILogger? Default => Factory?.CreateLogger("Default");

        public static ILogger<T>? GetLog<T>() => Factory?.CreateLogger<T>();
    }
}
