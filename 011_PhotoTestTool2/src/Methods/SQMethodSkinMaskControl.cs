namespace PhotoTestTool2.Methods;

/// <summary>The skin detection's settings: whether holes in the mask are filled, and whether it is uploaded with the result.</summary>
public class SQMethodSkinMaskControl : SQMethodMasksControl
{
    public bool FillHoles { get; set; }

    public bool UploadMask { get; set; }

    protected override IEnumerable<(string Key, object Value)> GetParams() => [("fill_holes", FillHoles), ("upload_mask", UploadMask)];
}
