using UnityEngine;

// The touch library's example scene: one object for each behaviour, driven by the host's gestures.
public static class TouchScene
{
	public static void Build()
	{
	}
}
