using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ptBrokerSettings;
using Xunit;

namespace PtBroker.Tests;

/// <summary>Runs the built ptBroker.exe under mono against the BrokerServer stand-in on a free loopback port.</summary>
public sealed class PtBrokerTests : IDisposable
{
    private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
    private readonly int port;
    private readonly Process server;

    public PtBrokerTests()
    {
        port = FreePort();
        server = Start(Path.Combine(Bin, "BrokerServer.exe"), port.ToString(), null);
        // Blocking on this read keeps each test from running the broker before the server accepts
        // connections.
        server.StandardOutput.ReadLine(); // "listening" once the prefix is bound
    }

    public void Dispose()
    {
        server.Kill();
        server.Dispose();
    }

    private static int FreePort()
    {
        // Port 0 lets the OS pick an unused loopback port, which is released again before it is
        // returned.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int free = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return free;
    }

    private static Process Start(string exe, string args, string monoPath)
    {
        // The exe path is quoted so a path with spaces stays one argument, and output is
        // redirected so callers can read it.
        var info = new ProcessStartInfo("mono", $"\"{exe}\" {args}") { UseShellExecute = false, RedirectStandardOutput = true };
        if (monoPath != null)
            info.EnvironmentVariables["MONO_PATH"] = monoPath;
        return Process.Start(info);
    }

    private (string Output, int ExitCode) RunBroker(string exe, string hostPath, string args, int? serverPort = null)
    {
        string brokerParams = new BrokerSettings { BrokerHost = $"http://127.0.0.1:{serverPort ?? port}/{hostPath}" }.SerializeToBase64String();
        using Process broker = Start(exe, $"--broker_params={brokerParams} {args}", Bin);
        // Output is read to the end before WaitForExit, so the child never blocks on a full pipe.
        string output = broker.StandardOutput.ReadToEnd();
        broker.WaitForExit();
        return (output, broker.ExitCode);
    }

    [Theory]
    [InlineData("", "a=1 b=2", "OK 2\na=1\nb=2\n", 0)]        // reply relayed unchanged, "OK ..." exits 0
    [InlineData("", "error=7 a=1", "ERROR 7\nerror=7\na=1\n", 7)] // "ERROR 7" exits 7
    [InlineData("", "a=1 b", "ERROR 1\n", 1)]                // malformed argument
    [InlineData("missing/", "a=1", "ERROR 1\n", 1)]          // non-200 reply (404)
    public void RelaysReplyAndExitCode(string hostPath, string args, string expectedOutput, int expectedExit)
    {
        var (output, exitCode) = RunBroker(Path.Combine(Bin, "ptBroker.exe"), hostPath, args);
        Assert.Equal(expectedOutput, output);
        Assert.Equal(expectedExit, exitCode);
    }

    [Fact]
    public void BareOkReplyExits0()
    {
        // A server whose reply's first line is the success word alone.
        int okPort = FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{okPort}/");
        listener.Start();
        // The callback serves exactly one request, and disposing the response sends the body.
        listener.BeginGetContext(result =>
        {
            using HttpListenerResponse response = listener.EndGetContext(result).Response;
            byte[] body = Encoding.ASCII.GetBytes("OK\n");
            response.ContentType = "text/plain";
            response.OutputStream.Write(body, 0, body.Length);
        }, null);
        var (output, exitCode) = RunBroker(Path.Combine(Bin, "ptBroker.exe"), "", "a=1", okPort);
        Assert.Equal("OK\n", output);
        Assert.Equal(0, exitCode);
    }

    [Fact]
    public void InvalidConfiguredTimeoutGivesError1()
    {
        // The settings are read beside the exe: run a copy of it with its own settings file.
        string dir = Path.Combine(Path.GetTempPath(), "ptBroker-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            File.Copy(Path.Combine(Bin, "ptBroker.exe"), Path.Combine(dir, "ptBroker.exe"));
            File.Copy(Path.Combine(Bin, "ptBroker.exe.config"), Path.Combine(dir, "ptBroker.exe.config"));
            // A timeout of 0 is expected to make the broker print ERROR 1 and exit with code 1.
            File.WriteAllText(Path.Combine(dir, "ptBroker.appsettings.json"), "{ \"RequestTimeoutInMilliseconds\": 0 }");
            var (output, exitCode) = RunBroker(Path.Combine(dir, "ptBroker.exe"), "", "a=1");
            Assert.Equal("ERROR 1\n", output);
            Assert.Equal(1, exitCode);
        }
        finally
        {
            // The recursive delete runs even when an assertion fails.
            Directory.Delete(dir, true);
        }
    }
}
