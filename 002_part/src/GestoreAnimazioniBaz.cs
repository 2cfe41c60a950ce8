using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Baz in the Base scene: his reactions to the gestures on his parts, the idle, the habitats the swipes
/// cycle through, his sounds, outfit, the first-launch phone call and the alarm ringing while the app
/// is open. While blocked (a mini-app, menu or popup is open) he neither reacts nor idles.
/// </summary>
public class GestoreAnimazioniBaz : MonoBehaviour {
	
	public AssetBundle assetBundle;
	// In swipe order: normale, meteo, disco, karate.
	public GameObject[] habitat;
	public GameObject sezioneVideo;
	public GameObject telefono;
	
	private string[] nomiHabitat = new string[] {"normale", "meteo", "disco", "karate"};
	private string[] animazioniStandBy = new string[] {"rotazioneTesta", "dondola", "sisi", "nono"};
	private int indiceHabitat;
	private GameObject habitatCorrente;
	private bool bloccato;
	private bool svegliaSuona;
	private float velocitaAnimazione = 1;
	
	public virtual void Awake() {
		habitatCorrente = (GameObject)Instantiate(habitat[0]);
	}
	
	public virtual void Start() {
		Indossa(PlayerPrefs.GetString("abito", "Baz_Normale_1"));
		// The database flag is false only on the very first launch.
		if (!((DbAccess)GetComponent(typeof(DbAccess))).GetEntrataShow())
			Instantiate(Resources.Load("popUp/PopUpAudio"), Vector3.zero, Quaternion.identity);
		// Checked from the first second on, once the normale habitat has cleared an alarm already past.
		InvokeRepeating("ControllaSveglia", 1, 1);
		// Back from the karate game, Base is ready: its loading screen goes.
		LevelLoader.LoadLevelComplete();
	}
	
	public virtual string BloccaAnimazioni() {
		bloccato = true;
		return nomiHabitat[indiceHabitat];
	}
	
	public virtual void BloccaAnimazioniEAudio() {
		BloccaAnimazioni();
		audio.Stop();
	}
	
	public virtual void AbilitaAnimazioni() {
		bloccato = false;
	}
	
	public virtual bool CanIOpenMenu() {
		return !bloccato;
	}
	
	public virtual float ImpostaNextAudio(string nome) {
		audio.Stop();
		audio.loop = false;
		audio.clip = (AudioClip)assetBundle.Load(nome);
		audio.Play();
		return audio.clip.length;
	}
	
	// Plays the sound with Baz's talking animation n at the speed last set.
	public virtual float ImpostaNextAudioAndAnimation(string nome, int fps, int n) {
		float durata = ImpostaNextAudio(nome);
		animation["parla_" + n].speed = velocitaAnimazione;
		animation.Play("parla_" + n);
		return durata;
	}
	
	public virtual void SetSpeedAnimation(float velocita) {
		velocitaAnimazione = velocita;
	}
	
	public virtual void StandBy() {
		if (bloccato)
			return;
		animation.Play(animazioniStandBy[Mathf.FloorToInt(UnityEngine.Random.value * (animazioniStandBy.Length - 0.01f))]);
	}
	
	public virtual void TouchSingolo(string parte) {
		Reazione("tocco_", parte);
	}
	
	public virtual void TouchDoppio(string parte) {
		if (!bloccato && parte == "bocca")
			Instantiate(Resources.Load("SchermoSporco"));
		else
			Reazione("doppioTocco_", parte);
	}
	
	public virtual void TouchProlungato(string parte) {
		Reazione("toccoProlungato_", parte);
	}
	
	public virtual void SwipeSu(string parte) {
		Reazione("swipeSu_", parte);
	}
	
	public virtual void SwipeGiu(string nome) {
		// The section blocks Baz while it is open, so a second swipe does not open another.
		if (!bloccato)
			Instantiate(sezioneVideo);
	}
	
	public virtual void SwipeDestra(string nome) {
		CambiaHabitat(1);
	}
	
	public virtual void SwipeSinistra(string nome) {
		CambiaHabitat(-1);
	}
	
	public virtual void EntrataCall() {
		Instantiate(telefono);
	}
	
	public virtual IEnumerator cambioAbito(string icona) {
		animation.Play("cambioAbito");
		// The outfit changes halfway through the spin.
		yield return new WaitForSeconds(animation["cambioAbito"].length / 2);
		Indossa(icona);
		PlayerPrefs.SetString("abito", icona);
		FlurryController.instance.EndLogTimedEvent("Maglietta Impostata");
		FlurryController.instance.StartLogTimedEventWithParams("Maglietta Impostata", "maglietta", icona);
	}
	
	// Stops the ringing and clears the alarm as the panel's trash does.
	public virtual void BloccaSveglia() {
		svegliaSuona = false;
		audio.Stop();
		audio.loop = false;
		PlayerPrefs.SetString("minutiSveglia", "- -");
		PlayerPrefs.SetString("oreSveglia", "- -");
		PlayerPrefs.SetInt("suoneriaSveglia", 0);
		// The alarm icons are in the normale habitat only.
		if (GameObject.Find("svegliaON") != null) {
			GameObject.Find("svegliaON").renderer.enabled = false;
			GameObject.Find("svegliaOff").renderer.enabled = true;
		}
		BazSveglia_android.AndroidPluginUnSetAlarm();
		AbilitaAnimazioni();
	}
	
	public virtual void deleteAssetBundle() {
		assetBundle.Unload(true);
	}
	
	// An alarm is set, stored as the panel's confirm stores it, and its date and time have come.
	public static bool SvegliaDovuta() {
		if (PlayerPrefs.GetString("oreSveglia", "- -") == "- -")
			return false;
		DateTime sveglia = new DateTime(PlayerPrefs.GetInt("annoSvegliaInt", 0), PlayerPrefs.GetInt("meseSvegliaInt", 0), PlayerPrefs.GetInt("giornoSvegliaInt", 0), PlayerPrefs.GetInt("oreSvegliaInt", 0), PlayerPrefs.GetInt("minutiSvegliaInt", 0), 0);
		return DateTime.Compare(DateTime.Now, sveglia) >= 0;
	}
	
	void ControllaSveglia() {
		if (svegliaSuona || !SvegliaDovuta())
			return;
		svegliaSuona = true;
		ImpostaNextAudio("sveglia_" + PlayerPrefs.GetInt("suoneriaSveglia"));
		audio.loop = true;
		Instantiate(Resources.Load("popUp/PopUpSvegliaSuona"), Vector3.zero, Quaternion.identity);
	}
	
	// Only gestures on Baz's own parts (his children) make him react.
	void Reazione(string gesto, string parte) {
		if (bloccato || parte == null || transform.Find(parte) == null)
			return;
		animation.Play(gesto + parte);
		ImpostaNextAudio(gesto + parte);
	}
	
	void CambiaHabitat(int passo) {
		if (bloccato)
			return;
		Destroy(habitatCorrente);
		indiceHabitat = (indiceHabitat + passo + habitat.Length) % habitat.Length;
		habitatCorrente = (GameObject)Instantiate(habitat[indiceHabitat]);
	}
	
	void Indossa(string abito) {
		renderer.material.mainTexture = (Texture2D)Resources.Load("abiti/" + abito, typeof(Texture2D));
	}
}
