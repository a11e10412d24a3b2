// Stand-in du moteur Unity (UnityEngine) : rendu, physique (rayons sur des quads), animateur,
// Resources, temps, entrées et plate-forme, réduits à ce qu'appellent les scripts de src/.
// Rien n'est dessiné : une texture est blanche, à la taille de son image. Ce n'est pas le moteur.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = Enumerable.Repeat(new Color(1, 1, 1, 1), width * height).ToArray();
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        /// <summary>
        /// Apply does nothing in this stub, while Unity uploads the changed pixels to the graphics
        /// card; GetPixels already returns what SetPixels stored.
        /// </summary>
        public void Apply() { }

        internal override Object Clone()
        {
            var copy = (Texture2D)base.Clone();
            copy.pixels = GetPixels();
            return copy;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        Material m_material;
        public bool enabled { get; set; } = true;
        public Material material { get => m_material ??= new Material(); set => m_material = value; }
    }

    // le quad d'un MeshCollider : carré unité dans le plan XY local de son objet
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 s = transform.lossyScale, o = inverse * (ray.origin - transform.position), d = inverse * ray.direction;
            o = new Vector3(o.x / s.x, o.y / s.y, o.z / s.z);
            d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            if (Math.Abs(d.z) < 1e-9f) return false;
            float k = -o.z / d.z;
            Vector3 p = o + d * k;
            if (k < 0 || Math.Abs(p.x) > 0.5f || Math.Abs(p.y) > 0.5f) return false;
            hit = new RaycastHit { transform = transform, textureCoord = new Vector2(p.x + 0.5f, p.y + 0.5f), distance = k };
            return true;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            bool any = false;
            foreach (GameObject go in GameObject.all.Where(g => g.activeInHierarchy))
                foreach (Collider c in go.components.OfType<Collider>())
                    if (c.enabled && c.Raycast(ray, out RaycastHit hit) && (!any || hit.distance < hitInfo.distance))
                    {
                        hitInfo = hit;
                        any = true;
                    }
            return any;
        }
    }

    public class Camera : Behaviour
    {
        // champ de 60° sur un écran carré
        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(Math.PI / 6);
            return new Ray(transform.position, transform.rotation * new Vector3((position.x * 2 - 1) * tan, (position.y * 2 - 1) * tan, 1));
        }
    }

    // un état par défaut et, pour chaque trigger, l'état où il mène
    public class RuntimeAnimatorController : Object
    {
        internal string defaultState;
        internal readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public int shortNameHash => Animator.StringToHash(state);
        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        string state;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; state = value?.defaultState; }
        }

        public void SetTrigger(string name)
        {
            // The trigger switches the state at once here, while in Unity SetTrigger only sets a
            // parameter that the controller consumes on a later update.
            if (controller != null && controller.transitions.TryGetValue(name, out string next)) state = next;
        }

        /// <summary>
        /// The layer index is ignored here; Unity returns the state of the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        /// <summary>
        /// This stub folds the characters with a multiply and add, so its hashes differ from
        /// Unity's and only match other hashes made by the same stub.
        /// </summary>
        public static int StringToHash(string name) => (name ?? "").Aggregate(17, (h, ch) => unchecked(h * 31 + ch));
    }

    // lit le dossier Resources/ copié à côté des binaires ; une image PNG devient une Texture2D
    // ou un Sprite blancs à sa taille, un .controller un RuntimeAnimatorController
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Asset(f, systemTypeInstance)).FirstOrDefault(a => a != null);
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new[] { Load(path, systemTypeInstance) }.Where(a => a != null).ToArray();
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Asset(f, systemTypeInstance)).Where(a => a != null).ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

        static Object Asset(string file, Type type)
        {
            if (loaded.TryGetValue((file, type), out Object asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            if (file.EndsWith(".png") && type == typeof(Sprite))
                asset = new Sprite { name = name, texture = (Texture2D)Asset(file, typeof(Texture2D)) };
            else if (file.EndsWith(".png") && type.IsAssignableFrom(typeof(Texture2D)))
            {
                byte[] png = File.ReadAllBytes(file);
                asset = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
            }
            else if (file.EndsWith(".controller") && type.IsAssignableFrom(typeof(RuntimeAnimatorController)))
            {
                var controller = new RuntimeAnimatorController { name = name };
                foreach (string[] words in File.ReadAllLines(file).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length == 2 && w[0] != "#"))
                {
                    if (words[0] == "default") controller.defaultState = words[1];
                    else controller.transitions[words[0]] = words[1];
                }
                asset = controller;
            }
            return asset == null ? null : loaded[(file, type)] = asset;
        }

        static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is the host's fixed step on every frame, whereas in Unity it is the measured
        /// duration of the last frame.
        /// </summary>
        public static float deltaTime => Player.FixedStep;
        public static float time => (float)Player.time;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Player.held.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // la plate-forme : dit sur la console ce qui lui est demandé
    public static class Application
    {
        /// <summary>
        /// Quit only logs and raises a flag for the host, while Unity ends the player.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Player.QuitRequested = true;
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            bool found = File.Exists(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", path));
            Debug.Log(found ? "Handheld plays StreamingAssets/" + path : "Handheld: StreamingAssets/" + path + " missing");
            return found;
        }
    }
}
