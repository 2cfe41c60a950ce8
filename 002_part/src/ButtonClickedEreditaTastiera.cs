/*
 * Runs an on-screen keyboard that edits a TextMesh. pressIn starts SearchTouch, which repeats
 * every 0.01 s and follows the first touch across keys on layer 8. When the touch ends, the last
 * key under the finger is applied. A submit passes the text to the weather mini app, and a close
 * re-enables the Baz animations. Either one plays the exit animation and then destroys the
 * keyboard's parent.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class ButtonClickedEreditaTastiera : ButtonClicked {
	/// <summary>
	/// Key that is currently shrunk. pressIn and SearchTouch share it, so each 0.9 shrink is undone
	/// once by dividing by 0.9.
	/// </summary>
	private GameObject oldObj;
	private Vector2 positionTouch;
	/// <summary>
	/// Set by a valid submit, so pressIn ignores touches while the exit animation plays.
	/// </summary>
	private bool invioEnter;
	public TextMesh text;
	public override void AfterStart (){
		// On tall screens only: 1136/640 = 1.775 is over 1.55, so x becomes 0.4, while 960/640 =
		// 1.5 keeps the prefab scale.
		if ((((float)Screen.height)/((float)Screen.width*1) > 1.55f)) {
			Vector3 scale = this.transform.localScale;
			scale.x = 0.4f;
			this.transform.localScale = scale;
		}
		// If no city is saved, a faded placeholder is shown, which SearchTouch finds by exact text
		// and clears.
		if (PlayerPrefs.GetString ("cittaMeteo") == "") {
			Color color = this.text.renderer.material.color;
			color.a = 0.3f;
			this.text.renderer.material.color = color;
			this.text.text = "Inserisci il nome della citta`";
		} else {
			this.text.text = PlayerPrefs.GetString ("cittaMeteo");
		}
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
			// The background and the text field are never scaled, which keeps shrink and restore
			// paired.
			if (((this.oldObj != null) && ((this.oldObj.name != "1Sfondo") && (this.oldObj.name != "1Testo")))) {
				this.oldObj.transform.localScale = (0.9f * this.oldObj.transform.localScale);
			}
			this.InvokeRepeating ("SearchTouch", 0, 0.01f);
		}
	}
	public virtual void SearchTouch (){
		if ((Input.touchCount > 0)) {
			Vector2 touchPosition = Input.GetTouch (0).position;
			// Raycasts only when the finger moves. Sliding onto another key restores the old key
			// and shrinks the new one, so at most one key stays shrunk.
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
			// The touch has ended: stop polling and apply the last key hit. A release over the
			// background does nothing.
			this.CancelInvoke ();
			if (((this.oldObj != null) && (this.oldObj.name != "1Sfondo"))) {
				if ((this.oldObj.name != "1Testo")) {
					this.oldObj.transform.localScale = (this.oldObj.transform.localScale /0.9f);
				}
				// The placeholder is cleared before dispatch, so a submit on an untouched field
				// sees "" and is ignored.
				if ((this.text.text == "Inserisci il nome della citta`")) {
					this.text.text = "";
					Color color = this.text.renderer.material.color;
					color.a = 1;
					this.text.renderer.material.color = color;
				}
				string str = this.oldObj.name;
				if ( (str == "1Sfondo")){}
				else if ((str == "1Testo")) {
					if ((this.text.text == "Inserisci il nome della citta`")) {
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
		// Speed -1 starting from normalized time 1 plays the enter animation backwards.
		this.gameObject.animation["EnterExitTastiera"].speed = -1;
		this.gameObject.animation["EnterExitTastiera"].normalizedTime = 1;
		this.gameObject.animation.Play ("EnterExitTastiera");
		yield return new WaitForSeconds(0.4f);
		(GameObject.Find("HabitatMeteo(Clone)").GetComponent("MeteoMiniApp") as MeteoMiniApp).StartCoroutine((GameObject.Find("HabitatMeteo(Clone)").GetComponent("MeteoMiniApp") as MeteoMiniApp).openMiniApp(this.text.text));
		yield return new WaitForSeconds(0.6f);
		UnityEngine.Object.Destroy(this.transform.parent.gameObject);
	}
	public virtual IEnumerator CloseMeteo (){
		this.gameObject.animation["EnterExitTastiera"].speed = -1;
		this.gameObject.animation["EnterExitTastiera"].normalizedTime = 1;
		this.gameObject.animation.Play ("EnterExitTastiera");
		yield return new WaitForSeconds(0.4f);
		(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).AbilitaAnimazioni();
		yield return new WaitForSeconds(0.6f);
		UnityEngine.Object.Destroy(this.transform.parent.gameObject);
	}
	public virtual void Main (){
	}
}
