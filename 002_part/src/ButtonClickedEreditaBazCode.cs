/*
 * Builds five labels, PUNTATA 5 to PUNTATA 9, each showing one of three child states chosen from
 * the current date and a PlayerPrefs flag. pressIn selects a touched label whose codeBloccato
 * child is active. action reads that label's number and opens a keyboard prefab. SetCode then
 * checks the typed text against codici, and on a match stores the unlock and grants extra
 * ringtones for some labels.
 */
using UnityEngine;
using System;

public class ButtonClickedEreditaBazCode : ButtonClicked{
	
	public GameObject testoPuntata;
	public Material materialFalse;
	public GameObject prefabTastiera;
	
	private string nameObj;
	
	/// <summary>
	/// Entry i holds the year, month and day for label i+5 and lines up with codici[i].
	/// </summary>
	private int[][] dateSblocco = new int[][]{new int[]{2011,10,14},new int[]{2011,10,21},new int[]{2011,10,28},new int[]{2011,11,4},new int[]{2011,11,11}};
	private string[] codici = new string[]{"ADRIANA","FRAGILE","PIEDI","BAZOOKA","DOLBAZSURROUND"};
	
	private int openCode;
	
	private GameObject objPress;
	
	
	
	// Use this for initialization
	public override void AfterStart(){
		
		DateTime currentDate = System.DateTime.Now;
		
		for(int i=0;i<5;i++){
			PlayerPrefs.SetInt("PuntataUnlock"+(i+5),1);
			
			GameObject testoInstantiate = (GameObject)Instantiate(testoPuntata, Vector3.zero, Quaternion.identity);
			testoInstantiate.transform.parent =transform.gameObject.transform;
			testoInstantiate.transform.localScale = new Vector3(0.017f,0.017f,0.017f);
			// Two columns and three rows: x is 0.23 for even i and -0.30 for odd i, and z grows by
			// 0.14 per pair, so i = 3 sits at (-0.30, 0.1, 0.13).
			testoInstantiate.transform.localPosition = new Vector3(0.23f-0.53f*(i%2),0.1f,-0.01f+0.14f*Mathf.Floor(i/2));
			testoInstantiate.transform.localEulerAngles=new Vector3(90,180,0);
			((TextMesh)testoInstantiate.GetComponent("TextMesh")).text="PUNTATA "+(i+5);
			
			
			int[] datObj =dateSblocco[i] as int[];
			DateTime dataSblocco = new DateTime(datObj[0],datObj[1],datObj[2]);
			
			// Up to and including the unlock date the label shows codeInvisibile with
			// materialFalse; after it, the stored flag decides between the unlocked and locked
			// states.
			if(DateTime.Compare(currentDate,dataSblocco)<=0){
				testoInstantiate.transform.Find("codeBloccato").gameObject.active=false;
				testoInstantiate.transform.Find("codeInvisibile").gameObject.active=true;
				testoInstantiate.transform.Find("codeSbloccato").gameObject.active=false;
				testoInstantiate.renderer.material=materialFalse;
			}else if(PlayerPrefs.GetInt("PuntataUnlock"+(i+5))==1){
				testoInstantiate.transform.Find("codeBloccato").gameObject.active=false;
				testoInstantiate.transform.Find("codeInvisibile").gameObject.active=false;
				testoInstantiate.transform.Find("codeSbloccato").gameObject.active=true;
			}else{
				testoInstantiate.transform.Find("codeBloccato").gameObject.active=true;
				testoInstantiate.transform.Find("codeInvisibile").gameObject.active=false;
				testoInstantiate.transform.Find("codeSbloccato").gameObject.active=false;
			}
			
			testoInstantiate.name = "PuntataUnlock"+(i+5);
		}
		
	}
	
	
	
	public override void action(){
		if(objPress!=null){
			// PuntataUnlock has 13 characters, so index 13 is the digit; subtracting 48, the code
			// of '0', turns PuntataUnlock7 into 7.
			openCode = (int)objPress.name[13];
			openCode-=48;
			
			
			// The help popup appears only on the first entry, since the flag stays at 1.
			if(PlayerPrefs.GetInt("PopUpInserisciCode")==0){
				PlayerPrefs.SetInt("PopUpInserisciCode",1);
				Instantiate(Resources.Load("popUp/PopUpInserisciCode"), Vector3.zero, Quaternion.identity);
			}
			
			Instantiate(prefabTastiera, Vector3.zero, Quaternion.identity);
		}
		
		
	}
	
	public override void pressIn(){
		bool cc =true;
		click = 1;
		
		objPress = null;
		RaycastHit hit;
		// Casts a ray from the first touch up to 1000 units within layer mask 256, ignoring the
		// object named sfondo.
		if (Physics.Raycast(Camera.mainCamera.ScreenPointToRay((Vector3)Input.GetTouch(0).position), out hit,1000,256)&& hit.collider!=null&&hit.collider.gameObject.name!="sfondo"){
			nameObj = hit.collider.gameObject.name;
			
			objPress = hit.collider.gameObject;
			
			// Only labels still showing codeBloccato stay selected; they shrink from 0.017 to
			// 0.016, and releaseIn undoes this.
			if(objPress.transform.Find("codeBloccato")!=null&&objPress.transform.Find("codeBloccato").gameObject.active==cc){
				objPress.transform.localScale = new Vector3(0.016f,0.016f,0.016f);
			}else objPress = null;
		
		}
		
		
	}
	
	public override void releaseIn(){
		if(objPress!=null){
			objPress.transform.localScale = new Vector3(0.017f,0.017f,0.017f);
		}
		
		click = 0;
	}
	
	public virtual void SetCode(string codice){
		
		// Relies on the openCode and objPress left by the preceding press and action; openCode 5
		// to 9 maps to indexes 0 to 4.
		if(codice==codici[openCode-5]){
			
			PlayerPrefs.SetInt("PuntataUnlock"+openCode,1);
			objPress.transform.Find("codeBloccato").gameObject.active=false;
			objPress.transform.Find("codeInvisibile").gameObject.active=false;
			objPress.transform.Find("codeSbloccato").gameObject.active=true;
			
			// numeroSuonerie starts from 2 if unset, and gains 2 for labels 6 and 8 and 1 for
			// label 9.
			if(openCode==6||openCode==8)PlayerPrefs.SetInt("numeroSuonerie",PlayerPrefs.GetInt("numeroSuonerie",2)+2);
			else if(openCode==9)PlayerPrefs.SetInt("numeroSuonerie",PlayerPrefs.GetInt("numeroSuonerie",2)+1);
			
			
			Instantiate(Resources.Load("popUp/PopUpcodeEsatto"+openCode), Vector3.zero, Quaternion.identity);
			
			((ButtonClickedEreditaSezioneVideo)GameObject.Find("Telone").GetComponent("ButtonClickedEreditaSezioneVideo")).ResetCD();
			
			
			Destroy(GameObject.Find("BazCode(Clone)"));
			
		}else Instantiate(Resources.Load("popUp/PopUpInserisciCodeErrato"), Vector3.zero, Quaternion.identity);
		
		
		
		
	}
	
	
	
	
	
	
	
	
}
