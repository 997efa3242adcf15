/*
 * Keeps a working copy of a rasterization's position parameters in step with the sprite form. For
 * a grouped sprite it also keeps a table of the group's rasterizations on the same layer. Form
 * events write points, aim, rotation, size and offset into the copy, and a mode change leaves an
 * empty control on that mode's default. Previews clone each visible row's method and give the
 * clone the copy. Save stores the copy into the rows marked as sharing the edited position, after
 * their blending flags are written.
 */
using System.ComponentModel;
using ControlLibrary.Sprite;
using PhotoTestTool2.Methods;
using PhotoTestTool2.PositionEditors.Common;
using PhotoTestTool2.Properties;
using SpriteLib;
using static PhotoTestTool2.Methods.SQMethodRasterization;

namespace PhotoTestTool2.PositionEditors.StickerEditor
{
    /// <summary>
    /// Edits a rasterization's sprite position through its form: by face, skeleton, animal-face or tattoo points
    /// with each mode's predefined positions, the size, rotation and centre offset, the object filter. A sprite of a
    /// group is edited with the group's other rasterizations onto the same layer (the sprites table).
    /// </summary>
    public class SpriteEditor : PositionEditorBase<EditableParams>
    {
        /// <summary>
        /// The same form the base holds, typed so the size, rotation and offset members can be
        /// reached.
        /// </summary>
        private readonly IStickerPositionEditorUI ui;
        /// <summary>
        /// Null when the form's context is not a rasterization; then the table is empty and the
        /// group, sprite path and name are null.
        /// </summary>
        private readonly SQMethodRasterization method;
        /// <summary>
        /// Set by the PositionMode setter, read and cleared by the next OnPositionChanged, and
        /// cleared by ShowCopy.
        /// </summary>
        private bool modeChanged;

        public SpriteEditor(IStickerPositionEditorUI ui, object value, IServiceProvider provider, bool autoPreview)
            : base(ui, value, provider, autoPreview, x => x.Clone())
        {
            this.ui = ui;
            method = Method as SQMethodRasterization;
            // Without a method there are no rows, and without a group the method stands alone.
            // Otherwise the rows are the rasterizations in the layer's current list whose sprite
            // has the same group.
            List<SQMethodRasterization> members = method == null ? [] : SpriteGroup == null ? [method]
                : CurrentMethods(method.UserImage).OfType<SQMethodRasterization>().Where(x => x.Sprite?.group == SpriteGroup).ToList();
            // One entry per distinct position under EditableParams' equality, so sprites sharing a
            // parameter object share an index.
            DifferentParams = members.Select(x => x.PositionParams).Distinct().ToList();
            // -1 when there is no method or its parameters are not among the members'.
            var editedIndex = method == null ? -1 : DifferentParams.IndexOf(method.PositionParams);
            // Example: group sprites A and B share P1 and C has P2, with A edited. DifferentParams
            // is then [P1, P2], diffIndex is 0, 0, 1 and PositionUsed is true, true, false.
            LinkedMethods = new BindingList<MethodDisplayInfo>(members.Select(x => new MethodDisplayInfo
            {
                method = x,
                originalMethod = x,
                diffIndex = DifferentParams.IndexOf(x.PositionParams),
                PositionUsed = DifferentParams.IndexOf(x.PositionParams) == editedIndex,
                UseBlending = x.UseBlending,
            }).ToList());
        }

