namespace PhotoTestTool2.Localization;

public class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
{
}
