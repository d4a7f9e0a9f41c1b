/*
 * Builds a fan-shaped wall of projectiles in front of the owner. The coroutine places one piece
 * 1.5 units ahead, then _perDirSpawnCount rounds of three pieces along yaw 0, +40 and -40 degrees,
 * pausing _perSpawnDelay between rounds. Every piece gets this generator's hit data, and the
 * generator destroys itself at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProjectileWallGenerator : ProjectileBase
{
	public Transform _singleProjectilePrefab;	
	public float _perSpawnDelay = 0.3f;
	public float _perSpawnDist = 1.2f;
	public int _perDirSpawnCount = 10;

	#region Unity Basic Functions
	void Start()
	{
		// _Owner is used at once by the coroutine, so Initialize must run before Start.
		StartCoroutine("Process_SpawnWall");
	}
	#endregion

	IEnumerator Process_SpawnWall()
	{
		//spawn initial wall
		Quaternion spawnDir = _Owner.rotation;
		Vector3 spawnPos = _Owner.position + _Owner.rotation * (1.5f * Vector3.forward);
		Transform wallComp = Instantiate(_singleProjectilePrefab, spawnPos, spawnDir) as Transform;
		if (null != wallComp)
		{
			// The prefab must carry a ProjectileBase component.
			wallComp.GetComponent<ProjectileBase>().Initialize(_damage, _Owner, _target, _skillIndex, _applyAttr, _Socket, _critical);
		}

		//spawn other walls
		float[] spawnEulerAngles = new float[3] {0.0f, 40.0f, -40.0f};
		for (int i=1; i<= _perDirSpawnCount; i++)
		{
			for (int j=0; j<3; j++)
			{
				Quaternion subSpawnDir = Quaternion.Euler(0, spawnEulerAngles[j], 0) * (spawnDir);
				// Round i places each piece _perSpawnDist × i from the first piece along its
				// direction; for example, i = 2 at 1.2 gives 2.4 units. With the defaults, 1 + 3 ×
				// 10 = 31 pieces are made.
				wallComp = Instantiate(_singleProjectilePrefab, spawnPos + subSpawnDir * (_perSpawnDist * i * Vector3.forward), subSpawnDir) as Transform;
				if (null != wallComp)
				{
					wallComp.GetComponent<ProjectileBase>().Initialize(_damage, _Owner, _target, _skillIndex, _applyAttr, _Socket, _critical);
				}
			}
			yield return new WaitForSeconds(_perSpawnDelay);
		}

		Destroy(transform.gameObject, 0.0f);
	}
}
