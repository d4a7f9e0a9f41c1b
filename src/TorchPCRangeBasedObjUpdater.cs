using UnityEngine;
using System.Collections;

/// <summary>
/// On the local PC: keeps only the decoration lights of the level ("bg_lightdeco") near the PC
/// switched on, checked every _updateInterval seconds.
/// </summary>
public class TorchPCRangeBasedObjUpdater : MonoBehaviour
{
	public float _range = 15f;
	public float _updateInterval = 0.5f;

	private Light[] _lights;

	public void StartRangeUpdate()
	{
		GameObject[] lightObjs = GameObject.FindGameObjectsWithTag("bg_lightdeco");
		_lights = new Light[lightObjs.Length];
		for (int i = 0; i < lightObjs.Length; i++)
			_lights[i] = lightObjs[i].GetComponent<Light>();

		StopCoroutine("Process_RangeUpdate");
		StartCoroutine("Process_RangeUpdate");
	}

	IEnumerator Process_RangeUpdate()
	{
		while (true)
		{
			foreach (Light light in _lights)
			{
				if (null == light)
					continue;

				Vector3 diff = light.transform.position - transform.position;
				diff.y = 0f;
				light.enabled = (diff.sqrMagnitude <= _range * _range);
			}

			yield return new WaitForSeconds(_updateInterval);
		}
	}
}
