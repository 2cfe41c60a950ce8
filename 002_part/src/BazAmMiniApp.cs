/*
 * Runs a short show each time StartAscolto is started as a coroutine. It shows pulsanteOn,
 * flickers onOn and airOn into view, turns on every equalizer and plays random Baz clips for about
 * four seconds. StopEqualizzatori then turns these off and queues two random audio clips before
 * ResetAll. A zero localScale is the hidden state throughout, and the z scale of pulsanteOn
 * doubles as the flag that a show is running, so a press during a show skips the show.
 */
using UnityEngine;
using System.Collections;
using System;

public class BazAmMiniApp : MonoBehaviour{
	
	public GameObject pulsanteOn;
	public GameObject onOn;
	public GameObject airOn;
	
	public EqualizzatoreMove[] equalizzatori;
	private GameObject baz;
	
	/// <summary>
	/// Played and measured by name on Baz's Animation component.
	/// </summary>
	private String[] animazioni = new String[]{"rotazioneTesta","dondola","dj","cambioAbito","ballo","sisi","nono"};
	
	// Use this for initialization
	public virtual void Start () {
		
		pulsanteOn.transform.localScale = new Vector3(0,0,0);
		onOn.transform.localScale = new Vector3(0,0,0);
		airOn.transform.localScale = new Vector3(0,0,0);
		
		// Found once here; every later method uses this reference.
		baz = GameObject.Find("Baz");
	}
	
	
	public virtual IEnumerator StartAscolto(){
		
		
		FlurryController.instance.LogSingleEvent("Tasto rosso premuto");
			
		((ButtonClickedEreditaTouchEvent)GameObject.Find("PianoTouch").GetComponent("ButtonClickedEreditaTouchEvent")).SetStandByTime(Time.time+3600);
		
		
		
		((GestoreAnimazioniBaz)baz.GetComponent("GestoreAnimazioniBaz")).BloccaAnimazioni();
		
		
		if(pulsanteOn.transform.localScale.z==0){	
			pulsanteOn.transform.localScale = new Vector3(1,1,1);
			StartCoroutine(StartLuccichio(onOn));
			StartCoroutine(StartLuccichio(airOn));
			
			for(int i=0;i<equalizzatori.Length;i++){
				equalizzatori[i].visual = true;
			}
			
			float timeWait=0;
			
			// Keeps picking clips until about four seconds have passed.
			while(timeWait<4){
				// Random.value lies in [0,1], so the product is at most 6.99 and floors to an
				// index from 0 to 6; the 0.01 keeps a value of exactly 1 from giving index 7.
				int scelta = Mathf.FloorToInt(UnityEngine.Random.value * (animazioni.Length-0.01f));
				
				
				
				baz.animation.Play(animazioni[scelta]);
				float tempo = baz.animation[animazioni[scelta]].length;
				// Whole clip lengths are added, so the loop ends on the clip that takes the total
				// to 4 s or more; with 1.5 s clips it plays three and runs 4.5 s.
				timeWait = timeWait + tempo;
				
				yield return new WaitForSeconds(tempo);
			}
			
			
			
			StartCoroutine(StopEqualizzatori());
			
		}
		
		
		
		
	}
	
	public virtual IEnumerator StopEqualizzatori(){
		StartCoroutine(ExitLuccichio(onOn));
		StartCoroutine(ExitLuccichio(airOn));
		
		((GestoreAnimazioniBaz)baz.GetComponent("GestoreAnimazioniBaz")).AbilitaAnimazioni();
		
		for(int i=0;i<equalizzatori.Length;i++){
				equalizzatori[i].visual = false;
		}
		
		// The range 10.99 floors to 0 through 10, so dj_0 to dj_10 can be chosen.
		int scelta = Mathf.FloorToInt(UnityEngine.Random.value * (11-0.01f));
		// The returned value is used as the seconds to wait, plus half a second, before the next
		// clip is queued.
		float time = ((GestoreAnimazioniBaz)baz.GetComponent("GestoreAnimazioniBaz")).ImpostaNextAudio("dj_"+scelta);
		
		yield return new WaitForSeconds(time+0.5f);
		
		scelta = Mathf.FloorToInt(UnityEngine.Random.value * (98-0.01f));
		time = ((GestoreAnimazioniBaz)baz.GetComponent("GestoreAnimazioniBaz")).ImpostaNextAudio("branieartisti_"+scelta);
		
		yield return new WaitForSeconds(time+0.5f);

		
			
		// Hiding pulsanteOn lets StartAscolto run a new show, and the stand-by time is set back to
		// now.
		ResetAll();
		((ButtonClickedEreditaTouchEvent)GameObject.Find("PianoTouch").GetComponent("ButtonClickedEreditaTouchEvent")).SetStandByTime(Time.time);
		
		
	}
	
	public virtual void ResetAll(){
		pulsanteOn.transform.localScale = new Vector3(0,0,0);
		}
		
	/// <summary>
	/// Blinks obj over 0.43 s in total (0.1 + 0.1 + 0.15 + 0.05 + 0.03) and leaves it visible;
	/// ExitLuccichio runs the same steps mirrored and leaves it hidden.
	/// </summary>
	public virtual IEnumerator StartLuccichio(GameObject obj){
		
		obj.transform.localScale = new Vector3(0,0,0);
		yield return new WaitForSeconds(0.1f);
		obj.transform.localScale = new Vector3(1,1,1);
		yield return new WaitForSeconds(0.1f);
		obj.transform.localScale = new Vector3(0,0,0);
		yield return new WaitForSeconds(0.15f);
		obj.transform.localScale = new Vector3(1,1,1);
		yield return new WaitForSeconds(0.05f);
		obj.transform.localScale = new Vector3(0,0,0);
		yield return new WaitForSeconds(0.03f);
		obj.transform.localScale = new Vector3(1,1,1);
		
		
	}
	
		
	public virtual IEnumerator ExitLuccichio(GameObject obj){
		
		obj.transform.localScale = new Vector3(1,1,1);
		yield return new WaitForSeconds(0.1f);
		obj.transform.localScale = new Vector3(0,0,0);
		yield return new WaitForSeconds(0.1f);
		obj.transform.localScale = new Vector3(1,1,1);
		yield return new WaitForSeconds(0.15f);
		obj.transform.localScale = new Vector3(0,0,0);
		yield return new WaitForSeconds(0.05f);
		obj.transform.localScale = new Vector3(1,1,1);
		yield return new WaitForSeconds(0.03f);
		obj.transform.localScale = new Vector3(0,0,0);
		
		
	}
	
}
