/*
 * Turns one method of an insert image's method list into a debug step. The constructor picks the
 * method whose Order equals maxOrder, or the override if one is given, and builds a description in
 * which the mask parameter's value becomes a clickable link. Create then attaches as children the
 * image sub-steps for that method, the per-image tattoo sub-steps and the blended-filter
 * sub-steps. When the model is prepared, the copied method list is cut after maxOrder so that
 * processing runs the chain only up to this method, with the override, if given, in the last slot.
 */
using PhotoTestTool2.Methods;
using PhotoTestTool2.Methods.Reflection;

namespace TemplateDebugger.Core.Model.Steps;

using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport.Xml;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;

internal class SingleMethodStep : MethodsStep
{
    /// <summary>
    /// Maps lowercase method names to the parameter that holds a detector mask name; every listed
    /// method uses src_mask.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> maskToHighlight = new Dictionary<string, string>
    {
        ["masks_control"] = "src_mask",
        ["draw_advance"] = "src_mask",
        ["inpaint"] = "src_mask",
        ["mask_contour"] = "src_mask",
        ["color_transfer"] = "src_mask",
        ["skin_healing"] = "src_mask",
    };

    private readonly InsertMethod? overrideLastMethod;

    public static SingleMethodStep Create(InsertImageContext ctx, int maxOrder, InsertMethod? overrideLastMethod = null)
    {
        // Items is assigned once, after construction, because the child factories need the
        // finished step or its Method.
        var step = new SingleMethodStep(ctx, maxOrder, overrideLastMethod);
        var items = new List<StepBase>();
        items.AddRange(MethodImageStep.GetImageSubsteps(ctx, step.Method));
        items.AddRange(TattooDetailStep.Create(ctx, maxOrder));
        items.AddRange(BlendedFilterStep.GetBlendedFilterSubsteps(ctx, step));
        step.Items = items.ToImmutableList();
        return step;
    }

    public int MaxOrder { get; }
    public InsertMethod Method { get; }

    protected SingleMethodStep(InsertImageContext ctx, int maxOrder, InsertMethod? overrideLastMethod) : base(ctx)
    {
        this.overrideLastMethod = overrideLastMethod;
        // First throws if no method has Order equal to maxOrder and no override was passed.
        this.Method = overrideLastMethod ?? ctx.OriginalInsertImage.MethodsList.First(x => x.Order == maxOrder);
        this.MaxOrder = maxOrder;
        this.Name = this.Method.Name;
        // The length of the name line is kept so that positions found in the raw parameter string
        // can be shifted past it inside Description.
        var paramStr = $"{this.Name}\n";
        var paramStrLength = paramStr.Length;
        this.Description = $"{paramStr}{this.Method.Parameters}";
        this.HighlightMaskNames(this.Method.Parameters, paramStrLength);
    }

    private void HighlightMaskNames(string methodParameters, int offset)
    {
        // Methods missing from the map get a plain description with no link.
        if (!maskToHighlight.Keys.Contains(this.Name.ToLowerInvariant()))
            return;
        var maskNameParamName = maskToHighlight[this.Name.ToLowerInvariant()];
        try
        {
            var @params = MigrationService.EnumerateParameters(methodParameters).ToList();
            var nameIndex = @params.FindIndex(x => x.Item1.Equals(maskNameParamName, StringComparison.InvariantCultureIgnoreCase));
            if (nameIndex == -1)
                return;
            var maskName = @params[nameIndex].Item2;
            var link = new LinkInfo(maskName, LinkProtocol.DetectorMask.CreateLink(maskName))
            {
                Start = methodParameters.IndexOf(maskName, StringComparison.Ordinal) + offset,
            };
            this.Description.Links.Add(link);
        }
        catch (Exception)
        {
            // ignore if mask parameter is not OK.
        }
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        if (this.TemplateInfo == null || this.CurrentInsertImage == null)
            throw new InvalidOperationException();
        // TakeWhile stops at the first method whose Order is above MaxOrder, so it expects the
        // list to be ordered. With orders 1, 2, 3, 4 and MaxOrder 2, only the first two remain.
        this.CurrentInsertImage.MethodsList = this.CurrentInsertImage.MethodsList
            .TakeWhile(m => m.Order <= this.MaxOrder).ToArray();
        if (this.overrideLastMethod != null)
        {
            // The override takes MaxOrder as its Order and replaces the last remaining method,
            // which is the one at MaxOrder when the list is ordered.
            this.overrideLastMethod.Order = this.MaxOrder;
            this.CurrentInsertImage.MethodsList[^1] = this.overrideLastMethod;
        }
    }
}
