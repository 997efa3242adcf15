using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace SysLib
{
    /// <summary>
    /// Happy Eyeballs (RFC 8305) for .NET Framework handlers: the host's addresses are raced by TCP
    /// connect, IPv6 and IPv4 interleaved, each attempt starting 250 ms after the previous one or as soon
    /// as it fails, and the request goes to the first address that answers. .NET Framework's handlers
    /// cannot be handed a connected socket, so the winner is used by addressing it directly (Host header
    /// kept); that is done for plain http only, as https must keep the name for certificate validation.
    /// </summary>
    public static class HappyEyeballs
    {
        private static readonly TimeSpan AttemptDelay = TimeSpan.FromMilliseconds(250);

        /// <summary>Wraps a handler so that its requests go to the address that won the race.</summary>
        public static HttpMessageHandler WithHappyEyeballs(HttpMessageHandler inner)
        {
            return new Handler(inner);
        }

        public static HttpClient CreateHttpClient()
        {
            return new HttpClient(WithHappyEyeballs(new HttpClientHandler()));
        }

        private sealed class Handler(HttpMessageHandler inner) : DelegatingHandler(inner)
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Uri uri = request.RequestUri;
                if (uri != null && uri.Scheme == Uri.UriSchemeHttp && uri.HostNameType == UriHostNameType.Dns)
                {
                    IPAddress[] addresses = await Dns.GetHostAddressesAsync(uri.DnsSafeHost).ConfigureAwait(false);
                    IPAddress winner = await RaceAsync(addresses, uri.Port, cancellationToken).ConfigureAwait(false);
                    request.Headers.Host = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
                    request.RequestUri = new UriBuilder(uri) { Host = winner.ToString() }.Uri;
                }
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
        }

        private static async Task<IPAddress> RaceAsync(IPAddress[] addresses, int port, CancellationToken cancellationToken)
        {
            // IPv6 first, then families alternate.
            var v6 = addresses.Where(a => a.AddressFamily == AddressFamily.InterNetworkV6).ToList();
            var v4 = addresses.Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToList();
            var ordered = new List<IPAddress>();
            for (int i = 0; i < Math.Max(v6.Count, v4.Count); i++)
            {
                if (i < v6.Count) ordered.Add(v6[i]);
                if (i < v4.Count) ordered.Add(v4[i]);
            }
            if (ordered.Count < 2)
                return ordered.Count == 1 ? ordered[0] : throw new SocketException((int)SocketError.HostNotFound);

            using var race = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            var attempts = new Dictionary<Task<Socket>, IPAddress>();
            Task<Socket> previous = null;
            foreach (IPAddress address in ordered)
                attempts.Add(previous = ConnectAsync(address, port, previous, race.Token), address);

            Exception last = null;
            while (attempts.Count > 0)
            {
                Task<Socket> done = await Task.WhenAny(attempts.Keys).ConfigureAwait(false);
                IPAddress address = attempts[done];
                attempts.Remove(done);
                if (done.Status == TaskStatus.RanToCompletion)
                {
                    race.Cancel();
                    done.Result.Dispose();
                    foreach (Task<Socket> other in attempts.Keys)
                        _ = other.ContinueWith(t => t.Result.Dispose(), TaskContinuationOptions.OnlyOnRanToCompletion);
                    return address;
                }
                last = done.Exception?.InnerException ?? last;
            }
            cancellationToken.ThrowIfCancellationRequested();
            throw last;
        }

        private static async Task<Socket> ConnectAsync(IPAddress address, int port, Task<Socket> previous, CancellationToken cancellationToken)
        {
            if (previous != null)
                await Task.WhenAny(previous, Task.Delay(AttemptDelay, cancellationToken)).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();
            var socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                using (cancellationToken.Register(socket.Dispose))
                    await socket.ConnectAsync(new IPEndPoint(address, port)).ConfigureAwait(false);
                return socket;
            }
            catch
            {
                socket.Dispose();
                throw;
            }
        }
    }
}
