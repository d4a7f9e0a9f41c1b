/*
 * Places a ground trap around the target that hurts the first enemy to step in. Initialize stores
 * the hit data, positions the trap by _spawnIndex and grounds it, plays its particles and starts
 * detection. After _intialDelay, the coroutine checks every frame for up to _lifeTime. Start
 * schedules removal at _intialDelay + _lifeTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomGroundTrapUpdater : ProjectileBase
{
	public int _spawnIndex = 0;
	public float _affectRadii = 1.6f;
	public float _intialDelay = 1.0f;
	public float _lifeTime = 2.0f;
	
	#region Unity Basic Functions
	void Start()
	{
		Destroy(transform.gameObject, _intialDelay + _lifeTime);
	}
	#endregion	

	void SetSpawnPos()
	{
		// Index 0 sits on the target. Any other index sits 4.5 × _affectRadii away, for example
		// 7.2 units at 1.6, turned from the target's facing by index × 45 degrees, so index 2 is
		// at 90 degrees.
		Vector3 offsetDir = 4.5f * _affectRadii * Vector3.forward;
		Vector3 spawnPos = _target.position;
		if (_spawnIndex != 0)
		{
			spawnPos += _target.rotation * Quaternion.Euler(0, _spawnIndex * 45.0f, 0) * offsetDir;
		}
		transform.position = spawnPos;

		RaycastHit hitInfo;
		if ( Physics.Raycast( spawnPos + 3.0f * Vector3.up, Vector3.down, out hitInfo, 5.0f, TorchCharacterController.bgLayerMask) )
		{
			transform.position = hitInfo.point;
		}
		else
		{
			// With no ground from 3 units above to 2 units below, the trap is removed at once.
			Destroy(transform.gameObject, 0.0f);
		}
	}

	public override void Initialize(int damage, Transform owner, Transform target, uint skillIndex, TorchCharacterController.HitStatusAttr attr, Transform socket, bool critical)
	{
		base.Initialize (damage, owner, target, skillIndex, attr, socket, critical);
		SetSpawnPos();

		//activate particle system
		ParticleSystem[] particles = transform.GetComponentsInChildren<ParticleSystem>();
		foreach( ParticleSystem particle in particles )
		{
			particle.Play();
		}

		StartCoroutine(Process_DetectEnemies());
	}

	IEnumerator Process_DetectEnemies()
	{
		yield return new WaitForSeconds(_intialDelay);
		float accumTime = 0.0f;

		while (accumTime <  _lifeTime)
		{
			Collider[] cols = Physics.OverlapSphere(transform.position, _affectRadii, TorchCharacterController.charLayerMask);
			foreach(Collider hit in cols)
			{
				TorchCharacterController controller = hit.transform.GetComponent<TorchCharacterController>();
				if (null != controller && controller.GetCharState() != TorchCharacterController.eCharState.e_Dead)
				{
					uint targetObjectId = controller.GetObjectId();
					TorchCharacterController ownerController = _Owner.GetComponent<TorchCharacterController>();
					// An owner without a controller never deals damage.
					if (null != ownerController)
					{
						//not hit friends
						if (ownerController.GetTeamID() == controller.GetTeamID())
							continue;

						//hit enemy
						int damage = ownerController.CalcAttack(_damage);
						controller.ProcessHit_Local(_Owner, _skillIndex, 0u, 0u, damage, _applyAttr, true, _critical, _skillStartPos, _skillStartRotY);
						// Detection stops after the first enemy is hit, so each trap hits at most
						// once.
						yield break;
					}
				}			
			}
			yield return null;
			accumTime += Time.deltaTime;
		}
	}
}
