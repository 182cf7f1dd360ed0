// Stand-in for Unity's camera, rendering, animation and audio components and assets (no art: blank).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public static Camera main => Engine.builtins.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.en && c.go.live && c.go.tag == "MainCamera");
        public static Camera mainCamera => main;

        // Half height of the view at distance z, and the aspect of this camera's part of the fixed screen.
        float Half(float z) => orthographic ? orthographicSize : MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z;
        float Aspect => rect.w * Screen.width / (rect.h * Screen.height);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = Half(c.z);
            return new Vector3(c.x / (2 * h * Aspect) + 0.5f, c.y / (2 * h) + 0.5f, c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3((rect.x + v.x * rect.w) * Screen.width, (rect.y + v.y * rect.h) * Screen.height, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = Half(position.z);
            var c = new Vector3((position.x - 0.5f) * 2 * h * Aspect, (position.y - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * c;
        }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color { get => colors.TryGetValue("_Color", out var c) ? c : Color.white; set => colors["_Color"] = value; }
        public int renderQueue { get; set; }
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        internal Material Copy() => new Material { name = name, renderQueue = renderQueue, colors = new Dictionary<string, Color>(colors) };
    }

    // A blank mesh: a unit cube at the transform.
    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] bool own;
        public bool enabled { get; set; } = true;
        public bool useLightProbes { get; set; }
        public Material material { get { if (!own) { shared = shared?.Copy() ?? new Material(); own = true; } return shared; } }
        public Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(1, 1, 1) * float.MaxValue, max = -min;
                for (int i = 0; i < 8; i++)
                {
                    var w = transform.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
                    min = Vector3.Min(min, w); max = Vector3.Max(max, w);
                }
                return Bounds.MinMax(min, max);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    // Every state lasts 1 s; Play restarts it.
    public class Animator : Behaviour
    {
        [NonSerialized] string state;
        [NonSerialized] float time;
        public float speed { get; set; } = 1;
        public void Play(string stateName) => Play(stateName, 0);
        /// <summary>
        /// The layer argument is ignored, and GetCurrentAnimatorStateInfo below ignores its layer
        /// index too, so all layers share one state and time; Unity keeps a separate state on each
        /// layer.
        /// </summary>
        public void Play(string stateName, int layer) { state = stateName; time = 0; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = time };
        public void SetLayerWeight(int layerIndex, float weight) { } // weights only blend what is drawn
        internal override void Step(float realDt) => time += Time.deltaTime * speed;
    }

    public enum AudioRolloffMode { Linear = 1 }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip is 0.5 s long here; in Unity a clip's length comes from its audio data.
        /// </summary>
        internal float length = 0.5f;
        public AudioClip(string name) { this.name = name; }
    }

    // Plays in real time; a blank clip ends after its fixed length unless it loops.
    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] float time;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool isPlaying => playing;
        public void Play() { playing = clip != null; time = 0; }
        public void Pause() => playing = false;
        internal override void Step(float realDt) { if (playing && !loop && (time += realDt) >= clip.length) playing = false; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Font : Object { }
}
