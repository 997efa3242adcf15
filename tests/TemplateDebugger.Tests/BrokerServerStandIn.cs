namespace TemplateDebugger.Tests;

/// <summary>
/// Remote processing goes through ptBroker to the processing-server stand-in, which hands the
/// rendering to the worker; this starts the stand-in on a free loopback port and points the test
/// host setting at it.
/// </summary>
internal static class BrokerServerStandIn
{
    public static System.Diagnostics.Process Start()
    {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
            $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrokerServer.exe")}\" {port}")
        { UseShellExecute = false, RedirectStandardOutput = true })!;
        server.StandardOutput.ReadLine(); // "listening on ..."
        PhotoTestTool2.Properties.Settings.Default.TestProcessingHost = $"http://127.0.0.1:{port}";
        return server;
    }
}
