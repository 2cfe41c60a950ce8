using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The news popup against the service stand-in (started by WeatherService on a free port).
[Collection("engine")]
public class NewsTests : IClassFixture<WeatherService>, IDisposable
{
	const string App = "MINIBAZ_2_ANDROID";
	readonly string url;

	public NewsTests(WeatherService service)
	{
		url = Scenes.NewsUrl = service.Url.Replace("/weather", "/news/GetNews");
	}

	public void Dispose()
	{
		StandIn.Online = true;
	}

	static void Fresh()
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		new DbAccess().GetEntrataShow();
	}

	[Fact]
	public void NewsShowsAfterASecondItsLinkOpensAndCloseGivesTouchesBack()
	{
		Fresh();
		StandIn.LoadLevel("Base");
		StandIn.Wait(0.9f);
		Assert.Null(StandIn.Find("PopUpCalnezaNews(Clone)"));
		StandIn.Wait(0.2f);
		Assert.Contains("debug: Send Req", StandIn.Log);
		PopUpCalnezaNews news = StandIn.Find("PopUpCalnezaNews(Clone)").GetComponent<PopUpCalnezaNews>();
		Until(() => Shown(news));
		StandIn.Frames(5);
		Assert.Null(StandIn.Find("Controller"));
		Assert.NotNull(StandIn.Find("cameraOrtho"));
		StandIn.Tap(Areas(news)[0]);
		Assert.Contains("url: https://www.example.com/episodi", StandIn.Log);
		Assert.True(Shown(news));
		StandIn.Tap(Areas(news)[1]);
		Assert.True(news == null);
		Assert.NotNull(StandIn.Find("Controller"));
		Assert.Null(StandIn.Find("cameraOrtho"));
	}

	[Fact]
	public void ShowsUpToItsDailyCountWithinItsDaysAndDelayNotOnceExpiredANewNewsResetsTheCounters()
	{
		Fresh();
		for (int i = 1; i <= 3; i++)
		{
			Assert.True(Shown(Ask(App, url)));
			Assert.Equal(i, PlayerPrefs.GetInt("seenToday"));
			// Seen: the requests since start again at 0, so with a delay of 1 the next one skips it.
			Assert.Equal(0, PlayerPrefs.GetInt("reqSinceLastSeen"));
			Assert.True(Ask(App, url) == null);
			Assert.Equal(1, PlayerPrefs.GetInt("reqSinceLastSeen"));
		}
		Assert.Equal(12, PlayerPrefs.GetInt("newsId"));
		Assert.True(Ask(App, url) == null);
		PlayerPrefs.SetString("today", DateTime.Today.AddDays(-1).ToString());
		Assert.True(Shown(Ask(App, url)));
		Assert.Equal(1, PlayerPrefs.GetInt("seenToday"));
		PlayerPrefs.SetInt("reqSinceLastSeen", 1);
		PlayerPrefs.SetString("firstSeen", DateTime.Today.AddDays(-7).ToString());
		Assert.True(Ask(App, url) == null);
		PlayerPrefs.SetString("firstSeen", DateTime.Today.AddDays(-6).ToString());
		Assert.True(Shown(Ask(App, url)));
		// Another news, already expired: the counters start again but it does not show.
		Assert.True(Ask("OTHER_APP_ANDROID", url) == null);
		Assert.Equal(9, PlayerPrefs.GetInt("newsId"));
		Assert.Equal(0, PlayerPrefs.GetInt("seenToday"));
		Assert.Equal(100000, PlayerPrefs.GetInt("reqSinceLastSeen"));
	}

	[Fact]
	public void ErrorCodesBecomeTheirMessagesAndShowNothing()
	{
		Fresh();
		PopUpCalnezaNews unknown = Ask("UNKNOWN_APP_ANDROID", url);
		Assert.Equal("error 1003: Applicazione non trovata nel database", unknown.getLastError());
		Assert.False(unknown.cameraReference.enabled);
		Assert.Equal("error 1041: Nessuna news trovata", Ask("OTHER_APP_IOS", url, "IOS").getLastError());
		Assert.Equal("error 1011: L?applicazione e la piattaforma non corrispondono", Ask("OTHER_APP_IOS", url).getLastError());
	}

	[Fact]
	public void WithoutAnAnswerTheCachedOneShowsElseThePopupGoesAndAFailedImageShowsNothing()
	{
		Fresh();
		StandIn.Online = false;
		Assert.True(Ask(App, url) == null);
		StandIn.Online = true;
		Assert.True(Shown(Ask(App, url)));
		Assert.False(PlayerPrefs.HasKey("jsonCached"));
		Assert.True(Ask(App, url) == null);
		Assert.True(Shown(Ask(App, url.Replace("GetNews", "none"))));
		Assert.Equal(2, PlayerPrefs.GetInt("seenToday"));
		PlayerPrefs.SetInt("reqSinceLastSeen", 1);
		// Offline the cached answer's image can't come: nothing shows, nothing is counted.
		StandIn.Online = false;
		Assert.True(Ask(App, url) == null);
		Assert.Equal(2, PlayerPrefs.GetInt("seenToday"));
		Assert.Equal(1, PlayerPrefs.GetInt("reqSinceLastSeen"));
	}

	// A popup of the news prefab asking the service for the app's news, until it shows, errs or goes
	// (within its 10 s timeout).
	static PopUpCalnezaNews Ask(string app, string server, string platform = "ANDROID")
	{
		float asked = Time.time;
		PopUpCalnezaNews news = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("scene/News"))).GetComponent<PopUpCalnezaNews>();
		news.serverGetNews = server;
		news.SearchNews(app, platform, "480_720", "it_IT", "PORTRAIT", 10);
		Until(() => news == null || Shown(news) || news.getLastError() != null);
		Assert.True(Time.time - asked < 10);
		return news;
	}

	static bool Shown(PopUpCalnezaNews news)
	{
		return news != null && news.cameraReference.enabled && Areas(news).Length == 2;
	}

	static GameObject[] Areas(PopUpCalnezaNews news)
	{
		return news.transform.Cast<Transform>().Where(t => t.name == "NewsArea(Clone)").Select(t => t.gameObject).ToArray();
	}

	// Frames paced to the clock until the answer has come and been taken (within the popup's 10 s).
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 360 && !done(); i++)
		{
			StandIn.Frame();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}
}
