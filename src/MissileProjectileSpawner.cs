/*
 * Fires volleys of missiles that share one named path. Initialize copies the hit data, then the
 * coroutine spawns _missileCountPerDir waves, each with one missile per yaw angle in _missileDirs.
 * A short random pause precedes each next missile. The spawner destroys itself after the last
 * missile.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MissileProjectileSpawner : ProjectileBase
{
	public Transform _missilePrefab;
	public string _missilePathName = null;
	public float[] _missileDirs = null;
	public int _missileCountPerDir = 3;

	#region Override Methods
	public override void Initialize (int damage, Transform owner, Transform target, uint skillIndex, TorchCharacterController.HitStatusAttr attr, Transform socket, bool critical)
	{
		base.Initialize (damage, owner, target, skillIndex, attr, socket, critical);
		StartCoroutine("Process_SpawnMissiles");
	}
	#endregion

	IEnumerator Process_SpawnMissiles()
	{
		// The path is fetched once and the same array is handed to every missile; each missile
		// copies it into its own list.
		Vector3[] missilePath = iTweenPath.GetPath(_missilePathName);

		for (int j= _missileCountPerDir-1; j>=0; j--)
		{
			for (int i=0; i<_missileDirs.Length; i++)
			{
				// Each wave scales the path's forward reach by (j+1)/count. With a count of 3, the
				// waves use 1.0, 0.667 and 0.333, so the farthest wave launches first.
				float ratio = (float)(j+1) / (float)_missileCountPerDir;
				Transform missile = Instantiate(_missilePrefab, transform.position, transform.rotation) as Transform;
				// A missing instance or a missing MissileProjectileUpdater skips only that
				// missile.
				if (null == missile)
				{
					continue;
				}
				MissileProjectileUpdater missileUpdater = missile.GetComponent<MissileProjectileUpdater>();
				if (null == missileUpdater)
				{
					continue;
				}
				missileUpdater.Initialize(_damage, _Owner, _target, _skillIndex, _applyAttr, null, _critical);
				missileUpdater.SetMissilePath(missilePath, ratio, _missileDirs[i]);
				yield return new WaitForSeconds (UnityEngine.Random.Range (0.01f, 0.08f));
			}
		}

		Destroy(transform.gameObject, 0.0f);
	}
}
