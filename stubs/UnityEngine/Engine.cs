// Stand-in for the rest of the Unity engine that the game's scripts call: time, log, input, PlayerPrefs,
// Animator, audio, assets and attributes. There is no screen, speaker or browser here: what they would
// show or play is written to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This is always the frame step, also inside FixedUpdate, where Unity's deltaTime returns
        /// fixedDeltaTime instead.
        /// </summary>
        public static float deltaTime => Host.FrameStep;

        public static float fixedDeltaTime => Host.Step;

        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    /// <summary>
    /// Kept in memory and, where Host.PrefsFile names one, in that plain file (a line a key), so the next
    /// start sees them.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (Host.PrefsFile != null && File.Exists(Host.PrefsFile))
                    {
                        foreach (string[] pair in File.ReadAllLines(Host.PrefsFile).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
                        {
                            values[pair[0]] = pair[1];
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";

        /// <summary>
        /// A value saved with SetString that parses as an integer comes back here as a number;
        /// Unity keeps each key's type, and GetInt on a string key gives the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            if (Host.PrefsFile != null)
            {
                File.WriteAllLines(Host.PrefsFile, Values.Select(p => p.Key + "=" + p.Value));
            }
        }
    }

    public enum HumanBodyBones
    {
        Spine,
        Chest,
        Head
    }

    /// <summary>
    /// Keeps its parameters and layer weights for the getters; there is no state machine, so a trigger
    /// stays set. Bones are the descendants named after them.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public void SetTrigger(string name) => bools[name] = true;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetInteger(string name, int value) => integers[name] = value;

        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

        public void SetFloat(string name, float value) => floats[name] = value;

        // The damped form moves deltaTime / dampTime of the way to the value on each call.
        public void SetFloat(string name, float value, float dampTime, float deltaTime) =>
            floats[name] = GetFloat(name) + (value - GetFloat(name)) * Math.Min(1, deltaTime / dampTime);

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;

        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = Mathf.Clamp01(weight);

        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out float weight) ? weight : layerIndex == 0 ? 1 : 0;

        public Transform GetBoneTransform(HumanBodyBones bone) => Find(transform, bone.ToString());

        static Transform Find(Transform t, string boneName)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform found = t.GetChild(i).name == boneName ? t.GetChild(i) : Find(t.GetChild(i), boneName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public override string ToString() => string.Join(", ", floats.Select(p => p.Key + "=" + p.Value.ToString("0.##"))
            .Concat(integers.Select(p => p.Key + "=" + p.Value)).Concat(bools.Select(p => p.Key + "=" + p.Value))
            .Concat(layerWeights.Select(p => "layer" + p.Key + "=" + p.Value.ToString("0.##"))));
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log(name + " plays " + clip.name);
    }

    public class Sprite : Object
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

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type required;

        public RequireComponent(Type requiredComponent)
        {
            required = requiredComponent;
        }
    }
}
