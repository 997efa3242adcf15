/*
 * Owns an editor dialog for a light-effect description. It works on a clone of the incoming value
 * and returns that clone as Value only on OK. Edits go through view models to the bound controls,
 * and the preview renders the effect through a nested template provider that builds a one-method
 * template from the current data. A guard taken in the constructor keeps every render off until
 * the form is shown. On Mono, which raises no BindingComplete, extra handlers take over that job
 * and keep the list's selection.
 */
using ControlLibrary;
using Cyotek.Windows.Forms;
using GeometryPrimitives;
using Microsoft.Extensions.DependencyInjection;
using PhotoTestTool2.CustomUI.LightArtistEditorInternals;
using PhotoTestTool2.Images;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;
using System.ComponentModel;

namespace PhotoTestTool2.CustomUI;

public partial class LightArtistEditorForm : FormWithValue, IFormWithValue<LightArtistEditorForm>
{
    /// <summary>
    /// Factory for the IFormWithValue contract; the constructor is private, so forms are made only
    /// through this.
    /// </summary>
    public static LightArtistEditorForm Create(object value, ITypeDescriptorContext? context, IServiceProvider provider) => new LightArtistEditorForm(value, context, provider);

    /// <summary>
    /// The clone being edited; the view models and the preview template both read it.
    /// </summary>
    public LightArtistData LightArtistData { get; private set; }

    private LightArtistEditorInternals.LightArtistViewModel? lightArtistViewModel = null;

    private bool mouseDown = false;
    private Point previousMousePoint = new Point(0,0);

    /// <summary>
    /// Hit-tests, moves and draws the handles of the selected light on the preview image.
    /// </summary>
    private readonly LightSourcePainter painter = new LightSourcePainter();
    /// <summary>
    /// UpdatePreview does nothing while EventsEnabled is false; guards from CreateGuard are held
    /// around batches of changes.
    /// </summary>
    private readonly EventsSuppressor previewUpdateLocker = new EventsSuppressor();
    private readonly LightArtistTemplateProvider templateProvider;
    /// <summary>
    /// Index of the handle being dragged; -1 when no drag is in progress.
    /// </summary>
    private int specialPointIndex = -1;
    /// <summary>
    /// Last selection that was handled; -1 when none. The Mono reselect logic also uses it.
    /// </summary>
    private int prevIndex = -1;

    private LightArtistEditorForm(object value, ITypeDescriptorContext? context, IServiceProvider provider) : base(value, context, provider)
    {
        // Held through construction, binding and image loading, and disposed only in Shown, so no
        // render runs before the form is visible. Shown then renders once.
        var previewUpdateGuard = previewUpdateLocker.CreateGuard();
        InitializeComponent();
        // Must follow InitializeComponent, because it uses the binding sources and the preview
        // control's image box.
        InitializeBindings();
        LocalizeComponent();

        ShowIcon = false;
        UpdateLightSourceControls(false, null);

        if (LightArtistData.LandscapeBitmapInfo is not null)
        {
            landscapeImage.Image = ImageUtils.LocklessLoadImage(LightArtistData.LandscapeBitmapInfo.LayerPngPath);
        }
        if (LightArtistData.ReflectBitmapInfo is not null)
        {
            reflectionImage.Image = ImageUtils.LocklessLoadImage(LightArtistData.ReflectBitmapInfo.LayerPngPath);
        }
        templateProvider = new LightArtistTemplateProvider(this);
        previewControl.Dock = DockStyle.Fill;
        previewControl.Site = new DefaultSite(serviceProvider);
        previewControl.TemplateProvider = templateProvider;
        // The load mode is set after TemplateProvider is assigned, which overrides the
        // UserSpecified mode from the designer.
        previewControl.ImagesLoadMode = PreviewControl.ImageLoadModes.DefaultImageSet;
        previewControl.GetImageView().ImageBox.MouseDown += ImageBox_MouseDown;
        previewControl.GetImageView().ImageBox.MouseUp += ImageBox_MouseUp;
        previewControl.GetImageView().ImageBox.MouseMove += ImageBox_MouseMove;
        previewControl.GetImageView().ImageBoxPaint += customImageView1_ImageBoxPaint;
        previewControl.CancelMode = CancellationTokenQueue.CancelMode.AllButFirst;
        previewControl.ShowLoadingMessage = false;

        // Height, divergence and intensity also redraw the handles; rotation only renders again.
        divergenceEditor.ValueChanged += ValueChangedHandler;
        intensityEditor.ValueChanged += ValueChangedHandler;
        heightEditor.ValueChanged += ValueChangedHandler;
        rotationEditor.ValueChanged += ValueChangedToUpdatePreview;

        omniTypeRadioButton.CheckedChanged += SourceTypeRadioButton_CheckedChanged;
        parallelTypeRadioButton.CheckedChanged += SourceTypeRadioButton_CheckedChanged;
        spotTypeRadioButton.CheckedChanged += SourceTypeRadioButton_CheckedChanged;

        Shown += (_, _) =>
        {
            previewUpdateGuard.Dispose();
            UpdatePreview();
        };
    }

