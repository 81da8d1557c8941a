// Stand-in for the Unity engine's runtime classes (UnityEngine: Time, Input, Debug, Application,
// Resources, Light, Camera, Renderer, Material, Texture): only the members that src/ calls. Nothing
// is drawn; the values stay on the objects for the start to print.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's runtime classes: input comes from the Player fields, log messages go to the
    /// console, and loaded resources are built from placeholder text files.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Reports the input that the start gives for the current frame.</summary>
    public static class Input
    {
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return UnityStandIn.Player.MouseX;
                case "Mouse Y": return UnityStandIn.Player.MouseY;
                case "Mouse ScrollWheel": return UnityStandIn.Player.Scroll;
                // An axis name not listed here gives 0 in this stub, unlike Unity, which throws
                // for an axis that is not set up.
                default: return 0;
            }
        }

        /// <summary>
        /// Only one button can be held at a time here, while Unity reports each button separately.
        /// </summary>
        public static bool GetMouseButton(int button) { return UnityStandIn.Player.MouseButton == button; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message); }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static bool runInBackground { get; set; }

        /// <summary>OnApplicationQuit, then OnDisable, on every active and enabled behaviour; then the player ends.</summary>
        public static void Quit()
        {
            World.LiveBehaviours().Where(b => b.enabled).ToList().ForEach(b => World.Send(b, "OnApplicationQuit"));
            foreach (MonoBehaviour b in World.LiveBehaviours().Where(b => b.m_onEnabled))
            {
                b.m_onEnabled = false;
                World.Send(b, "OnDisable");
            }
            UnityStandIn.Player.HasQuit = true;
        }
    }

    /// <summary>Reads the placeholder files of the resources folder: a prefab is a text file of its
    /// child paths and their components ("Mirror/Spot: Light VolumetricLightBeamNew"), art is blank.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(UnityStandIn.Player.ResourcesFolder, path);
            string directory = Path.GetDirectoryName(full);
            string file = Directory.Exists(directory) ? Directory.GetFiles(directory, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            string name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(Material))
            {
                return new Material { name = name };
            }
            if (systemTypeInstance == typeof(Texture))
            {
                return new Texture { name = name };
            }
            // Any other requested type gets a GameObject here, where Unity gives null for an asset
            // of another type; each call builds a new hierarchy, while Unity returns the same
            // loaded asset.
            World.LoadingAsset = true;
            try
            {
                GameObject root = new GameObject(name);
                foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
                {
                    string[] parts = line.Split(':');
                    GameObject go = root;
                    foreach (string child in parts[0].Trim().Split('/').Where(c => c != "."))
                    {
                        Transform found = go.transform.Find(child);
                        if (found == null)
                        {
                            found = new GameObject(child).transform;
                            found.SetParent(go.transform, false);
                        }
                        go = found.gameObject;
                    }
                    foreach (string component in parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0])
                    {
                        go.Attach((Component)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == component && typeof(Component).IsAssignableFrom(t))));
                    }
                }
                return root;
            }
            finally
            {
                World.LoadingAsset = false;
            }
        }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        private Material m_material = new Material();
        [NonSerialized]
        private bool m_ownsMaterial;

        /// <summary>The first read after a set copies the material, so each renderer colours its own.</summary>
        public Material material
        {
            get
            {
                if (!m_ownsMaterial)
                {
                    m_material = new Material(m_material);
                    m_ownsMaterial = true;
                }
                return m_material;
            }
            set
            {
                m_material = value;
                m_ownsMaterial = false;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public enum LightRenderMode
    {
        Auto,
        ForcePixel,
        ForceVertex
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
        public float range = 10;
        public float spotAngle = 30;
        public Texture cookie;
        public LightRenderMode renderMode;
    }

    public class Camera : Behaviour { }
}
