/*
 * Opens the position editors as the Layer menu does, through PropertyEditorRunner on a
 * rasterization method, a face insertion method or the sprite's EditorRunnerField. Each dialog is
 * answered from the Ui.Run callback, and the test then checks what has landed in the method. The
 * constructor builds the fixture the tests share: a photo layer and a sticker placed together in
 * one orientation, a 100 x 50 PNG for the sticker, and the cancellation and image-provider
 * services the editors receive through the service provider. Rasterization registers methods on
 * the layer's MethodsList, where the manager and the methods editor read them. A few tests
 * construct SpriteEditor or FaceEditor directly, with null dependencies, to check their
 * calculations.
 */
using System.Drawing;
using System.Drawing.Imaging;
using ControlLibrary.Sprite;
using GeometryPrimitives;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.Methods;
using PhotoTestTool2.PositionEditors.FaceEditor;
using PhotoTestTool2.PositionEditors.StickerEditor;
using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport;
using SpriteLib;
using SystemDialogs.Tests;
using static FilterEditorTests;
using static PhotoTestTool2.Methods.SQMethodRasterization;

// The position editors as the main window opens them (the Layer menu's handlers: PropertyEditorRunner with
// RasterizationService, the sprite's EditorRunnerField, a method's position row), on a template built here with a
// photo layer and a sticker whose PNG is generated; the windows answered from a timer.
public sealed class PositionEditorTests : IDisposable
{
    private readonly TemplateUserImageInfo layer = new() { Name = "photo" };
    /// <summary>
    /// The sticker's PNG path is unique per instance, so no two tests write the same file; Dispose
    /// deletes it.
    /// </summary>
    private readonly TemplateSpriteInfo sprite = new() { Name = "hat", LayerPngPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png") };
    private readonly PhotoTestTool2.CustomUI.ServiceProvider services = new();

    public PositionEditorTests()
    {
        PhotoTestTool2.GoogleAnalytics.PlatformInfoProvider.CustomScreenInfoProvider = new CoreUI.GoogleAnalytics.WinFormsScreenInfoProvider();
        // The orientation is built only to hold both layers together and is not kept.
        new TemplateOrientationInfo().LayersXml = [layer, sprite];
        // The sticker needs a real image file at LayerPngPath before any editor opens.
        using (var image = new Bitmap(100, 50))
            image.Save(sprite.LayerPngPath, ImageFormat.Png);
        // The editors get their cancellation service and preview image provider from this
        // provider; runners add their own services on top of it.
        services.AddService(typeof(ICancellationService), new SimpleCancellationService());
        services.AddService(typeof(PreviewControl.IImageProvider), new Photos());
    }

    public void Dispose() => File.Delete(sprite.LayerPngPath);

    /// <summary>
    /// Adding the method to the layer's MethodsList is what lets the manager and the methods editor
    /// find it.
    /// </summary>
    private SQMethodRasterization Rasterization(EditableParams position)
    {
        var method = new SQMethodRasterization { UserImage = layer, Sprite = sprite, PositionParams = position };
        layer.MethodsList.Add(method);
        return method;
    }

    /// <summary>
    /// Two inner eye corners of equal weight, which gives a position that has points and passes
    /// validation.
    /// </summary>
    private static EditableParams Eyes() => new() { Position = [new() { facePoint = FacePoint.LeftEyeInner, weight = 1 }, new() { facePoint = FacePoint.RightEyeInner, weight = 1 }] };

    /// <summary>Runs the methods editor as the Layer menu's Add/Edit rasterization do, answering the sprite editor with onSprite.</summary>
    private void RunMethodsEditor(SQMethodRasterization? edited, Action<SpriteEditorForm> onSprite, string methodsButton = "okButton")
    {
        // The runner edits layer.MethodsList by property name; the startup service opens the
        // sprite editor for a new method when edited is null, and for the edited method otherwise.
        var runner = new PropertyEditorRunner(layer, nameof(layer.MethodsList), services);
        runner.AddService(typeof(IStartupService<SQMethodBase>), new RasterizationService(layer, sprite, edited,
            edited == null ? RasterizationService.StartupAction.New : RasterizationService.StartupAction.Edit));
        // onSprite answers only the sprite editor's first showing, and later showings are left
        // alone; every other dialog, the methods editor, is closed with methodsButton.
        var answered = false;
        Ui.Run(() => runner.Run(), dialog =>
        {
            if (dialog is SpriteEditorForm form && !answered)
            {
                answered = true;
                onSprite(form);
            }
            else if (dialog is not SpriteEditorForm)
            {
                Click(dialog, methodsButton);
            }
        });
    }

    /// <summary>
    /// Editor forms keep their editor object in a field named editor.
    /// </summary>
    private static T Editor<T>(Form form) where T : class => Field<T>(form, "editor");

    [Fact]
    public void Add_APresetThenOkOk_LeavesOneRasterizationOnTheSticker_WithThePresetsPoints()
    {
        PredefinedPosition? nose = null;
        RunMethodsEditor(null, form =>
        {
            // The preset is looked up by its localized name, so the test follows the resource
            // text.
            nose = Editor<SpriteEditor>(form).PredefinedFacePositions.Single(x => x.Name == PhotoTestTool2.Properties.StringResources.PositionPresetNose);
            Field<SpriteControlBase>(form, "facePositionControl").PredefinedPositionsComboBoxSelectedItem = nose;
            Click(form, "okButton");
        });

        // OK in both windows leaves exactly one method, bound to the sticker, whose points are the
        // preset's in the same order.
        var method = Assert.IsType<SQMethodRasterization>(Assert.Single(layer.MethodsList));
        Assert.Same(sprite, method.Sprite);
        Assert.Equal(nose!.Points, method.PositionParams.Position.Select(x => x.facePoint));
    }

    [Theory]
    [InlineData("okButton", 150u)]
    [InlineData("cancelButton", 100u)]
    public void Edit_ANewSizeSurvivesBothOks_AndTheMethodsEditorsCancelKeepsTheOld(string methodsButton, uint size)
    {
        var method = Rasterization(Eyes());
        RunMethodsEditor(method, form =>
        {
            // 150 is typed into the sprite editor; whether it is kept depends on the methods
            // editor's button.
            Field<NumericUpDown>(form, "faceSizeValue").Value = 150;
            Click(form, "okButton");
        }, methodsButton);

        // Either way, the list still holds the same method instance with its two eye points.
        Assert.Same(method, Assert.Single(layer.MethodsList));
        // The okButton row expects the typed 150; the cancelButton row expects 100, the size the
        // method had before editing.
        Assert.Equal(size, method.PositionParams.Size.Value);
        Assert.Equal(2, method.PositionParams.Position.Count);
    }

    [Fact]
    public void Manage_RemoveThenOk_TakesItAway_AndTellsTheMainWindow()
    {
        var kept = Rasterization(Eyes());
        var removed = Rasterization(Eyes());
        var changed = new List<TemplateUserImageInfo>();
        MethodCollectionChanged handler = (_, e) => changed.AddRange(e.UserImages);
        // CollectionChanged is static, so the handler is removed in finally; otherwise it would
        // outlive this test and collect changes from other tests.
        RasterizationManagerForm.CollectionChanged += handler;
        try
        {
            var listed = new List<int>();
            // Editing the sprite's EditorRunnerField opens the rasterization manager, which lists
            // the layer's methods.
            Ui.Run(() => new PropertyEditorRunner(sprite, nameof(sprite.EditorRunnerField), services).Run(), dialog =>
            {
                var list = Field<ListBox>(dialog, "list");
                listed.Add(list.Items.Count);
                // The callback runs twice: the first time it sees both methods, selects the second
                // and deletes it; the second time it sees one method and accepts.
                if (listed.Count == 1)
                {
                    list.SelectedIndex = 1;
                    Ui.All(dialog).OfType<Button>().Single(x => x.Text == PhotoTestTool2.Properties.StringResources.FormButtonDelete).PerformClick();
                }
                else
                {
                    ((Button)dialog.AcceptButton).PerformClick();
                }
            });
            Assert.Equal(new[] { 2, 1 }, listed);
        }
        finally
        {
            RasterizationManagerForm.CollectionChanged -= handler;
        }

        // The removal reaches MethodsList after OK, and the main window is told once, about the
        // photo layer.
        Assert.Equal(new[] { kept }, layer.MethodsList);
        Assert.Equal(new[] { layer }, changed);
    }

    [Fact]
    public void Face_RefinedPoints_OkStoresThemInTheMethod()
    {
        // Face insertion has its own EditableParams type and its own editor window.
        var face = new SQMethodFaceInsertion { UserImage = layer };
        layer.MethodsList.Add(face);

        var result = Ui.Run(() => new PropertyEditorRunner(face, nameof(face.PositionParams), services).Run(), form =>
        {
            // Refined mode brings in the finer face points, such as the nose tip checked below.
            Field<ToolStripMenuItem>(form, "mnuPositionModeRefinedFace").Checked = true;
            Click(form, "okButton");
        });

        var position = Assert.IsType<SQMethodFaceInsertion.EditableParams>(result);
        // The runner returns the same params object that it stored in the method.
        Assert.Same(position, face.PositionParams);
        Assert.Equal(SQMethodFaceInsertion.FacePositionMode.Refined, position.PositionMode);
        Assert.Contains(position.Position, x => x.facePoint == FacePoint.NoseTip);
    }

    [Fact]
    public void ObjectsFilter_InSkeletonMode_KeepsTheObjectNumber()
    {
        var method = Rasterization(Eyes());
        // step tells the sprite editor's first showing, which sets things up, apart from its later
        // showing, which accepts.
        var step = 0;

        var result = Ui.Run(() => new PropertyEditorRunner(method, nameof(method.PositionParams), services).Run(), dialog =>
        {
            if (dialog is ObjectsFilterForm filter)
            {
                Field<RadioButton>(filter, "radioIndexSelected").Checked = true;
                // The filter shows 3 and ObjectIndex stores 2, so the stored index is one less
                // than the number entered.
                Field<NumericUpDown>(filter, "updownIndex").Value = 3;
                Click(filter, "btnOk");
            }
            else if (step++ == 0)
            {
                // Skeleton mode is switched on before the filter opens.
                Field<ToolStripMenuItem>(dialog, "toolStripSkeletonPosition").Checked = true;
                Click(dialog, "ObjectFilterToolStripMenuItem");
            }
            else
            {
                Click(dialog, "okButton");
            }
        });

        var position = Assert.IsType<EditableParams>(result);
        Assert.Equal((PositionModeEnum.Skeleton, 2), (position.PositionMode, position.ObjectIndex));
        // Switching to skeleton leaves only skeleton points in the position.
        Assert.All(position.Position, x => Assert.Contains(x.facePoint, FacePointEnumerator.SkeletonPoints));
    }

    [Fact]
    public void Reopening_KeepsTheObjectFilter_AndClosingUnchangedAsksNothing()
    {
        var position = new EditableParams
        {
            PositionMode = PositionModeEnum.AnimalFace, Position = [new() { facePoint = FacePoint.AnimalNose, weight = 1 }],
            ObjectIndex = 2, AnimalType = AnimalTypes.Dog, FailOnDetectionErrors = false,
        };
        // A position with an object filter, an animal type and detection errors allowed, which the
        // editor must carry over.
        var method = Rasterization(position);
        var seen = new List<Form>();
        EditableParams? copy = null;

        var result = Ui.Run(() => new PropertyEditorRunner(method, nameof(method.PositionParams), services).Run(), dialog =>
        {
            seen.Add(dialog);
            if (dialog is SpriteEditorForm)
                copy = Editor<SpriteEditor>(dialog).EditableParamsCopy;
            // BeginInvoke defers the close until the form's message loop runs, so the form has
            // finished showing before it is closed.
            dialog.BeginInvoke(dialog.Close);
        });

        Assert.Equal((2, AnimalTypes.Dog, false), (copy!.ObjectIndex, copy.AnimalType, copy.FailOnDetectionErrors));
        // Closing without changes returns the original object, and seen holds only the sprite
        // editor, so no question was asked.
        Assert.Same(position, result);
        Assert.IsType<SpriteEditorForm>(Assert.Single(seen.Distinct()));
    }

    [Fact]
    public void Save_RefusesAPositionWithoutPoints_AndTellsWhy()
    {
        var method = Rasterization(Eyes());
        var messages = new List<string>();
        var step = 0;

        Ui.Run(() => new PropertyEditorRunner(method, nameof(method.PositionParams), services).Run(), dialog =>
        {
            // Any other dialog here is the refusal message; its text is collected, and closing it
            // returns to the editor.
            if (dialog is not SpriteEditorForm)
            {
                messages.Add(string.Join(" ", Ui.All(dialog).Select(x => x.Text)));
                dialog.Close();
            }
            else if (step++ == 0)
            {
                // Clearing every point makes OK fail validation.
                Field<SpriteControlBase>(dialog, "facePositionControl").SetPosition(Array.Empty<FacePoint>(), Point.Empty, null, null);
                Click(dialog, "okButton");
            }
            else
            {
                // The editor's second showing, after the message, cancels, so the method keeps its
                // two eye points.
                Click(dialog, "cancelButton");
            }
        });

        Assert.Contains(PhotoTestTool2.Properties.StringResources.PositionEditorEmptyPosition, Assert.Single(messages));
        Assert.Equal(2, method.PositionParams.Position.Count);
    }

    [Theory]
    [InlineData(PositionModeEnum.Face, 3)]
    [InlineData(PositionModeEnum.Skeleton, 1)]
    public void SizeFeatures_AreTheFaceFeaturesOnlyInTheFaceMode(PositionModeEnum mode, int count)
    {
        // Only FaceFeatures is read, so the constructor's other dependencies are passed as null.
        using var editor = new SpriteEditor(null!, new EditableParams(), null!, false) { PositionMode = mode };

        Assert.Equal(count, editor.FaceFeatures.Count);
        // Face mode lists three features, each with a face caption and no skeleton caption;
        // skeleton mode lists one, which lacks that face-only shape.
        Assert.All(editor.FaceFeatures, x => Assert.Equal(mode == PositionModeEnum.Face, x.FaceCaption != null && x.SkeletonCaption == null));
    }

    [Fact]
    public void CentreOffset_ShownYDown_IsStoredYUp()
    {
        var method = Rasterization(Eyes());

        var result = Ui.Run(() => new PropertyEditorRunner(method, nameof(method.PositionParams), services).Run(), form =>
        {
            // The offset is shown with Y growing downward and stored with Y growing upward, so
            // (10, -25) entered is stored as (10, 25).
            Field<NumericUpDown>(form, "offsetX").Value = 10;
            Field<NumericUpDown>(form, "offsetY").Value = -25;
            Click(form, "okButton");
        });

        Assert.Equal(new Point(10, 25), Assert.IsType<EditableParams>(result).SpriteCenterOffset);
    }

    [Fact]
    public void MassCentre_IsTheWeightedMeanOfThePoints_AndZeroWeightPointsAreInvalid()
    {
        using var editor = new FaceEditor(null!, new SQMethodFaceInsertion.EditableParams(), null!, false);
        List<PositionPoint> eyes = [new() { facePoint = FacePoint.LeftEyeCenter, weight = 1 }, new() { facePoint = FacePoint.RightEyeCenter, weight = 3 }];

        // The centre is the weighted mean of the points' coordinates, (1·left + 3·right) / 4 here;
        // rounding to six places absorbs floating-point error.
        var centre = editor.GetMassCenter(eyes);
        Assert.Equal((0.575, 0.42), (Math.Round(centre.X, 6), Math.Round(centre.Y, 6)));
        // An empty list, which has no weight, gives the middle (0.5, 0.5).
        Assert.Equal(new Point2D(0.5, 0.5), editor.GetMassCenter([]));

        eyes.Add(new() { facePoint = FacePoint.NoseTip, weight = 0 });
        eyes.Add(new() { facePoint = FacePoint.ChinBottom, weight = double.NaN });
        // ValidatePosition returns the points whose weight is 0 or NaN, in list order; the
        // positive-weight eyes pass.
        Assert.Equal(new[] { FacePoint.NoseTip, FacePoint.ChinBottom }, editor.ValidatePosition(eyes).ToArray());
    }
}
