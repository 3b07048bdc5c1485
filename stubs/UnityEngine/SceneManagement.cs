// A plain stand-in for Unity's SceneManager: loading a scene ends the running one, whose objects
// are destroyed at the end of the frame; the host builds what the new scene holds.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in EngineHost.scene)
            {
                if (!go.transform.parent) Object.Destroy(go);
            }
            active.buildIndex = sceneBuildIndex;
            Debug.Log("Loaded scene " + sceneBuildIndex);
        }
    }
}
