namespace PhotoTestTool2.Methods;

/// <summary>The face detection's settings: whether its mask is uploaded with the result.</summary>
public class SQMethodFaceMaskControl : SQMethodMasksControl
{
    public bool UploadMask { get; set; }

    protected override IEnumerable<(string Key, object Value)> GetParams() => [("upload_mask", UploadMask)];
}
