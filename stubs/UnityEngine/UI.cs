// Stand-in for Unity's UI and event modules (UnityEngine.UI, UnityEngine.Events): graphics build
// their mesh when made dirty, buttons run their listeners when clicked.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }

        public void Invoke() {
            foreach (UnityAction listener in _listeners.ToArray())
                listener();
        }
    }
}

namespace UnityEngine.UI {
    public class VertexHelper {
        private List<Vector3> _positions = new List<Vector3>();

        public int currentVertCount => _positions.Count;

        public void Clear() { _positions.Clear(); }

        public void AddVert(Vector3 position) { _positions.Add(position); }
    }

    /// <summary>
    /// Rebuilds its mesh when its vertices are made dirty, as on enabling; it is drawn when the
    /// mesh has vertices.
    /// </summary>
    public class Graphic : MonoBehaviour {
        private int _vertexCount;

        public Color color { get; set; } = Color.white;

        public bool IsDrawn => _vertexCount > 0;

        protected virtual void OnEnable() {
            SetVerticesDirty();
            SetMaterialDirty();
        }

        public virtual void SetMaterialDirty() { }

        public virtual void SetVerticesDirty() {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            _vertexCount = vh.currentVertCount;
        }

        /// <summary>
        /// A quad over the object's rectangle.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh) {
            vh.Clear();
            vh.AddVert(new Vector3(0f, 0f, 0f));
            vh.AddVert(new Vector3(0f, 1f, 0f));
            vh.AddVert(new Vector3(1f, 1f, 0f));
            vh.AddVert(new Vector3(1f, 0f, 0f));
        }
    }

    public class Text : Graphic {
        public string text { get; set; } = "";
    }

    public class Image : Graphic {
        public Sprite sprite { get; set; }
    }

    public struct ColorBlock {
        public Color normalColor;
        public Color disabledColor;
    }

    public class Button : MonoBehaviour {
        public bool interactable { get; set; } = true;

        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };

        public UnityEvent onClick { get; } = new UnityEvent();
    }
}
