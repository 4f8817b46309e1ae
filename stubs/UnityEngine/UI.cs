// Stand-in for Unity's UI and UnityEvent types, written here (it is not Unity's UI): graphics,
// texts, images, selectables and mesh effects, with the members that the scripts and a host call.
// Nothing is drawn: a graphic keeps its values for the host to read.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }
        public void Invoke() { if (calls != null) calls(); }
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void Invoke(T0 arg0) { if (calls != null) calls(arg0); }
    }
}

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        LowerLeft, LowerCenter, LowerRight,
    }

    public struct UIVertex
    {
        public Vector3 position;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        /// <summary>
        /// There is no mesh to rebuild.
        /// </summary>
        public void SetVerticesDirty() { }
    }

    public class Text : Graphic
    {
        public string text = "";
        public TextAnchor alignment;
        public int fontSize = 14;
    }

    public class Image : Graphic { }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        [SerializeField] bool on;

        /// <summary>
        /// A new value invokes onValueChanged.
        /// </summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        [SerializeField] float v;

        /// <summary>
        /// Kept within 0..1; a new value invokes onValueChanged.
        /// </summary>
        public float value
        {
            get { return v; }
            set
            {
                value = Mathf.Clamp(value, 0, 1);
                if (v == value)
                    return;
                v = value;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    /// <summary>
    /// A triangle stream: three vertices a triangle, six a character quad.
    /// </summary>
    public class VertexHelper
    {
        List<UIVertex> stream = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> vertices)
        {
            vertices.Clear();
            vertices.AddRange(stream);
        }

        public void Clear() { stream.Clear(); }
        public void AddUIVertexTriangleStream(List<UIVertex> vertices) { stream.AddRange(vertices); }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }

        public virtual bool IsActive() { return isActiveAndEnabled; }
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
