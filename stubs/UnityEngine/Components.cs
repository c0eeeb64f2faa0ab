// Stands in for the Unity engine: camera, renderers, assets (Sprite, Texture2D, Material, Font, AudioClip),
// audio, animator, particles, text mesh and the 2D physics the game calls. Rendering is not rebuilt; these hold state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // Unity: the first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.objects.ToArray())
                    if (g.live && g.activeInHierarchy && g.tag == "MainCamera")
                        foreach (Component c in g.comps) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }
        float UnitsPerPixel => 2f * orthographicSize / Screen.height;
        /// <summary>
        /// This stub always treats the camera as orthographic and unrotated, scaled by
        /// orthographicSize and Screen.height, whereas Unity applies the camera's actual projection
        /// and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material[] mats;
        /// <summary>
        /// Returns the stored array itself, so changing an element changes the renderer; Unity's
        /// materials getter hands back a new array on each call, which has to be assigned back.
        /// </summary>
        public Material[] materials { get => mats ?? (mats = new[] { new Material() }); set => mats = value; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 5f; }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { name = "Default-Material"; }
        public Material(Material source) { name = source.name; color = source.color; }
    }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // Nothing is rendered here, so the pixels read from the screen are blank.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in record: the states passed to Play, in order.</summary>
        public readonly List<string> playedStates = new List<string>();
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => playedStates.Add(stateName);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in record: the clips passed to PlayOneShot, in order.</summary>
        public readonly List<AudioClip> playedClips = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => playedClips.Add(clip);
        /// <summary>
        /// isPlaying stays true here until Stop; Unity clears it when a clip that does not loop
        /// reaches its end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        Color startColorValue = Color.white;
        /// <summary>Live particles; nothing is simulated, so it stays as the host sets it.</summary>
        public int particleCount { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get => new MinMaxGradient(ps.startColorValue); set => ps.startColorValue = value.color; }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
    }

    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float mass = 1f;
        public float gravityScale = 1f;
        public Vector2 velocity;
        Vector2 force;
        public void AddForce(Vector2 f) { if (!isKinematic) force += f; }
        /// <summary>
        /// Only adds force and gravity to velocity and position: bodies here never collide, feel
        /// drag or rotate, unlike in Unity's 2D physics.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) { force = Vector2.zero; return; }
            velocity += force / mass * dt + Physics2D.gravity * gravityScale * dt;
            force = Vector2.zero;
            transform.position = transform.position + (Vector3)(velocity * dt);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // A collider is hit when its position lies within radius of the point (plus its own radius for circles).
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (!g.live || !g.activeInHierarchy) continue;
                foreach (Component c in g.comps)
                {
                    if (!(c is Collider2D col) || !col.enabled) continue;
                    float reach = radius;
                    // A collider that is not a circle counts as the single point at its
                    // transform's position, whereas Unity tests the collider's shape.
                    if (col is CircleCollider2D cc)
                    {
                        Vector3 s = c.transform.lossyScale;
                        reach += cc.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                    }
                    if (Vector2.Distance(c.transform.position, point) <= reach) hits.Add(col);
                }
            }
            return hits.ToArray();
        }

        internal static void Step(float dt)
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (g.live && g.activeInHierarchy)
                    foreach (Component c in g.comps.ToArray()) if (c is Rigidbody2D rb) rb.Step(dt);
        }
    }
}
