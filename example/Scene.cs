// What the Unity editor would do for the scene builders: make objects, wire buttons and set the fields that
// the inspector serializes, private ones included. Art is blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    static class Scene
    {
        /// <summary>
        /// The components are added as the object is constructed. SetParent with worldPositionStays
        /// false keeps the object at its local origin under the parent; a null parent leaves it at
        /// the root.
        /// </summary>
        public static GameObject Make(string name, Transform parent, params Type[] components)
        {
            var o = new GameObject(name, components);
            o.transform.SetParent(parent, false);
            return o;
        }

        /// <summary>
        /// RectTransform goes first in the list, so UI objects get it before any other component.
        /// </summary>
        public static GameObject Ui(string name, Transform parent, params Type[] components) =>
            Make(name, parent, components.Prepend(typeof(RectTransform)).ToArray());

        public static Text Label(string name, Transform parent, string text)
        {
            Text label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
            label.text = text;
            return label;
        }

        public static Button Button(string name, Transform parent, UnityAction onClick)
        {
            // Image is added before Button. A null onClick leaves the button with no listener.
            Button button = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }

        public static void Set(object target, string field, object value)
        {
            // Looks up an instance field by name, public or private, on the runtime type. A
            // private field of a base class is not found, and a name that is not found makes
            // GetField return null, so SetValue then throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static void Hide(params GameObject[] objects)
        {
            foreach (GameObject o in objects)
            {
                o.SetActive(false);
            }
        }
    }
}
