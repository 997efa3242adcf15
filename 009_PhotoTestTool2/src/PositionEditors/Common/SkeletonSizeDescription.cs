namespace PhotoTestTool2.PositionEditors.Common
{
    /// <summary>A size base as the size list shows it in the skeleton, animal-face and tattoo modes.</summary>
    public class SkeletonSizeDescription
    {
        public string SkeletonCaption { get; set; }
    }
}
