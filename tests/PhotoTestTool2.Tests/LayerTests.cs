using System.ComponentModel;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;
using PhotoTestTool2;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.CustomUI.GradientColorEditorHelper;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Project;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.TemplateExport;
using SpriteLib;
using SystemDialogs.Tests;
using static FilterEditorTests;

// PSD parsing and the layer and frame commands as frmMain joins them, on documents of the Photoshop stand-in: a saved
// project over a small vertical document, its layers inserted as the Insert menu inserts them.
[Collection("Photoshop")]
public class LayerTests
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly Photoshop.Application photoshop;
    private readonly Answers ui = new();

    public LayerTests() => photoshop = ProjectTests.StartPhotoshop(folder);

    [Fact]
    public void Inserts_ThenReparse_InTheMainWindow_ListTheNamedLayersByKind_WithThumbnails()
    {
        var (listed, thumbnails) = InMainWindow(form =>
        {
            Invoke(form, "btnReload_Click", form, EventArgs.Empty);
            var items = Field<ListView>(form, "lstLayers").Items.Cast<ListViewItem>();
            return (items.Select(x => (x.Text, x.Tag!.GetType().Name)).ToList(), Field<ImageList>(form, "imgListLayers").Images.Count);
        });

        Assert.Equal([("SQ 1", "TemplateUserImageInfo"), ("Logo", "TemplateLayerInfo"), ("Sticker hat", "TemplateSpriteInfo")], listed);
        Assert.Equal(3, thumbnails);
    }

    [Fact]
    public void ReparsingOneLayer_ReplacesIt_WithWhatTheDocumentHasNow_AndKeepsItsSettings()
    {
        using var tool = ParsedTool();
        var (region, sprite) = (Layer<TemplateUserImageInfo>(tool), Layer<TemplateSpriteInfo>(tool));
        region.ImageIndex = 1;
        region.MethodsList.Add(new SQMethodRasterization { UserImage = region, Sprite = sprite });
        var document = photoshop.ActiveDocument;
        document.ActiveLayer = FindLayer(region);
        document.Selection.Select(new object[] { new object[] { 0.0, 0.0 }, new object[] { 300.0, 400.0 } });
        document.Selection.Fill(new Photoshop.SolidColor());

        var result = tool.ParsePSD(false, true, false, region, 0);

        var reparsed = Assert.IsType<TemplateUserImageInfo>(result.ReparsedLayersInfo[0].reparsedLayerInfo);
        Assert.NotSame(region, reparsed);
        Assert.Same(reparsed, Layer<TemplateUserImageInfo>(tool));
        Assert.Equal((new Rectangle(0, 0, 300, 400), (byte)1), (reparsed.Bounds, reparsed.ImageIndex));
        Assert.Same(sprite, Assert.IsType<SQMethodRasterization>(Assert.Single(reparsed.MethodsList)).Sprite);
    }

    [Fact]
    public void APropertyGridChange_SurvivesAReparse_AndSaveAndReopening_WithItsMethods()
    {
        var template = InMainWindow(form =>
        {
            form.Tool.ParsePSD(true, true, false, null!, 0);
            var region = Layer<TemplateUserImageInfo>(form.Tool);
            region.MethodsList.Add(new SQMethodRasterization { UserImage = region, Sprite = Layer<TemplateSpriteInfo>(form.Tool) });
            region.ImageIndex = 2;
            var grid = Field<PropertyGrid>(form, "gridLayerProps");
            grid.SelectedObject = region;
            Invoke(form, "gridLayerProps_PropertyValueChanged", grid, new PropertyValueChangedEventArgs(new Item(TypeDescriptor.GetProperties(region)["ImageIndex"]!), (byte)0));
            form.Tool.ParsePSD(true, true, false, null!, 0);
            form.Tool.SaveProject(SaveMode.Save);
            return form.Tool.Template;
        });

        var reopened = Ptt2Project.Load(Path.Combine(folder, "p.pttp2")).Template.GetLayers(0, TemplateOrientation.Vertical);
        foreach (var layers in new[] { template!.GetLayers(0, TemplateOrientation.Vertical), reopened })
        {
            var region = layers.OfType<TemplateUserImageInfo>().Single();
            Assert.Equal(2, region.ImageIndex);
            Assert.Same(layers.OfType<TemplateSpriteInfo>().Single(), Assert.IsType<SQMethodRasterization>(Assert.Single(region.MethodsList)).Sprite);
        }
    }

    [Fact]
    public void SelectInPhotoshop_MakesTheLayerActive()
    {
        using var tool = ParsedTool();
        var graphic = Layer<TemplateLayerInfo>(tool);

        Assert.True(tool.SelectLayerInPhotoshop(graphic));

        Assert.Equal((int)graphic.LayerPersistentId!, ((Photoshop.Layer)photoshop.ActiveDocument.ActiveLayer).id);
    }

    [Fact]
    public void DistortionMode_AddsADisplacementMapTheReparseKeeps_AndTheActiveLayersCommandRemovesIt()
    {
        using var tool = ParsedTool();
        tool.EditDisplacementMap(Layer<TemplateUserImageInfo>(tool));
        tool.ParsePSD(true, true, false, null!, 0);
        var region = Layer<TemplateUserImageInfo>(tool);
        Assert.Equal("SQ 1 DM", region.DisplacementMap?.Name);
        Assert.NotNull(FindLayer(region.DisplacementMap!));

        tool.SelectLayerInPhotoshop(region);
        tool.EditActiveLayerDisplacementMap();

        Assert.Null(region.DisplacementMap);
        Assert.DoesNotContain(Names(), x => x.EndsWith("DM"));
    }

    [Fact]
    public void FixedRatio_IsTurnedOn_AndKeptByTheReparse()
    {
        using var tool = ParsedTool();

        tool.ToggleFixedRatioMode(Layer<TemplateUserImageInfo>(tool));
        tool.ParsePSD(true, true, false, null!, 0);

        Assert.Equal(UserImage.UserImageType.Frame | UserImage.UserImageType.FIXED_RATIO, Layer<TemplateUserImageInfo>(tool).UserImageType);
    }

    [Fact]
    public void Convert_RenamesTheLayerWithTheKindsPrefix_WhichTheReparseReads()
    {
        using var tool = ParsedTool();

        tool.ConvertUserImageType(Layer<TemplateUserImageInfo>(tool), UserImage.UserImageType.FigureCropped);
        tool.ParsePSD(true, true, false, null!, 0);

        Assert.Contains("FSQR 1", Names());
        Assert.Equal(("FSQR 1", UserImage.UserImageType.FigureCropped), (Layer<TemplateUserImageInfo>(tool).Name, Layer<TemplateUserImageInfo>(tool).UserImageType));
    }

    [Fact]
    public void ConvertingALayerGoneFromTheDocument_IsRefused()
    {
        using var tool = ParsedTool();
        var region = Layer<TemplateUserImageInfo>(tool);
        FindLayer(region)!.Delete();

        Assert.Throws<UserImageConverterException>(() => tool.ConvertUserImageType(region, UserImage.UserImageType.Face));
    }

    [Fact]
    public void DuplicateAndTween_InTheMainWindow_AddFrames_AndSwitchingFramesKeepsTheSelectedLayer()
    {
        var (afterDuplicate, kept, afterTween) = InMainWindow(form =>
        {
            Invoke(form, "btnReload_Click", form, EventArgs.Empty);
            Invoke(form, "dupCurrentFrameToolStripMenuItem_Click", form, EventArgs.Empty);
            var count = form.Tool.Template!.FramesCount;
            var list = Field<ListView>(form, "lstLayers");
            list.Items.Cast<ListViewItem>().First(x => x.Tag is TemplateSpriteInfo).Selected = true;
            Field<NumericUpDown>(form, "currentFrameNumber").Value = 2;
            var selected = form.GetSelectedTemplateLayer();
            var sameInFrame2 = selected == form.Tool.Template.GetLayers(1, TemplateOrientation.Vertical).OfType<TemplateSpriteInfo>().Single();
            Field<NumericUpDown>(form, "currentFrameNumber").Value = 1;
            Invoke(form, "tweenToolStripMenuItem_Click", form, EventArgs.Empty);
            Invoke(form, "btnReload_Click", form, EventArgs.Empty);
            return (count, sameInFrame2, form.Tool.Template!.FramesCount);
        }, animated: true);

        Assert.Equal((2, true, 7), (afterDuplicate, kept, afterTween));
    }

    [Fact]
    public void SelectingARegion_PreviewsItsImageWithItsOutlineAndFacePoints()
    {
        var preview = InMainWindow(form =>
        {
            Invoke(form, "btnReload_Click", form, EventArgs.Empty);
            var region = Layer<TemplateUserImageInfo>(form.Tool);
            region.MethodsList.Add(new SQMethodFaceInsertion { UserImage = region, PositionParams = { Position = [new PositionPoint { facePoint = FacePoint.NoseTip, weight = 1 }] } });
            Field<ListView>(form, "lstLayers").Items.Cast<ListViewItem>().First(x => x.Tag == region).Selected = true;
            return new Bitmap((Image)Field<PictureResultPlot>(form, "pictureResult").Source!);
        });

        // The region (240 x 320) with a dashed outline on its edges and the nose tip at its place on the model face.
        Assert.Equal((240, 320), (preview.Width, preview.Height));
        Assert.Contains(Enumerable.Range(0, 320).Select(y => preview.GetPixel(0, y)), x => x.R > 200 && x.G < 120 && x.B < 60);
        Assert.Equal(FacePointsColorProvider.ColorByFacePointType(FacePoint.NoseTip).ToArgb(), preview.GetPixel(120, (int)(0.58 * 320)).ToArgb());
    }

    [Theory]
    [InlineData(false, 100, 50, GradientSupport.Full)]
    [InlineData(false, 100, 30, GradientSupport.Partial)]
    [InlineData(false, 40, 50, GradientSupport.Partial)]
    [InlineData(true, 100, 50, GradientSupport.Unsupported)]
    public void AGradientMapOfTheActiveDocument_IsAPresetAsFarAsTheMethodReproducesIt(bool noise, double opacity, double midpoint, GradientSupport support)
    {
        var gradient = new SQMethodGradientMap { ColorPoints = [new(Color.White, 0)] };
        GradientMap? map = null;
        var offered = false;
        PreviewState? preview = null;

        var result = Ui.Run(() => ThreadContext.Run(() =>
        {
            using var form = ProjectTests.MainWindow();
            photoshop.Open(GradientDocument(noise, opacity, midpoint));
            Invoke(form, "btnReload_Click", form, EventArgs.Empty);
            map = Assert.Single(form.Tool.GetGradientMapItems(TemplateOrientation.Vertical, 0));
            var edited = new PropertyEditorRunner(gradient, nameof(gradient.ColorPoints), Field<PropertyGrid>(form, "gridLayerProps").Site, form).Run();
            form.Close();
            return edited;
        }), dialog =>
        {
            if (dialog is not GradientColorEditorForm)
            {
                // "PSD reread", then on closing "Save the changes?" of the temporary project: OK, and No.
                (Ui.All(dialog).OfType<Button>().FirstOrDefault(x => x.DialogResult == DialogResult.No) ?? (Button)dialog.AcceptButton).PerformClick();
                return;
            }
            var presets = Field<ComboBox>(dialog, "psdGradientMaps");
            preview = ((GradientMapComboBox.GradientMapComboBoxItem)presets.Items[0]).State;
            if (preview == PreviewState.Generating)
                return;
            offered = presets.Enabled;
            dialog.BeginInvoke(() => presets.SelectedIndex = 0);
            Click(dialog, "okButton");
        });

        Assert.True(offered);
        Assert.Equal(support == GradientSupport.Unsupported ? PreviewState.NotApplicable : PreviewState.Available, preview);
        Assert.Equal(support, map!.IsFullSupportedGradient().Item1);
        Assert.Equal(support == GradientSupport.Unsupported ? [Color.White.ToArgb()] : [Color.Red.ToArgb(), Color.Blue.ToArgb()],
            ((List<SQMethodGradientMap.ColorPoint>)result!).Select(x => x.Color.ToArgb()));
    }

    [Theory]
    [InlineData("FSQR 1", TemplateLayerType.UserImageLayer, UserImage.UserImageType.FigureCropped)]
    [InlineData("fsq", TemplateLayerType.UserImageLayer, UserImage.UserImageType.FigureUncropped)]
    [InlineData("SQ (put the template here)", TemplateLayerType.UserImageLayer, UserImage.UserImageType.Frame)]
    [InlineData("Face Region 2", TemplateLayerType.UserImageLayer, UserImage.UserImageType.Face)]
    [InlineData("Область Вписывания Лица", TemplateLayerType.UserImageLayer, UserImage.UserImageType.Face)]
    [InlineData("Стикер шляпа", TemplateLayerType.SpriteLayer, UserImage.UserImageType.NONE)]
    [InlineData("Image 1", TemplateLayerType.ImageLayer, UserImage.UserImageType.NONE)]
    [InlineData("FWM mesh", TemplateLayerType.FaceWarpMeshLayer, UserImage.UserImageType.NONE)]
    [InlineData("Logo", TemplateLayerType.GraphicLayer, UserImage.UserImageType.NONE)]
    public void ALayersName_GivesItsKind(string name, TemplateLayerType type, UserImage.UserImageType regionType)
    {
        var layer = TemplateParser.CreateLayer(name);

        Assert.Equal((type, regionType), (layer.LayerType, (layer as TemplateUserImageInfo)?.UserImageType ?? UserImage.UserImageType.NONE));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Parse_WithNoDocumentOpen_OrAMissingFile_TellsTheUser_AndFails(bool savedProject)
    {
        using var tool = new TestTool(ui, null!);
        if (savedProject)
        {
            tool.OpenProject(SavedProject());
            File.Delete(Path.Combine(folder, "v.psd"));
        }

        Assert.False(tool.ParsePSD(true, true, false, null!, 0).Succeded);
        Assert.Null(tool.Template);
        Assert.Equal(savedProject ? string.Format(PhotoTestTool2.Properties.StringResources.MainFormMBDocumentNotFoundFmt, Path.Combine(folder, "v.psd"))
            : PhotoTestTool2.Properties.StringResources.MainFormMBNoDocumentOpen, Assert.Single(ui.Messages));
    }

    /// <summary>A saved project over a new 300 x 400 vertical document in the test folder, open in Photoshop.</summary>
    private string SavedProject(bool animated = false)
    {
        var psd = Path.Combine(folder, "v.psd");
        photoshop.Documents.Add(300, 400).SaveAs(psd);
        var project = new Ptt2Project { IsAnimated = animated };
        project.Documents.Add(new Document { Orientation = TemplateOrientation.Vertical, Path = psd });
        var path = Path.Combine(folder, "p.pttp2");
        project.Save(path);
        return path;
    }

    /// <summary>
    /// Runs <paramref name="body"/> on the main window (on a UI thread of its own) with the saved project open and its
    /// layers inserted; the messages and dialogs it opens are answered with their accept (or first) button.
    /// </summary>
    private T InMainWindow<T>(Func<frmMain, T> body, bool animated = false)
    {
        var path = SavedProject(animated);
        return Ui.Run(() =>
        {
            using var form = ProjectTests.MainWindow();
            form.Tool.OpenProject(path);
            InsertLayers(form.Tool);
            var result = body(form);
            form.Close();
            return result;
        }, dialog => (dialog.AcceptButton as Button ?? Ui.All(dialog).OfType<Button>().First()).PerformClick());
    }

    /// <summary>The saved project open, a frame region, a graphic layer and a sticker inserted and the template parsed.</summary>
    private TestTool ParsedTool()
    {
        var tool = new TestTool(ui, null!);
        tool.OpenProject(SavedProject());
        InsertLayers(tool);
        Assert.True(tool.ParsePSD(true, true, false, null!, 0).Succeded);
        return tool;
    }

    private static void InsertLayers(TestTool tool)
    {
        tool.InsertFrameLayer("SQ 1");
        tool.InsertGraphicLayer("Logo");
        tool.InsertStickerLayer("Sticker hat");
    }

    private static T Layer<T>(TestTool tool) => tool.Template!.GetLayers(0, TemplateOrientation.Vertical).OfType<T>().Single();

    private Photoshop.Layer? FindLayer(TemplateLayerInfoBase layer) => TemplateParser.FindLayer(photoshop.ActiveDocument, layer.LayerPersistentId);

    private List<string> Names() => photoshop.ActiveDocument.Layers.Cast<Photoshop.Layer>().Select(x => x.Name).ToList();

    /// <summary>A stand-in document (its own file format) holding only a gradient map layer: red to blue, the red stop's midpoint and the transparency as given.</summary>
    private string GradientDocument(bool noise, double opacity, double midpoint)
    {
        var psd = Path.Combine(folder, "g.psd");
        using var zip = new ZipArchive(File.Create(psd), ZipArchiveMode.Create);
        using var writer = new StreamWriter(zip.CreateEntry("manifest.xml").Open());
        writer.Write($"""
            <document width="300" height="400" resolution="72">
              <layer id="1" name="Map" kind="gradientMap" left="0" top="0" right="0" bottom="0" opacity="100" visible="true" noise="{(noise ? "true" : "false")}">
                <color location="0" midpoint="{midpoint}" color="#FF0000" /><color location="100" midpoint="50" color="#0000FF" />
                <transparency location="0" midpoint="50" opacity="{opacity}" />
              </layer>
            </document>
            """);
        return psd;
    }

    /// <summary>A property grid row, as the grid hands it to its PropertyValueChanged handler.</summary>
    internal sealed class Item(PropertyDescriptor descriptor) : GridItem
    {
        public override GridItemCollection GridItems => throw new NotSupportedException();
        public override GridItemType GridItemType => GridItemType.Property;
        public override string Label => descriptor.Name;
        public override GridItem Parent => null!;
        public override PropertyDescriptor PropertyDescriptor => descriptor;
        public override object Value => null!;
        public override bool Select() => false;
    }
}
