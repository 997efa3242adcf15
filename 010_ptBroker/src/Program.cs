using System;
using System.Collections.Generic;
using System.Text;
using RestSharp;
using System.Net;
using System.Net.Http;
using SysLib;
using System.IO;
using Microsoft.Extensions.Configuration;
using ptBrokerSettings;
using System.Globalization;
using NLog;
using NLog.Extensions.Logging;
using System.Diagnostics;

namespace ptBroker
{
    // Even if AppSettings appears to be unused it is being used in Main for config binding to concrete class
    class AppSettings
    {
        public int RequestTimeoutInMilliseconds { get; set; } = 180000; // 3 min by default
        public int MaxResponseSize2Log { get; set; } = 1024;
    }

    [Serializable]
    class ArgumentParseException : Exception
    {
        public ArgumentParseException() { }
        public ArgumentParseException(string message) : base(message) { }
        public ArgumentParseException(string message, Exception innerException) : base(message, innerException) { }
    }

    class Program
    {
        private static readonly NLog.Logger logger = CreateLogger();

        private static readonly CultureInfo IC = CultureInfo.InvariantCulture;

        #region Global defaults
        
        private static TimeSpan timeout = TimeSpan.FromMinutes(3); // used if can't load from config
        private const string DefaultBaseUrl = "http://worker.example";
        private static long maxResponseSize2Log = 1024; // used if can't load from config
        #endregion Global defaults
        
        /// <summary>
        /// Falls back to a null logger so that a logging setup failure during static initialisation
        /// cannot stop the program.
        /// </summary>
        private static NLog.Logger CreateLogger()
        {
            try
            {
                return NLog.LogManager.GetCurrentClassLogger();
            }
            catch (Exception)
            {
                return NLog.LogManager.CreateNullLogger();
            }
        }

        /// <summary>
        ///  convert decimal http status code to hex
        /// </summary>
        /// <param name="status">decimal status value, for example 200 ( ok )</param>
        /// <returns>decimal representing the hexcoded status</returns>
        private static int HTTPStatusToHex(int status)
        {
            // Reads the decimal digits of a three-digit status as hex digits, so 404 becomes 0x404
            // (1028) and 503 becomes 0x503 (1283). The result is only meaningful for codes from
            // 100 to 999.
            return (status/100*16*16) + (((status%100)/10)*16 ) + (status%10);
        }

        /// <summary>
        /// https://restsharp.dev/faq/
        /// </summary>
        /// <param name="res"></param>
        /// <returns></returns>
        private static int CheckResponse(RestResponse res)
        {
            // https://restsharp.dev/v107/#response 

            if (res.ResponseStatus == ResponseStatus.Aborted) return ExitCode.RequestAborted;
            if (res.ResponseStatus == ResponseStatus.Error) return ExitCode.RequestError;
            if (res.ResponseStatus == ResponseStatus.TimedOut) return ExitCode.RequestTimeout;
            if (res.ResponseStatus == ResponseStatus.None) return ExitCode.RequestNone;
            if (res.StatusCode != HttpStatusCode.OK)
                return ExitCode.BaseErrorCode + HTTPStatusToHex((int)res.StatusCode);
            return ExitCode.OK;
        }

        private static void TraceErrorCode(int code)
        {
            logger.Trace(IC, "Code = 0x{0}", code.ToString("X8"));
        }

        static void LogRequest(RestClient client, RestRequest req)
        {
            if (logger.IsInfoEnabled)
            {
                try
                {
                    // BuildUri can throw for a malformed base URL from --broker_params; that
                    // failure is only logged so the request itself still produces the real error.
                    string logMessage = string.Format(IC, "Sending {0} HTTP request to ", req.Method.ToString()) + client.BuildUri(req).ToString();
                    logger.Info(logMessage);
                }
                catch (Exception e)
                {
                    logger.Warn(e, "Failed to build request URL");
                }
            }
        }

        static void LogResponse(RestResponse res)
        {
            if (res.ResponseStatus != ResponseStatus.Completed)
                logger.Error(IC, "Failed to send HTTP request. RestSharpStatus = {0}, Error message = {1}", res.ResponseStatus.ToString(), res.ErrorMessage ?? "<null>");
            else if (res.StatusCode != HttpStatusCode.OK)
                logger.Error(IC, "HTTP response status = {0}, Error message = {1}", res.StatusCode.ToString(), res.ErrorMessage ?? "<null>");
            else
            {
                logger.Info(IC, "HTTP request successful, {0} bytes received of type \"{1}\"",
                    res.ContentLength, res.ContentType ?? "<null>");
                // The body is logged only when it is text, non-empty and no larger than
                // maxResponseSize2Log bytes. A missing Content-Length, which leaves ContentLength
                // unset or 0, skips logging the body.
                if (res.ContentLength > 0 && res.ContentLength <= maxResponseSize2Log && res.ContentType != null && res.ContentType.StartsWith("text/", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        logger.Info("HTTP response body: " + res.Content);
                    }
                    catch (Exception e)
                    {
                        logger.Warn(e, "Failed to log response content as string");
                    }
                }
            }
        }

