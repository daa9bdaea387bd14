// Stand-in for the Unity engine (UnityEngine): Camera, renderers, Material, Sprite, ParticleSystem, RenderSettings, Canvas, CanvasGroup (nothing is drawn).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        [Obsolete("use Camera.farClipPlane instead.")]
        public float far { get => farClipPlane; set => farClipPlane = value; }
        public float aspect { get; set; } = (float)Screen.width / Screen.height;
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; }
        public int cullingMask { get; set; } = -1;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        // The enabled camera on an active object tagged "MainCamera".
        public static Camera main => Engine.Objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is not null && c.enabled);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z, w = h * aspect;
            var local = new Vector3((v.x - 0.5f) * 2f * w, (v.y - 0.5f) * 2f * h, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * l.z, w = h * aspect;
            return l.z == 0 ? new Vector3(0.5f, 0.5f, 0) : new Vector3(l.x / (2f * w) + 0.5f, l.y / (2f * h) + 0.5f, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
        public Ray ViewportPointToRay(Vector3 v) => new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1)) - transform.position);
        public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(new Vector3(p.x / pixelWidth, p.y / pixelHeight, 0));
    }

    public sealed class RenderSettings : Object
    {
        public static Material skybox { get; set; }
        public static bool fog { get; set; }
        public static Color ambientLight { get; set; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
        public Color color { get; set; } = Color.white;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(string name) { this.name = name; } }

    // Unity makes sprites with Sprite.Create; here the host names them.
    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get => on; set { if (on == value) return; on = value; Engine.Refresh(this); } }
        internal override bool IsEnabled => on;
        /// <summary>
        /// True whenever the renderer is on, while Unity reports whether any camera currently sees
        /// it.
        /// </summary>
        public bool isVisible => isOn;
        public Material material { get; set; }
        /// <summary>
        /// Both properties share one slot, while Unity's material getter makes and assigns a copy
        /// of the shared material.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get; set; } = new Material[0];
        public Material[] sharedMaterials { get => materials; set => materials = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public bool playOnAwake { get; set; } = true;
        public void Play(bool withChildren = true)
        {
            playing = true;
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = true;
        }
        public void Stop(bool withChildren = true)
        {
            playing = false;
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = false;
        }
        /// <summary>
        /// Ignores withChildren and counts as stopped, while Unity pauses children too and a paused
        /// system reports isStopped as false.
        /// </summary>
        public void Pause(bool withChildren = true) => playing = false;
        public void Clear(bool withChildren = true) { }
        /// <summary>
        /// Does nothing here; Unity emits count particles at once.
        /// </summary>
        public void Emit(int count) { }
        internal override void Hook(string message)
        {
            if (message == "OnEnable" && playOnAwake) playing = true;
        }
    }

    public enum LightType { Spot, Directional, Point }
    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public Color color { get; set; } = Color.white;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
