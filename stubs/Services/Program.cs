// Stands in for the app's weather service and news service: one HTTP listener on 127.0.0.1.
using System;
using System.Net;
using System.Text;
using System.Threading;

public static class Service
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		Start(port);
		Console.WriteLine("services on http://127.0.0.1:" + port + "/ (weather at /weather, news at /news/GetNews)");
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Serve(listener);
		return listener;
	}

	static async void Serve(HttpListener listener)
	{
		while (true)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return; // stopped
			}
			string path = ctx.Request.Url.AbsolutePath;
			Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
			bool handled = path == "/weather" ? Weather.Handle(ctx) : path.StartsWith("/news/") && News.Handle(ctx);
			if (!handled)
				Reply(ctx, 404, "text/plain", "not found: " + path);
		}
	}

	public static void Reply(HttpListenerContext ctx, int status, string type, string body)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = type + "; charset=utf-8";
		ctx.Response.ContentLength64 = bytes.Length;
		ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		ctx.Response.Close();
	}
}
