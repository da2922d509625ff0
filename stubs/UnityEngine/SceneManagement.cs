// Stand-in for Unity's scene management (UnityEngine.SceneManagement): scenes are builders registered with EngineHost.RegisterScene.
namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return EngineHost.LoadSceneAsync(sceneBuildIndex); }
	}
}
