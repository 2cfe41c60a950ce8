// The news service's part of the service stand-in: GetNews answers the app's posted request (form field
// "content", its JsonRequest) from data/news.json, news by app code; /news/image/ID.png is that news's image.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Web;
using BigGustave;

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
		PngBuilder png = PngBuilder.Create(w, h, false);
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++)
			{
				bool area = n.areas.Any(a => x * k >= a.originX && x * k < a.originX + a.width && y * k >= a.originY && y * k < a.originY + a.height);
				png.SetPixel(area ? new Pixel(255, 255, 255) : new Pixel((byte)n.color[0], (byte)n.color[1], (byte)n.color[2]), x, y);
			}
		return png.Save();
	}
}
