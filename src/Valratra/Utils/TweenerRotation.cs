using UnityEngine;

namespace Valratra.Utils {
    /// <summary>
    /// Treats from and to as Euler angles and blends them as vectors.
    /// </summary>
    public class TweenerRotation : Tweener {
        [SerializeField] private Vector3 _from;
        [SerializeField] private Vector3 _to;

        private Transform _transform;
        void Awake(){
            _transform = transform;
        }

        protected override void EvaluateTween(float curveValue) {
            // Slerp on Euler vectors arcs by direction and magnitude, not by true rotation.
            _transform.localEulerAngles = Vector3.SlerpUnclamped(_from, _to, curveValue);
        }
    }
}
