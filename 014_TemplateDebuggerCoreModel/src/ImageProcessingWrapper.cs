/*
 * Runs one template through a local or remote processor in three stages: prepare the template
 * layers, prepare the test images, then process, returning early with a failed result that carries
 * the error text. Calls are throttled by two static semaphores shared by every instance, one per
 * mode, each sized from the parallelism provider, so the slot count caps concurrent Process calls
 * across the program. The prepared template stays on the processor, so one instance serves one
 * template. The UseLocalProcessing setter chooses which of the two owned processors later calls
 * use.
 */
using PhotoTestTool2;
using PhotoTestTool2.Parallelism;
using PhotoTestTool2.Processing;
using PhotoTestTool2.Processing.Xml;
using System.Diagnostics.CodeAnalysis;


namespace TemplateDebugger.Core.Model;

public sealed class ImageProcessingWrapper : IDisposable
{
    /// <summary>
    /// Both semaphores are created once in static initialization, whichever mode instances end up
    /// using.
    /// </summary>
    private static readonly SemaphoreSlim processingThrottlerLocal = CreateThrottler(true);
    private static readonly SemaphoreSlim processingThrottlerRemote = CreateThrottler(false);

    private readonly LocalProcessing localProcessor = new();
    private readonly RemoteProcessing remoteProcessor = new();

    private ProcessingBase processor;
    private bool useLocalProcessing;

    public ImageProcessingWrapper()
    {
        UseLocalProcessing = true;
    }

    /// <summary>
    /// Process reads this once into a local, so the semaphore it releases is the one it waited on
    /// even if the mode is switched during the call.
    /// </summary>
    private SemaphoreSlim ProcessingThrottler =>
        UseLocalProcessing ? processingThrottlerLocal : processingThrottlerRemote;

    public bool UseLocalProcessing
    {
        get => useLocalProcessing;
        [MemberNotNull(nameof(processor))]
        set
        {
            useLocalProcessing = value;
            processor = useLocalProcessing ? localProcessor : remoteProcessor;
        }
    }

    public async Task<ProcessingResult> Process(string resourcesPath,
        List<string> layers,
        IList<string> images,
        CancellationToken cancellationToken,
        bool animatedResult = false)
    {
        // A non-empty TemplateName means PrepareTemplate already ran on this processor, so a
        // second call throws instead of reusing the prepared template.
        if (!string.IsNullOrEmpty(processor.TemplateName))
            throw new InvalidOperationException("Для каждого шаблона надо создать свой ImageProcessingWrapper");

        SemaphoreSlim throttler = ProcessingThrottler;
        // The wait sits before the try, so a cancelled wait throws without calling Release for a
        // slot that was never taken.
        await throttler.WaitAsync(cancellationToken).ConfigureAwait(false);

        try
        {
            cancellationToken.ThrowIfCancellationRequested();

            // FileInfo.Length throws for a missing layer file; that happens inside the try, so the
            // slot is still released.
            SendResourcesSizeState(resourcesPath, layers);

            PreparationResult preparation = processor.PrepareTemplate(layers, resourcesPath, cancellationToken);
            ProcessingResult result = new()
            {
                Success = preparation.Success,
                ErrorMessage = preparation.ErrorMessage
            };

            cancellationToken.ThrowIfCancellationRequested();

            if (!result.Success)
                return result;

            CollageMethod method = new()
            {
                TemplateName = processor.TemplateName,
                Animation = animatedResult
            };

            PhotosPreparationResult photos = processor.PrepareTestImages(method, images);
            if (!photos.Success)
            {
                result.Success = false;
                // The messages are joined with no separator.
                result.ErrorMessage = string.Concat(photos.ErrorMessages);
                return result;
            }

            cancellationToken.ThrowIfCancellationRequested();

            if (animatedResult)
                photos.ipc.ResultFormat = ResultFormat.Gif;

            return await processor.ProcessTemplateAsync(photos.ipc, cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            throttler.Release();
        }
    }

    private static SemaphoreSlim CreateThrottler(bool localProcessing)
    {
        using ProcessingMaxDegreeOfParallelismProvider provider = new();
        provider.UseLocalProcessing = localProcessing;
        int maxDegree = provider.GetMaxDegreeOfParallelism();
        // Initial and maximum count are equal, so a provider value of 4 lets four Process calls of
        // that mode run at once.
        return new SemaphoreSlim(maxDegree, maxDegree);
    }

    private static void SendResourcesSizeState(string resourcesPath, IEnumerable<string> layers)
    {
        long totalSize = layers.Sum(relPath => new FileInfo(Path.Combine(resourcesPath, relPath)).Length);
        // Example: 1,500,000 bytes / 1,048,576 ≈ 1.43, and the ceiling gives 2; any positive size
        // reports at least 1, and zero skips the report.
        int sizeInMegabytes = totalSize <= 0 ? 0 : Math.Max(1, (int)Math.Ceiling(totalSize / 1048576.0));

        if (sizeInMegabytes == 0)
            return;

        // The hit is sent without awaiting, and any exception it throws is swallowed, so
        // statistics cannot delay or fail processing.
        _ = Task.Run(async () =>
        {
            try
            {
                await HitInformerStats.SendHit(8469, sizeInMegabytes);
            }
            catch (Exception)
            {
            }
        });
    }

    public void Dispose()
    {
        // The local processor is only disposed, while the remote one is finished and cleared
        // before disposal.
        localProcessor.Dispose();
        remoteProcessor.AfterProcessing();
        remoteProcessor.ClearUp();
        remoteProcessor.Dispose();
    }
}
