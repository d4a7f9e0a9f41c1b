// Stands in for the (studio-modified) MobileRadialBlur image effect: inert.
using UnityEngine;

public class MobileRadialBlur : MonoBehaviour
{
	public void StartRadialBlur(float duration, Transform target, Vector3 centerOffset, float sampleDist, float strength)
	{
	}
}
