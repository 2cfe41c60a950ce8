/*
 * Runs an on-screen code-entry keyboard, following the same touch flow as the city keyboard.
 * pressIn shrinks the touched key on layer 8 and starts SearchTouch polling every 0.01 s. When the
 * finger lifts, SearchTouch deletes, adds a space, submits, closes or appends, up to 26
 * characters. A submit sends the text to SetCode on the "codex" object, while a close only plays
 * the exit animation; both then destroy the parent.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class ButtonClickedEreditaTastieraSblocco : ButtonClicked {
	/// <summary>
	/// Key currently shrunk to 0.9 of its scale; restored by dividing by 0.9 when the finger leaves
	/// it or lifts.
	/// </summary>
	private GameObject oldObj;
	private Vector2 positionTouch;
	/// <summary>
	/// Once a submit starts, pressIn ignores new touches until the object is destroyed.
	/// </summary>
	private bool invioEnter;
	public TextMesh text;
	public override void AfterStart (){
		// A screen with height/width over 1.55, such as 1136/640 = 1.775, narrows the keyboard to
		// an x scale of 0.42.
		if ((((float)Screen.height)/((float)Screen.width*1) > 1.55f)) {
			Vector3 scale = this.transform.localScale;
			scale.x = 0.42f;
			this.transform.localScale = scale;
		}
		// The code field always starts empty, showing a faded placeholder.
		Color color = this.text.renderer.material.color;
		color.a = 0.3f;
		this.text.renderer.material.color = color;
		this.text.text = "Inserisci il codice";
	}
	public override void action (){
	}
	public override void releaseIn (){
	}
	public override void pressIn (){
		if (((Input.touchCount > 0) && !this.invioEnter)) {
			this.positionTouch = Input.GetTouch (0).position;
			RaycastHit hit = new RaycastHit();
			Physics.Raycast (Camera.mainCamera.ScreenPointToRay (positionTouch), out hit, 1000, 1 << 8);
			if (hit.collider != null) { this.oldObj = hit.collider.gameObject; }
			if (((this.oldObj != null) && ((this.oldObj.name != "1Sfondo") && (this.oldObj.name != "1Testo")))) {
				this.oldObj.transform.localScale = (0.9f * this.oldObj.transform.localScale);
			}
			this.InvokeRepeating ("SearchTouch", 0, 0.01f);
		}
	}
	public virtual void SearchTouch (){
		if ((Input.touchCount > 0)) {
			Vector2 touchPosition = Input.GetTouch (0).position;
			// Only movement triggers a new raycast. A different key hit swaps which key is shrunk.
			if ((touchPosition != this.positionTouch)) {
				this.positionTouch = touchPosition;
				RaycastHit hit = new RaycastHit();
				Physics.Raycast (Camera.mainCamera.ScreenPointToRay (positionTouch), out hit, 1000, 1 << 8);
				if ((((hit.collider != null) && (hit.collider.gameObject != null)) && (this.oldObj != hit.collider.gameObject))) {
					if (((this.oldObj != null) && (this.oldObj.name != "1Sfondo") && (this.oldObj.name != "1Testo"))) {
						this.oldObj.transform.localScale = (this.oldObj.transform.localScale /0.9f);
					}
					this.oldObj = hit.collider.gameObject;
					if (((this.oldObj.name != "1Sfondo") && (this.oldObj.name != "1Testo"))) {
						this.oldObj.transform.localScale = (0.9f * this.oldObj.transform.localScale);
					}
				}
			}
		} else {
			this.CancelInvoke ();
			// On release, the last key hit is applied, unless it is the background.
			if (((this.oldObj != null) && (this.oldObj.name != "1Sfondo"))) {
				if ((this.oldObj.name != "1Testo")) {
					this.oldObj.transform.localScale = (this.oldObj.transform.localScale /0.9f);
				}
				// A placeholder left in place is cleared first, so a submit with nothing typed
				// does nothing.
				if ((this.text.text == "Inserisci il codice")) {
					this.text.text = "";
					Color color = this.text.renderer.material.color;
					color.a = 1;
					this.text.renderer.material.color = color;
				}
				string str = this.oldObj.name;
				if ( (str == "1Sfondo")){}
				else if ((str == "1Testo")) {
					if ((this.text.text == "Inserisci il codice")) {
						this.text.text = "";
						Color color = this.text.renderer.material.color;
						color.a = 1;
						this.text.renderer.material.color = color;
					}
				}else if ((str == "releaseTastiera")) {this.StartCoroutine (this.CloseMeteo ());}
				else if ((str == "1Cancella")) {
					if ((this.text.text.Length > 0)) {
						this.text.text = this.text.text.Substring (0, (this.text.text.Length - 1));
					}
				}else if ((str == "1Spazio")) {
					if ((this.text.text.Length < 26)) {
						this.text.text = (this.text.text + " ");
					}
				}else if ((str == "1Invio")) {
					// Submit needs at least one character, e.g. "4" is sent, but "" is not.
					if ((this.text.text.Length > 0)) {
						this.invioEnter = true;
						this.StartCoroutine (this.OpenMeteo ());
					}
				}else if ((this.text.text.Length < 26)) {
					this.text.text = (this.text.text + this.oldObj.name);
				}
				this.oldObj = null;
			}
		}
	}
	public virtual IEnumerator OpenMeteo (){
		this.gameObject.animation["EnterExitTastieraSblocco"].speed = -1;
		this.gameObject.animation["EnterExitTastieraSblocco"].normalizedTime = 1;
		this.gameObject.animation.Play ("EnterExitTastieraSblocco");
		yield return new WaitForSeconds(0.4f);
        (GameObject.Find("codex").GetComponent("ButtonClickedEreditaBazCode") as ButtonClickedEreditaBazCode).SetCode(this.text.text);
		yield return new WaitForSeconds(0.6f);
		UnityEngine.Object.Destroy(this.transform.parent.gameObject);
	}
	public virtual IEnumerator CloseMeteo (){
		this.gameObject.animation["EnterExitTastieraSblocco"].speed = -1;
		this.gameObject.animation["EnterExitTastieraSblocco"].normalizedTime = 1;
		this.gameObject.animation.Play ("EnterExitTastieraSblocco");
		// Close only waits out the same 1 s exit sequence before destroying the parent.
		yield return new WaitForSeconds(0.4f);
		yield return new WaitForSeconds(0.6f);
		UnityEngine.Object.Destroy(this.transform.parent.gameObject);
	}
	public virtual void Main (){
	}
}
