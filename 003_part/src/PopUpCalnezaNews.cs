/*
 * Fetches one news popup from a remote service, decides from counters stored in PlayerPrefs
 * whether it may be shown, and displays its image with clickable areas. SearchNews starts getNews,
 * which serializes a JsonRequest and, through sendRequest, starts MakeRequest; that posts the JSON
 * on worker threads and polls for the reply, falling back to the last reply cached in PlayerPrefs.
 * jsonAnswerParser caches the reply and, on code "1000", getImageNewsRequestParser copies its
 * fields, resets the counters when the news id changes and asks newsShowable. A showable news is
 * downloaded by showTheNews, which updates the counters, builds the quad, spawns one button per
 * NewsArea and starts updateImage to keep them placed every frame. Clicks reach setLink, and the
 * events report each outcome.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using JsonFx.Json;


/// <summary>
/// Request body, serialized with JsonFx in getNews and sent as the URL-escaped "content" form
/// field.
/// </summary>
[System.Serializable]
public class JsonRequest 
{
	public string appCode; //max 20
	public string platform; //max 10
	public string deviceType; //max 20
	public string lang; //max 10
	public string orientation; //max 15
}


[System.Serializable]
public partial class JsonAnswer 
{
	/// <summary>
	/// "1000" means success in jsonAnswerParser; any other value goes through int.Parse, so it must
	/// be numeric.
	/// </summary>
	public string responseCode; //max 4 
	public int newsId;  //unica X app
	public string image; //url dell'immagine
	/// <summary>
	/// Read with DateTime.Parse in newsShowable, so it must be in a format the current culture
	/// accepts.
	/// </summary>
	public string expirationDate;
	/// <summary>
	/// Maximum views per day, compared with the stored seenToday counter.
	/// </summary>
	public int newsCounter;
	public int dayValidity; //giorni di visione
	/// <summary>
	/// Number of requests that must pass without a view before the news is shown again.
	/// </summary>
	public int visualizationDelay;
	public NewsArea[] newsAreas;
}

/// <summary>
/// Clickable region of the news image. Its values are copied into a spawned button's baseScale, and
/// updateImage converts them to local units. A null link turns the area into a close button.
/// </summary>
[System.Serializable]
public class NewsArea
{
	public float originX;
	public float originY;
	public float width;
	public float height;
	public string link;
}





public class PopUpCalnezaNews : MonoBehaviour {
	
	/// <summary>
	/// Public, so Unity serializes it and a value set on the component replaces this default.
	/// </summary>
	public string serverGetNews = "https://subscription.news-service.example:8443/CalnezaSubscription/GetNews";

	//JSON STUFF
	private string expirationDate;
	/// <summary>
	/// These fields hold the last accepted answer, copied by getImageNewsRequestParser and read by
	/// newsShowable, showTheNews and resetPrefs.
	/// </summary>
	private string image;
	private int newsId;
	private int newsCounter;
	private int dayValidity;
	private int visualizationDelay;
	public GameObject buttonPrefab;
	internal delegate void PopUpNewsAction();
	internal event PopUpNewsAction CloseImageEvent;
	internal event PopUpNewsAction OpenLinkEvent;
	internal event PopUpNewsAction NewsSeenEvent;
	internal event PopUpNewsAction JsonErrorEvent;
	internal event PopUpNewsAction ConnectionTimeoutEvent;
	internal event PopUpNewsAction ConnectionError;
	public Camera cameraReference;
	private string link;
	/// <summary>
	/// When true, every click closes the popup. A "CLOSE" area sets it at click time.
	/// </summary>
	public bool destroyOnClick;

	/// <summary>
	/// Checked by showTheNews before the download; false destroys the popup without touching the
	/// view counters.
	/// </summary>
	public Func<bool> appShowPermission = defaultPermission;
	
	//WEBREQUESTS
	private byte[] dataCallback = null;
	/// <summary>
	/// Written by GetResponseCallback on a worker thread and polled by MakeRequest on the main
	/// thread; null means no reply yet.
	/// </summary>
	private string responseString = null;
	private string lastError = string.Empty;
	/// <summary>
	/// Set by either callback on a WebException, which ends MakeRequest's wait early.
	/// </summary>
	private bool connectionFailed = false;
	
	
	//UTILS
	private List<GameObject> istanziati = new List<GameObject>();


	private static bool defaultPermission()
	{
		return true;
	}

	/// <summary>
	/// Used as the process-wide certificate callback; it accepts a server certificate only when the
	/// platform reports no policy errors.
	/// </summary>
	private static bool ValidateRemoteCertificate(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors policyErrors) {
		return policyErrors == SslPolicyErrors.None;
    }

	/// <summary>
	/// Polls responseString once per frame until the worker-thread callbacks fill it, the connection
	/// fails or the timeout passes. Without a reply it falls back to the last cached reply. With no
	/// cached reply it raises ConnectionError or ConnectionTimeoutEvent and destroys the popup.
	/// </summary>
	private IEnumerator MakeRequest(string uri, string method, WebProxy proxy, string json, float timeout) 
	{
		HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);
		webRequest.AllowAutoRedirect = true;
		webRequest.Method = "POST";
		webRequest.ContentType = "application/x-www-form-urlencoded";
		
		yield return null;
		
		ASCIIEncoding encoding = new ASCIIEncoding();
		// ASCII is enough here, because URL escaping leaves only ASCII characters in the body.
		dataCallback = encoding.GetBytes("content="+WWW.EscapeURL(json));
		
		yield return null;
		
		// ServicePointManager is global, so this handler applies to every HttpWebRequest in the
		// process, not only this one.
		ServicePointManager.ServerCertificateValidationCallback+= new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
		
		yield return null;
		
		if (proxy != null) webRequest.Proxy = proxy;
		
		yield return null;
		
		// Returns at once. Writing the body and reading the reply continue in
		// GetRequestStreamCallback on a worker thread.
		webRequest.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), webRequest);
		
		yield return null;
		
		// The timeout is counted in game time from this frame. With the default 15, the loop gives
		// up once Time.time has advanced 15 seconds.
		float time = Time.time;
		
		yield return null;
		
		while(responseString == null && !connectionFailed && Time.time-time < timeout)
		{
			yield return null;
		}
		
		yield return null;
		
		if (responseString == null)
		{
			yield return null;
			
			// An offline or failed request reuses the cached reply. jsonAnswerParser runs the same
			// counter checks on it.
			if(PlayerPrefs.HasKey("jsonCached"))
			{
				yield return null;
				
				responseString = PlayerPrefs.GetString("jsonCached");
				
				jsonAnswerParser(responseString);
			}
			else
			{
				responseString = null;
				// A reported failure raises ConnectionError. Running out of time without one
				// raises ConnectionTimeoutEvent.
				if(connectionFailed && ConnectionError != null)
					ConnectionError();
				else if(!connectionFailed && ConnectionTimeoutEvent != null)
					ConnectionTimeoutEvent();
				Destroy(gameObject);
			}
			
			yield return null;
		}
		else
		{
	
	
			jsonAnswerParser(responseString);
		}
	}


	/// <summary>
	/// Runs on a worker thread. It writes the form body and then chains the response request, so
	/// responseString is only set after both steps succeed; a failed step sets connectionFailed.
	/// </summary>
	private void GetRequestStreamCallback(IAsyncResult asynchronousResult)
	{
		HttpWebRequest webRequest = (HttpWebRequest)asynchronousResult.AsyncState;
		Stream postStream;
		try
		{
			postStream = webRequest.EndGetRequestStream(asynchronousResult);
		}
		catch(WebException)
		{
			connectionFailed = true;
			return;
		}
		// dataCallback was filled by MakeRequest before BeginGetRequestStream was called, so the
		// body is ready here.
		postStream.Write(dataCallback, 0, dataCallback.Length);
		postStream.Close();
		webRequest.BeginGetResponse(new AsyncCallback(GetResponseCallback), webRequest);
	}

	private void GetResponseCallback(IAsyncResult asynchronousResult)
	{
		HttpWebRequest webRequest = (HttpWebRequest)asynchronousResult.AsyncState;
		HttpWebResponse response;
		try
		{
			response = (HttpWebResponse)webRequest.EndGetResponse(asynchronousResult);
		}
		catch(WebException e)
		{
			// An HTTP error or a failed connection; this ends the polling loop in MakeRequest.
			if(e.Response != null)
				e.Response.Close();
			connectionFailed = true;
			return;
		}
		Stream streamResponse = response.GetResponseStream();
		StreamReader streamRead = new StreamReader( streamResponse );
		// Assigning a non-null string here is what ends MakeRequest's polling loop.
		responseString = streamRead.ReadToEnd();
		streamResponse.Close();
		streamRead.Close();
		response.Close();
	}




	void Start () 
	{
		// The camera stays off until showTheNews has an image to display.
		cameraReference.enabled=false;
	}


	/// <summary>
	/// Public entry point; timeout is in seconds and defaults to 15.
	/// </summary>
	public void SearchNews(string appCode, string platform, string deviceType, string lang, string orientation, float timeout = 15)
	{
		StartCoroutine(getNews(appCode,
                        platform,
                        deviceType,
                        lang,
                        orientation,
                        timeout));
	}

	public void TestNews()
	{
		StartCoroutine(getNews("COLORADO_3_IOS",
                        "IOS",
                        "IPAD",
                        "it_IT",
                        "LANDSCAPE",
                        15));
	}
	
	private IEnumerator getNews(string appCode,string platform, string deviceType, string lang, string orientation, float timeout)
	{
		string toSend = JsonWriter.Serialize(new JsonRequest() { 
                                         appCode=appCode, 
                                         platform=platform, 
                                         deviceType=deviceType, 
                                         lang=lang,
                                         orientation=orientation});

		// sendRequest only starts MakeRequest and ends, so this wait finishes before any reply
		// arrives.
		yield return StartCoroutine(sendRequest(toSend, serverGetNews, timeout));
		
		yield return null;
	}

	/// <summary>
	/// Returns null rather than an empty string when no error is recorded.
	/// </summary>
	public string getLastError()
	{
		if(lastError.Equals(string.Empty))
			return null;
		return lastError;
	}

	private IEnumerator sendRequest(string json, string server, float timeout)
	{
		
		WWWForm form = new WWWForm ();

		form.AddField( "content" , json);
		
		StartCoroutine(MakeRequest(server, "POST", null, json, timeout));

		yield break;
	}

	
	


	private void jsonAnswerParser(string toParse)
	{
		// Every reply, error answers included, is cached and becomes the offline fallback in
		// MakeRequest.
		PlayerPrefs.SetString("jsonCached",toParse);
		
		Debug.Log(toParse);

		JsonAnswer jsonAnswer = JsonReader.Deserialize<JsonAnswer>(toParse);

		string responseCode = jsonAnswer.responseCode;
		if(responseCode.Equals("1000"))
		{
			lastError = string.Empty;

			getImageNewsRequestParser(jsonAnswer);
		}
		else 
		{
			// For example, "1041" is parsed to 1041 and becomes "error 1041: Nessuna news
			// trovata".
			lastError = buildErrorCode(int.Parse(responseCode));
			if(JsonErrorEvent!=null)
				JsonErrorEvent();
		}
	}
	
	private void getImageNewsRequestParser(JsonAnswer json)
	{
		newsId = json.newsId;
		newsCounter = json.newsCounter;
		dayValidity = json.dayValidity;
		visualizationDelay = json.visualizationDelay;
		expirationDate = json.expirationDate;
		image = json.image;

		// With no stored id the default is -1, so the first answer always resets the counters.
		if(newsId != PlayerPrefs.GetInt("newsId",-1))
		{
			//significa che è una news differente da quella vecchia
			resetPrefs(newsId);
		}

		//controllo se la news è showable
		if(newsShowable())
		{
			StartCoroutine(showTheNews(json));
		}
		else
		{
			//news not showable
			int reqSinceLastSeen = PlayerPrefs.GetInt("reqSinceLastSeen");
			// A request that did not show the news counts toward visualizationDelay.
			PlayerPrefs.SetInt("reqSinceLastSeen",++reqSinceLastSeen);
			Destroy(gameObject);
		}
	}

	private bool newsShowable()
	{
		//CONTROLLO SE E' U NNUOVO GIORNO E SETTO NUOVO GIORNO E RESETTO GLI ULTERIORI DATUM 
		string today = DateTime.Today.ToString();
		if(!PlayerPrefs.GetString("today").Equals(today))
		{
			PlayerPrefs.SetString("today",today);
			PlayerPrefs.SetInt("seenToday",0);
		}

		//CHECK CONTROLLO DATA SCADENZA NEWS
		int compav = DateTime.Compare(DateTime.Parse(today),DateTime.Parse(expirationDate));
		// Only a date after expirationDate fails, so the news can still be shown on its expiration
		// day.
		if(compav>0)
		{
			return false;
		}
		//CHECK DI QUANTE VOLTE E' VISUALIZZABILE IN UN GIORNO
		if(PlayerPrefs.GetInt("seenToday")>=newsCounter)
		{
			return false;
		}

		//CHECK QUANTE RICHIESTE SINCE LAST SEEN PER VEDERE SE E' VISUALIZZABILE
		if(PlayerPrefs.GetInt("reqSinceLastSeen")<visualizationDelay)
		{
			return false;
		}
		
		//PRENDO FIRSTSEEN E CONTROLLO SE LA SCADENZA ERROR E' RIMASTA VALIDA (CALCOLO TIMESPAN)

		DateTime firstSeenDataTime = DateTime.Parse(PlayerPrefs.GetString("firstSeen",DateTime.Today.ToString()));
		DateTime now = DateTime.Parse(today);

		TimeSpan span = now - firstSeenDataTime;

		int days = span.Days;

		// For example, with dayValidity 3, the news can show 0, 1 and 2 days after firstSeen; on
		// day 3 it is refused.
		if(days>=dayValidity)
		{
			return false;
		}


		//showable!
		return true;

	}

	private IEnumerator showTheNews(JsonAnswer json)
	{
		if(!appShowPermission())
		{
			Destroy(gameObject);
			yield break;
		}

		// Empty placeholder texture, filled from the PNG bytes below by LoadImage.
		Texture2D toRefresh = new Texture2D(0, 0, TextureFormat.ARGB32, false);
		
		string pathToBuild = Application.persistentDataPath+"/cachedCalnezaNews.png";

		byte[] toWriteInCacheByteArray;
		
		WWW www = new WWW(image);
		
		yield return www;
		
		// A failed download shows nothing and leaves the counters, as a refused permission does.
		if(www.error != null)
		{
			www.Dispose();
			Destroy(gameObject);
			yield break;
		}
		
		Texture2D  t = www.texture;
		www.Dispose();
		
		
		
		MemoryStream memoryStream =new MemoryStream();
		// The downloaded texture is re-encoded as PNG. toRefresh becomes the material texture, and
		// the sprite is cut from t at toRefresh's size.
		byte[] data = t.EncodeToPNG();
		memoryStream.Write(data, 0, data.Length);
		
		toWriteInCacheByteArray = memoryStream.GetBuffer();
		toRefresh.LoadImage(data);
		gameObject.GetComponent<SpriteRenderer>().material.mainTexture = toRefresh;
		// Pivot at the bottom-left corner, with 100 pixels per unit.
		gameObject.GetComponent<SpriteRenderer>().sprite = Sprite.Create(t,new Rect(0,0,toRefresh.width,toRefresh.height),new Vector2(0,0),100);
		cameraReference.enabled=true;
		if(NewsSeenEvent!=null)
			NewsSeenEvent();
		memoryStream.Close();

		//qui, se l'immagine è scaricata con successo setto le prefs

		//aumento N volte visualizzate oggi
		int seenToday = PlayerPrefs.GetInt("seenToday");
		PlayerPrefs.SetInt("seenToday",++seenToday);

		//azzero N request since last seen
		PlayerPrefs.SetInt("reqSinceLastSeen",0);

		//delete key news id
		PlayerPrefs.DeleteKey("newsId");
		// Keeps the shown id, so a later answer with the same id keeps the counters instead of
		// resetting them.
		PlayerPrefs.SetInt("newsId",newsId);

		Debug.Log("PATH");
		Debug.Log(Application.persistentDataPath);
		
		
		cameraReference.targetTexture = null;

		yield return null;
		//aspect ratio;
		float aspectRatio =  (float)Screen.height/Screen.width;

		yield return null;
		gameObject.GetComponent<MeshFilter>().mesh = createMesh(aspectRatio);
		yield return null;
		
		cameraReference.targetTexture = null;
		
		yield return null;

		int i = 0;

		yield return null;
		
		// Each area gets its own button from showHitArea, started one frame apart.
		foreach(NewsArea area in json.newsAreas)
		{
			i++;
			yield return null;
			StartCoroutine(showHitArea(area, i, aspectRatio));
			yield return null;

		}

		yield return null;

		// The screen size at this moment becomes the reference that updateImage rescales against.
		StartCoroutine(updateImage(Screen.height, Screen.width));


	}
	
	
	/*--------------------------COSE DA SCRIPT SCALA IMMAGINE---------------------------*/
	/*---------------------------------------------------------------------------------*/
	
	private Mesh createMesh (float aspectRatio)
	{
		// The quad lies in the XZ plane: x spans the aspect ratio and z spans one unit, with
		// corners in the order the uvs and triangles expect.
		Vector3[] vertices = { new Vector3 (.5f * aspectRatio, 0.0f,  .5f),
			new Vector3 (.5f * aspectRatio,0.0f,  -.5f),
			new Vector3 (-.5f * aspectRatio,0.0f,  .5f),
			new Vector3 (-.5f * aspectRatio,0.0f,  -.5f)};
		
		Vector2[] uvs = { new Vector2 (1.0f, 1.0f), // -> top right
			new Vector2 (1.0f, 0.0f), // -> top left
			new Vector2 (0.0f, 1.0f), // -> bottom right
			new Vector2 (0.0f, 0.0f) }; // -> bottom left
		
		// Two triangles sharing the edge between vertices 1 and 2 cover the quad.
		int[] triangles = { 0, 1, 2, 2, 1, 3 };
		
		
		Mesh mesh = new Mesh ();
		
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = triangles;
		
		return mesh;
	}
	
	private IEnumerator showHitArea(NewsArea area,int i, float aspectRatio)
	{
		// buttonPrefab must carry baseScale and ButtonPressedAction, since both are read right
		// after.
		GameObject istanziato = (GameObject) Instantiate(buttonPrefab);
		
		istanziati.Add(istanziato);

		baseScale scalaBase = istanziato.GetComponent<baseScale>();
		
		scalaBase.baseScaleX = area.width;
		scalaBase.baseScaleY = area.height;
		scalaBase.originX = area.originX;
		scalaBase.originY = area.originY;

		// A null link becomes the "CLOSE" sentinel, which setLink treats as a close request.
		string link = "CLOSE";
		if(area.link!=null)
			link = area.link;

		ButtonPressedAction istanziatoButton = istanziato.GetComponent<ButtonPressedAction>();
		istanziatoButton.ClickButton += this.setLink;
		istanziatoButton.urlToOpen = link;
		
		// Parented to the popup, so it follows the popup's scale and is destroyed with it.
		istanziato.transform.parent = transform;
		
		yield return null;
	}

	public void setLink(string url)
	{
		if(!url.Equals("CLOSE"))
		{
			Application.OpenURL(url);
			if(OpenLinkEvent!=null)
				OpenLinkEvent();
		}
		else
		{
			destroyOnClick=true;
		}

		// destroyOnClick set on the component makes link clicks close the popup as well.
		if(destroyOnClick)
		{
			if(CloseImageEvent!=null)
				CloseImageEvent();
			Destroy(gameObject);
		}

	}
	
	
	/// <summary>
	/// Runs every frame until the popup is destroyed. altezza and larghezza are the screen height
	/// and width captured when the news was shown.
	/// </summary>
	IEnumerator updateImage (int altezza, int larghezza)
	{
		while (true)
		{	
			//ogni frame
			//misurazioni correnti che potrebbe cambiare ogni frame

			float scala = (float)altezza / Screen.height;
			
			transform.localScale = Vector3.one * scala;
			
			foreach (GameObject go in istanziati)
			{
				baseScale basescala = go.GetComponent<baseScale>();
				float scalaX = basescala.baseScaleX;
				float scalaY= basescala.baseScaleY;
				float originX = basescala.originX;
				float originY = basescala.originY;

				// A button's size is the area size divided by the reference height.
				go.transform.localScale = new Vector3(scalaX / altezza, scalaY /altezza,1);
				
				//rapporto
				float aspectRatio = (float)larghezza / altezza;
				
				//posizione centro cubetto
				float posizioneX = (-renderer.bounds.size.x /scala / 2) + (go.transform.localScale.x / 2) + (( originX * aspectRatio) / larghezza);
				// Y is measured down from the top edge, mirroring the X computation.
				float posizioneY = ( renderer.bounds.size.y / scala/ 2) - (go.transform.localScale.y / 2) - ( originY / altezza );
				
				// The vertical offset goes into local z, because the quad lies in the XZ plane.
				go.transform.localPosition = new Vector3(posizioneX, 0, posizioneY);
			}
			yield return null;
		}
	}

	
	/*------------------------------------------------------------------*/
	/*------------------------------------------------------------------*/


	private void resetPrefs(int newsId)
	{
		// Starts a new news: today becomes firstSeen, seenToday is 0, and reqSinceLastSeen is
		// large enough to pass any delay check.
		PlayerPrefs.SetInt("newsId",newsId);
		string today = DateTime.Today.ToString();
		PlayerPrefs.SetString("today",today);
		PlayerPrefs.SetInt("seenToday",0);
		PlayerPrefs.SetString("firstSeen",today);
		PlayerPrefs.SetInt("reqSinceLastSeen",99999);
		PlayerPrefs.SetString("image",image);

		if(File.Exists(Application.persistentDataPath+"/cachedCalnezaNews.png"))
			File.Delete(Application.persistentDataPath+"/cachedCalnezaNews.png");


		// This also drops the reply that jsonAnswerParser cached just before, when the news id
		// changed.
		PlayerPrefs.DeleteKey("jsonCached");

	}


