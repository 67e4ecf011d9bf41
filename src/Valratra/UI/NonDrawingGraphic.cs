/*
 * UI Graphic that draws nothing: it ignores requests to mark material and vertices dirty, and any
 * mesh build clears the mesh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Valratra.UI {
    public class NonDrawingGraphic : Graphic {
        public override void SetMaterialDirty() { return; }
        public override void SetVerticesDirty() { return; }
        protected override void OnPopulateMesh(VertexHelper vh){
            vh.Clear();
        }
    }
}
