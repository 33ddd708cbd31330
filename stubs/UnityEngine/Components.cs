// Stand-in for Unity's rendering, animation, audio and particle components and its assets: data
// holders with no output, which the host's "show" command reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class RuntimeAnimatorController : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>Play records the state it is told to play; parameters are kept by name.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string state = "";
        Dictionary<string, int> integers = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) => state = stateName;
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var v) ? v : 0;
        public void SetBool(string name, bool value) => bools[name] = value;

        internal override Component CloneComponent()
        {
            var copy = (Animator)base.CloneComponent();
            copy.integers = new Dictionary<string, int>(integers);
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>isPlaying holds for the clip's length after Play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playingUntil = -1;

        public bool isPlaying => clip != null && Engine.time < playingUntil;

        public void Play()
        {
            if (clip != null) playingUntil = Engine.time + clip.length;
        }
    }

    public class ParticleSystem : Component
    {
        public int timesPlayed;

        public void Play() => timesPlayed++;
    }
}
