/*
 * Sets the transform's local scale between two serialized sizes from the curve value passed to
 * EvaluateTween.
 */
using UnityEngine;

namespace Valratra.Utils {
    public class TweenerScale : Tweener {
        [SerializeField] private Vector3 _from;
        [SerializeField] private Vector3 _to;

        private Transform _transform;
        void Awake(){
            _transform = transform;
        }

        protected override void EvaluateTween(float curveValue) {
            // With _from at zero and _to at one, a curve value of 0.5 gives half size on every
            // axis.
            _transform.localScale = Vector3.LerpUnclamped(_from, _to, curveValue);
        }
    }
}
