using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using GeometryPrimitives;
using IOLib;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Processing;
using PhotoTestTool2.Processing.Xml;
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
        /// <summary>The resources folder written for each template made here, until its clean-up.</summary>
        private static readonly ConditionalWeakTable<TemplateInfo, string> resourcesFolders = new();

        private readonly List<TemplateInfo> created = [];

        /// <summary>
        /// A template of one frame in a document of <paramref name="documentSize"/>: a photo region showing test photo
        /// <paramref name="imageIndex"/> over the whole frame, with <paramref name="methods"/>; its resources are written
        /// into a temporary folder of their own.
        /// </summary>
        public TemplateInfo CreateTemplate(SizeD documentSize, List<SQMethodBase> methods, byte imageIndex)
        {
            var orientation = new TemplateOrientationInfo
            {
                Orientation = TemplateOrientationExtensions.FromProportion((float)(documentSize.Width / documentSize.Height)),
                Width = (int)documentSize.Width,
                Height = (int)documentSize.Height,
            };
            orientation.Add(new TemplateUserImageInfo { Name = "preview", ImageIndex = imageIndex, MethodsList = methods });
            var template = new TemplateInfo { Frames = [new TemplateFrameInfo { OrientationsXml = [orientation] }] };
            var folder = FilePathUtils.GetTempFilePath();
            TemplateResourcesWriter.Write(template, null, folder);
            resourcesFolders.Add(template, folder);
            lock (created)
                created.Add(template);
            return template;
        }

        /// <summary>Removes the template's resources; false when they were removed before (or it was not made here).</summary>
        public bool CleanupTemplate(TemplateInfo templateInfo)
        {
            if (templateInfo == null || !resourcesFolders.TryGetValue(templateInfo, out var folder))
                return false;
            resourcesFolders.Remove(templateInfo);
            lock (created)
                created.Remove(templateInfo);
            Directory.Delete(folder, true);
            return true;
        }

        /// <summary>
        /// Renders <paramref name="templateDoc"/> on the test photo through <paramref name="processing"/>; the result is
        /// a temporary file of the caller's, the rest of the work is removed. Null for no template (nothing to preview).
        /// The template names no detections, so the detector versions are not asked.
        /// </summary>
        public static async Task<ProcessingResult> GeneratePreviewAsync(TemplateInfo templateDoc, IDetectorVersionProvider detectorVersionProvider,
            string testImageName, LocalProcessing processing, CancellationToken token)
        {
            if (templateDoc == null)
                return null;
            resourcesFolders.TryGetValue(templateDoc, out var folder);
            PhotosPreparationResult photos;
            // One processing object serves the previews of an editor: the template and its photo are prepared together.
            lock (processing)
            {
                var preparation = processing.PrepareTemplate(Directory.GetFiles(folder).Select(Path.GetFileName).ToList(), folder, token);
                if (!preparation.Success)
                    return new ProcessingResult { ErrorMessage = preparation.ErrorMessage };
                photos = processing.PrepareTestImages(new CollageMethod { TemplateName = processing.TemplateName }, [testImageName]);
            }
            var workFolder = Path.GetDirectoryName(photos.ipc.ResourcesPath);
            try
            {
                if (!photos.Success)
                    return new ProcessingResult { ErrorMessage = string.Concat(photos.ErrorMessages) };
                return KeepResult(await processing.ProcessTemplateAsync(photos.ipc, token));
            }
            finally
            {
                Directory.Delete(workFolder, true);
            }
        }

        /// <summary>Moves a successful render's result out of the processing's work folder, to a temporary file of the caller's.</summary>
        internal static ProcessingResult KeepResult(ProcessingResult result)
        {
            if (result.Success)
            {
                var kept = FilePathUtils.GetTempFilePath(Path.GetExtension(result.ResultPath));
                File.Move(result.ResultPath, kept);
                result.ResultPath = kept;
            }
            return result;
        }

        public void Dispose()
        {
            lock (created)
                foreach (var template in created.ToList())
                    CleanupTemplate(template);
        }
    }
}
