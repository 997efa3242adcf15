/*
 * Builds an Autofac container with UseWindowsPhotoshopInterop, then checks that
 * PhotoshopFactoryStandIn is registered as IPhotoshopFactory, that PS.Factory is that resolved
 * instance, and that PS.AllInstancesCanBeCreated returns true.
 */
using Autofac;
using PhotoshopInterop;
using PhotoshopInterop.Windows;
using Xunit;

namespace PhotoshopInterop.Tests;

public class PhotoshopInteropTests
{
    [Fact]
    public void WithoutComActivationTheStandInIsRegisteredAndReachedThroughPS()
    {
        using var container = new ContainerBuilder().UseWindowsPhotoshopInterop().Build();

        Assert.IsType<PhotoshopFactoryStandIn>(container.Resolve<IPhotoshopFactory>());
        Assert.Same(container.Resolve<IPhotoshopFactory>(), PS.Factory);
        Assert.True(PS.AllInstancesCanBeCreated());
    }
}
