/*
 * Keeps an endless curved path going: it builds a ring of path pieces, spins their shared parent
 * about Z, and moves each piece that passes behind to the far end with new contents. Awake raises
 * the parent by `_radius`, works out the angle one piece covers and creates `_numPaths` pivots,
 * with one child per prefab as lanes. Start lays the pivots out in a fan and subscribes to
 * GameManager events. Each frame, Update turns the parent and recycles leading pieces. How often
 * obstacles appear and how often the clear lane moves follow a schedule keyed on pieces placed,
 * repeating every 1000.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Valratra.Games.ZigZag
{
	public class PathGenerator : MonoBehaviour {

		/// <summary>
		/// Raised once for each recycled piece, from RotatePathElementToTheEnd.
		/// </summary>
		public static event Action OnPathRotatedToEnd = delegate {};

		[SerializeField] private List<PathElement> _pathElementPrefabs;

		[SerializeField] private int _numPaths;

		[SerializeField] private float _radius;

		[SerializeField] private float _radiusVariation;

		[SerializeField] private float _maxRotationSpeed;

		[SerializeField] private float _currentRotationSpeed;

		[SerializeField] private AnimationCurve _accelerationCurve;

		[SerializeField] private float _accelerationDuration;

		private float _angleBetweenElements;

		private float _angleOffsetToEnd;

		private int _pathPiecesPlaced = 0;

		[SerializeField] private float _pathElementWidth = 1;

		private List<Transform> _pathPieces = new List<Transform>();

		/// <summary>
		/// Lane kept clear of obstacles; it moves between middle lane 1 and an outer lane, 0 or 2.
		/// </summary>
		private int _freeLane = 1;
		/// <summary>
		/// Counts pieces since the clear lane last moved; once it reaches `_nextFreeLaneChange`,
		/// the lane moves.
		/// </summary>
		private int _unchangedFreeLaneCounter = 0;
		private int _nextFreeLaneChange = 10;

		int[] _treeAngles = new int[2]{ 0, 180 };

		private ObstaclePlacement _obstaclePlacement = new ObstaclePlacement();

		class ObstaclePlacement {

			public int MinLaneChange;
			public int MaxLaneChange;
			public float ObstacleProb;

			public ObstaclePlacement() {
			}

			/// <summary>
			/// Picks settings by `totalProgress` modulo 1000. For example, 1234 leaves 234, which
			/// falls in the 200–300 band: the lane moves every 3 to 5 pieces and the obstacle
			/// chance is 0.5.
			/// </summary>
			public void Update( int totalProgress ) {
				
				int remainder = totalProgress % 1000;

				if ( remainder < 10 ) {
					Setup(10, 10, 0.7f);
				}
				else if ( remainder >= 10 && remainder < 50 ) {
					Setup(3, 7, 0.1f);
				}
				else if ( remainder >= 50 && remainder < 100 ) {
					Setup(5, 7, 0.3f);
				}
				else if ( remainder >= 100 && remainder < 200 ) {
					Setup(2, 8, 0.6f);
				}
				else if ( remainder >= 200 && remainder < 300 ) {
					Setup(3, 5, 0.5f);
				}
				else if ( remainder >= 300 && remainder < 400 ) {
					Setup(3, 4, 0.7f);
				}
				else if ( remainder >= 400 && remainder < 500 ) {
					Setup(3, 6, 0.2f);
				}
				else if ( remainder >= 500 && remainder < 600 ) {
					Setup(6, 8, 0.4f);
				}
				else if ( remainder >= 600 && remainder < 700 ) {
					Setup(4, 4, 0.5f);
				}
				else if ( remainder >= 700 && remainder < 800 ) {
					Setup(3, 5, 0.5f);
				}
				else if ( remainder >= 800 && remainder < 900 ) {
					Setup(5, 5, 0.7f);
				}
				else if ( remainder >= 900 && remainder < 950 ) {
					Setup(2, 2, 0.9f);
				}
				else if ( remainder >= 950 && remainder < 1000 ) {
					Setup(5, 5, 0.1f);
				}
			}

			void Setup( int minLaneChange, int maxLaneChange, float obstacleProb ) {
				MinLaneChange 	= minLaneChange;
				MaxLaneChange 	= maxLaneChange;
				ObstacleProb 	= obstacleProb;
			}

			public int GetNextFreeLaneChange() {

				// The integer overload of Range excludes its upper bound, hence the +1. For
				// example, (3,5) yields 3, 4 or 5.
				return UnityEngine.Random.Range( MinLaneChange, MaxLaneChange + 1 );
			}

			public bool ShouldPlaceObstacle() {
				return UnityEngine.Random.Range( 0f, 1f ) < ObstacleProb;
			}
				
		}
		
		private void Awake() 
		{
			// Elements sit at local y of minus `_radius` or lower, so a piece at zero angle lands
			// near world height 0.
			transform.position = new Vector3( 0, _radius, 0 );

			_angleBetweenElements = CalculateAngleBetweenElements();

			// Pieces must exist before Start, because OnResetGame indexes `_pathPieces[i]`.
			InstantiateInitialElements();
		}

		private void Start() 
		{
			OnResetGame();

			GameManager.OnStartGame += OnStartGame;
			GameManager.OnEndGame += OnEndGame;
			GameManager.OnContinueGame += OnContinueGame;
			GameManager.OnResetGame += OnResetGame;
		}

		private void Update() 
		{
			transform.Rotate( 0, 0, _currentRotationSpeed * Time.deltaTime );

			// Euler angles read as 0–360. The loop can recycle several pieces in one frame if the
			// parent turned far.
			while ( _pathPieces[0].eulerAngles.z > 180f && _pathPieces[0].eulerAngles.z < 355f )
			{
				var firstPathPiece = _pathPieces[0];

				RotatePathElementToTheEnd( firstPathPiece );

				UpdateObstaclesInPathPiece( firstPathPiece );

				// Moving the piece to the tail keeps list order equal to angular order, so only
				// index 0 needs checking.
				_pathPieces.RemoveAt(0);

				_pathPieces.Add( firstPathPiece );
			}
		}

		private void OnStartGame()
		{
			// StartCoroutine runs the first step at once, so this value is replaced in the same
			// call by the curve value at rate 0.
			_currentRotationSpeed = _maxRotationSpeed;

			StopAllCoroutines();

			StartCoroutine( AccelerateCoroutine() );
		}

		private void OnEndGame()
		{
			// Stops the speed ramp so it cannot overwrite the zero speed.
			StopAllCoroutines();
			_currentRotationSpeed = 0;
		}

		private void OnContinueGame()
		{

		}

		private void OnResetGame()
		{
			transform.localRotation = Quaternion.identity;

			_currentRotationSpeed = 0;
			_pathPiecesPlaced = 0;

			_nextFreeLaneChange = 10;
			_freeLane = 1;
			_unchangedFreeLaneCounter = 0;

			// Held at 0 while the loop runs; it gets its value after every piece is placed.
			_angleOffsetToEnd = 0;
			for (int i = 0; i < _numPaths; i++)
			{
				var pathPiece = _pathPieces[i];

				pathPiece.localRotation = Quaternion.identity;

				// The parent was reset to identity above, so this world Z angle equals the local
				// one; piece i sits at i times the step.
				pathPiece.Rotate( 0, 0, _angleBetweenElements * i, Space.World );

				UpdateObstaclesInPathPiece( pathPiece );
				
			}

			// The angle all pieces span together. Adding it to the leading piece puts it one step
			// past the last piece.
			_angleOffsetToEnd = _angleBetweenElements * _numPaths;
		}

		private void InstantiateInitialElements()
		{
			var numElements = _pathElementPrefabs.Count;

			for ( int i = 0; i < _numPaths; ++i )
			{
				var pathPiece = new GameObject( "PathPivot_" + i );

				pathPiece.transform.parent = gameObject.transform;
				pathPiece.transform.localPosition = Vector3.zero;

				for ( int j = 0; j < numElements; ++j )
				{
					var pathElement = Instantiate( _pathElementPrefabs[j], Vector3.zero, Quaternion.identity, pathPiece.transform ); 

					// Sinks each element by a random amount up to `_radiusVariation`. With 3
					// prefabs and width 1, lanes sit at z = -1, 0 and 1.
					pathElement.transform.localPosition = new Vector3( 0, -_radius - UnityEngine.Random.Range(0,_radiusVariation), j*_pathElementWidth - (numElements-1)/2f);
				}
				
				_pathPieces.Add( pathPiece.transform );
			}
		}

		private float CalculateAngleBetweenElements()
		{
			// The angle a chord of width w covers at distance r is 2·atan(w/2/r). For example, w =
			// 1 and r = 10 gives about 5.72°.
			return 2f * Mathf.Rad2Deg * (Mathf.Atan( ( _pathElementWidth / 2) / _radius ));
		}

		private void RotatePathElementToTheEnd( Transform t )
		{
			t.Rotate( 0, 0, _angleOffsetToEnd );

			OnPathRotatedToEnd.Invoke();
		}

		private void UpdateObstaclesInPathPiece( Transform t )
		{
			_obstaclePlacement.Update( _pathPiecesPlaced );

			var pathElements = t.GetComponentsInChildren<PathElement>();

			foreach (var pe in pathElements)
			{
				pe.RemoveObstacle();
				pe.RemoveStar();
				pe.RemoveTree();
			}

			// Both the old and new clear lanes stay obstacle-free on this piece, so a lane switch
			// remains passable.
			int oldFreeLane = _freeLane;

			if ( _unchangedFreeLaneCounter >= _nextFreeLaneChange )
			{
				_unchangedFreeLaneCounter = 0;

				_nextFreeLaneChange = _obstaclePlacement.GetNextFreeLaneChange();


				// From the middle the lane moves to a random outer lane; from an outer lane it
				// goes back to the middle. It never jumps directly between 0 and 2.
				if ( _freeLane == 1 )
				{	
					if ( UnityEngine.Random.Range( 0f, 1f ) < 0.5f )
					{
						_freeLane = 0;
					}
					else
					{
						_freeLane = 2;
					}
				}
				else
				{
					_freeLane = 1;
				}
			}
			
			for (int i = 0; i < pathElements.Length; i++)
			{
				var pe = pathElements[i];

				// `i` is used as the lane index, in child order. The first piece placed gets no
				// obstacles.
				if ( _freeLane != i && oldFreeLane != i &&  _obstaclePlacement.ShouldPlaceObstacle() && _pathPiecesPlaced  > 0) 
				{
					pe.AddObstacle();
				}
				else
				{
					if (ShouldPlaceStar())
					{
						pe.AddStar();
					}
				}

				// Trees go only beside outer lanes 0 and 2, each with a 20% chance, using opposite
				// angles from `_treeAngles`.
				if ( i == 0 )
				{	
					
					if (UnityEngine.Random.Range( 0f, 1f ) < 0.2f)
					{
						pe.AddTree(-1, UnityEngine.Random.Range(-6f, 0f), _treeAngles[1], UnityEngine.Random.Range(0.5f, 1.3f));
					}
				}
				else if ( i == 2 )
				{
					

					if (UnityEngine.Random.Range( 0f, 1f ) < 0.2f)
					{
						pe.AddTree(1, UnityEngine.Random.Range(-6f, 0f), _treeAngles[0], UnityEngine.Random.Range(0.5f, 1.3f));
					}
					
				}
			}

			_unchangedFreeLaneCounter++;

			_pathPiecesPlaced++;
		}

		bool ShouldPlaceStar()
		{
			// The first two pieces placed get no stars; after that each lane without an obstacle
			// has a 10% chance.
			if (_pathPiecesPlaced < 2)
			{
				return false;
			}
			else
			{
				return UnityEngine.Random.Range( 0f, 1f ) < 0.1f;
			}
		}

		private IEnumerator AccelerateCoroutine()
		{
			float currentTime = 0 ;

			var rate = 0f; 

			while ( currentTime < _accelerationDuration )
			{
				// The rate runs from 0 toward 1. For example, with a duration of 2, the rate is
				// 0.25 at t = 0.5.
				rate = currentTime/_accelerationDuration;

				_currentRotationSpeed = Mathf.Lerp(0f, _maxRotationSpeed, _accelerationCurve.Evaluate(rate));

				currentTime += Time.deltaTime;

				yield return null;
			}

			// The loop stops before the rate reaches 1, so full speed is set explicitly.
			_currentRotationSpeed = _maxRotationSpeed;
		}
	}
}
