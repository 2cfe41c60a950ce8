/*
 * Scrolls testo upward while Baz's animations and audio are blocked, then closes three seconds
 * after the scroll ends, or sooner on a click. Closing re-enables animations, restarts
 * TouchDelegate, runs the info button's action and destroys the popup root.
 */
using UnityEngine;
using System.Collections;

public class ButtonClickedEreditaMoveTesto : ButtonClicked{
	
	public GameObject testo;
	private float oldTime;
	
	public override void AfterStart(){
		
		((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).BloccaAnimazioniEAudio();
		
		oldTime = Time.time;
		InvokeRepeating("MoveText",0.1f, 0.01f);
	}
	
	public override void action(){
		((GestoreAnimazioniBaz)GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz")).AbilitaAnimazioni();
		
		((TouchDelegate)Camera.mainCamera.GetComponent("TouchDelegate")).Start();
		((ButtonClicked)GameObject.Find("info").GetComponent("ButtonClicked")).action();
		Destroy(transform.parent.parent.gameObject);
		
		
	}
	
	
	public virtual void MoveText(){
			  
			// Lerp clamps its factor to 1, so y climbs from -2 to 1.3 over 75 s (-0.35 at 37.5 s)
			// and then holds at 1.3; CancelInvoke keeps Close from starting twice.
			testo.transform.localPosition = new Vector3(testo.transform.localPosition.x, Mathf.Lerp(-2,	+1.3f,(Time.time-oldTime)/75f), testo.transform.localPosition.z);
			
			
			if(testo.transform.localPosition.y>=1.3f){
				CancelInvoke();
				StartCoroutine(Close());
				}
		
		
		
	}
	
	public virtual IEnumerator Close(){
		yield return new WaitForSeconds(3);
		action();
	}
}
