// Stands in for the (studio-modified) MobileBloom image effect: inert.
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
	public void SetActivateBloom(bool activate)
	{
	}
}
