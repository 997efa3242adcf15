using System.ComponentModel;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.Localization;

/// <summary>A description read from StringResources under its key, in the current UI language.</summary>
public class LocalizedDescriptionAttribute(string resourceKey) : DescriptionAttribute
{
    public override string Description => StringResources.ResourceManager.GetString(resourceKey, StringResources.Culture) ?? resourceKey;
}
