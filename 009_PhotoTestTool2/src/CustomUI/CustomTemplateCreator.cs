using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GeometryPrimitives;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Processing;
using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// Builds a one-layer template from filter methods for the editors' previews and renders it on a
    /// test photo.
    /// </summary>
    public class CustomTemplateCreator : IDisposable
    {
        // The filter editors' previews are their own job (a later issue).
        public TemplateInfo CreateTemplate(SizeD documentSize, List<SQMethodBase> methods, byte imageIndex) => throw new NotImplementedException();

        public bool CleanupTemplate(TemplateInfo templateInfo) => throw new NotImplementedException();

        public static Task<ProcessingResult> GeneratePreviewAsync(TemplateInfo templateDoc, IDetectorVersionProvider detectorVersionProvider,
            string testImageName, LocalProcessing processing, CancellationToken token) => throw new NotImplementedException();

        public void Dispose()
        {
        }
    }
}
