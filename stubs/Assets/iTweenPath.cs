// Stands in for iTween's iTweenPath: no paths are drawn, so every named path is empty (never null).
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public static Vector3[] GetPath(string requestedName)
	{
		return new Vector3[0];
	}
}
