// Stands in for Unity's standard-asset MeshCombineUtility: inert, the combined mesh is empty.
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		return new Mesh();
	}
}
