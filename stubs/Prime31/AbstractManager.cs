// Stands in for Prime31's AbstractManager, the base of its plug-ins' event managers.
using UnityEngine;

namespace Prime31
{
	public class AbstractManager : MonoBehaviour
	{
	}
}
