// The engine's part for a start without Unity: builds the game or the menu scene from the real components on
// the stand-in host (stubs/), runs frames and plays the commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// The invariant culture makes "0.5" parse and print the same on any machine locale. It is
        /// used for every float parse and number format below.
        /// </summary>
        static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

        public static int Main(string[] args)
        {
            // Any argument other than "game" or "menu", or none at all, prints the usage and exits
            // with 2.
            string scene = args.FirstOrDefault();
            if (scene != "game" && scene != "menu")
            {
                Console.WriteLine("usage: dotnet run --project example -- game|menu");
                return 2;
            }
            // Player prefs go to a folder under local application data. CreateDirectory leaves an
            // existing folder as it is.
            string prefsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "skydive-battle");
            Directory.CreateDirectory(prefsFolder);
            Host.PrefsFile = Path.Combine(prefsFolder, "PlayerPrefs.txt");
            Start(scene);

            string line;
            // The loop ends at the end of input, where ReadLine gives null, or on "quit" with
            // surrounding spaces trimmed, and then returns 0.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                // When input is piped, each command is echoed so the output reads as a transcript.
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }
                Run(line);
            }
            return 0;
        }

        /// <summary>Builds the scene and runs its first frame.</summary>
        public static void Start(string scene)
        {
            // Anything other than "game" builds the menu, since Main has already turned away any
            // other value.
            if (scene == "game")
            {
                GameScene.Build();
            }
            else
            {
                MenuScene.Build();
            }
            Host.Frame();
        }

        /// <summary>Plays one typed command.</summary>
        public static void Run(string line)
        {
            // Runs of spaces are dropped, so a blank line gives no words; FirstOrDefault is then
            // null and the line does nothing.
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // A missing word throws IndexOutOfRangeException and a bad number throws
                // FormatException; both land in the catch below.
                switch (word.FirstOrDefault())
                {
                    case null:
                        break;
                    case "wait":
                        // For example, "wait 1.5" runs the host for 1.5 seconds.
                        Host.Run(float.Parse(word[1], invariant));
                        break;
                    case "tap":
                        Tap(word[1], word.Skip(2).ToArray());
                        Host.Frame();
                        break;
                    case "axis":
                        // No frame runs here, so the new axis value takes effect at the next
                        // frame.
                        CrossPlatformInputManager.SetAxis(word[1], float.Parse(word[2], invariant));
                        break;
                    case "slide":
                        // The slider is set only if it is active, but a frame runs either way.
                        GameObject slider = Reach(word[1]);
                        if (slider)
                        {
                            slider.GetComponent<Slider>().value = float.Parse(word[2], invariant);
                        }
                        Host.Frame();
                        break;
                    case "key":
                        // Key names ignore case, so "space" parses to KeyCode.Space.
                        Host.PressKey(Enum.Parse<KeyCode>(word[1], true));
                        Host.Frame();
                        break;
                    case "show":
                        // Each root object is printed with its active children.
                        foreach (GameObject root in Host.Objects.Where(o => o.transform.parent == null))
                        {
                            Show(root.transform, 0);
                        }
                        break;
                    default:
                        Console.WriteLine("commands: wait S | tap OBJECT [METHOD [ARG...]] | axis NAME VALUE | slide OBJECT VALUE | key NAME | show | quit");
                        break;
                }
            }
            catch (Exception e)
            {
                // As in Unity, an error in what a tap calls is logged and the game goes on.
                Console.WriteLine("can't play '" + line + "': " + (e.InnerException ?? e).Message);
            }
        }

        /// <summary>
        /// The object of that name, or of that path of names ("Parent/Child"); an active one before others.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            // Names are matched from the last one back up the parents, and the first name may have
            // any parent. For example, "Store/Back" finds an object named Back whose parent is
            // Store. OrderBy puts false before true, so active matches come first; ties keep the
            // host's order; no match gives null.
            return Host.Objects.Where(o => Matches(o.transform, names, names.Length - 1)).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        }

        /// <summary>
        /// The recursion stops with a match once index 0 has matched, or with a failure when it
        /// runs past the root without matching.
        /// </summary>
        static bool Matches(Transform t, string[] names, int i) =>
            t != null && t.name == names[i] && (i == 0 || Matches(t.parent, names, i - 1));

        // What the player can reach: an object that is there and, unless told otherwise, active.
        static GameObject Reach(string path, bool evenInactive = false)
        {
            GameObject target = Find(path);
            // The printed message says whether the object is missing or inactive.
            if (!target || !(evenInactive || target.activeInHierarchy))
            {
                Console.WriteLine(path + (target ? " is not active" : " is not there"));
                return null;
            }
            return target;
        }

        /// <summary>
        /// Presses the button on the object, or calls the method on the nearest component of the object or
        /// its parents that has it, as a button's wired call would; the values fill the first parameters.
        /// </summary>
        static void Tap(string path, string[] values)
        {
            // A button's wired SetActive reaches an inactive object too; all else needs it active.
            GameObject target = Reach(path, values.FirstOrDefault() == "SetActive");
            if (!target)
            {
                return;
            }
            // With no method given, only an interactable Button on the object itself is pressed.
            if (values.Length == 0)
            {
                Button button = target.GetComponent<Button>();
                if (!button || !button.interactable)
                {
                    Console.WriteLine(path + (button ? " is not interactable" : " has no button"));
                    return;
                }
                button.onClick.Invoke();
                return;
            }
            if (values[0] == "SetActive")
            {
                // For example, "tap Timer SetActive true" turns the object on even while it is
                // inactive.
                target.SetActive(bool.Parse(values[1]));
                return;
            }
            // The search climbs from the object through its parents. On each object it tries every
            // component and every public method of that name, and the first whose parameters
            // accept the values is called, after which nothing else runs.
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                foreach (Component component in t.gameObject.GetComponents<Component>())
                {
                    foreach (MethodInfo method in component.GetType().GetMethods().Where(m => m.Name == values[0]))
                    {
                        object[] arguments = Arguments(method.GetParameters(), values.Skip(1).ToArray());
                        if (arguments != null)
                        {
                            method.Invoke(component, arguments);
                            return;
                        }
                    }
                }
            }
            // This message is reached only when no method on the object or any parent could take
            // the values.
            Console.WriteLine(path + " has no " + values[0] + " for those values");
        }

        /// <summary>
        /// Returns null when the values can't fill the parameters, so Tap moves on to the next
        /// overload. The values fill the leading parameters. A parameter left over gets
        /// Type.Missing if it has a default, a zero value if it is a value type, and null
        /// otherwise.
        /// </summary>
        static object[] Arguments(ParameterInfo[] parameters, string[] values)
        {
            if (values.Length > parameters.Length)
            {
                return null;
            }
            var arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                if (i >= values.Length)
                {
                    arguments[i] = parameters[i].HasDefaultValue ? Type.Missing : type.IsValueType ? Activator.CreateInstance(type) : null;
                    continue;
                }
                try
                {
                    // A Vector3 or Quaternion is written as x,y,z, for example "0,90,0", which
                    // makes a Quaternion turned 90 degrees about y. Fewer than three parts throws
                    // IndexOutOfRangeException, which the catch turns into null.
                    float[] xyz = type == typeof(Vector3) || type == typeof(Quaternion) ? values[i].Split(',').Select(v => float.Parse(v, invariant)).ToArray() : null;
                    arguments[i] = type == typeof(Vector3) ? new Vector3(xyz[0], xyz[1], xyz[2])
                        : type == typeof(Quaternion) ? Quaternion.Euler(xyz[0], xyz[1], xyz[2])
                        : type.IsEnum ? Enum.Parse(type, values[i], true)
                        : Convert.ChangeType(values[i], type, invariant);
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is IndexOutOfRangeException)
                {
                    return null;
                }
            }
            return arguments;
        }

        // An active object and its active children, with what each shows.
        static void Show(Transform t, int depth)
        {
            GameObject o = t.gameObject;
            // Names starting with "~" are skipped together with all their children.
            if (!o.activeInHierarchy || o.name.StartsWith("~"))
            {
                return;
            }
            string line = new string(' ', depth * 2) + o.name;
            // UI objects print no position or turn. A root object prints its world position, and
            // any object prints its local turn when its Euler angles have a magnitude above 0.01.
            if (!(t is RectTransform))
            {
                line += t.parent == null ? " at " + t.position : "";
                line += t.localRotation.eulerAngles.magnitude > 0.01f ? " turned " + t.localRotation.eulerAngles : "";
            }
            foreach (Component c in o.GetComponents<Component>())
            {
                // Each component adds at most one of these notes: the label text, not
                // interactable, the slider value, or a non-empty animator state.
                line += c is Text text ? " \"" + text.text + "\""
                    : c is Button button && !button.interactable ? " (not interactable)"
                    : c is Slider slider ? " = " + slider.value.ToString("0.##", invariant)
                    : c is Animator animator && animator.ToString() != "" ? " [" + animator + "]"
                    : "";
                if (c is Graphic graphic)
                {
                    // Alpha is printed with two decimals only when it is below 1. The gradient
                    // colours are printed when a mesh effect is present: vertex 0 as the bottom
                    // colour and vertex 1 as the top.
                    line += graphic.color.a < 1 ? " alpha " + graphic.color.a.ToString("0.00", invariant) : "";
                    line += o.GetComponent<BaseMeshEffect>() && graphic.vertices != null ? " colours bottom " + graphic.vertices[0].color + " top " + graphic.vertices[1].color : "";
                }
            }
            Console.WriteLine(line);
            for (int i = 0; i < t.childCount; i++)
            {
                Show(t.GetChild(i), depth + 1);
            }
        }
    }
}
