namespace PhotoTestTool2.Methods;

/// <summary>Settings of the image picker for the property it is put on.</summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class ImagePickerSettingsAttribute : Attribute
{
    /// <summary>Whether OK with no image chosen sets the property to null.</summary>
    public bool AllowEmptySelection { get; set; }
}
