/*
 * Slides a panel in: it blocks the Baz animations, hides the sketch, trailer and arrow objects,
 * and fills allCd with 13 CD buttons. Entrata then lerps this object and the "PannelToMove" object
 * over about one second. Touches are raycast on layer 8 and routed by the name of the hit object;
 * nameObj carries that name from pressIn to releaseIn and action. An upward swipe on "Gancio",
 * tracked by CalcolaSwipe, or action after pressing "Gancio" starts Uscita. Uscita slides both
 * objects back, re-enables the animations and destroys the parent object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ButtonClickedEreditaSezioneVideo : ButtonClicked {
	public GameObject code, codePress;
	public GameObject sketchON, sketchOFF, trailerON, trailerOFF;
	public GameObject avanti, indietro;
	public GameObject allCd;
	public GameObject prefabCdON, prefabCdOFF, prefabCodePopUp;
	
	/// <summary>
	/// PlayVideoWithNumber indexes this with number minus one, so numbers 1 to 13 map onto these 13
	/// names.
	/// </summary>
	private	string[] arrayVideo = new string[] {"bazbatman", "bazesorcista", "bazbasicinstict", "bazfightclub", "bazfullmetaljacket", "bazharrypotter", "bazmatrix", "bazsaw", "bazstartwars", "bazshining", "baznightmare", "bazzorro","bazindiana"};
	/// <summary>
	/// initializate is this object's off-screen y and destination is gancio's target y; AfterStart
	/// picks both from the scale.
	/// </summary>
	private float initializate = 0.00f;
	private string nameObj;
	private GameObject gancio;
	private int type = 0;
	private float destination = 0.00f;
	private float distanceSwipe = 0.00f;
	private Vector2 oldPosition;
	
	public override void AfterStart() {

		(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).BloccaAnimazioni();
		sketchON.active = false;
		trailerOFF.active = false;
		sketchOFF.active = false;
		trailerON.active = false;
		if (codePress != null)
			codePress.active = false;
		avanti.active = false;
		indietro.active = false;
		gancio = GameObject.Find("PannelToMove");
		CreaCD(1, 13);
		// Exact float comparison: only a scale x of exactly 0.98f picks the larger values; any
		// other scale uses 0.8 and -8.79.
		if (transform.localScale.x == 0.98f){
			destination = -13.45f;
			initializate = 0.875f;
		}
		else{
			initializate = 0.8f;
			destination = -8.79f;
		}
		
		StartCoroutine(Entrata());
	}
	
	public virtual IEnumerator Entrata () {
		float timer = Time.time;
		while (true) {
			// Mathf.Lerp clamps t to [0,1], so t is the elapsed seconds; after 0.5 s with
			// initializate 0.8, y is 0.8 + (0.055 - 0.8) * 0.5 = 0.4275.
			var y = Mathf.Lerp(initializate,0.055f, Time.time-timer);
			transform.localPosition = new Vector3 (transform.localPosition.x, y,transform.localPosition.z );
			
			var yGancio = Mathf.Lerp(0,destination,Time.time-timer);
			gancio.transform.localPosition = new Vector3 (gancio.transform.localPosition.x, yGancio,gancio.transform.localPosition.z );
			 
			yield return new WaitForSeconds (0.01f); 
			// The exit test runs after the wait, so the last lerp was computed before one second
			// had passed; the assignments after the loop snap both objects exactly to their ends.
			if(Time.time-timer > 1)
				break;
		}
		transform.localPosition = new Vector3 (transform.localPosition.x, 0.0550f,transform.localPosition.z );
			
		// Assigning destination exactly is what lets the equality test in the "Gancio" press case
		// succeed.
		gancio.transform.localPosition = new Vector3 (gancio.transform.localPosition.x, destination,gancio.transform.localPosition.z ); 
	}
	
	public virtual IEnumerator Uscita () {
		float timer = Time.time;
		while (true) {
			var y = Mathf.Lerp(0.055f,initializate, Time.time-timer);
			transform.localPosition = new Vector3 (transform.localPosition.x, y,transform.localPosition.z );
			
			var yGancio = Mathf.Lerp(destination, 0,Time.time-timer);
			gancio.transform.localPosition = new Vector3 (gancio.transform.localPosition.x, yGancio,gancio.transform.localPosition.z ); 
			
			yield return new WaitForSeconds (0.01f); 
			if(Time.time-timer > 1)
				break;
		}
		transform.localPosition = new Vector3 (transform.localPosition.x, initializate,transform.localPosition.z );
			
		// Puts gancio back at y 0, the value Entrata lerps from.
		gancio.transform.localPosition = new Vector3 (gancio.transform.localPosition.x, 0,gancio.transform.localPosition.z ); 
		
		(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).AbilitaAnimazioni();
		yield return new WaitForSeconds (0.001f);
		// Destroying the parent also removes this object and its siblings.
		Destroy(transform.parent.gameObject);
	}
	
	//called on press new input. never override.
	public override void pressIn () {
		click = 1;
		RaycastHit hit = new RaycastHit();
   		// Mask 1<<8 limits the ray to layer 8 within 1000 units; when nothing is hit, nameObj
   		// keeps its previous value, which is null after a release.
   		Physics.Raycast (Camera.mainCamera.ScreenPointToRay (Input.GetTouch(0).position), out hit, 1000, 1<<8);
   		if (hit.collider != null)
  			nameObj = hit.collider.gameObject.name;
 		switch (nameObj) {
 		  	case "Code":
  					code.active = false;
  					codePress.active = true;
					break;
 			// The four sketch and trailer cases all hide the same four objects.
 			case "SketchOFF": sketchON.active = false;
 					sketchOFF.active = false;
 					trailerON.active = false;
 					trailerOFF.active = false;
					break;
 			case "TrailerON":
 					sketchON.active = false;
 					sketchOFF.active = false;
 					trailerON.active = false;
 					trailerOFF.active = false;
					break;
  			case "SketchON":
					sketchON.active = false;
					sketchOFF.active = false;
					trailerON.active = false;
 					trailerOFF.active = false;
					break;
 			case "TrailerOFF":
  					sketchON.active = false;
					sketchOFF.active = false;
					trailerON.active = false;
 					trailerOFF.active = false;
					break;
 			case "Avanti":
 					avanti.transform.localScale = new Vector3 (0.9f,0.9f,0.9f);
					break;
			case "Indietro":
					indietro.transform.localScale = new Vector3 (0.9f,0.9f,0.9f);
					break;
			case "Gancio":oldPosition = Input.GetTouch(0).position;
					distanceSwipe = 0;
					// Swipe tracking starts only when gancio sits exactly at destination, that is,
					// after Entrata has finished.
					if (gancio.transform.localPosition.y == destination)
							InvokeRepeating("CalcolaSwipe",0.0f,0.1f);
			
					break;
 		}
	}
	
	//called on release input. never override.
	public override void releaseIn() {
		switch (nameObj) {
 		  	
 		  	case "Code":
  					code.active = true;
  					codePress.active = false;
  					// The code popup is created on release, not on press, and only when the press
  					// landed on "Code".
  					Instantiate(prefabCodePopUp, new Vector3(0.00f,0.00f,0.00f), Quaternion.identity);
					break;
 			
 			case "Avanti":
 					avanti.transform.localScale = new Vector3 (1,1,1);
					break;
			case "Indietro":
					indietro.transform.localScale = new Vector3 (1,1,1);
					break;
 		}
 		// Cleared so that a later press that hits nothing matches no case.
 		nameObj = null;
	}
	
	//the function you wanna execute when press confirm.
	public override void action() {
		if (nameObj == "Gancio")
			StartCoroutine(Uscita());
	}
	
	public virtual void CreaCD(int initial, int finish) {
		// Builds finish - initial + 1 items; CreaCD(1, 13) makes 13.
		for (int i = 0; i < finish-initial+1; i++){
			GameObject init = null;
			// (i-1)/2 is integer division before FloorToInt: i=3 and i=4 give 1, so puntata 5; i=5
			// gives 2, so puntata 6.
			int puntata = (Mathf.FloorToInt((i-1)/2)+4);
			// Items 0 to 2 are always ON; later items are ON only when the PlayerPrefs key
			// "PuntataUnlock" plus puntata holds 1, and only ON items receive a number.
			if(i >= 3 && PlayerPrefs.GetInt("PuntataUnlock"+puntata) != 1)
				init = Instantiate(prefabCdOFF, new Vector3(0.00f,0.00f,0.00f), Quaternion.identity) as GameObject;
			else{
				init = Instantiate(prefabCdON, new Vector3(0.00f,0.00f,0.00f), Quaternion.identity) as GameObject;
				(init.GetComponent("ButtonClickedEreditaCdClick") as ButtonClickedEreditaCdClick).number = i+initial;
			}
			((init.transform.Find("number").gameObject.GetComponent("TextMesh") as TextMesh)).text= ""+(i+initial);
				
			init.transform.parent=allCd.transform;
			init.transform.localScale = new Vector3(1,1,1);
			// Lays items out five per row, with x stepping -0.12 per column and z stepping 0.11
			// per row; i=7 gives column 2, row 1, so (-0.01, 0, -0.02).
			init.transform.localPosition = new Vector3(0.23f-0.12f*(i%5),0,-0.13f+0.11f*(i/5));
			init.transform.localEulerAngles = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Rebuilds the grid so that it reflects the current PlayerPrefs unlock values.
	/// </summary>
	public virtual void ResetCD() {
		foreach (Transform allChild in allCd.transform)
			Destroy(allChild.gameObject);
		CreaCD(1,13);
	}
	
	/// <summary>
	/// Runs every 0.1 s through InvokeRepeating; screen y grows upward, so distanceSwipe turns
	/// negative as the finger moves up.
	/// </summary>
	public virtual void CalcolaSwipe() {
		// CancelInvoke with no arguments stops every invoke on this component, which ends tracking
		// once the finger lifts.
		if(Input.touchCount == 0)
			CancelInvoke();
		else{
			distanceSwipe = distanceSwipe + (oldPosition.y-Input.GetTouch(0).position.y);
			oldPosition = Input.GetTouch(0).position;
			// More than 100 pixels of accumulated upward movement closes the panel.
			if(distanceSwipe < -100){
				CancelInvoke();
				StartCoroutine(Uscita());
			}
		}
	}
	public virtual IEnumerator PlayVideoWithNumber (int number){
		Debug.Log("VIDEOOOOOO  http://download.videohost.example/MiniBaz/Video/"+arrayVideo[number-1]);
		// The movie plays only over Wi-Fi; on any other connection the PopUpWifi prefab is shown
		// instead.
		if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork) {
			Handheld.PlayFullScreenMovie("http://download.videohost.example/MiniBaz/Video/"+arrayVideo[number-1]+".mp4");
			yield return null;
		}
		else
			Instantiate(Resources.Load("popUp/PopUpWifi"),Vector3.zero,Quaternion.identity);
	}
}
