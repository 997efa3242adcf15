/*
 * Round-trip tests for Ptt2Project files. A project is built in memory, saved to a temp file with
 * the project extension and loaded back. Its documents, subsizes, template layers, methods,
 * dynamic masks and detector settings are then compared. The last test checks that
 * TemplateOrientationManager's join and split predicates agree between a project and a template
 * with the same document layout.
 */
using PhotoTestTool2.Project;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.OrientationManager;

namespace PhotoTestTool2.Core.Tests;

public class Ptt2ProjectTests
{
    [Fact]
    public void SavedProjectOpensBackWithItsTemplate()
    {
        var orientation = new TemplateOrientationInfo
        {
            Orientation = TemplateOrientation.Vertical,
            LayersXml =
            [
                new TemplateLayerInfo { Name = "фон", LayerPngPath = "bg.png", LayerPersistentId = 7 },
                new TemplateUserImageInfo { Name = "Лицо", LayerPngPath = "face.png", ImageIndex = 1 },
            ],
        };
        // Layers gives typed access to the entries assigned through LayersXml, and index 1 is the
        // face user image.
        var face = (TemplateUserImageInfo)orientation.Layers[1];
        // The method points back to its layer through UserImage, and after loading it must point
        // at the loaded layer itself.
        face.MethodsList.Add(new PhotoTestTool2.Methods.SQMethodGradientMap { UserImage = face, ColorPoints = [new(System.Drawing.Color.Red, 40)] });
        ((TemplateLayerInfo)orientation.Layers[0]).DynamicMask = new DynamicMaskApplyInfo { IgnorePSDMask = true, Masks = [new DynamicMaskInfo(face) { InvertMask = true }] };
        var frame = new TemplateFrameInfo();
        frame.orientations[TemplateOrientation.Vertical] = orientation;
        var project = new Ptt2Project
        {
            Type = ProjectType.Face,
            Documents = { new Document { Type = Document.TYPE.VERTICAL, Path = "v.psd" } },
            Template = new TemplateInfo { Documents = { [TemplateOrientation.Vertical] = "v.psd" }, Frames = { frame } },
        };
        project.Subsizes.Enabled = true;
        project.Subsizes.Add(512);
        // The project has never been saved, so it is temporary, while the loaded copy is not and
        // carries the file path.
        Assert.True(project.IsTemporary);

        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Ptt2Project.FileExtension);
        try
        {
            project.Save(path);
            var opened = Ptt2Project.Load(path);

            Assert.Equal(path, opened.FilePath);
            Assert.False(opened.IsTemporary);
            Assert.Equal(ProjectType.Face, opened.Type);
            Assert.Equal("v.psd", Assert.Single(opened.Documents).Path);
            Assert.True(opened.Subsizes.Enabled);
            Assert.Equal([512], opened.Subsizes);
            var template = opened.Template;
            Assert.True(template.HasOrientation(TemplateOrientation.Vertical));
            // The face layer has ImageIndex 1, and two photo indices are expected.
            Assert.Equal(2, template.PhotoIndicesCount());
            var layers = template.GetLayers(0, TemplateOrientation.Vertical);
            Assert.Equal(["фон", "Лицо"], layers.Select(x => x.Name));
            Assert.Equal(7ul, layers[0].LayerPersistentId);
            // Only the background was given a persistent id, so the face layer's stays null after
            // loading.
            Assert.Null(layers[1].LayerPersistentId);
            var userImage = Assert.IsType<TemplateUserImageInfo>(layers[1]);
            Assert.Equal(1, userImage.ImageIndex);
            // The loaded layer takes its Orientation from the orientation it was stored under.
            Assert.Equal(TemplateOrientation.Vertical, userImage.Orientation);
            // The settings' XML form: methods bound to their layer, a dynamic mask naming its source layer.
            var method = Assert.IsType<PhotoTestTool2.Methods.SQMethodGradientMap>(Assert.Single(userImage.MethodsList));
            Assert.Equal((userImage, 40f, System.Drawing.Color.Red.ToArgb()), (method.UserImage, method.ColorPoints[0].Location, method.ColorPoints[0].Color.ToArgb()));
            var mask = ((TemplateLayerInfo)layers[0]).DynamicMask;
            Assert.Equal((true, true), (mask.IgnorePSDMask, Assert.Single(mask.Masks).InvertMask));
            Assert.Same(userImage, mask.Masks[0].UserImageInfo);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void DetectorSettings_AreTheKeptOnes_ElseTheKindsDefault_AndSurviveSaving()
    {
        // Only hair is configured, with a version and one extra setting.
        var project = new Ptt2Project { Detectors = { new DetectorSettings(DynamicMaskKind.hair, "2.1") { AdditionalSettings = new() { ["fill"] = "1" } } } };
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Ptt2Project.FileExtension);
        project.Save(path);

        var opened = Ptt2Project.Load(path);

        var face = opened.GetDetectorSettings(DynamicMaskKind.face);
        // Face was never configured, so a default carrying its kind and no version is expected.
        Assert.Equal((DynamicMaskKind.face, null), (face.MaskKind, face.Version));
        var hair = opened.GetDetectorSettings(DynamicMaskKind.hair);
        Assert.Equal("2.1", hair.Version);
        Assert.Equal("1", hair.AdditionalSettings["fill"]);
        File.Delete(path);
    }

    [Fact]
    public void AProjectWhoseTemplateNamesNoDocument_OpensBack()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Ptt2Project.FileExtension);
        // An empty TemplateInfo names no document, and loading must still succeed with an empty
        // document map.
        new Ptt2Project { Template = new TemplateInfo() }.Save(path);
        try
        {
            Assert.Empty(Ptt2Project.Load(path).Template.Documents);
        }
        finally
        {
            File.Delete(path);
        }
    }

    /// <summary>
    /// Separate files per orientation allow joining, one file for both allows splitting, and a
    /// single orientation allows neither.
    /// </summary>
    [Theory]
    [InlineData("v.psd", "h.psd", true, false)]
    [InlineData("both.psd", "both.psd", false, true)]
    [InlineData("v.psd", null, false, false)]
    public void Orientations_JoinWhenInSeveralDocuments_SplitWhenADocumentHoldsSeveral(string vertical, string? horizontal, bool join, bool split)
    {
        var project = new Ptt2Project { Documents = { new Document { Type = Document.TYPE.VERTICAL, Path = vertical } } };
        var template = new TemplateInfo { Documents = { [TemplateOrientation.Vertical] = vertical } };
        if (horizontal != null)
        {
            project.Documents.Add(new Document { Type = Document.TYPE.HORIZONTAL, Path = horizontal });
            template.Documents[TemplateOrientation.Horizontal] = horizontal;
        }

        // The project and template predicates are expected to give the same answer for the same
        // document layout.
        Assert.Equal((join, join), (TemplateOrientationManager.CanJoinProject(project), TemplateOrientationManager.CanJoinTemplate(template)));
        Assert.Equal((split, split), (TemplateOrientationManager.CanSplitProject(project), TemplateOrientationManager.CanSplitTemplate(template)));
    }
}
