/*
 * Plays a looping ring clip picked at random from the asset bundle of the GestoreAnimazioniBaz
 * component on the "Baz" object, while that component's animations are blocked. When action fires,
 * Rispondi stops the ring and plays one random call clip to its end. After a 1.5 second pause it
 * re-enables the animations, restarts TouchDelegate on the main camera and destroys this object's
 * grandparent.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ButtonClickedEreditaRispondi : ButtonClicked {
    public AudioSource source;
	public AssetBundle assetBundle;
		
    public ButtonClickedEreditaRispondi () {}
    
	public virtual void Awake () {
		
		(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).BloccaAnimazioni();
		// Random.value lies in [0,1], so this floors to 0 or 1; for example 0.7 gives 1.393, so 1
		// and clip "telefono_1".
		int suoneria = Mathf.FloorToInt(1.99f * Random.value);
		// The bundle is kept in a field because Rispondi loads its call clip from it later.
		assetBundle = (GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).assetBundle;
		source.clip = assetBundle.Load("telefono_" + suoneria) as AudioClip;
		source.loop = true;
		source.Play();		
	}
	
	public override void action() {
		StartCoroutine(Rispondi());
	}
	
	public virtual IEnumerator Rispondi () {
		source.loop = false;
		source.Stop();
		// Floors to 0 through 10; for example 0.5 gives 5.495, so "call_5".
		int scelta = Mathf.FloorToInt(10.99f * Random.value);
		buttonPush.active = true;
		source.clip = assetBundle.Load("call_" + scelta) as AudioClip;
		source.Play();
		// Waits the clip's full length, so the 1.5 s pause starts only once the call has finished.
		yield return new WaitForSeconds(source.clip.length);
		source.Stop();
		yield return new WaitForSeconds(1.5f);	
		(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).AbilitaAnimazioni();
		(Camera.mainCamera.GetComponent("TouchDelegate") as TouchDelegate).Start();			
		Destroy(transform.parent.parent.gameObject);
	}
}
