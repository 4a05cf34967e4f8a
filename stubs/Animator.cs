// Stand-in for the Unity engine's animation, rendering and sound (UnityEngine): an Animator whose
// clips are lists of events sent to its object, renderers that draw nothing, and an AudioSource that
// reports the clip it plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    public class Animator : Behaviour
    {
        Dictionary<string, List<(float time, string function, object argument)>> clips =
            new Dictionary<string, List<(float, string, object)>>();
        string state;
        float clock;
        int next, plays;
        public AnimatorUpdateMode updateMode;

        /// <summary>Scene data: the state played whenever the object comes into play.</summary>
        public string defaultState;

        /// <summary>Scene data: as the state's clip passes time, function is sent to the object.</summary>
        public void AddEvent(string stateName, float time, string function, object argument = null)
        {
            if (!clips.TryGetValue(stateName, out var events))
            {
                clips[stateName] = events = new List<(float, string, object)>();
            }
            events.Add((time, function, argument));
            events.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public void Play(string stateName)
        {
            state = stateName;
            clock = 0;
            next = 0;
            plays++;
        }

        void OnEnable()
        {
            if (defaultState != null)
            {
                Play(defaultState);
            }
        }

        internal void Restart() { state = null; }

        internal void Advance()
        {
            clock += updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            int playing = plays;
            while (state != null && clips.TryGetValue(state, out var events) && next < events.Count && events[next].time <= clock)
            {
                var e = events[next++];
                Engine.Send(gameObject, e.function, e.argument, true);
                if (playing != plays || !gameObject.activeInHierarchy || enabled == false)
                {
                    break;
                }
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Behaviour
    {
        internal bool seen = true;

        /// <summary>The camera sees x from -16 to 16 and y from -9 to 9; leaving that sends OnBecameInvisible.</summary>
        internal static void Watch(List<Component> live)
        {
            foreach (Renderer r in live.OfType<Renderer>())
            {
                Vector3 p = r.transform.position;
                bool inView = p.x >= -16 && p.x <= 16 && p.y >= -9 && p.y <= 9;
                if (r.seen && !inView)
                {
                    Engine.Send(r.gameObject, "OnBecameInvisible", null, false);
                }
                r.seen = inView;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Engine.Say("sound: " + clip.name); }
    }
}
