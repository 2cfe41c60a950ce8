using UnityEngine;

// The news popup and its tappable area, and the Base scene's object that shows it. The popup's quad
// lies in its XZ plane (createMesh), so the popup is turned to face its own orthographic camera; the
// areas are on layer 10, which only that camera sees and raycasts.
public static class NewsPrefabs
{
	const int Layer = 10;

	// CalnezaNewsController on its own object: after 1 s it asks serverUrl for news and, while a news
	// shows, switches the scene's touch controller off.
	public static CalnezaNewsController AddNews(GameObject touchController, string serverUrl)
	{
		CalnezaNewsController news = Build.Add<CalnezaNewsController>(new GameObject("CalnezaNews"));
		news.touchController = touchController;
		news.popupLanteBex = (GameObject)Resources.Load("scene/News");
		((PopUpCalnezaNews)news.popupLanteBex.GetComponent(typeof(PopUpCalnezaNews))).serverGetNews = serverUrl;
		return news;
	}

	[Prefab("scene/News")]
	public static GameObject News()
	{
		GameObject root = new GameObject("PopUpCalnezaNews");
		root.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		GameObject eye = Build.Child(root, "NewsCamera", new Vector3(0, 10, 0));
		eye.transform.localRotation = Quaternion.Euler(90, 0, 0);
		Camera camera = Build.Add<Camera>(eye);
		camera.orthographic = true;
		camera.orthographicSize = 0.5f;
		camera.cullingMask = 1 << Layer;
		camera.depth = 1;
		Build.Add<MeshFilter>(root);
		Build.Add<SpriteRenderer>(root);
		FingerManagerEvolution fingers = Build.Add<FingerManagerEvolution>(root);
		fingers.cam = camera;
		fingers.enabledTouch = true;
		PopUpCalnezaNews popUp = Build.Add<PopUpCalnezaNews>(root);
		popUp.cameraReference = camera;
		popUp.buttonPrefab = (GameObject)Resources.Load("scene/NewsArea");
		return root;
	}

	// A unit box that the popup scales to an area's size.
	[Prefab("scene/NewsArea")]
	public static GameObject NewsArea()
	{
		GameObject area = Build.Box(null, "NewsArea", Vector3.zero, new Vector3(1, 1, 0.1f), "Untagged", Layer);
		Build.Add<baseScale>(area);
		Build.Add<ButtonPressedAction>(area).boxCollider = (BoxCollider)area.collider;
		return area;
	}
}
