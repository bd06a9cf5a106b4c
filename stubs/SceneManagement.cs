// Stand-in for Unity's scene management (namespace UnityEngine.SceneManagement). Scenes are not
// written: LoadScene gives an empty scene, which the start builds in code, and Frame runs one
// frame as the engine would.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys every object of the scene that was loaded before.</summary>
        public static void LoadScene(string sceneName) => GameObject.scene.ToList().ForEach(Object.Destroy);

        /// <summary>
        /// Wakes each script of an active object once (Awake, then OnEnable), all before any Start;
        /// then each enabled script gets Start before its first Update, then Update.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (var s in Scripts().Where(s => !s.awoken))
            {
                s.awoken = true;
                s.Call("Awake");
                if (s.enabled)
                {
                    s.Call("OnEnable");
                }
            }
            foreach (var s in Scripts().Where(s => s.awoken && s.enabled && !s.started))
            {
                s.started = true;
                s.Call("Start");
            }
            foreach (var s in Scripts().Where(s => s.started && s.enabled && s.gameObject.activeSelf))
            {
                s.Call("Update");
            }
        }

        static MonoBehaviour[] Scripts() => Object.FindObjectsOfType<MonoBehaviour>();
    }
}
