using UnityEngine;
using System.Collections;

/// <summary>
/// Weather view of the meteo habitat: asks the weather service for the forecast of the city typed on the
/// keyboard, shows it one day at a time and closes on "Exit".
/// </summary>
public class MeteoMiniApp : MonoBehaviour {

	public string url;
	public GameObject vista;
	public TextMesh testoCitta;
	public TextMesh testoData;
	public TextMesh testoMax;
	public TextMesh testoMin;
	public TextMesh testoPioggia;
	public TextMesh testoDescrizione;

	private MeteoMiniAppCSharp.Data previsioni;
	private int giorno;

	public IEnumerator openMiniApp (string citta){
		GestoreAnimazioniBaz gestore = GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz;
		if (citta == "Exit") {
			vista.SetActiveRecursively(false);
			gestore.AbilitaAnimazioni();
			yield break;
		}
		WWW www = new WWW(url + "?city=" + WWW.EscapeURL(citta));
		yield return www;
		previsioni = (GetComponent("MeteoMiniAppCSharp") as MeteoMiniAppCSharp).DeserializeForecast(www.text);
		// An answer without days (unknown city, no service) shows nothing, keeps no city and frees Baz.
		if (previsioni.weather == null || previsioni.weather.Length == 0) {
			gestore.AbilitaAnimazioni();
			yield break;
		}
		PlayerPrefs.SetString("cittaMeteo", citta);
		(GetComponent("DbAccess") as DbAccess).SetMeteoCitta(citta);
		vista.SetActiveRecursively(true);
		testoCitta.text = previsioni.city;
		giorno = 0;
		caricaTempoAdd(0);
	}

	/// <summary>
	/// Moves by step days, staying within the forecast's first and last day.
	/// </summary>
	public void caricaTempoAdd (int step){
		giorno = Mathf.Clamp(giorno + step, 0, previsioni.weather.Length - 1);
		MeteoMiniAppCSharp.Weather tempo = previsioni.weather[giorno];
		testoData.text = tempo.date;
		testoMax.text = tempo.tempMaxC + "°";
		testoMin.text = tempo.tempMinC + "°";
		testoPioggia.text = tempo.precipMM + " mm";
		testoDescrizione.text = tempo.weatherDesc;
	}
}
