using System.Collections.Generic;
using UnityEngine;

namespace Valratra.DesignPatterns {
    /// <summary>
    /// Hands out released items first and copies of the prefab when none is left. Hiding and
    /// reparenting released items is left to the owner.
    /// </summary>
    public class Pool<T> where T : Component {
        private readonly T _prefab;
        private readonly Stack<T> _released = new Stack<T>();

        public Pool(T prefab) {
            _prefab = prefab;
        }

        public T Get() {
            return _released.Count > 0 ? _released.Pop() : Object.Instantiate(_prefab);
        }

        public void Release(T item) {
            _released.Push(item);
        }
    }
}
