// Stand-in for Microsoft.Msagl.GraphViewerGdi.LayoutMethod: which layout the viewer runs.
namespace Microsoft.Msagl.GraphViewerGdi;

public enum LayoutMethod
{
    UseSettingsOfTheGraph,
    SugiyamaScheme,
}
