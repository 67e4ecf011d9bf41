/*
 * Hands out and takes back obstacle instances, keeping one Pool per kind, tree and tower, each
 * built from its prefab in Awake. GetObstacle picks the pool by requested type, and
 * ReleaseObstacle reparents the instance under this object before returning it to the pool that
 * matches its Type.
 */
using System;
using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.Games.ZigZag {
public class ObstaclePool : SingletonMonobehaviour<ObstaclePool> {

    private Pool<Obstacle> _treePool;
    private Pool<Obstacle> _towerPool;

    [SerializeField]
    private Obstacle _obstacleTreePrefab;
    [SerializeField]
    private Obstacle _obstacleTowerPrefab;

    protected override void Awake() {
        base.Awake();

        _treePool = new Pool<Obstacle>(_obstacleTreePrefab);
        _towerPool = new Pool<Obstacle>(_obstacleTowerPrefab);

        // Released obstacles are parented under this object, and because it is inactive they are
        // inactive in the hierarchy while pooled.
        gameObject.SetActive(false);
    }


    public Obstacle GetObstacle(Obstacle.Types type) {
        if (type == Obstacle.Types.Tree) {
            return _treePool.Get(); 
        }
        if (type == Obstacle.Types.Tower) {
            return _towerPool.Get();
        }
        // Any type other than Tree or Tower yields null.
        return null;
    }

    public void ReleaseObstacle(Obstacle obstacle) {

        // Reparenting happens for every obstacle, including one whose Type matches neither pool
        // and so is not returned to any pool.
        obstacle.Transform.SetParent(transform);

        if (obstacle.Type == Obstacle.Types.Tree) {
            _treePool.Release(obstacle);
        }
        if (obstacle.Type == Obstacle.Types.Tower) {
            _towerPool.Release(obstacle);
        }
    }

}

}
