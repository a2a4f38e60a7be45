// Stand-in for the game's server: HTTP on loopback (form field d = base64 JSON, answers base64 JSON), written from the client's callers.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public static class GameServerHost
{
    static readonly object gate = new object();
    static HttpListener listener;
    static Thread thread;
    static GameServer server;

    // Loads (or creates) the store in dataFolder, serves on a free loopback port; returns "http://127.0.0.1:PORT/".
    public static string Start(string dataFolder)
    {
        lock (gate)
        {
            Stop();
            server = new GameServer(dataFolder);
            for (int attempt = 0; ; attempt++)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try { l.Start(); listener = l; break; }
                catch (HttpListenerException) when (attempt < 20) { l.Close(); }
            }
            var running = listener;
            var srv = server;
            thread = new Thread(() => Serve(running, srv)) { IsBackground = true, Name = "GameServer" };
            thread.Start();
            foreach (string prefix in listener.Prefixes) return prefix;
            return null;
        }
    }

    public static void Stop()
    {
        lock (gate)
        {
            if (listener == null) return;
            listener.Close();
            thread.Join();
            listener = null;
            thread = null;
            server = null;
        }
    }

    static void Serve(HttpListener l, GameServer srv)
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = l.GetContext(); }
            catch (Exception) { return; }
            try { Reply(ctx, srv); }
            catch (Exception e) { Console.Error.WriteLine("[GameServer] " + e); }
        }
    }

    static void Reply(HttpListenerContext ctx, GameServer srv)
    {
        int status = 200;
        string text;
        try
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string d = null;
            foreach (string pair in body.Split('&'))
                if (pair.StartsWith("d=")) d = WebUtility.UrlDecode(pair.Substring(2));
            if (d == null) throw new InvalidDataException("no form field d");
            var request = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(d))).AsObject();
            string uid = null, pid = null;
            foreach (string c in (ctx.Request.Headers["Cookie"] ?? "").Split(';'))
            {
                int eq = c.IndexOf('=');
                if (eq < 0) continue;
                string name = c.Substring(0, eq).Trim(), value = c.Substring(eq + 1).Trim();
                if (name == "uid") uid = value;
                if (name == "pid") pid = value;
            }
            JsonNode answer = srv.Handle((string)request["eventname"], request["args"] as JsonObject ?? new JsonObject(), uid, pid);
            text = GameServer.Dump(answer);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("[GameServer] " + e.Message);
            status = 500;
            text = "{\"eventname\":\"onError\",\"args\":{\"code\":500}}";
        }
        byte[] bytes = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(text)));
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "text/plain";
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }
}
