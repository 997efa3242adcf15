/*
 * Shows a tattoo sprite image with its anchor point marked. The base resources image step supplies
 * the image path, which is resolved against the original resources folder and copied to a temp
 * file. If the anchor parameter parses as a point, a small red dot is drawn on the copy. The temp
 * copy becomes ResultPath and is deleted in cleanup.
 */
using PhotoTestTool2.Methods.Reflection;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GeometryPrimitives;

namespace TemplateDebugger.Core.Model.Steps;

using PhotoTestTool2.TemplateExport;
using SixLabors.ImageSharp.Drawing;
using SixLabors.ImageSharp.Drawing.Processing;

internal class TattooAnchorStep : ResourcesImageStep
{
    private readonly string parameters;
    private string tempFile;

    public static TattooAnchorStep Create(TemplateContext ctx, string plotFileName, string paramKeyValue)
    {
        return new TattooAnchorStep(ctx, plotFileName, paramKeyValue);
    }

    protected TattooAnchorStep(TemplateContext ctx, string plotFileName, string paramKeyValue) : base(ctx,
        plotFileName)
    {
        // The pair is split into key and value; the key becomes the step name and the value is
        // kept for point parsing.
        var paramKeyValuePair = MethodFactory.SplitKeyValue(paramKeyValue);
        this.parameters = paramKeyValuePair.Item2;
        this.Name = paramKeyValuePair.Item1;
        this.SetDescription(paramKeyValue);
        this.tempFile = string.Empty;
    }

    protected bool TryParseDrawPoint(string points, int plotWidth, int plotHeight, out PointF point)
    {
        if (MethodFactory.ParseSingleParameter<Point2D>(points, out var parsedValue)!=MethodFactory.ParseResult.Success)
        {
            point = default;
            return false;
        }
        var pos = (Point2D)parsedValue;
        // Point2D coordinates are multiplied by the image size, so they act as fractions: (0.5,
        // 0.25) on a 200×100 image gives pixel (100, 25).
        point = new PointF
        {
            X = (float)pos.X * plotWidth,
            Y = (float)pos.Y * plotHeight,
        };
        return true;
    }

    protected override async Task ProcessInternalAsync(CancellationToken token)
    {
        await base.ProcessInternalAsync(token);
        if (this.ResultPath == null)
            throw new InvalidOperationException();
        // ResultPath from the base is relative to the original resources folder.
        this.ResultPath = Path.Combine(this.ctx.OriginalResourcesPath, this.ResultPath);
        
        this.tempFile = IOLib.FilePathUtils.GetTempFilePath();
        // Drawing on a copy leaves the original resource file unchanged.
        File.Copy(this.ResultPath, this.tempFile, true);

        this.ResultPath = this.tempFile;
        using var img = await Image.LoadAsync(this.ResultPath, token);
        if (this.TryParseDrawPoint(this.parameters, img.Width, img.Height, out var point))
        {
            // A filled red ellipse of radius 1 marks the point; when parsing fails, the copy is
            // shown unmarked.
            IPath polygon = new EllipsePolygon(point.X, point.Y, 1f);
            img.Mutate(x => x.Fill(Color.Red, polygon));
            await img.SaveAsPngAsync(this.ResultPath, token);
        }
    }

    protected override void CleanupInternal()
    {
        try
        {
            if (this.tempFile != null && !string.IsNullOrEmpty(this.tempFile))
                IOLib.FilesystemUtils.DeleteFile(this.tempFile, false);
        }
        catch (IOException)
        {
            // ignore
        }

        base.CleanupInternal();
    }
}
