/*
 * One image slot of a partially applied preprocessing rule. Its description says whether it shows
 * the photo at the rule's input or after the named attribute, followed by the rule's XML. Base
 * preparation trims the rule list and clears later attributes. After that, this step enables auto
 * resize for its image index and replaces the layers with a single insert layer for that index, so
 * only that photo is rendered.
 */
using PhotoTestTool2.TemplateExport.Xml;

using System;

namespace TemplateDebugger.Core.Model.Steps;

internal class PreprocessRuleImageStep : PreprocessRuleAttributeStep
{
    private readonly int imageIndex;
    public static PreprocessRuleImageStep Create(TemplateContext ctx, int ruleIndex, int imageIndex, PreloadAttribute lastAttribute)
    {
        return new PreprocessRuleImageStep(ctx, ruleIndex, imageIndex, lastAttribute);
    }

    private PreprocessRuleImageStep(TemplateContext ctx, int ruleIndex, int imageIndex, PreloadAttribute lastAttribute)
        : base(ctx, ruleIndex, lastAttribute)
    {
        Name = $"Result image ({imageIndex})";
        Description = lastAttribute == PreloadAttribute.None ? $"Фото индекс={imageIndex} на входе в правило предобработки\n{ruleStringRepresentation}" :
                $"Фото индекс={imageIndex} по итогам операции {lastAttribute} правила предобработки\n{ruleStringRepresentation}";
        this.imageIndex = imageIndex;
    }

    protected override void PrepareModelInternal(System.Threading.CancellationToken token)
    {
        base.PrepareModelInternal(token);
        if (TemplateInfo is null)
        {
            throw new InvalidOperationException();
        }
        TemplateInfo.EnableAutoResize(imageIndex);
        // Id 0 and the image index are the only values set on this layer. The index is narrowed to
        // short.
        var dummyLayer = new InsertImage() { Id = 0, ImageIndex = (short)imageIndex };
        TemplateInfo.Template.Layers = [dummyLayer];
    }
}
