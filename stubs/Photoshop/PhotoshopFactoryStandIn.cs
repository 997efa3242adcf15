// Stand-in for PhotoshopFactoryWin where COM activation does not exist: creates the Photoshop stand-in's
// objects. Compiled into PhotoshopInterop (it implements PhotoshopInterop's IPhotoshopFactory).
namespace PhotoshopInterop;

public class PhotoshopFactoryStandIn : IPhotoshopFactory
{
    // One host program per factory, as COM hands out the one running Photoshop.
    private readonly Photoshop.Application application = new();

    public bool AllInstancesCanBeCreated() => this.CreateApplication() != null && this.CreateActionList() != null
        && this.CreateActionReference() != null && this.CreateActionDescriptor() != null && this.CreateRGBColor() != null
        && this.CreateBMPSaveOptions() != null && this.CreatePNGSaveOptions() != null && this.CreateSolidColor() != null;

    // The stand-in's objects are not made for use from several threads.
    public bool IsConcurrentReadsSupported => false;

    public Photoshop.Application? CreateApplication() => this.application;
    public Photoshop.Application? RecreateApplication() => this.CreateApplication();
    public bool TeardownApplication(Photoshop.Application application) => false;

    public Photoshop.ActionList? CreateActionList() => new();
    public Photoshop.ActionReference? CreateActionReference() => new();
    public Photoshop.ActionDescriptor? CreateActionDescriptor() => new();
    public Photoshop.RGBColor? CreateRGBColor() => new();
    public Photoshop.BMPSaveOptions? CreateBMPSaveOptions() => new();
    public Photoshop.PNGSaveOptions? CreatePNGSaveOptions() => new();
    public Photoshop.SolidColor? CreateSolidColor() => new();
}
