/*
 * Tests that NetworkTraceListener forwards EventSource events to an ILogger until cleanup stops
 * it. NewServices puts a CollectingLogger in a fresh MvvmCross container and adds the listener.
 * Raise then builds an EventWrittenEventArgs by reflection and invokes the listener's
 * OnEventWritten on the resolved instance. ExtrasCoreCleanup runs before each assertion so that
 * queued events have reached the logger.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Reflection;
using Microsoft.Extensions.Logging;
using MvvmCross.IoC;
using MvvmCrossExtras.Core;

namespace MvvmCrossExtras.Tests;

/// <summary>
/// Keeps each entry as level plus formatted text, and MinLevel drives IsEnabled so a test can show
/// that disabled levels produce no line.
/// </summary>
public sealed class CollectingLogger : ILogger<NetworkTraceListener>
{
    public readonly List<string> Lines = [];
    public LogLevel MinLevel = LogLevel.Trace;

    public IDisposable BeginScope<TState>(TState state) => null!;
    public bool IsEnabled(LogLevel logLevel) => logLevel >= MinLevel;
    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
    {
        // Locking on the list keeps concurrent Log calls from corrupting it.
        lock (Lines)
            Lines.Add($"{logLevel} {formatter(state, exception)}");
    }
}

public class NetworkTraceListenerTests
{
    /// <summary>
    /// The source's name appears in brackets in every expected log line.
    /// </summary>
    private static readonly EventSource NetSource = new("System.Net.TestSockets");

    private static (IMvxIoCProvider, CollectingLogger) NewServices(LogLevel minLevel)
    {
        var logger = new CollectingLogger { MinLevel = minLevel };
        var ioc = new MvxIoCProvider();
        ioc.RegisterSingleton<ILogger<NetworkTraceListener>>(logger);
        return (ioc.AddNetworkTraceListener(), logger);
    }

    /// <summary>
    /// Mono's EventSource dispatches no events, so the event the runtime would hand the listener is
    /// made here and handed to it as the runtime does.
    /// </summary>
    private static void Raise(IMvxIoCProvider ioc, string eventName, string? message, string[] names, object[] values)
    {
        // EventWrittenEventArgs has no public constructor, so the non-public one taking the source
        // is invoked, and its properties are then set through reflection.
        var args = (EventWrittenEventArgs)Activator.CreateInstance(typeof(EventWrittenEventArgs),
            BindingFlags.NonPublic | BindingFlags.Instance, null, [NetSource], null);
        void Set(string property, object? value) => typeof(EventWrittenEventArgs).GetProperty(property)!.SetValue(args, value);
        Set(nameof(args.EventName), eventName);
        Set(nameof(args.Message), message);
        Set(nameof(args.PayloadNames), new ReadOnlyCollection<string>(names));
        Set(nameof(args.Payload), new ReadOnlyCollection<object>(values));
        typeof(NetworkTraceListener).GetMethod("OnEventWritten", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(ioc.Resolve<NetworkTraceListener>(), [args]);
    }

    [Fact]
    public void EventsReachTheLoggerUntilCleanupDisposesTheListener()
    {
        var (ioc, logger) = NewServices(LogLevel.Trace);

        Raise(ioc, "Connected", null, ["host", "port"], ["127.0.0.1", 8080]);
        ioc.ExtrasCoreCleanup(); // drains the queue, then stops the listener
        // This event is raised after cleanup, and port 8081 is absent from the expected lines.
        Raise(ioc, "Connected", null, ["host", "port"], ["127.0.0.1", 8081]);

        Assert.Equal(["Information [System.Net.TestSockets] Connected: host: 127.0.0.1, port: 8080"], logger.Lines);
    }

    [Fact]
    public void AnEventMessageIsFilledWithThePayloadAndDisabledLevelsAreSkipped()
    {
        var (ioc, logger) = NewServices(LogLevel.Trace);
        // The message is a format string, and {0} is filled from the payload, giving "Sent 512
        // bytes" instead of name: value pairs.
        Raise(ioc, "Sent", "Sent {0} bytes", ["bytes"], [512]);
        ioc.ExtrasCoreCleanup();

        // With the logger enabled only from Warning up, the Information-level event is expected to
        // leave no line.
        var (quietIoc, quietLogger) = NewServices(LogLevel.Warning);
        Raise(quietIoc, "Sent", "Sent {0} bytes", ["bytes"], [512]);
        quietIoc.ExtrasCoreCleanup();

        Assert.Equal(["Information [System.Net.TestSockets] Sent: Sent 512 bytes"], logger.Lines);
        Assert.Empty(quietLogger.Lines);
    }
}
