/*
 * Runs a step on a private copy of the template. It copies the original resources folder into a
 * fresh temp folder, deserializes the template model, and writes the possibly edited model back as
 * inserttemplate.xml in that copy. It then runs the processing service over the copied files.
 * Subclasses edit TemplateInfo in PrepareModelInternal after calling the base. The result is
 * copied to its own temp file held in ResultPath; the working folder is deleted in cleanup and the
 * result file on dispose.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PhotoTestTool2.Processing;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using IOLib;

namespace TemplateDebugger.Core.Model.Steps;

internal class StepBaseWithResources : StepBase
{
    protected string? ResourcesPath;
    protected InsertTemplateInfo? TemplateInfo;
    /// <summary>
    /// Passed to the processing call; this class never sets it, so it stays false unless a subclass
    /// sets it.
    /// </summary>
    protected bool IsAnimated;

    private string tempRoot;

    protected StepBaseWithResources(TemplateContext ctx) : base(ctx)
    {
    }

    protected override async Task ProcessInternalAsync(CancellationToken token)
    {
        await base.ProcessInternalAsync(token);
        if (this.ResourcesPath == null)
            throw new InvalidOperationException("ResourcesPath is null. Call CopyResources first");

        var directoryInfo = new DirectoryInfo(this.ResourcesPath);
        // The processing receives the names of the files at the top level of the copied folder
        // only.
        var srcFiles = directoryInfo.EnumerateFiles().Select(x => x.Name).ToList();
        var processing = this.ctx.GetProcessing();
        try
        {
            var result = await processing.Process(this.ResourcesPath, srcFiles,
                                                  this.ctx.TestImages, token,
                                                  this.IsAnimated);
            token.ThrowIfCancellationRequested();
            // Message and ResultPath are cleared before the outcome is set, so a rerun does not
            // keep stale values.
            this.Message = null;
            this.ResultPath = null;
            if (result.Success)
            {
                try
                {
                    // The result is copied to a new temp file that ResultPath keeps after
                    // processing ends; a copy failure becomes the step's Message and leaves no
                    // result.
                    var tmp = FilePathUtils.GetTempFilePath(Path.GetExtension(result.ResultPath));
                    File.Copy(result.ResultPath, tmp);
                    this.ResultPath = tmp;
                }
                catch (IOException ex)
                {
                    this.Message = $"Не удалось скопировать результат {result.ResultPath}: {ex.Message}";
                }
            }
            else
            {
                this.Message = result.ErrorMessage;
            }
        }
        finally
        {
            // The processing object is disposed whether Process succeeds or throws.
            processing?.Dispose();
        }
    }

    [MemberNotNull(nameof(ResourcesPath))]
    [MemberNotNull(nameof(tempRoot))]
    protected override void CopyResourcesInternal(CancellationToken token)
    {
        base.CopyResourcesInternal(token);
        // Each run gets a new temp folder under ctx.TempFolder, and the resources go into its
        // resources subfolder.
        this.tempRoot = FilePathUtils.GetTempFilePathInFolder(this.ctx.TempFolder, null);
        this.ResourcesPath = Path.Combine(this.tempRoot, "resources");
        FilesystemUtils.CopyDirectory(this.ctx.OriginalResourcesPath, this.ResourcesPath, false);
    }

    [MemberNotNull(nameof(TemplateInfo))]
    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        // Subclasses call this base first and then edit the returned TemplateInfo before it is
        // written.
        this.TemplateInfo = this.ctx.Deserialize();
    }

    protected override void WriteModelInternal(CancellationToken token)
    {
        if (this.ResourcesPath == null)
            throw new InvalidOperationException("ResourcesPath is null. Call CopyResources first.");
        if (this.TemplateInfo == null)
            throw new InvalidOperationException("TemplateInfo is null. Call PrepareModel first.");
        base.WriteModelInternal(token);

        // File.Create overwrites any inserttemplate.xml copied from the original resources, so
        // processing sees the edited model.
        using var filestream = File.Create(Path.Combine(this.ResourcesPath, "inserttemplate.xml"));
        XmlUtils.Serialize(filestream, this.TemplateInfo);
    }

    protected override void CleanupInternal()
    {
        try
        {
            // Deletes the whole temp root, including the resources copy; errors are ignored
            // because cleanup also runs after failures.
            if (this.tempRoot != null && !string.IsNullOrEmpty(this.tempRoot))
                Directory.Delete(this.tempRoot, true);
        }
        catch (Exception)
        {
            // ignore
        }
    }

    protected override void Dispose(bool disposing)
    {
        try
        {
            // The result copy outlives cleanup so it can be shown, and is deleted only when the
            // step is disposed.
            if (this.ResultPath != null && !string.IsNullOrEmpty(this.ResultPath))
                FilesystemUtils.DeleteFile(this.ResultPath, false);
        }
        catch (IOException)
        {
            // ignore
        }
        base.Dispose(disposing);
    }
}
