/*
 * Hands out star transforms from one pool that Awake builds from the serialized prefab, and takes
 * them back by reparenting each under this object, which Awake deactivates, before returning it to
 * the pool.
 */
using UnityEngine;

using Valratra.DesignPatterns;

namespace Valratra.Games.ZigZag {
	public class StarPool : SingletonMonobehaviour<StarPool> {
		
		private Pool<Transform> _starPool;

        [SerializeField]
		private Transform _starPrefab = null;

        protected override void Awake () {
            base.Awake();

            _starPool = new Pool<Transform>(_starPrefab);

            // Released stars are parented under this inactive object, which keeps them hidden.
            gameObject.SetActive(false);
        }

		public Transform GetStar () {
			return _starPool.Get();
		}

		public void ReleaseStar(Transform star) {
			star.transform.SetParent(transform);
			_starPool.Release(star);
		}

	}
	
}
