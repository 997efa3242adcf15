using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary.Sprite;
using GeometryPrimitives;
using IOLib;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.CustomUI.MenuDescriptor;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Processing;
using PhotoTestTool2.Project;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using SpriteLib;
using SystemDialogs;

namespace PhotoTestTool2.PositionEditors
{
    /// <summary>
    /// What the sprite and face editors share: a working copy of the edited value (Value is the copy once
    /// saved, the original otherwise), the previews of the copy on the test photos, the copy-from menu, help,
    /// and Save, which refuses a position without points and stores the copy into the method, recording the old
    /// value with the methods editor's cancellation service.
    /// </summary>
    public abstract class PositionEditorBase<TParams> : IDisposable
        where TParams : class
    {
        private const int PreviewCount = 6;

        private readonly IPositionEditorCommonUI ui;
        private readonly IServiceProvider provider;
        private readonly bool autoPreview;
        private readonly TParams original;
        private readonly Func<TParams, TParams> clone;
        private readonly CustomTemplateCreator templateCreator = new();
        private readonly LocalProcessing processing = new();
        private CancellationTokenSource previewCancellation;
        private bool saved;

        protected PositionEditorBase(IPositionEditorCommonUI ui, object value, IServiceProvider provider, bool autoPreview, Func<TParams, TParams> clone)
        {
            this.ui = ui;
            this.provider = provider;
            this.autoPreview = autoPreview;
            this.clone = clone;
            original = (TParams)value;
            EditableParamsCopy = clone(original);
            Method = ui?.ContextInstance as SQMethodBase;
        }

        public TParams EditableParamsCopy { get; private set; }

        public object Value => saved ? EditableParamsCopy : original;

        /// <summary>The method whose parameters are edited; none when the form was opened on something else.</summary>
        protected SQMethodBase Method { get; }

        protected abstract List<PositionPoint> PositionOf(TParams editableParams);

        /// <summary>The methods Save stores the copy into, besides the edited one.</summary>
        protected virtual IEnumerable<SQMethodBase> OtherMethodsToSave() => [];

        /// <summary>The copy's position in the form has changed.</summary>
        protected abstract void OnPositionChanged();

        /// <summary>Where the preview comes from: the edited method drawing the copy.</summary>
        protected abstract IEnumerable<SQMethodBase> PreviewMethods();

        /// <summary>The methods of a layer as the methods editor holds them now (its list of the edited layer).</summary>
        protected IEnumerable<SQMethodBase> CurrentMethods(TemplateUserImageInfo userImage)
        {
            var current = (ICurrentListService<SQMethodBase>)provider?.GetService(typeof(ICurrentListService<SQMethodBase>));
            return userImage == null ? [] : userImage == Method?.UserImage && current != null ? current.CurrentList : userImage.MethodsList;
        }

        /// <summary>Shows the copy in the form.</summary>
        protected abstract void ShowCopy();

        /// <summary>Takes another method's position into the copy; false without one.</summary>
        protected bool CopyFrom(TParams source)
        {
            if (source == null)
                return false;
            EditableParamsCopy = clone(source);
            ShowCopy();
            return true;
        }

        /// <summary>
        /// Shows the copy (a copy without points starts on the default position), joins the form's events, fills its
        /// menus and previews.
        /// </summary>
        protected void AttachUI<TMethod>(Func<TMethod, TParams> positionParams, Func<TMethod, string> text)
            where TMethod : SQMethodBase
        {
            ShowCopy();
            ui.AutoPreviewAllowed = autoPreview;
            ui.PreviewButtonVisible = !autoPreview;
            ui.AutoPreviewAllowedChanged += OnAutoPreviewAllowedChanged;
            ui.PreviewButtonClick += OnPreviewButtonClick;
            ui.CancelProgressClick += OnCancelProgressClick;
            ui.PositionChanged += OnPositionChanged;

            var menu = new MenuDescriptor();
            foreach (var userImage in Method?.UserImage?.Parent?.UserImages ?? [])
            {
                var item = new MenuDescriptor { Text = userImage.Name };
                item.Items.AddRange(CurrentMethods(userImage).OfType<TMethod>().Where(x => x != Method).Select(x => new MenuDescriptor
                {
                    Text = text(x),
                    Click = () =>
                    {
                        if (CopyFrom(positionParams(x)))
                            DoPreviewIfAllowed();
                    },
                }));
                if (item.Items.Count > 0)
                    menu.Items.Add(item);
            }
            ui.FillCopyFromMenu(menu);
            ui.FillAdditionalLayersMenu(new MenuDescriptor());

            if (PositionOf(EditableParamsCopy).Count == 0)
            {
                ui.ResetPosition();
                OnPositionChanged();
            }
            DoPreviewIfAllowed();
        }

        private void OnAutoPreviewAllowedChanged(object sender, EventArgs e)
        {
            ui.PreviewButtonVisible = !ui.AutoPreviewAllowed;
            DoPreviewIfAllowed();
        }

        private void OnPreviewButtonClick(object sender, EventArgs e) => DoPreview();

        private void OnCancelProgressClick(object sender, EventArgs e) => previewCancellation?.Cancel();

        private void OnPositionChanged(object sender, PositionChangedEventArgs e)
        {
            if (e.AimIsMoving)
                return;
            OnPositionChanged();
            DoPreviewIfAllowed();
        }

        public void UIClose()
        {
            ui.AutoPreviewAllowedChanged -= OnAutoPreviewAllowedChanged;
            ui.PreviewButtonClick -= OnPreviewButtonClick;
            ui.CancelProgressClick -= OnCancelProgressClick;
            ui.PositionChanged -= OnPositionChanged;
            previewCancellation?.Cancel();
            previewCancellation = null;
        }

        /// <summary>
        /// Refuses a position without points; else stores the copy into the edited method (and copies of it into the
        /// others), each old value recorded with the cancellation service, so the methods editor's OK keeps it and
        /// its Cancel puts it back.
        /// </summary>
        public bool Save()
        {
            if (PositionOf(EditableParamsCopy).Count == 0)
            {
                ui.Show(StringResources.PositionEditorEmptyPosition, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
                return false;
            }

            var cancellation = (ICancellationService)provider?.GetService(typeof(ICancellationService));
            foreach (var method in OtherMethodsToSave().Where(x => x != Method).Prepend(Method).Where(x => x != null))
            {
                var property = TypeDescriptor.GetProperties(method)[nameof(SQMethodRasterization.PositionParams)];
                cancellation?.StoreOriginalValue(method, property, property.GetValue(method));
                property.SetValue(method, method == Method ? EditableParamsCopy : clone(EditableParamsCopy));
            }
            saved = true;
            return true;
        }

        public void DoPreviewIfAllowed()
        {
            if (ui.AutoPreviewAllowed)
                DoPreview();
        }

        /// <summary>
        /// Renders the copy on the first test photos, one for each preview shown; a newer preview cancels the older
        /// one. As PreviewControl does, a failed render shows its message in place of the image.
        /// </summary>
        private async void DoPreview()
        {
            previewCancellation?.Cancel();
            var cancellation = previewCancellation = new CancellationTokenSource();
            var token = cancellation.Token;
            var photos = ((PreviewControl.IImageProvider)provider?.GetService(typeof(PreviewControl.IImageProvider)))?.GetImages()
                .Take(PreviewCount).ToList() ?? [];
            var detectorVersionProvider = (IDetectorVersionProvider)provider?.GetService(typeof(IDetectorVersionProvider))
                ?? Ptt2Project.DefaultDetectorVersionProvider;
            ui.ProcessingProgressBarValue = 0;
            ui.ProcessingProgressBarVisible = ui.CancelProgressButtonVisible = photos.Count > 0;
            TemplateInfo template = null;
            try
            {
                for (var i = 0; i < photos.Count; i++)
                {
                    if (!ui.IsPreviewVisible(i))
                        continue;
                    template ??= templateCreator.CreateTemplate(new SizeD(1024, 1024), PreviewMethods().ToList(), Method?.UserImage?.ImageIndex ?? 0);
                    var result = await CustomTemplateCreator.GeneratePreviewAsync(template, detectorVersionProvider, photos[i].Path, processing, token);
                    if (token.IsCancellationRequested)
                        return;
                    ui.SetPreview(i, result.Success ? result.ResultPath : null, result.Success ? Path.GetFileName(photos[i].Path) : result.ErrorMessage);
                    if (result.Success)
                    {
                        ui.FitPreview(i);
                        FilesystemUtils.DeleteFile(result.ResultPath, false);
                    }
                    ui.ProgressStep();
                }
            }
            catch (Exception ex)
            {
                for (var i = 0; i < photos.Count && !token.IsCancellationRequested; i++)
                    ui.SetPreview(i, null, ex.Message);
            }
            finally
            {
                try
                {
                    if (template != null)
                        templateCreator.CleanupTemplate(template);
                }
                catch (Exception)
                {
                }
                if (cancellation == previewCancellation)
                    ui.ProcessingProgressBarVisible = ui.CancelProgressButtonVisible = false;
            }
        }

        /// <summary>The method's help page, beside the form.</summary>
        public void ShowHelpInBrowser() =>
            new MethodHelpBrowser { FilterDocumentationId = (Method ?? PreviewMethods().FirstOrDefault())?.Name }.Show(ui as IWin32Window);

        /// <summary>A position list: the custom entry first, then each preset, its aim the centre of its points.</summary>
        protected static List<PredefinedPosition> Presets(IFacePointsGenerator generator, params Preset[] presets) =>
            presets.Select(x => new PredefinedPosition
            {
                Name = x.Name,
                Points = x.Points.ToList(),
                AimPosition = new Point(
                    (int)Math.Round(x.Points.Average(p => FacePointEnumerator.All[p].x) * generator.PointsAreaSize.Width),
                    (int)Math.Round(x.Points.Average(p => FacePointEnumerator.All[p].y) * generator.PointsAreaSize.Height)),
                SizeBase = x.Size?.ToTuple(),
                Rotation = x.Rotation?.ToTuple(),
            }).Prepend(new PredefinedPosition { Name = StringResources.PositionPresetCustom, IsCustomEmpty = true }).ToList();

        /// <summary>A predefined position as data: its name, points, and the size and rotation pairs.</summary>
        protected record Preset(string Name, FacePoint[] Points, (FacePoint, FacePoint)? Size = null, (FacePoint, FacePoint)? Rotation = null);

        public void Dispose()
        {
            previewCancellation?.Cancel();
            templateCreator.Dispose();
        }
    }
}
