/*
 * Shows one stage of a composite dynamic mask as white over black. The inspected layer is swapped
 * for a black layer at its id and a white layer one id higher that carries the stage expression as
 * its mask. When a stage's mask name differs from its operand, two child steps show the source
 * mask and the operation result separately.
 */
using System.Collections.Immutable;
using PhotoTestTool2.TemplateExport.Xml;
using TemplateDebugger.Core.Model.Utils;

namespace TemplateDebugger.Core.Model.Steps;

internal class InputDynamicMaskPartStep : InputDynamicMaskStep
{
    private readonly string? maskExpression;

    public static InputDynamicMaskPartStep Create(InsertImageContext ctx, string maskExpression, string maskName, string operand)
    {
        var step = new InputDynamicMaskPartStep(ctx, maskExpression, maskName);
        // Equal names mean the stage is just the mask itself, so no breakdown is added.
        if (maskName != operand)
        {
            step.Items = new List<StepBase>
            {
                new InputDynamicMaskPartStep(ctx, maskName, maskName) { Name = "Исходная маска" },
                new InputDynamicMaskPartStep(ctx, operand, maskName) { Name = "Результат операции" },
            }.ToImmutableList();
        }

        return step;
    }

    private InputDynamicMaskPartStep(InsertImageContext ctx, string maskExpression, string maskName)
        : base(ctx)
    {
        // Null and empty expressions both become null, giving a "no mask" step with an empty
        // description.
        this.maskExpression = string.IsNullOrEmpty(maskExpression) ? null : maskExpression;
        if (this.maskExpression is null)
        {
            Name = "Без маски";
            Description = string.Empty;
            return;
        }

        Name = "Часть маски";
        var linkInfo = new LinkInfo(maskName, LinkProtocol.DynamicMask.CreateLink(maskName));
        Description = new StepDescription($"Dynamic Mask {maskExpression}\nMask: {linkInfo}");
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);

        if (CurrentInsertImage is null || TemplateInfo is null)
        {
            throw new InvalidOperationException();
        }

        // The base chain has already cut the layers down to ids up to the current one, so the
        // white layer at id + 1 ends up last in the array. With a null expression, the white layer
        // gets no input mask.
        var layers = TemplateInfo.Template.Layers.Where(l => l.Id != CurrentInsertImage.Id);
        var black = InsertImageUtils.CreateBlackLayer(CurrentInsertImage.Id);
        var white = InsertImageUtils.CreateWhiteLayer(CurrentInsertImage.Id + 1);
        white.InputDynamicMask = maskExpression;

        layers = layers.Concat([black, white]);
        TemplateInfo.Template.Layers = layers.ToArray();
    }
}
