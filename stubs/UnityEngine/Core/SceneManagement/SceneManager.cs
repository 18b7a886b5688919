// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: loads the scenes registered with Engine.RegisterScene.
// A load destroys the roots not kept by DontDestroyOnLoad, then runs the scene's builder; it happens at the end of the
// current frame (or of the next frame when asked between frames), as in Unity.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => Engine.sceneOrder.Count;

        public static Scene GetActiveScene()
            => new Scene(Engine.activeSceneName, Engine.sceneOrder.IndexOf(Engine.activeSceneName), Engine.activeSceneHandle);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.RequestLoad(sceneName, mode == LoadSceneMode.Additive);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(NameOf(sceneBuildIndex), mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.RequestLoad(sceneName, mode == LoadSceneMode.Additive);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);

        static string NameOf(int index) => index >= 0 && index < Engine.sceneOrder.Count ? Engine.sceneOrder[index] : "#" + index;
    }
}
