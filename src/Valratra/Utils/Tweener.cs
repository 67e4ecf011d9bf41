using UnityEngine;

namespace Valratra.Utils {
    /// <summary>
    /// Plays its curve over the duration each time the object is enabled. The last call gets the
    /// curve's end value.
    /// </summary>
    public abstract class Tweener : MonoBehaviour {
        [SerializeField] private AnimationCurve _curve;
        [SerializeField] private float _duration;

        private float _elapsed;
        private bool _playing;

        void OnEnable(){
            _elapsed = 0f;
            _playing = true;
        }

        void Update(){
            if(!_playing)
                return;

            _elapsed += Time.deltaTime;
            EvaluateTween(_curve.Evaluate(Mathf.Min(_elapsed / _duration, 1f)));
            if(_elapsed >= _duration)
                _playing = false;
        }

        protected abstract void EvaluateTween(float curveValue);
    }
}
