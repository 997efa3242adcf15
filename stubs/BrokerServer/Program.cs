// Stands in for the processing server that ptBroker reaches (GET <host>/pt_broker.php?key=value...).
// Usage: BrokerServer <port>   (listens on http://127.0.0.1:<port>/, also named localhost, until killed)
// Each request is answered from what it carries, in the broker's reply format (text/plain):
//   first line "ERROR N" when the request carries error=N, else "OK <number of parameters>";
//   then one "key=value" line for each parameter received, in order.
// Other paths get 404 and other methods 405, with no body.
using System.Net;
using System.Text;

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{int.Parse(args[0])}/");
listener.Prefixes.Add($"http://localhost:{args[0]}/"); // same loopback socket, for requests naming localhost
listener.Start();
Console.WriteLine($"BrokerServer listening on http://127.0.0.1:{args[0]}/");

while (true)
{
    HttpListenerContext context = listener.GetContext();
    HttpListenerRequest request = context.Request;
    using HttpListenerResponse response = context.Response;
    if (request.Url.AbsolutePath != "/pt_broker.php")
    {
        response.StatusCode = 404;
        continue;
    }
    if (request.HttpMethod != "GET")
    {
        response.StatusCode = 405;
        continue;
    }

    var query = request.QueryString;
    var reply = new StringBuilder();
    string error = query["error"];
    reply.Append(error != null ? $"ERROR {error}\n" : $"OK {query.Count}\n");
    foreach (string key in query.AllKeys)
        reply.Append($"{key}={query[key]}\n");

    byte[] body = Encoding.UTF8.GetBytes(reply.ToString());
    response.ContentType = "text/plain; charset=utf-8";
    response.ContentLength64 = body.Length;
    response.OutputStream.Write(body, 0, body.Length);
    Console.WriteLine($"{request.Url.PathAndQuery} -> {reply.ToString().Split('\n')[0]}");
}