        private static int ExitCodeBasedOnOutput(byte[] rawBytes)
        {
            try
            {
                // Only the first line of the reply is read, split on single spaces: "OK" yields 0,
                // with or without words after it, while "ERROR 7" yields 7. Any other reply with no
                // space, an empty body or a non-numeric second word throws and falls back to
                // DefaultErrorCode. The reply is decoded as ASCII, so any non-ASCII bytes cannot
                // match "OK".
                string[] firstLineWords = Encoding.ASCII.GetString(rawBytes).Split('\n')[0].Split(' ');
                string status = firstLineWords[0];
                if (status == "OK")
                    return ExitCode.OK;
                string code = firstLineWords[1].Trim();
                return int.Parse(code);
            }
            catch (Exception e)
            {
                logger.Error(e, "Can't parse error code from output.");
                return ExitCode.DefaultErrorCode;
            }
        }

        private static int Main(string[] args)
        {
            // https://docs.microsoft.com/en-us/dotnet/core/extensions/configuration-providers
            // Use object binding to map configuration data into a .NET class with Get<T>, or use instance binding to add data to an existing class instance. Configuration binder supports binding any type with a public parameterless constructor, including:
            // All public read-write properties of the type are bind-able.
            AppSettings appSettings = new AppSettings();

            try
            {
                IConfigurationRoot c = SetupConfig();

                // NLog will be initialized automatically when using AddNLog() (Microsoft.Extensions.Logging.NLog), however we need more custom options for console output
                // https://nlog-project.org/2019/09/03/nlog-4-6-7.html
                // https://github.com/NLog/NLog.Extensions.Logging/wiki/NLog-properties-with-NLog.config#always-update-logger-with-latest-nlog-configuration
                LogManager.Configuration = new NLogLoggingConfiguration(c.GetSection("NLog"));
                
                // Binding happens after NLog has been configured from the same file, so a binding
                // failure is still logged through the configured targets.
                ConfigurationBinder.Bind(c, appSettings);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Failed to load config:\n{e.ToString()}");
                logger.Error(e, "Failed to load config.");
                TraceErrorCode(ExitCode.ConfigError);
                Console.WriteLine("ERROR 1");
                return ExitCode.ConfigError;
            }

            try
            {
                timeout = TimeSpan.FromMilliseconds(appSettings.RequestTimeoutInMilliseconds);
                maxResponseSize2Log = appSettings.MaxResponseSize2Log;

                // A zero or negative configured timeout is rejected here before the client is
                // built.
                if (timeout.TotalMilliseconds < 1)
                {
                    logger.Error(IC, "Invalid timeout value {0}", timeout);
                    TraceErrorCode(ExitCode.ConfigError);
                    Console.WriteLine("ERROR 1");
                    // Returns DefaultErrorCode rather than ConfigError, so the process exit code differs from the
                    // traced code.
                    return ExitCode.DefaultErrorCode;
                }

                logger.Debug(IC, "Broker started with timeout = {0}, command line arguments count = {1}",
                    appSettings.RequestTimeoutInMilliseconds, args.Length);

                Dictionary<string, string> parameters;
                try
                {
                    parameters = ParseCommandLineArgs(args);
                }
                catch (ArgumentParseException)
                {
                    Console.WriteLine("ERROR 1");
                    return ExitCode.DefaultErrorCode;
                }

                // Extract the "--broker_params" parameter if it exists
                string baseUrl = DefaultBaseUrl;
                // --broker_params can only override the host; it is removed afterwards so it is
                // not forwarded as a query parameter.
                if (parameters.TryGetValue("--broker_params", out var encodedBrokerParams))
                {
                    logger.Debug(IC, $"Local broker params present (--broker_params), encoded value: {encodedBrokerParams}");
                    BrokerSettings brokerSettings;
                    try
                    {
                        brokerSettings = BrokerSettings.DeserializeFromBase64String(encodedBrokerParams);
                    }
                    catch (Exception e)
                    {
                        logger.Error(IC, $"Failed to deserialize --broker_params value. {e.Message}");
                        TraceErrorCode(ExitCode.DefaultErrorCode);
                        Console.WriteLine("ERROR 1");
                        return ExitCode.DefaultErrorCode;
                    }
                    logger.Debug(IC, $"Host from deserialized local broker params: {brokerSettings.BrokerHost}");
                    baseUrl = brokerSettings.BrokerHost;

                    // Remove the parsed "--broker_params" parameter
                    parameters.Remove("--broker_params");
                }
                logger.Debug(IC, $"Request will be performed to host: {baseUrl}");

                // to support RESTful HTTP/HTTPS Resource Access and Consumption
                // https://restsharp.dev/v107/#get-vs-execute-the-long-and-short-of-it
                // Singleton and thread-safe but immutable (cannot change BaseUrl after constructor call)
                var client = new RestClient(new RestClientOptions(baseUrl)
                {
                    Timeout = timeout,
                    ConfigureMessageHandler = HappyEyeballs.WithHappyEyeballs
                });

                try
                {
                    // The order is important per REST API perhaps
                    var request = new RestRequest("pt_broker.php", Method.Get);
                    foreach (var p in parameters)
                    {
                        logger.Debug(IC, "Request parameter {0} == {1}", p.Key, p.Value);
                        request.AddQueryParameter(p.Key, p.Value);
                    }

                    // Used NuGet Microsoft.Extensions.Logging.NLog to have direct logging provider for the logging framework. Core NLog gave me no options to log
                    // to NULL. We need to do it here because later on Execute we write OutputStream to the sout.

                    LogRequest(client, request);
                    // synchronous
                    var response = client.Execute(request);

                    LogResponse(response);
                    var error = CheckResponse(response);
                    if (error != ExitCode.OK)
                    {
                        TraceErrorCode(error);
                        // Callers always see "ERROR 1" on stdout for any failure, while the
                        // detailed code only goes to the trace log.
                        Console.WriteLine("ERROR 1");
                        return ExitCode.DefaultErrorCode;
                    }

                    using (Stream stream = Console.OpenStandardOutput())
                    {
                        // The raw bytes are written unchanged so the caller receives exactly what
                        // the broker sent, with no text re-encoding.
                        stream.Write(response.RawBytes, 0, response.RawBytes.Length);
                        logger.Debug(IC, "{0} bytes written to stdout", response.RawBytes.Length);
                    }

                    // The exit code comes from the broker's own status line rather than from the
                    // HTTP status, which has already been checked to be 200 at this point.
                    return ExitCodeBasedOnOutput(response.RawBytes);
                }
                finally
                {
                    // https://restsharp.dev/v107/#restclient Implements IDisposable. Use a using block to clean up resources automatically
                    client?.Dispose();
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "Unhandled exception");
                return ExitCode.DefaultErrorCode;
            }
        }

