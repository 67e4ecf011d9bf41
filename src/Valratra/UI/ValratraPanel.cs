using System;
using UnityEngine;

namespace Valratra.UI {
    /// <summary>
    /// Base of the game's panels. Open activates the object, then the panel and its controls;
    /// Close undoes them in reverse order and deactivates the object.
    /// </summary>
    public abstract class ValratraPanel : MonoBehaviour {
        public event Action OnOpen;

        protected virtual void Awake() {}

        protected abstract void ActivatePanel();
        protected abstract void ActivateControls();
        protected abstract void DeactivateControls();
        protected abstract void DeactivatePanel();

        public void Open() {
            gameObject.SetActive(true);
            ActivatePanel();
            ActivateControls();
            OnOpen?.Invoke();
        }

        public void Close() {
            DeactivateControls();
            DeactivatePanel();
            gameObject.SetActive(false);
        }
    }
}
