using System.ComponentModel;

namespace PhotoTestTool2.CustomUI;

/// <summary>A site for a PropertyGrid: its type editors ask it for the services registered in <see cref="serviceProvider"/>.</summary>
public abstract class CustomSiteBase : ISite
{
    protected readonly ServiceProvider serviceProvider = new();

    protected CustomSiteBase(IComponent component, string name)
    {
        Component = component;
        Name = name;
    }

    public IComponent Component { get; }
    public IContainer? Container => null;
    public bool DesignMode => false;
    public string? Name { get; set; }

    public object? GetService(Type serviceType) => serviceProvider.GetService(serviceType);
}

/// <summary>Services by type, falling back to another provider for the rest.</summary>
public class ServiceProvider(IServiceProvider? fallback = null) : IServiceProvider
{
    private readonly Dictionary<Type, object> services = [];

    public ServiceProvider AddService(Type serviceType, object service)
    {
        services[serviceType] = service;
        return this;
    }

    public object? GetService(Type serviceType) =>
        services.TryGetValue(serviceType, out var service) ? service : fallback?.GetService(serviceType);
}
