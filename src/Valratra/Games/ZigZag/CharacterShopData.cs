/*
 * Component that holds only a name and an integer price, with no behaviour.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Valratra.Games.ZigZag {
    public class CharacterShopData : MonoBehaviour {
        public string Name;
        public int Price;
    }
}
