/*
 * Face parts as distinct bits, so parts combine; None means no parts, and Description holds
 * display names.
 */
using System.ComponentModel;

namespace PhotoTestTool2.TemplateExport;

[Flags]
public enum FaceSegments
{
    None = 0,
    [Description("кожа")] Skin = 1,
    [Description("брови")] Brows = 2,
    [Description("глаза")] Eyes = 4,
    [Description("нос")] Nose = 8,
    [Description("губы")] Lips = 16,
    [Description("волосы")] Hair = 32,
}
