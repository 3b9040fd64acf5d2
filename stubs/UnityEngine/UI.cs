// Stands for the Unity engine's UI (not rebuilt here): labels, images, buttons, input fields,
// events and mesh effects, with only the members that src/ calls. Nothing is drawn: the host
// prints what they hold.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke() { calls.ToList().ForEach(c => c()); }

        /// <summary>A listener on a part of the original calls the clone's own part.</summary>
        internal UnityEvent Clone(Dictionary<object, object> map)
        {
            var copy = new UnityEvent();
            foreach (UnityAction c in calls)
                copy.calls.Add(c.Target != null && map.TryGetValue(c.Target, out object own) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), own, c.Method) : c);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : UIBehaviour { public string text = ""; }

    public class InputField : UIBehaviour { public string text = ""; }

    public class Image : UIBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public struct ColorBlock { public Color normalColor; }

    public class Button : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// A tap reaches onClick only when the button is interactable, its object active and its
        /// Image, where it has one, enabled.
        /// </summary>
        public bool Tap()
        {
            Image image = GetComponent<Image>();
            if (!interactable || !IsActive() || (image != null && !image.enabled)) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();

        public int currentVertCount { get { return vertices.Count; } }
        public void AddVert(UIVertex v) { vertices.Add(v); }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(vertices); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
