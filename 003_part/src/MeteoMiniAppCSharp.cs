using UnityEngine;
using JsonFx.Json;

public class MeteoMiniAppCSharp : MonoBehaviour {

	/// <summary>
	/// On malformed JSON the error is logged and an empty Data is returned.
	/// </summary>
	public Data DeserializeForecast (string json)
	{
		Data dataForecast = new Data ();
		try {
			dataForecast = JsonReader.Deserialize <Data> (json);	
		}catch(JsonDeserializationException){
			Debug.LogError ("error deserializing " + json);
		}
		return dataForecast;
	}

	public class Data
	{
		public string city;

		public Weather[] weather;
	}

	public class Weather
	{
		public string date;
		public float precipMM;
		public int tempMaxC;
		public int tempMinC;
		public int weatherCode;
		public string weatherDesc;
		public string weatherIconUrl;
	}
}