        /// <summary>
        /// Presets puts the custom entry first, so ElementAt(1) below is the first named preset,
        /// here Eyes.
        /// </summary>
        public IEnumerable<PredefinedPosition> PredefinedFacePositions { get; } = Presets(SpritePointsGenerators.FaceWithoutCenters,
            new(StringResources.PositionPresetEyes, [FacePoint.LeftEyeOuter, FacePoint.LeftEyeInner, FacePoint.RightEyeInner, FacePoint.RightEyeOuter]),
            new(StringResources.PositionPresetForehead, [FacePoint.LeftBrow, FacePoint.RightBrow, FacePoint.TempleLeft, FacePoint.TempleRight]),
            new(StringResources.PositionPresetNose, [FacePoint.NoseBridge, FacePoint.NoseTip]),
            new(StringResources.PositionPresetMouth, [FacePoint.MouthLeft, FacePoint.MouthRight, FacePoint.UpperLip, FacePoint.LowerLip]),
            new(StringResources.PositionPresetChin, [FacePoint.ChinBottom, FacePoint.JawLeft, FacePoint.JawRight]));
        public PredefinedPosition DefaultFacePosition => PredefinedFacePositions.ElementAt(1);

        /// <summary>
        /// After its points, each named preset gives a size pair and then a rotation pair. The face
        /// presets give neither, so their SizeBase and Rotation stay null.
        /// </summary>
        public IEnumerable<PredefinedPosition> PredefinedSkeletonPositions { get; } = Presets(SpritePointsGenerators.Skeleton,
            new(StringResources.PositionPresetHead, [FacePoint.SkeletonNose, FacePoint.SkeletonRightEye, FacePoint.SkeletonLeftEye, FacePoint.SkeletonRightEar, FacePoint.SkeletonLeftEar],
                (FacePoint.SkeletonRightEye, FacePoint.SkeletonLeftEye), (FacePoint.SkeletonNeck, FacePoint.SkeletonNose)),
            new(StringResources.PositionPresetBody, [FacePoint.SkeletonRightShoulder, FacePoint.SkeletonLeftShoulder, FacePoint.SkeletonRightHip, FacePoint.SkeletonLeftHip],
                (FacePoint.SkeletonRightShoulder, FacePoint.SkeletonRightHip), (FacePoint.SkeletonRightHip, FacePoint.SkeletonRightShoulder)),
            new(StringResources.PositionPresetRightHand, [FacePoint.SkeletonRightWrist],
                (FacePoint.SkeletonRightElbow, FacePoint.SkeletonRightWrist), (FacePoint.SkeletonRightElbow, FacePoint.SkeletonRightWrist)),
            new(StringResources.PositionPresetLeftHand, [FacePoint.SkeletonLeftWrist],
                (FacePoint.SkeletonLeftElbow, FacePoint.SkeletonLeftWrist), (FacePoint.SkeletonLeftElbow, FacePoint.SkeletonLeftWrist)));
        public PredefinedPosition DefaultSkeletonPosition => PredefinedSkeletonPositions.ElementAt(1);

        public IEnumerable<PredefinedPosition> PredefinedAnimalFacePositions { get; } = Presets(SpritePointsGenerators.AnimalsFace,
            new(StringResources.PositionPresetHead, [FacePoint.AnimalLeftEar, FacePoint.AnimalRightEar, FacePoint.AnimalLeftEye, FacePoint.AnimalRightEye, FacePoint.AnimalNose, FacePoint.AnimalMouth],
                (FacePoint.AnimalLeftEye, FacePoint.AnimalRightEye), (FacePoint.AnimalLeftEye, FacePoint.AnimalRightEye)),
            new(StringResources.PositionPresetNose, [FacePoint.AnimalNose],
                (FacePoint.AnimalLeftEye, FacePoint.AnimalRightEye), (FacePoint.AnimalLeftEye, FacePoint.AnimalRightEye)));
        public PredefinedPosition DefaultAnimalFacePosition => PredefinedAnimalFacePositions.ElementAt(1);

