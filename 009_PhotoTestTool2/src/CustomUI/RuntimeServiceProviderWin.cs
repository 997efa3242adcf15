using System;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// A service provider whose services are added at run time; a service it does not hold is asked
    /// of the provider it wraps.
    /// </summary>
    public class RuntimeServiceProviderWin(IServiceProvider anotherService) : ServiceProvider(anotherService);
}
