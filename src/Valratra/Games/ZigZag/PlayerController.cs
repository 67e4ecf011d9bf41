using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.Games.ZigZag {
/// <summary>
/// The runner at the bottom of the ring. Taps on the left or right half of the screen move it one
/// lane; the path element under it ends the run on an obstacle and gives a gem for a star.
/// </summary>
public class PlayerController : MonoBehaviour {

    /// <summary>
    /// The path elements' width: lane i is at z = (i - 1) * width, as the path generator lays them.
    /// </summary>
    [SerializeField]
    private float _laneWidth = 1f;

    private int _lane = 1;

    private bool _running = false;


    private void Start() {
        SetLane(1);

        GameManager.OnStartGame += OnStartGame;
        GameManager.OnEndGame += OnEndGame;
        GameManager.OnContinueGame += OnContinueGame;
        GameManager.OnResetGame += OnResetGame;
    }

    private void Update() {
        if (!_running)
            return;

        if (Input.GetMouseButtonDown(0)) {
            if (Input.mousePosition.x < Screen.width / 2f)
                SetLane(Mathf.Max(_lane - 1, 0));
            else
                SetLane(Mathf.Min(_lane + 1, 2));
        }

        var pathElement = GetPathElementUnder();
        if (pathElement == null)
            return;

        if (pathElement.HasObstacle) {
            pathElement.PlayObstacleAnimation();
            // The gems picked up during the run are stored before the run ends.
            SingletonMonobehaviour<SaveDataManager>.Instance.Save();
            GameManager.Instance.EndGame();
        }
        else if (pathElement.HasStar) {
            pathElement.RemoveStar();
            SingletonMonobehaviour<SaveDataManager>.Instance.Gems += 1;
        }
    }

    private void OnStartGame() {
        _running = true;
    }

    private void OnEndGame() {
        _running = false;
    }

    private void OnContinueGame() {
        // The player has not moved since the run ended, so the element under it holds the
        // obstacle that ended it; taking it away lets the run go on from here.
        GetPathElementUnder().RemoveObstacle();
    }

    private void OnResetGame() {
        SetLane(1);
    }

    private void SetLane(int lane) {
        _lane = lane;
        var position = transform.position;
        position.z = (lane - 1) * _laneWidth;
        transform.position = position;
    }

    /// <summary>
    /// The nearest element within half a tile in x and z, so an element on the far side of the
    /// ring is never taken. Null between tiles.
    /// </summary>
    private PathElement GetPathElementUnder() {
        var position = transform.position;
        PathElement nearest = null;
        float nearestDistance = float.MaxValue;

        foreach (var pathElement in FindObjectsOfType<PathElement>()) {
            var offset = pathElement.transform.position - position;
            if (Mathf.Abs(offset.x) < _laneWidth / 2f && Mathf.Abs(offset.z) < _laneWidth / 2f && offset.sqrMagnitude < nearestDistance) {
                nearest = pathElement;
                nearestDistance = offset.sqrMagnitude;
            }
        }
        return nearest;
    }
}

}
