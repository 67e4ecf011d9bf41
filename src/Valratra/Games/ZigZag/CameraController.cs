/*
 * Moves a camera rig that eases toward the player's position every frame, while a child camera
 * eases toward one of three preset local poses for menu, game or shop. Start reads the player and
 * subscribes to panel and game events, so the GameManager and GameCanvas instances must exist by
 * then. The handlers only swap the target pose or switch following on and off. After the game
 * ends, following stops and the rig keeps easing toward the last player position it captured. A
 * reset snaps the rig back to where it started.
 */
using Valratra.DesignPatterns;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Valratra.Games.ZigZag {
    public class CameraController : MonoBehaviour {
        private Vector3 _playerPosition;
        private PlayerController _player;

        private Vector3 _initialPosition;

        [SerializeField] private Transform _camLocalTransform;
        private Transform _currentLocalTransform;
        [SerializeField] private Transform _menuLocalTransform;
        [SerializeField] private Transform _gameLocalTransform;
        [SerializeField] private Transform _shopLocalTransform;
        [SerializeField] private float _movementSmooth = 4f;

        private bool _followingPlayer = true;
        void Awake(){
            _initialPosition = transform.position;
            _currentLocalTransform = _menuLocalTransform;
        }

        void Start(){
            _player = GameManager.Instance.PlayerController;

            GameCanvas.Instance.PanelMainMenu.OnOpen += OnOpenMenuHandler;
            GameCanvas.Instance.PanelShop.OnOpen += OnOpenShopHandler;
            GameManager.OnStartGame += OnStartGame;
            GameManager.OnContinueGame += OnContinueGame;
            GameManager.OnEndGame += OnEndGame;
            GameManager.OnResetGame += OnResetGame;
            
        }

        void Update() {
            
            if(_followingPlayer)
                _playerPosition = _player.transform.position;

            // The factor of smoothing times deltaTime moves the rig a fraction of the remaining
            // gap each frame, for example 4 × 0.016 ≈ 6%, so it slows as it nears the target and
            // never quite reaches it.
            transform.position = Vector3.Lerp(transform.position, _playerPosition, _movementSmooth * Time.deltaTime);
            
            _camLocalTransform.localPosition = Vector3.Slerp(_camLocalTransform.localPosition, _currentLocalTransform.localPosition, _movementSmooth * Time.deltaTime);
            _camLocalTransform.localRotation = Quaternion.Slerp(_camLocalTransform.localRotation, _currentLocalTransform.localRotation, _movementSmooth * Time.deltaTime);
        }

        public void OnOpenMenuHandler(){
            _currentLocalTransform = _menuLocalTransform;
        }

        public void OnOpenShopHandler(){
            _currentLocalTransform = _shopLocalTransform;
        }

        void OnStartGame(){
            _currentLocalTransform = _gameLocalTransform;
            _followingPlayer = true;
        }

        void OnEndGame() {
            _followingPlayer = false;
        }
        
        void OnContinueGame(){
            _followingPlayer = true;
        }

        void OnResetGame() {
            _currentLocalTransform = _menuLocalTransform;
            // Both the target and the current position are set, so the rig jumps straight back
            // instead of easing there.
            _playerPosition = _initialPosition;
            transform.position = _initialPosition;
        }
    }
}
