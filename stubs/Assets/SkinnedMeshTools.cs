// Stands in for the SkinnedMeshTools script: inert, the rebound part is an empty object under the given parent.
using UnityEngine;

public class SkinnedMeshTools
{
	public static GameObject ProcessBonedObject(SkinnedMeshRenderer thisRenderer, Transform parent, Transform rootBone)
	{
		GameObject go = new GameObject(thisRenderer.gameObject.name);
		go.transform.parent = parent;
		return go;
	}
}