    private void LocalizeComponent()
    {
        intensityEditor.Text = StringResources.LightArtistEditorForm_Intensity;
        heightEditor.Text = StringResources.LightArtistEditorForm_Height;
        divergenceEditor.Text = StringResources.LightArtistEditorForm_Divergence;
        angleEditor.Text = StringResources.LightArtistEditorForm_TiltAngle;
        rotationEditor.Text = StringResources.LightArtistEditorForm_Rotation;
        colorSelectorLabel.Text = StringResources.LightArtistEditorForm_Color;
        ambientIntensityEditor.Text = StringResources.LightArtistEditorForm_AmbientLight;
        reflectionEditor.Text = StringResources.LightArtistEditorForm_ReflectionSpecularDiffuse;
        landscapeEditor.Text = StringResources.LightArtistEditorForm_Texture;
        lightSourcesGroupBox.Text = StringResources.LightArtistEditorForm_LightSources;
        lightSourceTypeGroupBox.Text = StringResources.LightArtistEditorForm_LightSourceType;
        okButton.Text = StringResources.FormButtonOK;
        cancelButton.Text = StringResources.FormButtonCancel;
        // The window title reuses the light-sources string.
        Text = StringResources.LightArtistEditorForm_LightSources;
    }

    private void InitializeBindings()
    {
        // Editing a clone keeps the caller's object unchanged on Cancel. A null Value starts from
        // new default data.
        LightArtistData = ((LightArtistData?)Value)?.Clone() ?? new LightArtistData();
        lightArtistViewModel = new LightArtistEditorInternals.LightArtistViewModel(LightArtistData, previewControl.GetImageView().ImageBox);
        lightArtistBindingSource.Add(lightArtistViewModel);
        // On runtimes that raise it, each completed binding push renders again.
        lightArtistBindingSource.BindingComplete += OnBindingComplete;
        lightSourceBindingSource.BindingComplete += OnBindingComplete;
        // Mono raises no BindingComplete: there an edited item's change moves the marker and renders, as a drag does.
        if (Type.GetType("Mono.Runtime") != null)
        {
            lightArtistBindingSource.ListChanged += ValueChangedHandler;
            lightSourceBindingSource.ListChanged += ValueChangedHandler;
            // The effect's own values announce no change: their editors render as the light's do.
            ambientIntensityEditor.ValueChanged += ValueChangedToUpdatePreview;
            reflectionEditor.ValueChanged += ValueChangedToUpdatePreview;
            landscapeEditor.ValueChanged += ValueChangedToUpdatePreview;
            // Nor does Mono's binding hear a colour selector, which announces its Value only through PropertyChanged: a
            // chosen colour is written here, as the light's other values are, and the ambient one renders. A colour the
            // binding shows (announced right after its Format) is not written back.
            foreach (var selector in new[] { lightSourceColorSelector, ambientColorSelector })
            {
                var binding = selector.DataBindings["Value"];
                var showing = false;
                // Format sets the flag when the binding is about to show a colour the selector
                // does not yet hold. For example, the selector holds White and the binding formats
                // Red: the flag is set, and the selector's next Red announcement is skipped and
                // the flag cleared. A later user pick of Blue finds the flag clear and is written
                // back.
                binding.Format += (_, e) => showing = !Equals(selector.Value, e.Value);
                selector.PropertyChanged += (_, _) =>
                {
                    if (showing)
                    {
                        showing = false;
                        return;
                    }
                    binding.WriteValue();
                    if (selector == ambientColorSelector) UpdatePreview();
                };
            }
            // Nor does Mono's list keep its selection of two or more lights when their list is reset (a light announcing
            // all its values). Hooked at Load, after the list's own binding, this selects the handled light again after
            // each reset, which renders nothing.
            Load += (_, _) =>
            {
                void Reselect()
                {
                    // Reselects only when nothing is selected and prevIndex is still in range.
                    // With three lights and prevIndex 2, light 2 is selected again; after a
                    // removal leaves two lights, nothing is selected.
                    if (listBox1.SelectedIndex < 0 && prevIndex >= 0 && prevIndex < listBox1.Items.Count) listBox1.SelectedIndex = prevIndex;
                }
                Reselect();
                ((IBindingList)lightArtistViewModel.LightSources).ListChanged += (_, _) => Reselect();
            };
        }
    }

