namespace PhotoshopInterop;

// Creates the Photoshop application the program works with: PhotoshopFactoryWin through COM, the stand-in's
// factory where COM activation does not exist.
public interface IPhotoshopFactory
{
    bool AllInstancesCanBeCreated();

    Photoshop.Application? CreateApplication();
}
