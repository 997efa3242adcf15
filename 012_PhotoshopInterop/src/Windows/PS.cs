namespace PhotoshopInterop.Windows;

// The program's Photoshop factory for code outside the container (set by UseWindowsPhotoshopInterop).
public static class PS
{
    public static IPhotoshopFactory Factory { get; internal set; } = null!;

    // Whether every Photoshop object the program uses can be created.
    public static bool AllInstancesCanBeCreated() => Factory.AllInstancesCanBeCreated();
}
