/*
 * Supplies the sprite position controls' captions and tooltips from the program's string
 * resources. Every property is expression-bodied, so its resource is read at each access and not
 * once when the localizer is built.
 */
using ControlLibrary.Sprite;
using PhotoTestTool2.Properties;
using SpriteLib;

namespace PhotoTestTool2.PositionEditors
{
    /// <summary>The sprite position controls' texts in the program's language.</summary>
    public class SpriteControlLocalizer : ISpriteFaceControlLocalizer
    {
        public string PredefinedPositionHeader => StringResources.SpriteControlPredefinedPosition;
        public string PositionTabText => StringResources.SpriteControlPositionTab;
        public string SizeTabText => StringResources.SpriteControlSizeTab;
        public string RotationTabText => StringResources.SpriteControlRotationTab;
        /// <summary>
        /// The reset button uses the program's general Reset text, not a text of its own.
        /// </summary>
        public string ResetPositionButtonText => StringResources.Reset;
        /// <summary>
        /// The sliding check box takes its text and its tooltip from two separate resources.
        /// </summary>
        public string SlidePositionCheckBoxText => StringResources.SpriteControlSliding;
        public string SlidePositionCheckBoxTooltipText => StringResources.SpriteControlSlidingTooltip;
        public string ClickToChangeDirectionTooltipCaption => StringResources.SpriteControlRightClickToChangeDirection;

        /// <summary>The point type's text is SpriteControlPoint followed by the type's name.</summary>
        public string TextByFacePointType(PointType type) =>
            StringResources.ResourceManager.GetString("SpriteControlPoint" + type, StringResources.Culture) ?? type.ToString();
    }
}
