namespace PhotoTestTool2.TemplateExport
{
    public static class JoinDocumentsFormHelper
    {
        /// <summary>Opens the help on orientation documents (the orientations job, a later issue of issue 8's list).</summary>
        public static void OpenHelpLink() => throw new NotImplementedException();
    }
}
