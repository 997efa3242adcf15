/*
 * Three levels of gradient support: unsupported, partial or full.
 */
namespace PhotoTestTool2.TemplateExport;

public enum GradientSupport
{
    Unsupported,
    Partial,
    Full,
}
