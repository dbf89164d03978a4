// Stand-in for the game's web server: answers GET with the file of its folder named like the
// request's last path segment, else 404, whatever the host in the request, so that the game
// reaches it as its http_proxy. Usage: LevelServer [port] [folder] (default 8080 and www/).
using System;
using System.IO;
using System.Net;
using System.Threading;

public static class LevelServer
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        Start(port, args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "www"));
        Console.WriteLine("Level server on port " + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string folder)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try
                {
                    Answer(listener.GetContext(), folder);
                }
                catch (Exception) when (!listener.IsListening) { }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string folder)
    {
        string file = Path.Combine(folder, Path.GetFileName(context.Request.Url.LocalPath));
        if (context.Request.HttpMethod == "GET" && File.Exists(file))
        {
            byte[] body = File.ReadAllBytes(file);
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
        else context.Response.StatusCode = 404;
        context.Response.Close();
    }
}
