/*
 * Forwards events from System.Net event sources to an ILogger through a bounded channel. The event
 * callback maps the level, formats a message and queues an entry without blocking, and a
 * background task started in the constructor drains the queue into the logger. Sources reported
 * before the constructor body runs are held in a locked pending list and enabled once the listener
 * is marked initialized. Dispose completes the channel and waits briefly for draining, and an
 * extension method creates one instance and registers it as a singleton.
 */
using System.Text;
using System.Diagnostics.Tracing;
using System.Threading.Channels;

using MvvmCross.IoC;

using Microsoft.Extensions.Logging;

namespace MvvmCrossExtras.Core;
/// <summary>
/// Provides efficient forwarding of System.Net tracing events to a high-performance async ILogger.
/// Uses Channel-based processing to minimize lock contention and maximize throughput.
/// </summary>
public sealed class NetworkTraceListener : EventListener
{
    /// <summary>
    /// One queued record, captured when the event fires so the processor task never touches the
    /// event arguments.
    /// </summary>
    private readonly record struct LogEntry(
        LogLevel Level,
        int EventId,
        string SourceName,
        string EventName,
        string Message);
    
    private readonly ILogger<NetworkTraceListener> logger;
    private readonly EventLevel level;
    private readonly Channel<LogEntry> channel;
    private readonly Task processorTask;
    /// <summary>
    /// Field initializers run before the base EventListener constructor, which can already call
    /// OnEventSourceCreated for existing sources, so this list and the lock exist by then.
    /// </summary>
    private readonly List<EventSource> pendingSources = [];
    private readonly System.Threading.Lock lockObj = new();
    /// <summary>
    /// False until the constructor body sets it; it decides whether a new source is queued or
    /// enabled at once.
    /// </summary>
    private readonly bool initialized;
    
    public NetworkTraceListener(ILogger<NetworkTraceListener> logger, EventLevel level = EventLevel.Verbose)
    {
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        this.level = level;
        // When the processor falls behind, the oldest of up to 10,000 entries are discarded, so
        // writers never wait.
        channel = Channel.CreateBounded<LogEntry>(new BoundedChannelOptions(capacity: 10_000)
        {
            FullMode = BoundedChannelFullMode.DropOldest
        });
        processorTask = Task.Run(ProcessLogsAsync);
        
        // Setting the flag and flushing under the lock means a concurrent OnEventSourceCreated
        // either adds to the list before the flush or sees the flag set, so no source is skipped.
        using (lockObj.EnterScope())
        {
            initialized = true;
            foreach (EventSource eventSource in pendingSources)
                EnableNetworkEvents(eventSource);
            pendingSources.Clear();
        }
    }
    
    protected override void OnEventSourceCreated(EventSource eventSource)
    {
        using (lockObj.EnterScope())
        {
            if (!initialized)
            {
                pendingSources.Add(eventSource);
                return;
            }
        }
        EnableNetworkEvents(eventSource);
    }
    
    private void EnableNetworkEvents(EventSource eventSource)
    {
        // Only sources with one of these name prefixes are enabled, at the configured level with
        // all keywords; the rest stay off.
        if (eventSource.Name.StartsWith("System.Net.") || eventSource.Name.StartsWith("Private.InternalDiagnostics.System.Net."))
            EnableEvents(eventSource, level, EventKeywords.All);
    }
    
    protected override void OnEventWritten(EventWrittenEventArgs eventData)
    {
        // Check log level first - skip if logger doesn't want this level
        try
        {
            // Verbose maps to Trace, and LogAlways or any unlisted level falls back to
            // Information.
            LogLevel logLevel = eventData.Level switch
            {
                EventLevel.Critical => LogLevel.Critical,
                EventLevel.Error => LogLevel.Error,
                EventLevel.Warning => LogLevel.Warning,
                EventLevel.Informational => LogLevel.Information,
                EventLevel.Verbose => LogLevel.Trace,
                _ => LogLevel.Information
            };
            
            // Checking before formatting avoids building messages the logger would discard.
            if (!logger.IsEnabled(logLevel))
                return;
            
            // Format the message once
            string message = FormatMessage(eventData);
            
            // Write to channel - non-blocking fire-and-forget
            LogEntry entry = new(logLevel, eventData.EventId, eventData.EventSource.Name, eventData.EventName ?? string.Empty, message);
            // After Dispose completes the writer, TryWrite returns false and the entry is dropped.
            channel.Writer.TryWrite(entry);
        }
        catch
        {
            // Silently ignore logging failures
        }
    }
    
    private async Task ProcessLogsAsync()
    {
        // Ends once the writer is completed and every queued entry has been read.
        await foreach (LogEntry entry in channel.Reader.ReadAllAsync())
        {
            try
            {
                if (logger.IsEnabled(entry.Level))
                    logger.Log(entry.Level, new EventId(entry.EventId, entry.EventName), "[{EventSource}] {EventName}: {TraceMessage}", entry.SourceName, entry.EventName, entry.Message);
            }
            catch
            {
                // Silently ignore logging failures
            }
        }
    }
    
    private static string FormatMessage(EventWrittenEventArgs eventData)
    {
        // A template is filled from the payload, e.g. "{0} bytes" with payload [512] gives "512
        // bytes".
        if (!string.IsNullOrEmpty(eventData.Message))
            return eventData.Payload is { Count: > 0 } ? string.Format(eventData.Message, [.. eventData.Payload]) : eventData.Message;
        
        // Without a template, builds name and value pairs joined by commas, e.g. "host: a, port:
        // 80".
        if (eventData.Payload is { Count: > 0 } payload && eventData.PayloadNames is not null)
        {
            StringBuilder sb = new();
            for (int i = 0; i < payload.Count; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                _ = sb.Append(eventData.PayloadNames[i]).Append(": ").Append(payload[i]);
            }
            return sb.ToString();
        }
        
        return string.Empty;
    }
    
    public override void Dispose()
    {
        // Signal completion and wait briefly for processor to drain
        channel.Writer.TryComplete();
        // Waits at most two seconds, and base disposal runs whether or not the queue has drained.
        _ = processorTask.Wait(TimeSpan.FromSeconds(2));
        
        base.Dispose();
    }
}

public static class NetworkTraceListenerExtensions
{
    /// <summary>
    /// Registers a new NetworkTraceListener with the specified IoC provider. This enables
    /// forwarding of System.Net tracing events to Microsoft.Extensions.Logging with
    /// optimal performance via Channel-based asynchronous processing.
    /// </summary>
    public static IMvxIoCProvider AddNetworkTraceListener(this IMvxIoCProvider services, EventLevel level = EventLevel.Verbose)
    {
        // Resolve needs a logger registration to be present already.
        ILogger<NetworkTraceListener> logger = services.Resolve<ILogger<NetworkTraceListener>>();
        // The listener begins receiving events on construction, before it is registered.
        services.RegisterSingleton(new NetworkTraceListener(logger, level));
        return services;
    }
}
