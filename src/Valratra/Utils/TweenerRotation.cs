using UnityEngine;

namespace Valratra.Utils {
    /// <summary>
    /// Treats from and to as Euler angles and blends each angle linearly.
    /// </summary>
    public class TweenerRotation : Tweener {
        [SerializeField] private Vector3 _from;
        [SerializeField] private Vector3 _to;

        private Transform _transform;
        void Awake(){
            _transform = transform;
        }

        protected override void EvaluateTween(float curveValue) {
            _transform.localEulerAngles = Vector3.LerpUnclamped(_from, _to, curveValue);
        }
    }
}
