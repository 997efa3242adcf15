using System.Drawing;
using ControlLibrary.Sprite;
using PhotoTestTool2.CustomUI.MenuDescriptor;
using SpriteLib;
using SystemDialogs;

namespace PhotoTestTool2.PositionEditors
{
    /// <summary>
    /// What the face and sprite position editors ask of their form in common: the edited object, the
    /// previews and their progress, the position control, the menus and messages.
    /// </summary>
    public interface IPositionEditorCommonUI : IMessageBoxProvider
    {
        object ContextInstance { get; }
        bool AutoPreviewAllowed { get; set; }
        event EventHandler AutoPreviewAllowedChanged;
        bool PreviewButtonVisible { set; }
        bool IsPreviewVisible(int index);
        void SetPreview(int index, string imagePath, string imageText = null);
        void FitPreview(int index);
        void ProgressStep();
        int ProcessingProgressBarValue { set; }
        bool ProcessingProgressBarVisible { set; }
        bool CancelProgressButtonVisible { set; }
        event EventHandler<PositionChangedEventArgs> PositionChanged;
        event EventHandler PreviewButtonClick;
        event EventHandler CancelProgressClick;
        List<PositionPoint> GetWeighedPosition();
        StickerPosition GetPosition();
        void ResetPosition();
        void FillCopyFromMenu(MenuDescriptor menuDescriptor);
        void FillAdditionalLayersMenu(MenuDescriptor menuDescriptor);
    }
}
