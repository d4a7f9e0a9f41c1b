// Stands in for the A* Pathfinding Project's Seeker, Path and OnPathDelegate: StartPath calls back at once
// with the straight path from start to end.
using UnityEngine;
using Pathfinding;

namespace Pathfinding
{
	public class Path
	{
		public bool error;
		public Vector3[] vectorPath;
	}

	public delegate void OnPathDelegate(Path p);
}

public class Seeker : MonoBehaviour
{
	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
	{
		Path p = new Path();
		p.vectorPath = new Vector3[] { start, end };
		callback(p);
		return p;
	}
}
