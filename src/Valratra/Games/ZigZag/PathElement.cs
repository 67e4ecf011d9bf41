using Valratra.DesignPatterns;
using UnityEngine;

namespace Valratra.Games.ZigZag
{
    /// <summary>
    /// One path tile holds at most one obstacle, one star and one tree. Each comes from its pool
    /// and goes back on Remove.
    /// </summary>
    public class PathElement : MonoBehaviour
    {
        private Obstacle _obstacle;
        private Transform _star;
        private Transform _tree;

        public bool HasObstacle => _obstacle != null;
        public bool HasStar => _star != null;

        public void AddObstacle()
        {
            //we only add an obstacle if there is none yet
            if (_obstacle == null)
            {
                //this way we can set more chances to have a small obstacle (I think is more interesting) in this demo
                if (Random.Range(0f, 1f) < 0.8f)
                {
                    _obstacle = SingletonMonobehaviour<ObstaclePool>.Instance.GetObstacle(Obstacle.Types.Tree);
                }
                else
                {
                    _obstacle = SingletonMonobehaviour<ObstaclePool>.Instance.GetObstacle(Obstacle.Types.Tower);
                }

                // Pooled objects keep their last pose, so the obstacle is reparented and its local
                // pose is zeroed to sit at this tile's origin.
                _obstacle.Transform.SetParent(transform);
                _obstacle.Transform.localPosition = Vector3.zero;
                _obstacle.Transform.localRotation = Quaternion.identity;
            }
        }

        public void PlayObstacleAnimation()
        {
            // Call only while HasObstacle is true.
            _obstacle.PlayAnimationCustom1();
        }

        public void RemoveObstacle()
        {
            if (_obstacle != null)
            {
                SingletonMonobehaviour<ObstaclePool>.Instance.ReleaseObstacle(_obstacle);
                // Cleared after release so this tile stops referring to an object the pool may
                // hand out elsewhere, and so a later Add can fill it.
                _obstacle = null;
            }
        }

        public void AddStar()
        {
            if (_star == null)
            {
                _star = SingletonMonobehaviour<StarPool>.Instance.GetStar();
                _star.SetParent(transform);
                _star.localPosition = Vector3.zero;
                _star.localRotation = Quaternion.identity;
            }
        }

        public void RemoveStar()
        {
            if (_star != null)
            {
                SingletonMonobehaviour<StarPool>.Instance.ReleaseStar(_star);
                _star = null;
            }
        }

        public void AddTree(float sideOffset, float height, float angle, float scale)
        {
            if (_tree == null)
            {
                _tree = SingletonMonobehaviour<TreePool>.Instance.GetTree();
                _tree.SetParent(transform);
                // The side offset is along local z, across the lanes, and the angle is yaw in
                // degrees. A second call while a tree exists ignores its values.
                _tree.localPosition = new Vector3(0f, height, sideOffset);
                _tree.localRotation = Quaternion.Euler(0f, angle, 0f);
                _tree.localScale = scale * Vector3.one;
            }
        }

        public void RemoveTree()
        {
            if (_tree != null)
            {
                SingletonMonobehaviour<TreePool>.Instance.ReleaseTree(_tree);
                _tree = null;
            }
        }
    }
}
