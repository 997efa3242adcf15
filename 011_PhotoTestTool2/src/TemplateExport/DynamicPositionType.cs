/*
 * Position kinds for a dynamic-position layer; Nothing, value 0, is the default.
 */
namespace PhotoTestTool2.TemplateExport;

public enum DynamicPositionType
{
    Nothing,
}
