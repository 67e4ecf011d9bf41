using UnityEngine;

namespace Valratra.Games.ZigZag {
/// <summary>
/// An obstacle on a path element; its Type tells ObstaclePool which pool it goes back to.
/// </summary>
public class Obstacle : MonoBehaviour {

    public enum Types {
        Tree, Tower
    }

    public Types Type;

    public Transform Transform => transform;

    public void PlayAnimationCustom1() {
        GetComponent<Animator>().SetTrigger("Custom1");
    }
}

}
