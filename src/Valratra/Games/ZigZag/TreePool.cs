/*
 * Hands out and takes back tree Transforms from a pool built on the prefab. The pool object
 * deactivates itself in Awake, so released trees parented under it become inactive in the
 * hierarchy.
 */
using UnityEngine;

using Valratra.DesignPatterns;

namespace Valratra.Games.ZigZag {
	public class TreePool : SingletonMonobehaviour<TreePool> {
		
		private Pool<Transform> _treePool;

        [SerializeField]
		private Transform _treePrefab = null;

        protected override void Awake () {
            base.Awake();

            _treePool = new Pool<Transform>(_treePrefab);

            gameObject.SetActive(false);
        }

		public Transform GetTree () {
			return _treePool.Get();
		}

		public void ReleaseTree(Transform tree) {
			tree.transform.SetParent(transform);
			_treePool.Release(tree);
		}

	}
	
}
