/// <summary>
/// Request fields; lang holds a code such as "it_IT", orientation PORTRAIT or LANDSCAPE.
/// </summary>
public class JsonRequest {
		public string appCode;
		public string platform;
		public string deviceType;
		public string lang; //"it_IT"
		public string orientation; //PORTRAIT, LANDSCAPE
}

/// <summary>
/// One tappable rectangle in the news image, with the link it opens.
/// </summary>
public class NewsArea{
		public float width;
		public float height;
		public float originX;
		public float originY;
		public string link;
}
/// <summary>
/// Field names must match the JSON keys exactly, including grapichNewsAreas.
/// </summary>
public class JsonAnswer{
		public string responseCode;
		public int newsId;
		public int newsCounter;
		public int dayValidity;
		public int visualizationDelay;
		public string expirationDate;
		public string image;
		public NewsArea[] grapichNewsAreas;
}
