using System;

namespace TemplateDebugger.Core.Services;

/// <summary>Navigates to a location identified by a URI.</summary>
public interface IStepNavigationService
{
    /// <summary>
    /// Takes an absolute or relative Uri identifying the target.
    /// </summary>
    void Navigate(Uri uri);
}
