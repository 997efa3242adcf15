namespace PhotoTestTool2.Localization;

public class LocalizedDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
{
}