        /// <summary>
        /// Tattoo presets give only a size pair, between the eye centres, so their rotation stays
        /// null.
        /// </summary>
        public IEnumerable<PredefinedPosition> PredefinedTattooFacePositions { get; } = Presets(SpritePointsGenerators.Tattoo,
            new(StringResources.PositionPresetForehead, [FacePoint.LeftBrow, FacePoint.RightBrow, FacePoint.TempleLeft, FacePoint.TempleRight],
                (FacePoint.LeftEyeCenter, FacePoint.RightEyeCenter)),
            new(StringResources.PositionPresetLeftCheek, [FacePoint.LeftEyeOuter, FacePoint.JawLeft, FacePoint.MouthLeft], (FacePoint.LeftEyeCenter, FacePoint.RightEyeCenter)),
            new(StringResources.PositionPresetRightCheek, [FacePoint.RightEyeOuter, FacePoint.JawRight, FacePoint.MouthRight], (FacePoint.LeftEyeCenter, FacePoint.RightEyeCenter)));
        public PredefinedPosition DefaultTattooFacePositions => PredefinedTattooFacePositions.ElementAt(1);

        /// <summary>The size list: the face features in the face mode; else one entry, the distance between the size points.</summary>
        public List<FaceFeatureDescription> FaceFeatures => PositionMode == PositionModeEnum.Face
            ?
            [
                new() { Value = FaceFeature.FaceWidth, FaceCaption = StringResources.SpriteFormFeatureFaceWidth },
                new() { Value = FaceFeature.FaceHeight, FaceCaption = StringResources.SpriteFormFeatureFaceHeight },
                new() { Value = FaceFeature.EyesDistance, FaceCaption = StringResources.SpriteFormFeatureEyesDistance },
            ]
            : [new() { Value = EditableParamsCopy.Size.Feature, SkeletonCaption = StringResources.SpriteFormFeatureSizePoints }];

        /// <summary>
        /// A null group makes the constructor treat the sprite as standing alone.
        /// </summary>
        public TemplateExport.TemplateSpriteInfo.GroupInfo SpriteGroup => method?.Sprite?.group;

        /// <summary>The group's distinct positions; a row's diffIndex points into it.</summary>
        public List<EditableParams> DifferentParams { get; }

        /// <summary>
        /// Rows the form's table can edit in place. PreviewMethods reads their Visible flag, and
        /// OtherMethodsToSave reads UseBlending and PositionUsed.
        /// </summary>
        public BindingList<MethodDisplayInfo> LinkedMethods { get; }

        public string StickerViewImagePath => method?.Sprite?.LayerPngPath;

        public string StickerName => method?.Sprite?.Name;

        /// <summary>Set by the form as its mode changes, which resets the object filter in the copy.</summary>
        public PositionModeEnum PositionMode
        {
            get => EditableParamsCopy.PositionMode;
            set
            {
                EditableParamsCopy.PositionMode = value;
                // The next OnPositionChanged uses this flag to check whether the new mode's
                // control holds any points.
                modeChanged = true;
            }
        }

        /// <summary>Shows the copy (its object filter kept through the mode change), else the default position.</summary>
        public void UIReady()
        {
            AttachUI<SQMethodRasterization>(x => x.PositionParams, x => $"{x.FriendlyName} \"{x.Sprite?.Name}\"");
            // Joined after AttachUI, so any size or offset event raised while AttachUI first shows
            // the copy is not handled here.
            ui.SizeValueChanged += OnSizeValueChanged;
            ui.CenterOffsetValueChanged += OnCenterOffsetValueChanged;
        }

        protected override void ShowCopy()
        {
            var copy = EditableParamsCopy;
            // The object index, animal type and error flag are saved before the form is updated
            // and restored after it, so whatever the update writes into these fields of the copy
            // is undone.
            var filter = (copy.ObjectIndex, copy.AnimalType, copy.FailOnDetectionErrors);
            ui.UpdateSettingsFromEditableParams(copy);
            (copy.ObjectIndex, copy.AnimalType, copy.FailOnDetectionErrors) = filter;
            // Cleared last, so a mode change made while the copy is being shown is not taken for
            // the user's choice.
            modeChanged = false;
        }

        /// <summary>Takes another rasterization's parameters into the copy.</summary>
        public bool CopyPositionFromItem(SQMethodRasterization source) => CopyFrom(source?.PositionParams);

