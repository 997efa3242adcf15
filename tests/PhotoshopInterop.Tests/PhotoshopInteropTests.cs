using System.Drawing;
using Autofac;
using Photoshop;
using PhotoshopInterop;
using PhotoshopInterop.Windows;
using Xunit;

namespace PhotoshopInterop.Tests;

public class PhotoshopInteropTests
{
    private static IContainer Build() => new ContainerBuilder().UseWindowsPhotoshopInterop().Build();

    [Fact]
    public void WithoutComActivationTheStandInIsRegisteredAndReachedThroughPS()
    {
        using var container = Build();

        Assert.IsType<PhotoshopFactoryStandIn>(container.Resolve<IPhotoshopFactory>());
        Assert.Same(container.Resolve<IPhotoshopFactory>(), PS.Factory);
        Assert.True(PS.AllInstancesCanBeCreated());
    }

    [Fact]
    public void ADocumentSavedOpensBackWithItsLayersExportedToPng()
    {
        using var container = Build();
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        var psd = Path.Combine(dir, "template.psd");
        PsAppStore.BorrowApplication(shouldStartNewInstanceIfNotStarted: true, application =>
        {
            var document = application.Documents.Add(4, 3);
            Fill(document, 255, 0, 0);
            document.ArtLayers.Cast<ArtLayer>().Single().Name = "photo";
            var set = document.LayerSets.Add();
            set.Name = "frame";
            set.ArtLayers.Add().Opacity = 50;
            Fill(document, 0, 0, 255);
            document.SaveAs(psd);
            document.Close();
        });

        PsAppStore.BorrowApplication(shouldStartNewInstanceIfNotStarted: false, application =>
        {
            var document = application.Open(psd);
            Assert.Same(document, application.ActiveDocument);
            Assert.Equal(psd, document.FullName);
            var set = document.LayerSets.Cast<LayerSet>().Single();
            Assert.Equal("frame", set.Name);
            Assert.Equal(50, set.ArtLayers.Cast<ArtLayer>().Single().Opacity);

            document.SaveAs(Path.Combine(dir, "all.png"), PS.Factory.CreatePNGSaveOptions(), true);
            set.Visible = false;
            document.SaveAs(Path.Combine(dir, "photo.png"), PS.Factory.CreatePNGSaveOptions(), true);
            Assert.Equal(psd, document.FullName);
        });

        using var all = new Bitmap(Path.Combine(dir, "all.png"));
        using var photo = new Bitmap(Path.Combine(dir, "photo.png"));
        Assert.Equal(Color.FromArgb(255, 255, 0, 0), photo.GetPixel(3, 2));
        var blended = all.GetPixel(3, 2);
        Assert.InRange(blended.R, 120, 135);
        Assert.InRange(blended.B, 120, 135);
    }

    private static void Fill(Document document, double red, double green, double blue)
    {
        var color = PS.Factory.CreateSolidColor()!;
        color.RGB = new RGBColor { Red = red, Green = green, Blue = blue };
        document.Selection.SelectAll();
        document.Selection.Fill(color);
    }
}
