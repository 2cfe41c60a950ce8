using UnityEngine;

// What the prefab and scene builders share: a named object under a parent, and a touchable box on it.
public static class Build
{
	public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Box(GameObject parent, string name, Vector3 localPosition, Vector3 size, string tag, int layer)
	{
		GameObject go = Child(parent, name, localPosition);
		BoxCollider box = (BoxCollider)go.AddComponent(typeof(BoxCollider));
		box.size = size;
		go.tag = tag;
		go.layer = layer;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}
}
