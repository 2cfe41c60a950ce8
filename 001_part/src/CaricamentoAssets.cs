/*
 * At start, loads one of four loading-screen prefabs at random from Resources and parents it under
 * this object.
 */
using UnityEngine;

public class CaricamentoAssets : MonoBehaviour {
	
	private static string nextLevel = null;

	public static void changeValue(string levelName) {
	}

	void Start() {
		// Integer Random.Range excludes its maximum, so the suffix is 0 to 3.
		GameObject loadingScreen =  (GameObject) Instantiate(Resources.Load("loadingScreen_" + Random.Range(0,4)));
		loadingScreen.name="loadingScreen";
		loadingScreen.transform.parent = gameObject.transform;
		loadingScreen.transform.localPosition = new Vector3(0,0,0.0827F);
		
	}
	
}
