// Plain stand-in for the Unity engine (no Unity engine runs on these machines): sprites,
// materials, renderers, the animator and sound. Nothing is drawn or heard; what the scripts set
// is kept so that it can be read back.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Bounds bounds { get; }

        /// <summary>A blank sprite of the given size in world units.</summary>
        public Sprite(float width, float height) { bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)); }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays for the clip's length in real (unscaled) frames.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        [NonSerialized] double _endsAt = -1;

        public bool isPlaying => clip != null && Engine.realTime < _endsAt;

        public void Play() { _endsAt = clip == null ? -1 : Engine.realTime + clip.length; }
    }
}
