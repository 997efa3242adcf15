using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Azure.Core.Pipeline;
using Azure.Monitor.OpenTelemetry.Exporter;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.Extensions.DependencyInjection;
using OpenTelemetry;
using OpenTelemetry.Logs;
using LogRecord = OpenTelemetry.Logs.LogRecord;
using OpenTelemetry.Metrics;
using OpenTelemetry.Trace;
using SharedInstallPathValidation;
using PhotoTestTool2.GoogleAnalytics;
using PhotoTestTool2.Properties;
using SysLib;
using Timer = System.Threading.Timer;

namespace PhotoTestTool2.GoogleAnalytics
{
    public static class GA
    {
        private static readonly TimeSpan PeriodicFlushInterval = TimeSpan.FromSeconds(5);
        private static readonly TelemetryClient Tracker;
        private static readonly IPlatformInfoProvider PlatformInfoProvider = new PlatformInfoProvider();
        private static readonly Timer PeriodicFlushTimer;
        private static int hasUnflushedTelemetry;

        static GA()
        {
            TelemetryConfiguration telemetryConfiguration = CreateConfiguration();

            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Tracker = new TelemetryClient(telemetryConfiguration);
            FillContext(Tracker.Context);
            AppDomain.CurrentDomain.ProcessExit += (_, _) => FlushAndWait(2000);
            PeriodicFlushTimer = new Timer(static _ => FlushIfNeeded(), null, PeriodicFlushInterval, PeriodicFlushInterval);
        }

        private static TelemetryConfiguration CreateConfiguration()
        {
            string storageDirectory = Path.Combine(SharedPathLogic.GetMyAppDataSubfolder(), "Telemetry");
            var telemetryConfiguration = TelemetryConfiguration.CreateDefault();
            telemetryConfiguration.ConnectionString = "InstrumentationKey=00000000-0000-0000-0000-000000000000;IngestionEndpoint=https://westeurope-5.in.applicationinsights.azure.com/;LiveEndpoint=https://westeurope.livediagnostics.monitor.azure.com/;ApplicationId=00000000-0000-0000-0000-000000000000";
            telemetryConfiguration.StorageDirectory = storageDirectory;
            telemetryConfiguration.DisableOfflineStorage = false;
            telemetryConfiguration.SamplingRatio = 1f;

            var happyEyeballsTransport = new HttpClientTransport(HappyEyeballs.CreateHttpClient());
            telemetryConfiguration.ConfigureOpenTelemetryBuilder(builder =>
            {
                ConfigureOtlpMirror(telemetryConfiguration);
                builder.Services.Configure<AzureMonitorExporterOptions>(options =>
                {
                    options.Transport = happyEyeballsTransport;
                });
            });

            return telemetryConfiguration;
        }

        [Conditional("DEBUG")]
        private static void ConfigureOtlpMirror(TelemetryConfiguration configuration)
        {
            configuration.ConfigureOpenTelemetryBuilder(builder =>
            {
                builder.WithLogging(logging =>
                {
                    logging.AddProcessor<EventBodyOtlpLogProcessor>();
                    logging.AddConsoleExporter();
                });

                if (!IsOtlpEndpointConfigured())
                {
                    return;
                }

                builder
                    .WithTracing(tracing => tracing.AddOtlpExporter() )
                    .WithLogging(logging => logging.AddOtlpExporter())
                    .WithMetrics(metrics => metrics.AddOtlpExporter() );
            });
        }

