// Stand-ins for Unity's rendering and media components: they hold the state the game sets (colour,
// sprite, played animation, playing sound) so the host and tests can read it; nothing is drawn or
// heard.
namespace UnityEngine
{
    /// <summary>A blank sprite: missing art is a placeholder.</summary>
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];
        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played and the bools set, for the host and tests to read.</summary>
        public string playing;
        public readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
        /// <summary>The scene's clip events: what the clip calls, and when, counted from the moment
        /// the object is enabled or a state is played.</summary>
        public readonly System.Collections.Generic.List<(float time, System.Action call)> events = new System.Collections.Generic.List<(float, System.Action)>();
        /// <summary>A looping clip starts again after this many seconds; 0 plays once.</summary>
        public float loopLength;
        private float clipTime;
        private int nextEvent;

        public void Play(string stateName) { playing = stateName; Rewind(); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { playing = stateNameHash.ToString(); Rewind(); }
        public void SetBool(string name, bool value) => bools[name] = value;

        internal void Rewind()
        {
            clipTime = 0;
            nextEvent = 0;
        }

        internal void Tick(float dt)
        {
            clipTime += dt;
            while (nextEvent < events.Count && events[nextEvent].time <= clipTime + 1e-4f) events[nextEvent++].call();
            if (loopLength > 0 && clipTime >= loopLength - 1e-4f) Rewind();
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>The clip last played as a one-shot effect.</summary>
        public AudioClip lastShot;
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip shot) => lastShot = shot;
    }
}
