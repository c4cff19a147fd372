// Stand-in for the Unity engine's Animator, audio, GUI and renderer pieces. There is no renderer
// or sound device: sounds and music are written as lines, GUI labels are kept for the host to
// print, and the Animator plays only the attack clips the host gives it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length = 0.5f;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    /// <summary>
    /// Keeps int, bool and trigger parameters. SetTrigger("StartAttack") plays the attack clip of
    /// the current "Weapon": its events go out by SendMessage at their times, and "Attacking"
    /// turns false at its end.
    /// </summary>
    public class Animator : Behaviour
    {
        public Dictionary<int, AnimationClip> attackClips = new Dictionary<int, AnimationClip>();
        public string state;
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> booleans = new Dictionary<string, bool>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        AnimationClip clip;
        float clipTime;
        int nextEvent;

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }

        public void SetBool(string name, bool value)
        {
            booleans[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return booleans.TryGetValue(name, out value) && value;
        }

        public void SetTrigger(string name)
        {
            // Unlike Unity, where a trigger stays set until a transition consumes it, StartAttack
            // is stored as false and other triggers stay true.
            booleans[name] = name != "StartAttack";
            if (name != "StartAttack") return;
            if (!attackClips.TryGetValue(GetInteger("Weapon"), out clip)) clip = new AnimationClip();
            clipTime = 0;
            nextEvent = 0;
        }

        public void SetLayerWeight(int layer, float weight)
        {
            layerWeights[layer] = weight;
        }

        /// <summary>
        /// Only records the name in this stub; Unity also switches the Animator to that state.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
        }

        void Update()
        {
            if (clip == null) return;
            clipTime += Time.deltaTime;
            while (clip != null && nextEvent < clip.events.Length && clip.events[nextEvent].time <= clipTime)
            {
                SendMessage(clip.events[nextEvent++].functionName);
            }
            if (clip == null || clipTime < clip.length) return;
            clip = null;
            booleans["Attacking"] = false;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Write("music: on" + (clip ? " (" + clip.name + ")" : ""));
        }

        public void Stop()
        {
            isPlaying = false;
            Host.Write("music: off" + (clip ? " (" + clip.name + ")" : ""));
        }

        /// <summary>
        /// volume is ignored here; Unity scales the one-shot by it.
        /// </summary>
        public void PlayOneShot(AudioClip sound, float volume = 1f)
        {
            Host.Write("sound: " + sound.name);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class ParticleEmitter : Component
    {
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public int fontSize;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal.textColor = other.normal.textColor;
            alignment = other.alignment;
            fontSize = other.fontSize;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        internal static List<string> labels = new List<string>();
        public static Color color = Color.white;
        public static GUISkin skin = new GUISkin();

        public delegate void WindowFunction(int id);

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            func(id);
            return clientRect;
        }

        /// <summary>
        /// Only the text is kept here; position and style are ignored, while Unity draws the label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add(text);
        }

        /// <summary>
        /// Empty here; Unity lets the user drag the window by this area.
        /// </summary>
        public static void DragWindow(Rect position)
        {
        }
    }
}
