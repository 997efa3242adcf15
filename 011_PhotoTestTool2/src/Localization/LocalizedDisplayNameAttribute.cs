using System.ComponentModel;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.Localization;

/// <summary>A display name read from StringResources under its key, in the current UI language.</summary>
public class LocalizedDisplayNameAttribute(string resourceKey) : DisplayNameAttribute
{
    public override string DisplayName => StringResources.ResourceManager.GetString(resourceKey, StringResources.Culture) ?? resourceKey;
}
