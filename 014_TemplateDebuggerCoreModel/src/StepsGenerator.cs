/*
 * Builds the list of debug steps for a template and runs their processing. GenerateSteps creates
 * one shared context, then adds in order the final result step, one step per test image,
 * preprocessing steps when rules exist, orientation, a proxy grouping every detection mask when
 * any exist, and the animation frame steps. ProcessTreeAsync and ProcessStepAsync start work,
 * record its task in a static list under an async lock and remove it when it ends, so WaitAsync
 * can await what is running.
 */
using MoreLinq;
using Nito.AsyncEx;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using System.Collections.Immutable;
using TemplateDebugger.Core.Model.Steps;


namespace TemplateDebugger.Core.Model;

internal static class StepsGenerator
{
    private static readonly AsyncLock mutex = new();
    private static readonly List<Task> activeProcessing = [];

    public static List<StepBase> GenerateSteps(string resourcesPath,
        IList<string> testImagesPaths,
        Func<ImageProcessingWrapper> processingFactory)
    {
        List<StepBase> result = [];

        try
        {
            TemplateContext ctx = new(resourcesPath, testImagesPaths, processingFactory);

            StepBase finalResultStep = FinalResultStep.Create(ctx);
            result.Add(finalResultStep);


            List<StepBase> allSteps = [];
            for (int i = 0; i < testImagesPaths.Count; i++)
            {
                OriginalImageStep step = OriginalImageStep.Create(ctx, i);
                allSteps.Add(step);
                result.Add(step);
            }

            // The preprocessing pair is added only when the template has at least one rule; then
            // the preprocessed images, not the originals, are registered in the context as
            // original image steps.
            if (ctx.OriginalTemplateInfo.PreProcess?.Rules?.Any() == true)
            {
                StepBase preprocessStep = PreprocessStep.Create(ctx);
                result.Add(preprocessStep);

                StepBase preprocessedImagesStep = PreprocessedImagesStep.Create(ctx, preprocessStep);
                result.Add(preprocessedImagesStep);
                preprocessedImagesStep.Items.ForEach(x => ctx.AddOriginalImageStep(x));
            }
            else
            {
                allSteps.ForEach(x => ctx.AddOriginalImageStep(x));
            }

            StepBase orientationStep = OrientationStep.Create(ctx);
            result.Add(orientationStep);

            // Flattening every mask kind means a template whose detection lists are all empty gets
            // no proxy, which also keeps First below from running on an empty list.
            if (ctx.OriginalTemplateInfo.Template.Detections.Values.SelectMany(x => x).Any())
            {
                List<StepBase> detecttionSteps = [];

                foreach ((DynamicMaskKind maskKind, IEnumerable<Detection> detections) in ctx.OriginalTemplateInfo
                             .Template.Detections)
                {
                    detecttionSteps.AddRange(detections.Select(d =>
                        DetectionMaskStep.Create(ctx, maskKind, d)));
                }

                // Создание прокси для детекторов (в случае с детекторами - вызывается всего один раз).
                ProxyStep collectionStep =
                    ProxyStep.Create(ctx, detecttionSteps.First(), "Detections");
                collectionStep.Items = detecttionSteps.ToImmutableList();

                result.Add(collectionStep);
            }

            // The highest frame id plus one is the frame count, e.g. ids 0 to 2 give 3 steps; a
            // highest id of -1 gives 0, and then a single step with frame -1 is made.
            int layersMaxFrameId = ctx.OriginalTemplateInfo.Template.Layers.SelectMany(x => x.AFrameList()).Max() + 1;

            if (layersMaxFrameId == 0)
            {
                result.Add(AnimationFrameStep.Create(ctx, -1));
            }
            else
            {
                for (int i = 0; i < layersMaxFrameId; i++)
                {
                    result.Add(AnimationFrameStep.Create(ctx, i));
                }
            }

            return result;
        }
        catch (Exception)
        {
            // On any failure the steps built so far are disposed before rethrowing, so the caller
            // gets either a full list or nothing to clean up.
            result.ForEach(x => x.Dispose());
            throw;
        }
    }

    public static async Task ProcessTreeAsync(IEnumerable<StepBase> steps, CancellationToken token)
    {
        // The task is started before the lock is taken, so it may already be done when recorded;
        // the finally still removes it.
        Task task = ProcessTreeCoreAsync(steps, token);

        using (await mutex.LockAsync(token))
            activeProcessing.Add(task);

        try
        {
            await task;
        }
        finally
        {
            // Removal ignores the caller's token so a cancelled token cannot leave a finished task
            // in the list.
            using (await mutex.LockAsync(CancellationToken.None))
                activeProcessing.Remove(task);
        }
    }

    /// <summary>
    /// Walks each top-level step depth first through Items, keeps one entry for a step reached more
    /// than once, and maps each step to action. The sequence is lazy, so actions start when it is
    /// enumerated, as Task.WhenAll does; cancellation is checked only when Dfs is called, returning
    /// no tasks.
    /// </summary>
    internal static IEnumerable<Task> Dfs(List<StepBase> items, Func<StepBase, Task> action, CancellationToken token)
    {
        if (token.IsCancellationRequested)
            return Array.Empty<Task>();

        return items
            .SelectMany(x =>
                x.TraverseDepthFirst(s =>
                    s.Items))
            .Distinct()
            .Select(x =>
                action(x));
    }

    private static async Task ProcessTreeCoreAsync(IEnumerable<StepBase> steps, CancellationToken token)
    {
        List<StepBase> stepsList = [.. steps];

        try
        {
            await Task.WhenAll(Dfs(stepsList, async step =>
                {
                    await step.ProcessStepAsync(token).ConfigureAwait(false);
                },
                token)).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // Cancellation ends tree processing quietly; other exceptions reach the caller.
            return;
        }
    }

    public static async Task ProcessStepAsync(StepBase step, CancellationToken token)
    {
        Task task = ProcessStepCoreAsync(step, token);

        using (await mutex.LockAsync(token))
            activeProcessing.Add(task);

        try
        {
            await task;
        }
        finally
        {
            using (await mutex.LockAsync(CancellationToken.None))
                activeProcessing.Remove(task);
        }
    }

    /// <summary>
    /// The step runs on the thread pool; unlike tree processing, cancellation here reaches the
    /// caller as OperationCanceledException.
    /// </summary>
    private static async Task ProcessStepCoreAsync(StepBase step, CancellationToken token) =>
        await Task.Run(async () => await step.ProcessStepAsync(token), token);

    public static async Task WaitAsync()
    {
        // Awaits a snapshot of the tasks recorded at this moment; work registered afterwards is
        // not awaited.
        await Task.WhenAll(activeProcessing.ToArray()).ConfigureAwait(false);
    }
}
