using PhotoTestTool2.Properties;
using SysLib;

namespace PhotoTestTool2.TemplateExport
{
    public static class JoinDocumentsFormHelper
    {
        /// <summary>Opens the help on orientation documents (joining, splitting, copying).</summary>
        public static void OpenHelpLink() => SystemUtils.OpenHyperlink(StringResources.JoinDocumentsFormHelpLink);
    }
}
