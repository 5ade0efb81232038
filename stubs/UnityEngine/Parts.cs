// A plain stand-in for the Unity engine, written from the scripts' calls: sprites, sound, particles,
// animation, waits and the UI parts. Nothing is drawn or heard; the host prints what is shown.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // A clip plays from Play until its length has passed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float end = -1f;

        public bool isPlaying => Time.time < end;

        public void Play()
        {
            end = Time.time + clip.length;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;

        public void Play()
        {
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
        public Sprite sprite;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}
