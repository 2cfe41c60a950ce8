using UnityEngine;
using System.Collections;

public class CalnezaNewsController : MonoBehaviour {

	public GameObject popupLanteBex = null;
	public GameObject touchController = null;

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(1);

		GameObject go = Instantiate(popupLanteBex) as GameObject;
		go.transform.parent = this.transform;
		go.transform.localPosition = Vector3.up * 100000;
		PopUpCalnezaNews popUp = go.GetComponent<PopUpCalnezaNews>();

		#region PLATFORM_dim
		{
				string platform = string.Empty;
				string device = string.Empty;
				int height = Mathf.Min(Screen.width, Screen.height);
		
		#if UNITY_IPHONE
				platform = "IOS";
				if(height == 480)
						device = "320_480";
				else if(height == 960)
						device = "320_960";
				else if(height == 1136)
						device = "640_1136";
		#elif UNITY_ANDROID
				platform = "ANDROID";
				if(height < 480)
						device = "320_480";
				else if(height < 720)
						device = "480_720";
				else if(height < 1280)
						device = "720_1280";
				else 
						device = "1280+";
		#endif
		#endregion
		

				popUp.CloseImageEvent += ()=>{
						Destroy(GameObject.Find("cameraOrtho"));
						touchController.active = true;
				};
	
				popUp.NewsSeenEvent += ()=>{
						GameObject marker = new GameObject();
						marker.name = "cameraOrtho";
						touchController.active = false;
				};
	
				//waiting for answer
                Debug.Log("Send Req");
		if ((GameObject.Find("PopUpAudio(Clone)") == null) && (GameObject.Find("Scatola(Clone)") == null) && (GameObject.Find("Download(Clone)") == null)) {
		    popUp.SearchNews("MINIBAZ_2_ANDROID", platform, device, "it_IT", "PORTRAIT", 10f);
		}
	}
	}
}
