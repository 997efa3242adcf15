namespace PhotoTestTool2.TemplateExport;

/// <summary>A user photo region that cannot be converted to the kind asked for; its message is shown to the user.</summary>
public class UserImageConverterException(string message) : Exception(message);
