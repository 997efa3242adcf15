/*
 * Stands in for another step in the step tree. It copies the source's name and description unless
 * they are overridden, and it follows the source's state through StateChanged. Running the proxy
 * runs the source, and ResultPath and Message are read from the source. Setting either property on
 * the proxy throws, so results come only from the source step.
 */
using System;
using System.Threading.Tasks;

namespace TemplateDebugger.Core.Model.Steps;

internal class ProxyStep : StepBase
{
    private readonly StepBase srcStep;
    public static ProxyStep Create(TemplateContext ctx, StepBase srcStep, string? name = null, string? descriptions = null)
    {
        var proxy = new ProxyStep(ctx, srcStep);
        if (name is not null)
        {
            proxy.Name = name;
        }
        if (descriptions is not null)
        {
            proxy.Description = descriptions;
        }
        return proxy;
    }

    private ProxyStep(TemplateContext ctx, StepBase srcStep) : base(ctx)
    {
        this.srcStep = srcStep;
        Name = srcStep.Name;
        Description = srcStep.Description;

        // One step can sit under several proxies, since PreprocessedImagesStep wraps steps that
        // other proxies already wrap. Each proxy subscribes separately.
        srcStep.StateChanged += SrcStep_StateChanged;
    }

    private void SrcStep_StateChanged(object? sender, EventArgs e)
    {
        State = srcStep.State;
    }

    public override async Task ProcessStepAsync(System.Threading.CancellationToken token)
    {
        // The proxy's own base processing never runs. Its state changes only through the source's
        // events.
        await srcStep.ProcessStepAsync(token).ConfigureAwait(false);
    }

    public override string ResultPath
    {
        // The null-forgiving operator lets a null source path through until the source has
        // produced a result.
        get => srcStep.ResultPath!; protected set => throw new InvalidOperationException();
    }

    public override string? Message
    {
        get => srcStep.Message; protected set => throw new InvalidOperationException();
    }
}
