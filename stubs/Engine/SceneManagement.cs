// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), written for this project: not Unity's code.
// The engine stand-in does the load; a scene the host has no builder for loads empty.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		/// <summary>Loads at the end of the current frame, as Unity does in the next one.</summary>
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

		/// <summary>Reports progress up to 0.9 over a few frames, then swaps the scene and is done.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return Engine.LoadAsync(sceneName); }
	}
}
