// Stand-in for the Unity player's loop: what the start calls to load the scene it built, run frames,
// give a frame's input and start again from an empty scene. Not part of Unity's API.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandIn
{
    public static class Player
    {
        public static string ResourcesFolder;
        public static bool HasQuit;

        public static float MouseX;
        public static float MouseY;
        public static float Scroll;
        public static int MouseButton = -1;
        public static bool PointerOverUI;

        public static string DataFolder
        {
            get { return Application.persistentDataPath; }
            set { Application.persistentDataPath = value; }
        }

        /// <summary>Activates every object built so far (Awake, then OnEnable), then raises sceneLoaded.</summary>
        public static void LoadScene()
        {
            World.SceneLoaded = true;
            foreach (GameObject go in World.Objects.Where(o => o.transform.parent == null).ToList())
            {
                World.Refresh(go);
            }
            SceneManager.RaiseSceneLoaded();
        }

        /// <summary>One frame: Start where due, Update, the coroutines, then LateUpdate.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var behaviours = World.LiveBehaviours().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.m_started))
            {
                b.m_started = true;
                World.Send(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.m_started && b.gameObject.activeInHierarchy))
            {
                World.Send(b, "Update");
            }
            foreach (Coroutine c in World.Coroutines.ToList().Where(c => !c.m_done))
            {
                c.Step();
            }
            World.Coroutines.RemoveAll(c => c.m_done);
            foreach (MonoBehaviour b in behaviours.Where(b => b.m_started && b.gameObject.activeInHierarchy))
            {
                World.Send(b, "LateUpdate");
            }
        }

        /// <summary>Removes every object, so that another scene can be built.</summary>
        public static void Reset()
        {
            foreach (GameObject go in World.Objects.ToList())
            {
                World.Destroy(go);
            }
            World.Coroutines.Clear();
            World.SceneLoaded = false;
            HasQuit = false;
        }
    }
}
