// Stand-in for PhotoshopFactoryWin where COM activation does not exist: hands out the Photoshop stand-in.
// Compiled into PhotoshopInterop (it implements PhotoshopInterop's IPhotoshopFactory).
namespace PhotoshopInterop;

public class PhotoshopFactoryStandIn : IPhotoshopFactory
{
    // One host program per factory, as COM hands out the one running Photoshop.
    private readonly Photoshop.Application application = new();

    public bool AllInstancesCanBeCreated() => this.CreateApplication() != null;

    public Photoshop.Application? CreateApplication() => this.application;
}
