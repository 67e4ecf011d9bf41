/*
 * Moves the transform's local position between two serialized points from the curve value passed
 * to EvaluateTween.
 */
using UnityEngine;

namespace Valratra.Utils {
    public class TweenerPositionLocal : Tweener {
        [SerializeField] private Vector3 _from;
        [SerializeField] private Vector3 _to;

        private Transform _transform;
        void Awake(){
            _transform = transform;
        }

        protected override void EvaluateTween(float curveValue) {
            // The lerp is unclamped, so a curve value of -0.5 lands half the from-to distance
            // before _from.
            _transform.localPosition = Vector3.LerpUnclamped(_from, _to, curveValue);
        }
    }
}
