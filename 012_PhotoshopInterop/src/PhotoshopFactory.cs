namespace PhotoshopInterop;

// Creates the Photoshop objects the program works with: PhotoshopFactoryWin through COM, the stand-in's
// factory where COM activation does not exist.
public interface IPhotoshopFactory
{
    bool AllInstancesCanBeCreated();

    bool IsConcurrentReadsSupported { get; }

    Photoshop.Application? CreateApplication();
    Photoshop.Application? RecreateApplication();
    bool TeardownApplication(Photoshop.Application application);

    Photoshop.ActionList? CreateActionList();
    Photoshop.ActionReference? CreateActionReference();
    Photoshop.ActionDescriptor? CreateActionDescriptor();
    Photoshop.RGBColor? CreateRGBColor();
    Photoshop.BMPSaveOptions? CreateBMPSaveOptions();
    Photoshop.PNGSaveOptions? CreatePNGSaveOptions();
    Photoshop.SolidColor? CreateSolidColor();
}
