namespace PhotoTestTool2.Core;

/// <summary>The outcome of checking a template before processing.</summary>
public enum ValidationResult
{
    OK,
    /// <summary>Errors were found and the user chose to go on.</summary>
    ContinueWithErrors,
    Failed,
}
