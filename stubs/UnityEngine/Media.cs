// Stand-in for the Unity engine's audio, animation, particles, cameras and rendering
// (UnityEngine): nothing is heard or drawn; each component keeps the state it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool ignoreListenerVolume { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        /// <summary>
        /// The delay is ignored and the clip plays at once, while Unity starts it only after the
        /// delay.
        /// </summary>
        public void PlayDelayed(float delay) => Play();
        public void Stop() => isPlaying = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Emit(int count) { }
    }

    /// <summary>Nothing reads an animation back here.</summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
        public void SetInteger(string name, int value) { }
    }

    /// <summary>An orthographic camera at its transform's position, filling the Screen.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Gives the first enabled camera found, whatever its tag, while Unity's Camera.main looks
        /// only for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => (Camera)FindObjectOfType(typeof(Camera));
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float orthographicSize { get; set; } = 1f;
        public int pixelWidth => (int)(Screen.width * rect.width);
        public int pixelHeight => (int)(Screen.height * rect.height);
        float UnitsPerPixel => 2f * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }

    public class Texture2D : Texture
    {
        public bool Resize(int width, int height) { this.width = width; this.height = height; return true; }
        public void Apply() { }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
        public void SetTextureScale(string name, Vector2 value) { }
    }

    public class Renderer : Component
    {
        Material _material;
        /// <summary>Art is not shipped: a renderer's default material holds a blank main texture.</summary>
        public Material sharedMaterial { get => _material ??= new Material { mainTexture = new Texture2D() }; set => _material = value; }
        /// <summary>
        /// Gives the shared material itself, while Unity's material makes and returns a copy used
        /// only by this renderer.
        /// </summary>
        public Material material => sharedMaterial;
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors32 = new Color32[0]; triangles = new int[0]; }
        public void MarkDynamic() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
    }
}