//		**********ERROR CODE************
//		1001: Utente non trovato nel database
//		1002: Piattaforma non trovata nel database
//		1003: Applicazione non trovata nel database
//		1004: Codice abbonamento non trovato nel database
//		1011: L?applicazione e la piattaforma non corrispondono
//		1012: L?applicazione e l?abbonamento non corrispondono
//		1021: L?utente possiede un?abbonamento scaduto
//		1022: La transazione non ? valida
//		1023: L?utente ha gi? utilizzato l?abbonamento free
//		1031: La richiesta non ? stata riconosciuta
//		1041: Nessuna news trovata
//		*********************************

	private string buildErrorCode(int errCode)
	{
		// Known codes get a fixed message; any other code gets the generic text in the default
		// branch.
		switch(errCode)
		{
			case 1001:
				return "error "+errCode+": Utente non trovato nel database";
			case 1002:
				return "error "+errCode+": Piattaforma non trovata nel database";
			case 1003:
				return "error "+errCode+": Applicazione non trovata nel database";
			case 1004:
				return "error "+errCode+": Codice abbonamento non trovato nel database";
			case 1011:
				return "error "+errCode+": L?applicazione e la piattaforma non corrispondono";
			case 1012: 
				return "error "+errCode+": L?applicazione e l?abbonamento non corrispondono";
			case 1021: 
				return "error "+errCode+": L?utente possiede un?abbonamento scaduto";
			case 1022: 
				return "error "+errCode+": La transazione non è valida";
			case 1023: 
				return "error "+errCode+": L?utente ha gia utilizzato l?abbonamento free";
			case 1031: 
				return "error "+errCode+": La richiesta non è stata riconosciuta";
			case 1041: 
				return "error "+errCode+": Nessuna news trovata";
			default:
				return "error "+errCode+": Errore impreviso!";
		}
	}
	
}
