using UnityEngine;

/// <summary>
/// Covers a level change with a loading screen, kept across the load until the new level calls
/// LoadLevelComplete.
/// </summary>
public static class LevelLoader {

	private static GameObject loadingScreen;

	public static void LoadLevelAsyncWithLoadingScreen (string levelName) {
		// One still up (its level never called LoadLevelComplete) covers this load too.
		if (loadingScreen == null) {
			// CaricamentoAssets puts one of the loading screen images under it on its Start.
			loadingScreen = new GameObject("LoadingScreen");
			loadingScreen.AddComponent(typeof(CaricamentoAssets));
			Object.DontDestroyOnLoad(loadingScreen);
		}
		Application.LoadLevelAsync(levelName);
	}

	public static void LoadLevelComplete () {
		if (loadingScreen != null) {
			Object.Destroy(loadingScreen);
		}
	}
}
