/*
 * Sets a RectTransform's anchoredPosition between two serialized points from the curve value
 * passed to EvaluateTween.
 */
using UnityEngine;

namespace Valratra.Utils {
    public class TweenerPositionAnchored : Tweener {
        [SerializeField] private Vector3 _from;
        [SerializeField] private Vector3 _to;

        private RectTransform _rectTransform;
        void Awake(){
            _rectTransform = transform as RectTransform;
        }

        protected override void EvaluateTween(float curveValue) {
            // The lerp is unclamped, so a curve value of 1.2 lands 20% beyond _to.
            _rectTransform.anchoredPosition = Vector3.LerpUnclamped(_from, _to, curveValue);
        }
    }
}
