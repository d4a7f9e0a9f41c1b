// Stands in for EZ GUI's EZScreenPlacement: placing on screen is inert.
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
	public void PositionOnScreen()
	{
	}

	public void PositionOnScreenRecursively()
	{
	}
}
