namespace SystemDialogs;

/// <summary>
/// Checks the chosen paths before the dialog closes; false keeps the dialog open and shows the error.
/// </summary>
public delegate bool ValidatePathHandler(SelectFileOptionsBase options, string[] paths, out string error);

public abstract class SelectFileOptionsBase(string? initialDir = null, string? fileName = null,
    ValidatePathHandler? validatePath = null, string? fileFilter = null)
{
    public string? InitialDir { get; set; } = initialDir;
    public string? FileName { get; set; } = fileName;
    public ValidatePathHandler? ValidatePath { get; set; } = validatePath;
    /// <summary>A dialog filter such as "ZIP | *.zip".</summary>
    public string? Filter { get; set; } = fileFilter;
}

public class SelectFileToReadOptions(string? initialDir = null, string? fileName = null,
    ValidatePathHandler? validatePath = null, string? fileFilter = null, bool multiSelect = false)
    : SelectFileOptionsBase(initialDir, fileName, validatePath, fileFilter)
{
    public bool MultiSelect { get; set; } = multiSelect;
}

public class SelectFileToWriteOptions(string? initialDir = null, string? fileName = null,
    ValidatePathHandler? validatePath = null, string? fileFilter = null, string? defaultExtension = null)
    : SelectFileOptionsBase(initialDir, fileName, validatePath, fileFilter)
{
    public string? DefaultExtension { get; set; } = defaultExtension;
}

public class SelectFolderOptions(string? description = null, string? initialDir = null,
    bool allowCreateFolder = false, bool multiselect = false)
{
    public string? Description { get; set; } = description;
    public string? InitialDir { get; set; } = initialDir;
    public bool AllowCreateFolder { get; set; } = allowCreateFolder;
    public bool Multiselect { get; set; } = multiselect;
}
