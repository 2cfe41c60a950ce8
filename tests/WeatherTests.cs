/*
 * Runs the meteo habitat against an HTTP service started in this process on a free loopback port.
 * WeatherService starts it once for the class through IClassFixture, and the constructor, run for
 * each test, points Scenes at its URL. Each test resets the engine, swipes to the meteo habitat,
 * opens the keyboard through Baz and types on key objects, then steps frames with Until while the
 * answer comes back. Dispose turns StandIn.Online back on after each test. Checks read TextMesh
 * texts, PlayerPrefs, DbAccess and StandIn.Log.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The service stand-in, in this process on a free port, for the weather tests.
public class WeatherService : IDisposable
{
	readonly HttpListener listener;
	public readonly string Url;

	public WeatherService()
	{
		// Port 0 makes the system choose a free port, which is read and released so that
		// Service.Start can bind it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		listener = Service.Start(port);
		Url = "http://127.0.0.1:" + port + "/weather";
	}

	public void Dispose()
	{
		listener.Stop();
	}
}

[Collection("engine")]
public class WeatherTests : IClassFixture<WeatherService>, IDisposable
{
	const string Placeholder = "Inserisci il nome della citta`";

	public WeatherTests(WeatherService service)
	{
		Scenes.WeatherUrl = service.Url;
		Scenes.NewsUrl = service.Url + "/none"; // no news popup over the weather
	}

	public void Dispose()
	{
		// xUnit disposes the class after each test, so the offline test cannot leave the next one
		// offline.
		StandIn.Online = true;
	}

	[Fact]
	public void TypedCityShowsTheFirstDayOfItsForecast()
	{
		Fresh();
		Meteo();
		OpenKeyboard();
		// 1Cancella removes the trailing X, so REGGIO EMILIA is what gets sent; the view then
		// shows it as Reggio Emilia.
		Type("REGGIO EMILIAX");
		StandIn.Tap("1Cancella");
		StandIn.Tap("1Invio");
		Until(() => StandIn.Find("VistaMeteo") != null);
		Assert.Equal("Reggio Emilia", Text("MeteoCitta"));
		Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Text("MeteoData"));
		Assert.Equal("19°", Text("MeteoMax"));
		Assert.Equal("9°", Text("MeteoMin"));
		Assert.Equal("2.4 mm", Text("MeteoPioggia"));
		Assert.Equal("Pioggia debole", Text("MeteoDescrizione"));
	}

	[Fact]
	public void DaysStepWithinTheForecastAndExitFreesBaz()
	{
		Fresh();
		Meteo();
		OpenKeyboard();
		Type("AOSTA");
		StandIn.Tap("1Invio");
		Until(() => StandIn.Find("VistaMeteo") != null);
		// Indietro on the first day keeps today; four Avanti stop at today plus 2, so stepping
		// stops at the third day.
		StandIn.Tap("MeteoIndietro");
		Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Text("MeteoData"));
		for (int i = 0; i < 4; i++)
			StandIn.Tap("MeteoAvanti");
		Assert.Equal(DateTime.Today.AddDays(2).ToString("yyyy-MM-dd"), Text("MeteoData"));
		Assert.Equal("11°", Text("MeteoMax"));
		StandIn.Tap("MeteoIndietro");
		Assert.Equal("Nuvoloso", Text("MeteoDescrizione"));
		StandIn.Tap("ExitMeteo");
		StandIn.Frames(2);
		Assert.Null(StandIn.Find("VistaMeteo"));
		Assert.True(Baz().CanIOpenMenu());
	}

	[Fact]
	public void KeyboardClearsItsPlaceholderCapsAtTwentySixIgnoresAnEmptyInvioAndCloses()
	{
		Fresh();
		Meteo();
		OpenKeyboard();
		Assert.Equal(Placeholder, Text("1Testo"));
		// The first Cancella clears the whole placeholder, not one character, and sets the text to
		// full alpha.
		StandIn.Tap("1Cancella");
		Assert.Equal("", Text("1Testo"));
		Assert.Equal(1f, StandIn.Find("1Testo").renderer.material.color.a);
		StandIn.Tap("1Invio");
		StandIn.Wait(1.5f);
		Assert.NotNull(StandIn.Find("TastieraMeteo"));
		// 28 characters are typed, but only the first 26 are kept, so the space and the Q are
		// dropped.
		Type("ABCDEFGHIJKLMNOPQRSTUVWXYZ Q");
		Assert.Equal("ABCDEFGHIJKLMNOPQRSTUVWXYZ", Text("1Testo"));
		StandIn.Tap("releaseTastiera");
		StandIn.Wait(1.5f);
		Assert.Null(StandIn.Find("TastieraMeteo"));
		Assert.True(Baz().CanIOpenMenu());
		// Closing without sending stores no city.
		Assert.Equal("", PlayerPrefs.GetString("cittaMeteo"));
	}

	[Fact]
	public void OfflineBazSaysThereIsNoNetworkAndNoKeyboardShows()
	{
		Fresh();
		StandIn.Online = false;
		Meteo();
		OpenKeyboard();
		Assert.Null(StandIn.Find("TastieraMeteo"));
		Assert.StartsWith("nonconnessionerete_", Baz().audio.clip.name);
	}

	[Fact]
	public void EntrataOnceAndTheCityKeptButNotAnUnknownOne()
	{
		// Fresh(false) leaves GetEntrataShow unread, so the first call gives false and every later
		// one true.
		Fresh(false);
		DbAccess db = new DbAccess();
		Assert.False(db.GetEntrataShow());
		Assert.True(db.GetEntrataShow());
		Meteo();
		OpenKeyboard();
		Type("ROMA");
		StandIn.Tap("1Invio");
		Until(() => StandIn.Find("VistaMeteo") != null);
		StandIn.Tap("ExitMeteo");
		StandIn.Wait(3);
		// Once a city has been sent, the database keeps it and the keyboard reopens with it as its
		// text.
		Assert.Equal("ROMA", db.GetMeteoCitta());
		OpenKeyboard();
		Assert.Equal("ROMA", Text("1Testo"));
		// ROMAX is answered with a deserializing error in the log, no forecast view, and ROMA kept
		// in both PlayerPrefs and the database.
		Type("X");
		StandIn.Tap("1Invio");
		Until(() => StandIn.Log.Exists(l => l.Contains("error deserializing citta` sconosciuta: ROMAX")));
		StandIn.Frames(2);
		Assert.Null(StandIn.Find("VistaMeteo"));
		Assert.True(Baz().CanIOpenMenu());
		Assert.Equal("ROMA", PlayerPrefs.GetString("cittaMeteo"));
		Assert.Equal("ROMA", db.GetMeteoCitta());
	}

	// A fresh start, by default past the first launch (whose popup would come first).
	static void Fresh(bool firstLaunchSeen = true)
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		if (firstLaunchSeen)
			new DbAccess().GetEntrataShow();
	}

	// Base, a swipe right from the normale habitat to the meteo one.
	static void Meteo()
	{
		StandIn.LoadLevel("Base");
		StandIn.Frames(2);
		StandIn.Drag("PianoTouch", 600, 0);
	}

	// Baz speaks, then the keyboard comes.
	static void OpenKeyboard()
	{
		StandIn.Tap("miniApp");
		StandIn.Wait(3);
	}

	static void Type(string text)
	{
		foreach (char c in text)
			StandIn.Tap(c == ' ' ? "1Spazio" : c.ToString());
	}

	// Frames until the service's answer has come and been taken.
	static void Until(Func<bool> done)
	{
		// At most 300 frames, each followed by 10 ms of sleep, so roughly 3 seconds plus frame
		// time; the final assert fails the test if the condition never holds.
		for (int i = 0; i < 300 && !done(); i++)
		{
			StandIn.Frame();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	static string Text(string name)
	{
		return ((TextMesh)StandIn.Find(name).GetComponent(typeof(TextMesh))).text;
	}

	static GestoreAnimazioniBaz Baz()
	{
		return (GestoreAnimazioniBaz)StandIn.Find("Baz").GetComponent(typeof(GestoreAnimazioniBaz));
	}
}
