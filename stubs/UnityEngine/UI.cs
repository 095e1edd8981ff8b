// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events), written from what the game's
// scripts call. There is no screen: a Graphic keeps its colour and the vertices of its mesh, one quad that
// its mesh effects modify each frame before it would be drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // A copy made by Instantiate points the calls on the original's objects at the copy's.
        internal readonly List<Delegate> calls = new List<Delegate>();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public List<UIVertex> vertices { get; private set; }

        void LateUpdate()
        {
            var helper = new VertexHelper();
            foreach (var (x, y) in new[] { (-50f, -50f), (-50f, 50f), (50f, 50f), (50f, -50f) })
            {
                helper.verts.Add(new UIVertex { position = new Vector3(x, y, 0), color = color });
            }
            foreach (BaseMeshEffect effect in gameObject.GetComponents<BaseMeshEffect>().Where(e => e.enabled))
            {
                effect.ModifyMesh(helper);
            }
            vertices = helper.verts;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite, overrideSprite;

        // Sizes are not kept here, so there is nothing to fit to the sprite.
        public void SetNativeSize()
        {
        }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1;

        public SliderEvent onValueChanged = new SliderEvent();

        float current;

        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }

        public class SliderEvent : UnityEvent<float>
        {
        }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public bool IsActive() => isActiveAndEnabled;

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        internal readonly List<UIVertex> verts = new List<UIVertex>();

        public int currentVertCount => verts.Count;

        // The quad's two triangles.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(new[] { 0, 1, 2, 2, 3, 0 }.Select(i => verts[i]));
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = verts[i];

        public void SetUIVertex(UIVertex vertex, int i) => verts[i] = vertex;
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
