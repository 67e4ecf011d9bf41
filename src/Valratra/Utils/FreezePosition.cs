/*
 * Pins the chosen world axes of this object to the values captured in Awake. LateUpdate overrides
 * them each frame, after other scripts have moved the object.
 */
using UnityEngine;

namespace Valratra.Utils {
    public class FreezePosition : MonoBehaviour {
        [SerializeField] private bool _freezeX;
        [SerializeField] private bool _freezeY;
        [SerializeField] private bool _freezeZ;
        
        private Vector3 _initialPosition;

        void Awake(){
            _initialPosition = transform.position;
        }

        void LateUpdate(){
            // Axes that are not frozen keep the value they have this frame.
            Vector3 pos = transform.position;
            if(_freezeX) pos.x = _initialPosition.x;
            if(_freezeY) pos.y = _initialPosition.y;
            if(_freezeZ) pos.z = _initialPosition.z;
            transform.position = pos;
        }
    }
}