        /// <summary>The control of a newly chosen mode starts on its default position when it holds none.</summary>
        protected override void OnPositionChanged()
        {
            if (modeChanged)
            {
                modeChanged = false;
                // The newly chosen mode's control holds no weighted points, so it is reset to its
                // default and the method runs again. On that second run modeChanged is false, so
                // it reads the reset position into the copy instead of looping.
                if (ui.GetWeighedPosition().Count == 0)
                {
                    ui.ResetPosition();
                    OnPositionChanged();
                    return;
                }
            }

            var copy = EditableParamsCopy;
            // Size is replaced as a whole from the form, so it also overwrites any value
            // OnSizeValueChanged stored earlier.
            copy.Position = ui.GetWeighedPosition();
            copy.InnerRectPoint = ui.GetPosition().AimPosition;
            copy.Rotation = ui.GetRotation();
            copy.Size = ui.GetSize();
        }

        private void OnSizeValueChanged(object sender, EventArgs e)
        {
            // The decimal is truncated, so 12.7 becomes 12. A value outside the uint range throws
            // OverflowException.
            EditableParamsCopy.Size.Value = (uint)ui.SizeValue;
            DoPreviewIfAllowed();
        }

        /// <summary>The form shows the offset with Y down and redraws from the copy at once: it is stored Y up here.</summary>
        private void OnCenterOffsetValueChanged(object sender, EventArgs e) =>
            EditableParamsCopy.SpriteCenterOffset = new System.Drawing.Point((int)ui.CenterOffset.X, -(int)ui.CenterOffset.Y);

        /// <summary>
        /// Save and AttachUI both test this list for emptiness.
        /// </summary>
        protected override List<PositionPoint> PositionOf(EditableParams editableParams) => editableParams.Position;

        /// <summary>The group's rows of the chosen position take the copy and their blending.</summary>
        protected override IEnumerable<SQMethodBase> OtherMethodsToSave()
        {
            // This runs when Save enumerates it, after the empty-position check. Blending is
            // written straight into every row's method, including rows that do not use the
            // position.
            foreach (var row in LinkedMethods)
                row.originalMethod.UseBlending = row.UseBlending;
            // Save skips the edited method here because it already puts that method first.
            return LinkedMethods.Where(x => x.PositionUsed).Select(x => x.originalMethod);
        }

        /// <summary>The visible sprites of the group (or the one sprite) drawn by the copy.</summary>
        protected override IEnumerable<SQMethodBase> PreviewMethods() =>
            (LinkedMethods.Count == 0 ? [new SQMethodRasterization()] : LinkedMethods.Where(x => x.Visible).Select(x => x.method)).Select(x =>
            {
                // Every clone is given the same copy object rather than a clone of it. Without
                // rows, one default rasterization draws the copy.
                var preview = (SQMethodRasterization)x.Clone();
                preview.PositionParams = EditableParamsCopy;
                return preview;
            });

        /// <summary>A row of the group's sprite table.</summary>
        public class MethodDisplayInfo
        {
            /// <summary>
            /// What the preview clones; the constructor sets it to the same method as
            /// originalMethod.
            /// </summary>
            public SQMethodRasterization method { get; set; }
            /// <summary>
            /// The method Save writes the position and blending into.
            /// </summary>
            public SQMethodRasterization originalMethod { get; set; }
            /// <summary>
            /// Index into DifferentParams; rows sharing a position share an index.
            /// </summary>
            public int diffIndex { get; set; }
            public string Name => method.Sprite.Name;
            /// <summary>
            /// Starts true, so every row is previewed until the table unticks it.
            /// </summary>
            public bool Visible { get; set; } = true;
            public bool UseBlending { get; set; }
            /// <summary>
            /// Starts true for the rows whose position equals the edited method's; Save gives only
            /// these rows the copy.
            /// </summary>
            public bool PositionUsed { get; set; }
        }
    }
}
