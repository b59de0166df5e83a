// Stand-in for Simple Waypoint System's SWS.splineMove and SWS.PathManager: moves an object along a waypoint path.
using System.Collections;
using UnityEngine;

namespace SWS
{
    // A path: the waypoints in order.
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];

        public Vector3[] GetPathPoints()
        {
            Vector3[] points = new Vector3[waypoints.Length];
            for (int i = 0; i < waypoints.Length; i++)
                points[i] = waypoints[i].position;
            return points;
        }
    }

    // Moves its object at speed units per second from waypoint to waypoint, facing the way it moves,
    // and stops at the last one.
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public bool onStart = false;
        // True: travel from the current position to the first waypoint; false: start on the first waypoint.
        public bool moveToPath = false;
        public float speed = 5f;
        public int currentPoint;

        private void Start()
        {
            if (onStart)
                StartMove();
        }

        public void StartMove()
        {
            if (pathContainer == null)
            {
                Debug.LogWarning(gameObject.name + " has no path! Please set Path Container.");
                return;
            }
            Stop();
            StartCoroutine(Move(pathContainer.GetPathPoints()));
        }

        public void Stop()
        {
            StopAllCoroutines();
            currentPoint = 0;
        }

        private IEnumerator Move(Vector3[] points)
        {
            if (points.Length == 0)
                yield break;
            if (!moveToPath)
                transform.position = points[0];
            for (currentPoint = 0; currentPoint < points.Length; currentPoint++)
            {
                Vector3 target = points[currentPoint];
                while (transform.position != target)
                {
                    Vector3 dir = target - transform.position;
                    if (dir.sqrMagnitude > 0f)
                        transform.rotation = Quaternion.LookRotation(dir);
                    transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
                    yield return null;
                }
            }
            currentPoint = points.Length - 1;
        }
    }
}