        private static Dictionary<string, string> ParseCommandLineArgs(string[] args)
        {
            // Zrusil jsem kontrolu duplicity --key=value. Mam to i v konfigurackach --params a starych.
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            foreach (string arg in args)
            {
                // Splits on the first '=' only, so values may contain '='. Because empty entries
                // are removed, "=x", "k=" and arguments without '=' all fail the length check.
                string[] param = arg.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (param.Length != 2)
                {
                    logger.Error(IC, "Invalid command line argument {0}", arg);
                    TraceErrorCode(ExitCode.ArgumentError);
                    throw new ArgumentParseException(arg);
                }
                // Add throws on a repeated key; that ArgumentException is not an
                // ArgumentParseException, so it reaches the outer handler in Main and the program
                // exits with 1 without printing "ERROR 1".
                parameters.Add(param[0], param[1]);
            }
            return parameters;
        }

        static IConfigurationRoot SetupConfig()
        {
            // Relative File Paths https://www.newtonsoft.com/json/help/html/RelativeFilePaths.htm
            string pathToSettings = "ptBroker.appsettings.json";

            var configLocations = new ConfigurationBuilder()
                .AddJsonFile(pathToSettings, optional: true, reloadOnChange: false)
                .Build();

            return configLocations;
        }

        static class ExitCode
        {
            public const int OK = 0;
            public const int DefaultErrorCode = 1;
            /// <summary>
            /// Transport and config failures use a fixed negative block starting at -559087615,
            /// which cannot collide with 0, 1 or the codes parsed from the reply.
            /// </summary>
            public const int BaseErrorCode = RequestAborted - 1; // First error code is -559087615
            public const int RequestAborted = -559087615;
            public const int RequestError = -559087614;
            public const int RequestTimeout = -559087613;
            public const int RequestNone = -559087612;
            public const int ConfigError = -559087611;
            public const int ArgumentError = -559087610;
        }
    }
}
