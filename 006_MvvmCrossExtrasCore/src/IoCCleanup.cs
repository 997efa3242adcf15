/*
 * Adds an IoC provider extension that disposes the registered network trace listener, when one can
 * be resolved.
 */
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Base;

namespace MvvmCrossExtras.Core;
public static class IoCCleanup
{
    public static void ExtrasCoreCleanup(this IMvxIoCProvider services)
    {
        if (services.TryResolve<NetworkTraceListener>(out NetworkTraceListener? networkTraceListener))
            networkTraceListener.DisposeIfDisposable();
    }
}
