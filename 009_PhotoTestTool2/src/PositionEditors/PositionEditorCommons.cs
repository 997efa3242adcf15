using ControlLibrary.Sprite;

namespace PhotoTestTool2.PositionEditors
{
    /// <summary>What the position editors for <typeparamref name="TParams"/> share.</summary>
    public static class PositionEditorCommons<TParams>
    {
        /// <summary>The texts of the sprite position controls.</summary>
        public static ISpriteFaceControlLocalizer SpriteControlLocalizer { get; } = new SpriteControlLocalizer();
    }
}
