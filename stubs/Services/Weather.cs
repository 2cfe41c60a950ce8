// The weather service's part of the service stand-in: a city's forecast from data/cities.json, dated from
// today, as the JSON the app's weather view reads (?city=).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;

static class Weather
{
	class Day { public int tempMaxC, tempMinC, weatherCode; public float precipMM; }
	class City { public string name; public Day[] days; }
	class Code { public int code; public string desc, icon; }
	class Data { public Code[] codes; public City[] cities; }

	static readonly Data data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "cities.json")), new JsonSerializerOptions { IncludeFields = true });

	public static bool Handle(HttpListenerContext ctx)
	{
		string asked = (ctx.Request.QueryString["city"] ?? "").Trim();
		City city = data.cities.FirstOrDefault(c => string.Equals(c.name, asked, StringComparison.OrdinalIgnoreCase));
		if (city == null)
			// Not the forecast's JSON: the app's parser fails on it, logs it and shows no forecast.
			Service.Reply(ctx, 404, "text/plain", "citta` sconosciuta: " + asked);
		else
			Service.Reply(ctx, 200, "application/json", JsonSerializer.Serialize(new
			{
				city = city.name,
				weather = city.days.Select((d, i) => new
				{
					date = DateTime.Today.AddDays(i).ToString("yyyy-MM-dd"),
					d.precipMM,
					d.tempMaxC,
					d.tempMinC,
					d.weatherCode,
					weatherDesc = Of(d).desc,
					weatherIconUrl = "http://" + ctx.Request.Url.Authority + "/weather/icons/" + Of(d).icon + ".png"
				})
			}));
		return true;
	}

	static Code Of(Day d)
	{
		return data.codes.First(c => c.code == d.weatherCode);
	}
}
