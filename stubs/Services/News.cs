// The news service's part of the service stand-in: GetNews answers the app's posted request (form field
// "content", its JsonRequest) from data/news.json, news by app code; /news/image/ID.png is that news's image.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

static class News
{
	class Area { public float originX, originY, width, height; public string link; }
	class Item { public int newsId, expiresInDays, newsCounter, dayValidity, visualizationDelay; public int[] color; public Area[] areas; }
	class App { public string appCode, platform; public Item news; }
	class Data { public App[] apps; }
	class Request { public string appCode, platform, deviceType, lang, orientation; }

	static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
	static readonly Data data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "news.json")), fields);

	public static bool Handle(HttpListenerContext ctx)
	{
		string path = ctx.Request.Url.AbsolutePath;
		if (path == "/news/GetNews")
		{
			Service.Reply(ctx, 200, "application/json", JsonSerializer.Serialize(Answer(ctx), fields));
			return true;
		}
		int id;
		Item news = path.StartsWith("/news/image/") && int.TryParse(Path.GetFileNameWithoutExtension(path), out id)
			? data.apps.Select(a => a.news).FirstOrDefault(n => n != null && n.newsId == id) : null;
		if (news == null)
			return false;
		byte[] png = Png(news);
		ctx.Response.ContentType = "image/png";
		ctx.Response.ContentLength64 = png.Length;
		ctx.Response.OutputStream.Write(png, 0, png.Length);
		ctx.Response.Close();
		return true;
	}

	// The error codes the app knows: 1031 request not recognised, 1002 platform, 1003 application,
	// 1011 application and platform don't match, 1041 no news.
	static object Answer(HttpListenerContext ctx)
	{
		Request r = null;
		try
		{
			string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
			r = JsonSerializer.Deserialize<Request>(HttpUtility.ParseQueryString(body)["content"] ?? "", fields);
		}
		catch (JsonException)
		{
		}
		if (r == null || r.appCode == null)
			return Code(1031);
		if (!data.apps.Any(a => a.platform == r.platform))
			return Code(1002);
		App app = data.apps.FirstOrDefault(a => a.appCode == r.appCode);
		if (app == null)
			return Code(1003);
		if (app.platform != r.platform)
			return Code(1011);
		if (app.news == null)
			return Code(1041);
		Item n = app.news;
		return new
		{
			responseCode = "1000",
			n.newsId,
			image = "http://" + ctx.Request.Url.Authority + "/news/image/" + n.newsId + ".png",
			expirationDate = DateTime.Today.AddDays(n.expiresInDays).ToString("yyyy-MM-dd"),
			n.newsCounter,
			n.dayValidity,
			n.visualizationDelay,
			newsAreas = n.areas
		};
	}

	static object Code(int code)
	{
		return new { responseCode = code.ToString() };
	}

	// 32 x 48 RGB pixels of the news's colour, its areas (pixels of a 640-high screen) in white.
	static byte[] Png(Item n)
	{
		const int w = 32, h = 48;
		float k = 640f / h;
		MemoryStream raw = new MemoryStream();
		using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			for (int y = 0; y < h; y++)
			{
				z.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					bool area = n.areas.Any(a => x * k >= a.originX && x * k < a.originX + a.width && y * k >= a.originY && y * k < a.originY + a.height);
					z.Write(area ? new byte[] { 255, 255, 255 } : n.color.Select(c => (byte)c).ToArray());
				}
			}
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk(png, "IHDR", Be(w).Concat(Be(h)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
		Chunk(png, "IDAT", raw.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream s, string type, byte[] body)
	{
		byte[] typed = Encoding.ASCII.GetBytes(type).Concat(body).ToArray();
		s.Write(Be(body.Length));
		s.Write(typed);
		s.Write(Be((int)Crc(typed)));
	}

	static byte[] Be(int v)
	{
		return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
	}

	static uint Crc(byte[] bytes)
	{
		uint c = 0xFFFFFFFF;
		foreach (byte b in bytes)
		{
			c ^= b;
			for (int i = 0; i < 8; i++)
				c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
		}
		return ~c;
	}
}
