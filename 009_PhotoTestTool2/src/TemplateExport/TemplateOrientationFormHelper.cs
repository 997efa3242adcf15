using PhotoTestTool2.TemplateExport.OrientationManager;
using SystemDialogs;

namespace PhotoTestTool2.TemplateExport
{
    /// <summary>
    /// The copy-orientation dialog's logic. The choices are plain; the rules (default names, the result
    /// and its checks) come with the orientations job (a later issue of issue 8's list).
    /// </summary>
    public class TemplateOrientationFormHelper
    {
        public static readonly TemplateOrientation[] ALL_ORIENTATIONS =
        {
            TemplateOrientation.Vertical, TemplateOrientation.Horizontal, TemplateOrientation.Square,
            TemplateOrientation.Strip, TemplateOrientation.Panorama
        };

        private readonly TemplateInfo template;
        private readonly string projectName;
        private readonly IMessageBoxProvider messageBoxProvider;

        public TemplateOrientationFormHelper(TemplateInfo template, string projectName, IMessageBoxProvider messageBoxProvider)
        {
            this.template = template;
            this.projectName = projectName;
            this.messageBoxProvider = messageBoxProvider;
        }

        public string GetDefaultNewDocFilename(string currentName, ComboItem source, ComboItem target) => throw new NotImplementedException();

        public string GetNewDocFileName(string name) => throw new NotImplementedException();

        public (bool Checked, bool Enabled) GetNewDocumentUiState() => throw new NotImplementedException();

        public CopySettings CreateResult(ComboItem source, ComboItem target, ComboItem change, bool newDocRequested, string newDocFileName) =>
            throw new NotImplementedException();

        public bool ValidateResult(CopySettings settings) => throw new NotImplementedException();

        /// <summary>An orientation in the dialog's lists; the empty item stands for no choice.</summary>
        public class ComboItem
        {
            public static readonly ComboItem EMPTY = new ComboItem(null);

            public ComboItem(TemplateOrientation? orientation)
            {
                Orientation = orientation;
            }

            public TemplateOrientation? Orientation { get; }

            public bool IsEmpty => Orientation == null;

            public override string ToString() => Orientation?.GetFriendlyName() ?? string.Empty;
        }
    }
}
