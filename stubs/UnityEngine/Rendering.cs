// Stand-in for Unity (not the engine): rendering, animation and audio state only; nothing is drawn or played.
// Assets the host builds: new Sprite { name, bounds }, new Material(), new AudioClip { name, length },
// new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name, length } } }.
// An AudioSource is playing from Play() for clip.length / pitch seconds (placeholder clips last 0 s) or while looping.
// Animator state: the state last played; its length is that of the controller's clip of the same name (else 0).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public static class SortingLayer
    {
        static readonly List<string> names = new List<string> { "Default" };

        public static int NameToID(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public int sortingLayerID;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;

        public Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size;
                Vector3 s = transform.localScale;
                // The box is centred on the transform's position and ignores rotation and the
                // sprite's pivot, which Unity's world-space bounds take into account.
                return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), size.z));
            }
        }
    }

    public class Camera : Behaviour
    {
        // The first enabled camera tagged "MainCamera" (else the first one) of the active objects.
        public static Camera main
        {
            get
            {
                Camera[] cams = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                // With no enabled camera tagged MainCamera this falls back to the first enabled
                // camera, where Unity gives null.
                return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
            }
        }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1f;
    }

    public class ParticleSystem : Component
    {
        float rate;

        public bool isPlaying { get; private set; }
        public EmissionModule emission => new EmissionModule { system = this };

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public float rateOverTime { get => system.rate; set => system.rate = value; }
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public int fullPathHash { get; internal set; }
        public float length { get; internal set; }

        public bool IsName(string name) => this.name == name;
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
        string state;

        public RuntimeAnimatorController runtimeAnimatorController;

        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char ch in name) h = unchecked(h * 31 + ch);
            hashes[h] = name;
            return h;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            // The layer and normalizedTime arguments are ignored; Unity uses them to choose the
            // layer and the point the state starts from.
            state = stateName;
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (hashes.TryGetValue(stateNameHash, out string name)) state = name;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == state);
            return new AnimatorStateInfo
            {
                name = state,
                fullPathHash = state == null ? 0 : StringToHash(state),
                length = clip == null ? 0f : clip.length,
            };
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        public bool isPlaying => playing && clip != null && (loop || Time.time < startTime + clip.length / Mathf.Abs(pitch));

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) { } // no sound device: nothing to do
    }
}
