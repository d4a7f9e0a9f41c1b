// Stands in for the RootMotionComputer script and its RootMotionComputationMode: inert, the root motion is
// always zero.
using UnityEngine;

public enum RootMotionComputationMode
{
	XZTranslation
}

public class RootMotionComputer : MonoBehaviour
{
	public Transform pelvis;
	public bool applyMotion;
	public bool isManagedExternally;
	public RootMotionComputationMode computationMode;
	public Vector3 deltaPosition;

	public void Initialize()
	{
	}

	public void ComputeRootMotion()
	{
	}
}
