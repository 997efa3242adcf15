/*
 * Opens the property editors through PropertyEditorRunner on a layer named "photo", or on one of
 * its methods, and lets a callback press their buttons and read their private fields. Click, Field
 * and Invoke reach those members by reflection; DynamicMaskEditorTests imports them. ThreadContext
 * lets an editor's awaited work return to the test's UI thread. Photos supplies the one test photo
 * as the preview's image. Each test changes the layer's method list or the services and checks the
 * value the runner returns and what stays in the original objects.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.Methods;
using PhotoTestTool2.TemplateExport;
using SystemDialogs.Tests;

// The filter editors as the main window opens them: PropertyEditorRunner on a layer (or a method) of a
// template built here, the windows answered from a timer.
public class FilterEditorTests
{
    /// <summary>
    /// Each test gets its own layer; the constructor gives it one luminosity method with value 10.
    /// </summary>
    private readonly TemplateUserImageInfo layer = new() { Name = "photo" };
    private readonly PhotoTestTool2.CustomUI.ServiceProvider services = new();

    public FilterEditorTests()
    {
        // A static setting, assigned again by each test's constructor.
        PhotoTestTool2.GoogleAnalytics.PlatformInfoProvider.CustomScreenInfoProvider = new CoreUI.GoogleAnalytics.WinFormsScreenInfoProvider();
        new TemplateOrientationInfo().LayersXml = [layer];
        layer.MethodsList.Add(new SQMethodLuminosity { Value = 10, UserImage = layer });
        // The previews take their photo from this service.
        services.AddService(typeof(PreviewControl.IImageProvider), new Photos());
    }

    [Fact]
    public void AddingAMethod_OffersNoRasterizationWithoutItsSprite_AndOk_KeepsItBoundToTheLayer_AndNamesTheLayer()
    {
        var changed = new List<TemplateUserImageInfo>();
        var offered = new List<Type>();
        MethodCollectionChanged handler = (_, e) => changed.AddRange(e.UserImages);
        // The event is static, so the handler is removed in the finally even if the run throws.
        MethodCollectionEditorV2.CollectionChanged += handler;
        try
        {
            var step = 0;
            // The first editor round presses Add, which opens MethodCreationForm; the creation
            // form picks the gradient map. Any later editor round presses OK.
            Ui.Run(() => new PropertyEditorRunner(layer, nameof(layer.MethodsList), services).Run(), dialog =>
            {
                if (dialog is MethodCreationForm creation)
                {
                    var types = Ui.All(creation).OfType<ListBox>().Single();
                    offered.AddRange(types.Items.Cast<Type>());
                    types.SelectedItem = typeof(SQMethodGradientMap);
                    creation.AcceptButton.PerformClick();
                }
                else
                {
                    Click(dialog, step++ == 0 ? "addButton" : "okButton");
                }
            });
        }
        finally
        {
            MethodCollectionEditorV2.CollectionChanged -= handler;
        }

        Assert.Equal(2, layer.MethodsList.Count);
        Assert.Same(layer, Assert.IsType<SQMethodGradientMap>(layer.MethodsList[1]).UserImage);
        // CollectionChanged fires once, naming the layer.
        Assert.Equal(new[] { layer }, changed);
        Assert.Contains(typeof(SQMethodLightArtist), offered);
        Assert.DoesNotContain(typeof(SQMethodRasterization), offered);
    }

    [Fact]
    public void Cancel_RestoresTheEnabledState_AndTheList()
    {
        var luminosity = layer.MethodsList[0];
        var gradient = new SQMethodGradientMap { UserImage = layer };
        layer.MethodsList.Add(gradient);

        var edited = (Enabled: true, Count: 0);

        Ui.Run(() => new PropertyEditorRunner(layer, nameof(layer.MethodsList), services).Run(), dialog =>
        {
            var list = Field<ListView>(dialog, "listView");
            // Unchecking the first item turns off the luminosity at once, before any OK; deleting
            // the second item leaves one.
            list.Items[0].Checked = false;
            list.Items[0].Selected = false;
            list.Items[1].Selected = true;
            Invoke(dialog, "DeleteSelectedNodes");
            edited = (luminosity.Enabled, list.Items.Count);
            Click(dialog, "cancelButton");
        });

        // Both are read before Cancel, so they show the edits in place: the method disabled and
        // one item in the list.
        Assert.Equal((false, 1), edited);
        Assert.True(luminosity.Enabled);
        // Cancel restores the method's Enabled state and both methods in their order.
        Assert.Equal(new[] { luminosity, gradient }, layer.MethodsList);
    }

    [Fact]
    public void ThePreview_ShowsTheTestPhotoRendered_ThroughTheWorker()
    {
        Size? shown = null;

        // The preview is filled by awaited work, so the run sits inside ThreadContext; the
        // callback waits for an image before pressing Cancel.
        Ui.Run(() => ThreadContext.Run(() => new PropertyEditorRunner(layer, nameof(layer.MethodsList), services).Run()), dialog =>
        {
            shown = Ui.All(dialog).OfType<PreviewControl>().Single().GetImageView().ImageBox.Image?.Size;
            if (shown != null)
                Click(dialog, "cancelButton");
        });

        using var photo = Image.FromFile(new Photos().GetImages().Single().Path);
        Assert.Equal(photo.Size, shown);
    }

    [Fact]
    public void CopyAndPaste_GiveAnEqualMethod_AndOtherTextPastesNothing()
    {
        // The gradient replaces the luminosity, so the list starts with this one method.
        var gradient = new SQMethodGradientMap { UserImage = layer, ColorPoints = [new(Color.FromArgb(255, 10, 20, 30), 0), new(Color.FromArgb(40, 50, 60), 70)] };
        layer.MethodsList[0] = gradient;
        var step = 0;

        Ui.Run(() => new PropertyEditorRunner(layer, nameof(layer.MethodsList), services).Run(), dialog =>
        {
            // Copy, paste (adds a copy), paste the text set on the clipboard (adds nothing), then
            // OK; two methods remain.
            switch (step++)
            {
                case 0:
                    Click(dialog, "copyButton");
                    break;
                case 1:
                    Click(dialog, "pasteButton");
                    break;
                case 2:
                    Clipboard.SetText("[gradient_map:colors=(#FFFFFF,0)]");
                    Click(dialog, "pasteButton");
                    break;
                default:
                    Click(dialog, "okButton");
                    break;
            }
        });

        Assert.Equal(2, layer.MethodsList.Count);
        var pasted = Assert.IsType<SQMethodGradientMap>(layer.MethodsList[1]);
        Assert.NotSame(gradient, pasted);
        Assert.Same(layer, pasted.UserImage);
        // Colours are compared by ARGB value along with their locations, since the pasted method
        // is a new object.
        Assert.Equal(gradient.ColorPoints.Select(x => (x.Color.ToArgb(), x.Location)), pasted.ColorPoints.Select(x => (x.Color.ToArgb(), x.Location)));
    }

    [Fact]
    public void GradientStops_ComeBackOnOk_WithThePresetsHiddenWithoutSupport_AndALocationTypedAfterAWheelStep()
    {
        var stops = new List<SQMethodGradientMap.ColorPoint> { new(Color.Red, 0), new(Color.Blue, 100) };
        var gradient = new SQMethodGradientMap { UserImage = layer, ColorPoints = stops };
        // A preset provider that reports no support, so the presets panel must be hidden.
        services.AddService(typeof(IItemsProviderEx<GradientMap>), new NoPresets());

        var result = Ui.Run(() => ThreadContext.Run(() => new PropertyEditorRunner(gradient, nameof(gradient.ColorPoints), services).Run()), dialog =>
        {
            Assert.False(Field<Control>(dialog, "psdGradientMaps").Visible);
            // Add makes a third stop next to the two given.
            Click(dialog, "AddButton");
            // A wheel step over the focused location box, then typing in it: the typed value moves the nub.
            var location = Field<TextBox>(dialog, "LocationSelector");
            location.Focus();
            typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(location, [new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120)]);
            location.Text = "20";
            Click(dialog, "okButton");
        });

        // The edited stops come back as the runner's result; the gradient still holds the original
        // list object.
        var points = Assert.IsType<List<SQMethodGradientMap.ColorPoint>>(result);
        Assert.Equal(3, points.Count);
        Assert.Contains(20f, points.Select(x => x.Location));
        Assert.Same(stops, gradient.ColorPoints);
    }

    [Fact]
    public void ALightAddedAfterEveryLightIsRemoved_IsSelectedAndEditable_AfterAnotherIsAdded_ALightIsSelected_AndTheAddedOneMovedAndColoured_ComesBackWithItsData()
    {
        var light = new SQMethodLightArtist { UserImage = layer };
        light.EditableParams.LightSources.Add(new LightSource());
        var selected = 0;
        // Index selected and editors enabled, read after the second click; (-1, false) until then.
        var afterEmptied = (-1, false);

        var result = Ui.Run(() => new PropertyEditorRunner(light, nameof(light.EditableParams), services).Run(), dialog =>
        {
            var preview = Ui.All(dialog).OfType<PreviewControl>().Single();
            // A 200×100 preview image, so a position of 50, 25 is a quarter of each side.
            preview.GetImageView().ImageBox.Image = new Bitmap(200, 100);
            Click(dialog, "removeButton");
            Click(dialog, "addButton");
            // Click posts its press through BeginInvoke, so a check posted after it runs once the
            // remove and add have been handled.
            dialog.BeginInvoke(() => afterEmptied = (Field<ListBox>(dialog, "listBox1").SelectedIndex,
                Field<NumericUpDown>(dialog, "positionXEditor").Enabled && Field<Button>(dialog, "removeButton").Enabled));
            Click(dialog, "addButton");
            dialog.BeginInvoke(() =>
            {
                selected = Field<ListBox>(dialog, "listBox1").SelectedIndices.Count;
                Field<ListBox>(dialog, "listBox1").SelectedIndex = 1;
                // With a 200×100 preview, 50 and 25 give a position of 0.25 on each axis, as
                // asserted for LightSources[1].
                Field<NumericUpDown>(dialog, "positionXEditor").Value = 50;
                Field<NumericUpDown>(dialog, "positionYEditor").Value = 25;
                // As the colour dialog's OK sets them.
                Field<ControlLibrary.ColorSelector>(dialog, "lightSourceColorSelector").Value = Color.Red;
                Field<ControlLibrary.ColorSelector>(dialog, "ambientColorSelector").Value = Color.Lime;
                Field<Button>(dialog, "okButton").PerformClick();
            });
        });

        var source = Assert.IsType<LightArtistData>(result).LightSources[1];
        Assert.Equal((0, true), afterEmptied);
        Assert.Equal(1, selected);
        Assert.Equal((0.25f, 0.25f), (source.Position.X, source.Position.Y));
        Assert.Equal((Color.Red, Color.Lime), (source.Color, ((LightArtistData)result).AmbientColor));
        // The light still has one source, so the editor worked on a copy and only the result
        // carries the two lights.
        Assert.Single(light.EditableParams.LightSources);
    }

    [Fact]
    public void TheFirstOfTwoKeptLights_IsSelectedAndShowsItsPositionAndMarker_OnceThePreviewArrives_ATypedPositionMovesItsMarkerAtOnce_AndEachTypedValueOrChosenColourRendersOnce_NotARendersResult_NorAShownColour()
    {
        var light = new SQMethodLightArtist { UserImage = layer };
        light.EditableParams.LightSources.Add(new LightSource { Position = new Point3F(0.25f, 0.5f, 0.1f) });
        light.EditableParams.LightSources.Add(new LightSource());
        (decimal, decimal, bool)? shown = null, expected = null;
        var selected = (-1, false);
        float[]? markerX = null;
        var renders = new List<int>();
        var ambient = 0;
        var shownAmbientColor = Color.Black;
        // Render results are given this photo's size.
        using var photo = Image.FromFile(new Photos().GetImages().Single().Path); // a render's result has its size

        Ui.Run(() => new PropertyEditorRunner(light, nameof(light.EditableParams), services).Run(), dialog =>
        {
            var box = Ui.All(dialog).OfType<PreviewControl>().Single().GetImageView().ImageBox;
            // The first round only supplies the preview, then returns; a later round does the
            // checks.
            if (box.Image == null)
            {
                box.Image = new Bitmap(photo.Width, photo.Height); // the preview arrives after the window is shown
                return;
            }
            var (x, y) = (Field<NumericUpDown>(dialog, "positionXEditor"), Field<NumericUpDown>(dialog, "positionYEditor"));
            shown = (x.Value, y.Value, x.Enabled && y.Enabled);
            // The first light sits at 0.25, 0.5, so its pixel position is a quarter of the image's
            // width and half of its height.
            expected = (box.Image.Width / 4, box.Image.Height / 2, true);
            var marker = typeof(PhotoTestTool2.CustomUI.LightArtistEditorInternals.LightSourcePainter).GetField("_rectangles", BindingFlags.Instance | BindingFlags.NonPublic)!;
            // Reads the X of the painter's second rectangle from its private _rectangles array.
            float MarkerX() => ((RectangleF[])marker.GetValue(Field<object>(dialog, "painter"))!)[1].X;
            // Refresh paints the preview, so the marker rectangles are computed before they are
            // read.
            box.Refresh();
            var before = MarkerX();
            selected = (Field<ListBox>(dialog, "listBox1").SelectedIndex, before > 0);
            var provider = Field<object>(dialog, "templateProvider");
            var previews = 0;
            // Each PreviewNeeded counts one render and records the ambient intensity the form
            // holds at that moment.
            provider.GetType().GetEvent("PreviewNeeded")!.AddEventHandler(provider, new EventHandler((_, _) =>
            {
                previews++;
                ambient = ((LightArtistEditorForm)dialog).LightArtistData.AmbientIntensity;
            }));
            // Setting a render's result must not ask for another render, so the count stays at 0
            // here.
            box.Image = new Bitmap(photo.Width, photo.Height); // the next render's result
            renders.Add(previews);
            // Typing into the X editor must move the marker right at once, without waiting for a
            // render.
            x.Value += 50;
            markerX = [before, MarkerX()];
            renders.Add(previews);
            Field<ControlLibrary.IntValueSelector>(dialog, "ambientIntensityEditor").Value = 30;
            renders.Add(previews);
            shownAmbientColor = ((LightArtistEditorForm)dialog).LightArtistData.AmbientColor; // none: the swatch shows its parent's
            Field<ControlLibrary.ColorSelector>(dialog, "lightSourceColorSelector").Value = Color.Red;
            renders.Add(previews);
            Field<ControlLibrary.ColorSelector>(dialog, "ambientColorSelector").Value = Color.Lime;
            renders.Add(previews);
            Click(dialog, "cancelButton");
        });

        Assert.Equal(expected, shown);
        Assert.Equal((0, true), selected);
        Assert.True(markerX![1] > markerX[0]);
        // Each step adds exactly one render: the position, the intensity and the two colours give
        // 1 to 4; the render's result adds none.
        Assert.Equal([0, 1, 2, 3, 4], renders);
        Assert.Equal(30, ambient);
        Assert.Equal(Color.Empty, shownAmbientColor);
    }

    [Theory]
    [InlineData("anger=0.5\nfear=0.25\ndisgust=0\nhappiness=1\nsadness=0\nsurprise=0.75", true)]
    [InlineData("anger=0.5\nfear=very", false)]
    public void EmotionsFile_LoadsAndOkKeepsIt_OrTellsWhatIsWrong(string file, bool good)
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        File.WriteAllText(path, file);
        var emotions = new SQMethodEmotions { UserImage = layer };
        // The cancellation service is registered before the editor opens.
        services.AddService(typeof(ICancellationService), new SimpleCancellationService());
        var messages = new List<string>();

        var result = Ui.Run(() => new PropertyEditorRunner(emotions, nameof(emotions.EditableParams), services).Run(), dialog =>
        {
            if (dialog is EmotionValuesUiEditorForm)
            {
                // The first editor round posts loading the file; the message it shows is recorded
                // and closed. A later round then presses OK for a good file or Cancel for a bad
                // one.
                if (messages.Count == 0)
                    dialog.BeginInvoke(() => Invoke(dialog, "LoadValues", path));
                else
                    Click(dialog, good ? "btnOk" : "btnCancel");
            }
            else
            {
                // Every control's text and the caption are joined, so a bad file's message can be
                // checked for the path.
                messages.Add(string.Join(" ", Ui.All(dialog).Select(x => x.Text).Append(dialog.Text)));
                dialog.Close();
            }
        });

        var values = ((SQMethodEmotions.EditableParamsStruct)result!).Values;
        // For the good file, the values come back in the order anger, disgust, fear, happiness,
        // sadness, surprise, not in the file's line order; Cancel after a bad file gives null.
        Assert.Equal(good ? new[] { 0.5f, 0, 0.25f, 1, 0, 0.75f } : null, values);
        // Each case shows exactly one message; for a bad file it must name the file's path.
        Assert.Contains(good ? "" : path, Assert.Single(messages));
    }

    [Fact]
    public void F1_ShowsTheHelpPageOfTheSelectedMethod()
    {
        string? page = null;
        Ui.Run(() => new PropertyEditorRunner(layer, nameof(layer.MethodsList), services).Run(), dialog =>
        {
            // The first round has no help window yet, so it sends F1 through the form's protected
            // ProcessCmdKey; the next round reads the help text and cancels.
            var help = Application.OpenForms.OfType<MethodHelpBrowser>().SingleOrDefault();
            if (help == null)
            {
                var msg = new Message();
                dialog.GetType().GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(dialog, [msg, Keys.F1]);
                return;
            }

            page = Ui.All(help).OfType<TextBox>().Single().Text;
            Click(dialog, "cancelButton");
        });

        // The only method is the luminosity, so its help page is the one shown.
        Assert.Contains("(luminosity)", page);
    }

    /// <summary>Clicks a button or tool strip button of the form, once the timer's tick has returned.</summary>
    internal static void Click(Form form, string name) => form.BeginInvoke(() =>
    {
        // ToolStripSplitButton is tested before ToolStripItem because it derives from it;
        // PerformButtonClick presses its button part. A field of any other type is left alone.
        switch (Field<object>(form, name))
        {
            case ToolStripSplitButton split:
                split.PerformButtonClick();
                break;
            case ToolStripItem item:
                item.PerformClick();
                break;
            case Button button:
                button.PerformClick();
                break;
        }
    });

    internal static T Field<T>(Form form, string name) where T : class
    {
        // GetField with NonPublic does not return private fields declared on base classes, so each
        // type up the chain is searched in turn.
        for (var type = form.GetType(); type != null; type = type.BaseType)
        {
            if (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) is { } field)
                return (T)field.GetValue(form)!;
        }

        // A field found in no type of the chain throws; a field of another type fails at the cast.
        throw new MissingFieldException(form.GetType().Name, name);
    }

    internal static void Invoke(Form form, string method, params object[] args)
    {
        // The same walk up the base types finds the first type that declares the method; the
        // arguments must match what it takes.
        for (var type = form.GetType(); type != null; type = type.BaseType)
        {
            if (type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic) is { } m)
            {
                m.Invoke(form, args);
                return;
            }
        }

        throw new MissingMethodException(form.GetType().Name, method);
    }

    /// <summary>
    /// Mono's WinForms context posts through one control made on the first UI thread, and each test has a UI
    /// thread of its own: while <see cref="Run"/> runs, the editors' awaits come back on this thread.
    /// </summary>
    internal sealed class ThreadContext : SynchronizationContext
    {
        /// <summary>
        /// The control that every Post goes through.
        /// </summary>
        private readonly Control control = new();

        /// <summary>
        /// Reading Handle creates the window on the thread that builds the context, so BeginInvoke
        /// runs callbacks on that thread.
        /// </summary>
        private ThreadContext() => _ = control.Handle;

        public static T Run<T>(Func<T> body)
        {
            // With AutoInstall off, creating a control does not replace this context with a
            // WindowsFormsSynchronizationContext; it is turned back on in the finally.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new ThreadContext());
            try
            {
                return body();
            }
            finally
            {
                WindowsFormsSynchronizationContext.AutoInstall = true;
            }
        }

        /// <summary>
        /// Send is not overridden, so only posted callbacks go through the control.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) => control.BeginInvoke(d, state);
    }

    internal sealed class Photos : PreviewControl.IImageProvider
    {
        /// <summary>
        /// A new TestImageInfo from the TestPhotos folder beside the test binaries, made on each
        /// call.
        /// </summary>
        public IEnumerable<ImageWithThumbnail> GetImages() =>
            [new TestImageInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestPhotos", "30faces", "face1.jpg"))];
    }

    private sealed class NoPresets : IItemsProviderEx<GradientMap>
    {
        /// <summary>
        /// false here is what hides the gradient presets panel in the gradient test.
        /// </summary>
        public bool Supported => false;
        public IEnumerable<GradientMap> GetItems() => [];
    }
}
