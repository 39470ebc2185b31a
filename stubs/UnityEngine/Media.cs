// Stand-in for Unity's engine (not Unity itself): sprites, sound and the animator, which only keep state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing aloud: a clip counts as playing from Play until Pause or Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    /// <summary>An axis-aligned box of this size around the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }
}
