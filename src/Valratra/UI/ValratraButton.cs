using System;
using UnityEngine;
using UnityEngine.UI;

namespace Valratra.UI {
    /// <summary>
    /// Raises OnClick when the Button beside it is clicked.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ValratraButton : MonoBehaviour {
        public event Action OnClick;

        public Button Button { get; private set; }

        private void Awake() {
            Button = GetComponent<Button>();
            Button.onClick.AddListener(() => OnClick?.Invoke());
        }
    }
}
