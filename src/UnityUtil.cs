using UnityEngine;

public static class UnityUtil
{
	/// <summary>
	/// Searches the whole hierarchy under parent, depth first, for a descendant of that name;
	/// null if there is none.
	/// </summary>
	public static Transform FindChild(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
				return child;

			Transform found = FindChild(child, name);
			if (null != found)
				return found;
		}
		return null;
	}

	public static void ShowChildren(Transform parent, bool show)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			parent.GetChild(i).gameObject.SetActiveRecursively(show);
		}
	}
}
