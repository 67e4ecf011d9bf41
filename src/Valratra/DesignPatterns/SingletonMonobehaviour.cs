using UnityEngine;

namespace Valratra.DesignPatterns {
    /// <summary>
    /// MonoBehaviour reached through one shared instance, set in Awake. Subclasses that override
    /// Awake call base.Awake() first.
    /// </summary>
    public class SingletonMonobehaviour<T> : MonoBehaviour where T : MonoBehaviour {
        public static T Instance { get; private set; }

        protected virtual void Awake() {
            Instance = this as T;
        }
    }
}
