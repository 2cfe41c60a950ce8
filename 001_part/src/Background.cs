using UnityEngine;

/// <summary>
/// The field under the flies; its plants sway when a fly is picked near them.
/// </summary>
public class Background {

	private GameObject background;

	public Background () {
		background = (GameObject)Object.Instantiate(Resources.Load("background"));
	}

	public void pickedFlyAt (Vector3 position) {
		foreach (Plant plant in background.GetComponentsInChildren(typeof(Plant))) {
			plant.doImpulse(Vector3.Distance(plant.transform.position, position));
		}
	}
}
