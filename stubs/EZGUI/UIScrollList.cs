// Stands in for EZ GUI's UIScrollList and UIListItemContainer: a list's items are the item containers under
// it; ClearList(true) destroys them, ClearList(false) takes them out of the list. Scrolling is inert.
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public void ClearList(bool destroy)
	{
		foreach (UIListItemContainer item in GetComponentsInChildren<UIListItemContainer>())
		{
			if (destroy)
			{
				Destroy(item.gameObject);
			}
			else
			{
				item.transform.parent = null;
			}
		}
	}

	public void RepositionItems()
	{
	}

	public void ScrollListTo(float pos)
	{
	}
}

public class UIListItemContainer : MonoBehaviour
{
	public object Data { get; set; }

	public void ScanChildren()
	{
	}

	public void Unclip()
	{
	}
}