        private static bool IsOtlpEndpointConfigured()
        {
            return
                !string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable("OTEL_EXPORTER_OTLP_ENDPOINT")) ||
                !string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable("OTEL_EXPORTER_OTLP_TRACES_ENDPOINT")) ||
                !string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable("OTEL_EXPORTER_OTLP_LOGS_ENDPOINT")) ||
                !string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable("OTEL_EXPORTER_OTLP_METRICS_ENDPOINT"));
        }

        private static bool IsDebugBuild()
        {
#if DEBUG
            return true;
#else
            return Debugger.IsAttached;
#endif
        }

        private static void MarkTelemetryTracked()
        {
            Volatile.Write(ref hasUnflushedTelemetry, 1);
        }

        private static void FlushIfNeeded()
        {
            try
            {
                if (Interlocked.Exchange(ref hasUnflushedTelemetry, 0) == 1)
                {
                    Tracker.Flush();
                }
            }
            catch (Exception)
            {
                // do not bother the user if we cannot flush telemetry
            }
        }

        private static void FillContext(TelemetryContext ctx)
        {
            ctx.User.Id = PlatformInfoProvider.AnonymousClientId;
            ctx.Session.Id = Guid.NewGuid().ToString();
            ctx.Device.OperatingSystem = Environment.OSVersion.ToString();

            ctx.GlobalProperties.Add("ProcessorCount", Environment.ProcessorCount.ToString());
            ctx.GlobalProperties.Add("ProcessArchitecture", RuntimeInformation.ProcessArchitecture.ToString());
            ctx.GlobalProperties.Add("ClrVersion", Environment.Version.ToString());
            ctx.GlobalProperties.Add("IsDebug", IsDebugBuild().ToString().ToLowerInvariant());

            if (!OperatingSystem.IsWindows() && !OperatingSystem.IsMacOS() && !OperatingSystem.IsLinux())
            {
                throw new Exception("GA: Unsupported platform");
            }

            ctx.GlobalProperties.Add("Language", PlatformInfoProvider.UserLanguage);
            ctx.GlobalProperties.Add("ScreenResolution", PlatformInfoProvider.ScreenResolution.ToString());
            ctx.GlobalProperties.Add("ScreenColorDepth", PlatformInfoProvider.ScreenColors.ToString());
            ctx.GlobalProperties.Add("MonitorCount", PlatformInfoProvider.MonitorCount.ToString());

            Version? appVersion = Assembly.GetEntryAssembly()?.GetName().Version;
            ctx.Component.Version = appVersion?.ToString();
            appVersion ??= new Version(0, 0); // make sure we have a valid version for user agent
            ctx.User.UserAgent = BuildUserAgent(appVersion);
        }

        private static string BuildUserAgent(Version appVersion)
        {
            OperatingSystem os = Environment.OSVersion;
            var builder = new StringBuilder();
            builder.Append("TestTool2 (");

            if (OperatingSystem.IsWindows())
            {
                builder.Append($"Windows NT {os.Version.Major}.{os.Version.Minor}");
                if (Environment.Is64BitOperatingSystem)
                {
                    builder.Append("; Win64; x64");
                }
            }
            else if (OperatingSystem.IsMacOS())
            {
                string machineArch = RuntimeInformation.OSArchitecture.ToString(); // arm64 or x64
                builder.Append($"Macintosh; {machineArch} Mac OS X {os.Version.Major}.{os.Version.Minor}");
            }

            builder.Append($"; rv:{appVersion.Major}.{appVersion.Minor}");
            builder.Append(") WhoCares");

            return builder.ToString();
        }

        public static string ClientId => Tracker.Context.User.Id;

        public static void SendScreenView(string screenName)
        {
            Tracker.TrackEvent("page view", new Dictionary<string, string>
            {
                { "name", screenName }
            });
            MarkTelemetryTracked();
        }

        public static void SendException(string description, bool isFatal)
        {
            var ex = new ExceptionTelemetry
            {
                Message = description,
                SeverityLevel = isFatal ? SeverityLevel.Critical : SeverityLevel.Error,
            };
            Tracker.TrackException(ex);
            MarkTelemetryTracked();
        }

        public static void SendException(string description, string stackTrace, bool isFatal)
        {
            var ex = new ExceptionTelemetry
            {
                Message = description,
                SeverityLevel = isFatal ? SeverityLevel.Critical : SeverityLevel.Error,
                Properties = { { "stacktrace", stackTrace } },
            };
            Tracker.TrackException(ex);
            MarkTelemetryTracked();
        }

        public static void SendException(Exception ex, bool isFatal)
        {
            var exTelemetry = new ExceptionTelemetry(ex)
            {
                SeverityLevel = isFatal ? SeverityLevel.Critical : SeverityLevel.Error,
                Properties = { { "stacktrace", ex.StackTrace }, { "full", ex.ToString() } },
            };
            Tracker.TrackException(exTelemetry);
            MarkTelemetryTracked();
        }

        private static void TaskScheduler_UnobservedTaskException(object? sender, UnobservedTaskExceptionEventArgs e)
        {
            Exception ex = e.Exception.InnerException ?? e.Exception;

            Tracker.TrackEvent("unobserved task exception", new Dictionary<string, string>
            {
                { "Message", ex.Message },
                { "stacktrace", ex.StackTrace ?? string.Empty },
                { "full", e.Exception.ToString() },
            });

            SendException(ex, false);
            FlushAndWait(2000);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            Tracker.TrackEvent("unhandled exception", new Dictionary<string, string>
            {
                { "Message", ex.Message },
                { "stacktrace", ex.StackTrace ?? string.Empty },
                { "full", e.ExceptionObject.ToString() ?? string.Empty},
            });

            SendException(ex, true);
            FlushAndWait(2000);
        }

        public static void FlushAndWait(int milliseconds = 3000)
        {
            try
            {
                Task.Run(() => FlushWithTimeoutAsync(milliseconds)).Wait(milliseconds);
            }
            catch (Exception )
            {
                // do not bother the user if we cannot flush telemetry
            }
        }

        private static async Task FlushWithTimeoutAsync(int milliseconds)
        {
            using var cts = new CancellationTokenSource(milliseconds);
            try
            {
                await Tracker.FlushAsync(cts.Token).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // do not bother the user if we cannot flush telemetry
            }
        }
        private static Dictionary<string, string> BuildProps(string category, string? label = null, string? tag = null)
        {
            var props = new Dictionary<string, string> { { "category", category } };
            if (!string.IsNullOrWhiteSpace(label)) props.Add("label", label!);
            if (!string.IsNullOrWhiteSpace(tag)) props.Add("tag", tag!);
            return props;
        }

        private static void Track(string category, string action, string label = null, string tag = null)
        {
            var props = BuildProps(category, label, tag);
            Tracker.TrackEvent(action, props);
            MarkTelemetryTracked();
        }

        private sealed class EventBodyOtlpLogProcessor : BaseProcessor<LogRecord>
        {
            private const string EventNameKey = "microsoft.custom_event.name";
            private const string CategoryKey = "category";

            public override void OnEnd(LogRecord record)
            {
                string? eventName = null;
                string? category = null;

                foreach (var attribute in record.Attributes ?? Array.Empty<KeyValuePair<string, object?>>())
                {
                    switch (attribute.Key)
                    {
                        case EventNameKey:
                            eventName = attribute.Value?.ToString();
                            break;
                        case CategoryKey:
                            category = attribute.Value?.ToString();
                            break;
                    }
                }

                if (eventName is not null)
                {
                    string body = category is null ? eventName : $"{category}: {eventName}";
                    record.Body = body;
                    record.FormattedMessage = body;
                }
            }
        }

        public static class ProgramEvent
        {
            private const string category = "program";
            public static void Send(string action, string label = null, string tag = null) => Track(category, action, label, tag);
        }

        public static class ScreenEvent
        {
            private const string category = "screens";
            public static void Send(string action, string label = null, string tag = null) => Track(category, action, label, tag);
        }

        public static class FilterEditorEvent
        {
            private const string category = "CollectionEditor";
            public static void Send(string action, string label = null, string tag = null) => Track(category, action, label, tag);
        }

        public static class StartupEvent
        {
            private const string category = "startup";
            public static void Send(string action, string label = null, string tag = null) => Track(category, action, label, tag);
        }

        public static class ProcessingEvent
        {
            private const string category = "processing";
            public static void Send(string action, string label = null, string tag = null) => Track(category, action, label, tag);
        }

        public static class ParseEvent
        {
            private const string category = "parse";
            public static void Send(string action, string label = null, string tag = null) => Track(category, action, label, tag);
        }

        public static class FeatureEvent
        {
            private const string category = "feature";
            public static void Send(string action, string label = null, string tag = null) => Track(category, action, label, tag);
        }
    }
}