    private void OnBindingComplete(object? sender, BindingCompleteEventArgs e)
    {
        UpdatePreview();
    }

    /// <summary>
    /// With no selection, every per-light control is disabled. With a selection but no view model,
    /// all are enabled. Otherwise the four optional editors follow the light's *Available flags;
    /// for example, a light with HeightEditorAvailable false gets a disabled height editor.
    /// </summary>
    private void UpdateLightSourceControls(bool selected, LightSourceViewModel? lsvm)
    {
        heightEditor.Enabled = selected && (lsvm is null || lsvm.HeightEditorAvailable);
        divergenceEditor.Enabled = selected && (lsvm is null || lsvm.DivergenceEditorAvailable);
        angleEditor.Enabled = selected && (lsvm is null || lsvm.TiltAngleEditorAvailable);
        rotationEditor.Enabled = selected && (lsvm is null || lsvm.RotationEditorAvailable);
        intensityEditor.Enabled = selected;
        lightSourceColorSelector.Enabled = selected;
        removeButton.Enabled = selected;
        omniTypeRadioButton.Enabled = selected;
        parallelTypeRadioButton.Enabled = selected;
        spotTypeRadioButton.Enabled = selected;
        positionEditorPanel.Enabled = selected;
    }

    /// <summary>
    /// Raises the provider's PreviewNeeded event for its listeners, unless a guard is active.
    /// </summary>
    private void UpdatePreview()
    {
        if (!previewUpdateLocker.EventsEnabled)
            return;

        templateProvider.DoPreview();
    }

    /// <summary>
    /// Document size passed to template creation, so the preview always renders at 1024 by 1024.
    /// </summary>
    private static readonly SizeD fakeDocSize = new(1024, 1024);

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The template provider is owned by the form and released along with the designer's
            // components.
            templateProvider.Dispose();
            components?.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Gives the preview control the form's service provider through its Site. It reports no
    /// component, no container and no design mode, and its Name throws NotSupportedException.
    /// </summary>
    private class DefaultSite(IServiceProvider serviceProvider) : ISite
    {
        IComponent? ISite.Component => null;

        IContainer? ISite.Container => null;

        bool ISite.DesignMode => false;

        string? ISite.Name { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        object? IServiceProvider.GetService(Type serviceType)
        {
            return serviceProvider.GetService(serviceType);
        }
    }

    /// <summary>
    /// Supplies the preview control with templates: each one holds a single SQMethodLightArtist
    /// built from the form's current data.
    /// </summary>
    private class LightArtistTemplateProvider : PreviewControl.ITemplateProvider, IDisposable
    {
        public event EventHandler? PreviewNeeded;
        private readonly LightArtistEditorForm? parentForm;
        private bool disposedValue;
        private readonly CustomTemplateCreator templateCreator = new CustomTemplateCreator();

        public LightArtistTemplateProvider(LightArtistEditorForm parentForm)
        {
            this.parentForm = parentForm;
        }

        TemplateExport.TemplateInfo PreviewControl.ITemplateProvider.CreateTemplate()
        {
            var m = new SQMethodLightArtist { EditableParams = parentForm!.LightArtistData };
            // The method is passed in a one-element array, with 0 as the last argument.
            return templateCreator.CreateTemplate(fakeDocSize, [m], 0);
        }

        bool PreviewControl.ITemplateProvider.CleanupTemplate(TemplateExport.TemplateInfo templateInfo)
        {
            return templateCreator.CleanupTemplate(templateInfo);
        }

        public void DoPreview()
        {
            // Does nothing if no listener is attached.
            PreviewNeeded?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes a repeat Dispose a no-op.
            if (!disposedValue)
            {
                if (disposing)
                {
                    templateCreator.Dispose();
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
