using System;
using System.Collections.Generic;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// A service provider whose services are added at run time; a service it does not hold is asked
    /// of the provider it wraps.
    /// </summary>
    public class RuntimeServiceProviderWin : IServiceProvider
    {
        private readonly IServiceProvider anotherService;
        private readonly Dictionary<Type, object> services = new();

        public RuntimeServiceProviderWin(IServiceProvider anotherService)
        {
            this.anotherService = anotherService;
        }

        public RuntimeServiceProviderWin AddService(Type serviceType, object service)
        {
            services[serviceType] = service;
            return this;
        }

        public object GetService(Type serviceType)
        {
            return services.TryGetValue(serviceType, out var service) ? service : anotherService?.GetService(serviceType);
        }
    }
}
