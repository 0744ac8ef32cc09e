// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are the makers registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement {

public enum LoadSceneMode { Additive }

public static class SceneManager {
	// Runs the scene's maker at once (the mode is not used); an unknown name prints an error and makes nothing.
	public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) {
		Engine.LoadScene(sceneName);
		return new AsyncOperation();
	}
	// Destroys the root objects the scene's maker made.
	public static AsyncOperation UnloadSceneAsync(string sceneName) {
		Engine.UnloadScene(sceneName);
		return new AsyncOperation();
	}
}
}
