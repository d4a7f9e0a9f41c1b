/*
 * Places a lingering ground patch ahead of its owner that repeatedly chills enemies inside it and
 * reports them to the server. Initialize sets the hit data itself instead of calling the base, and
 * clears target and socket so the base LateUpdate neither chases nor follows. It then picks a
 * spawn point against walls and ground. Only the local player's own patch runs detection, and
 * Start removes the patch after _applyAttr.slowDuration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GroundStickyProjectileUpdater : ProjectileBase
{
	public float _affectRadii = 1.6f;

	#region Unity Basic Functions
	void Start()
	{
		// _applyAttr is read here and in the detection loop, so it must have been set through
		// Initialize.
		Destroy(transform.gameObject, _applyAttr.slowDuration);
	}
	#endregion

	#region Override Methods
	public override void Initialize (int damage, Transform owner, Transform target, uint skillIndex, TorchCharacterController.HitStatusAttr attr, Transform socket, bool critical)
	{
		_damage = damage;			
		_Owner = owner;
		_target = null;
		_Socket = null;
		_skillIndex = skillIndex;			
		if (attr != null)
		{
			_applyAttr = attr;
		}
		_skillStartPos = owner.position;
		_skillStartRotY = owner.rotation.eulerAngles.y;	

		//calc position		
		Vector3 spawnPos = Vector3.zero;		
		RaycastHit hitInfo;
		// A wall or object within 2.5 units ahead stops the patch at the hit point, kept at the
		// owner's height; otherwise the patch goes the full 2.5 units forward.
		if (Physics.Raycast( _Owner.position, _Owner.forward, out hitInfo, 2.5f, TorchCharacterController.bgObjLayerMask | TorchCharacterController.bgVerticalCollisionLayerMask))
		{
			spawnPos = hitInfo.point;
			spawnPos.y = _Owner.position.y;
		}
		else
		{
			spawnPos = _Owner.position + 2.5f * _Owner.forward;						
		}
		// If no ground lies from 3 units above to 2 units below the chosen point, the patch falls
		// back to just in front of the owner's collider.
		if ( !Physics.Raycast( spawnPos + 3.0f * Vector3.up, Vector3.down, out hitInfo, 5.0f, TorchCharacterController.bgLayerMask) )
		{
			spawnPos = _Owner.position + _Owner.collider.bounds.extents.z * _Owner.forward;			
		}
		transform.position = spawnPos;

		//detect for pc
		if (_Owner == ObjectManager.Instance.GetLocalPC())
		{
			// Only the local player's own patch detects, so each hit is reported by a single
			// client.
			StartCoroutine(Process_DetectEnemies());
		}
	}

	IEnumerator Process_DetectEnemies()
	{
		float accumTime = 0.0f;
		List<Network.HitTargetContext > targets = new List<Network.HitTargetContext > ( );
		while (accumTime < _applyAttr.slowDuration)
		{	
			// Each pass rebuilds the target list, so a character is reported again on every pass
			// while it stays inside.
			targets.Clear();
			Collider[] cols = Physics.OverlapSphere(transform.position, _affectRadii, TorchCharacterController.charLayerMask);
			foreach(Collider hit in cols)
			{
				TorchCharacterController controller = hit.transform.GetComponent<TorchCharacterController>();
				if (null != controller && controller.GetCharState() != TorchCharacterController.eCharState.e_Dead)
				{
					uint targetObjectId = controller.GetObjectId();
					TorchCharacterController ownerController = _Owner.GetComponent<TorchCharacterController>();
					if (null != ownerController)
					{
						//not hit friends
						if (ownerController.GetTeamID() == controller.GetTeamID())
							continue;
					}
                    controller.SetElemental_Ice(_applyAttr);

					Network.HitTargetContext targetContext = new Network.HitTargetContext();
					targetContext.target = controller;
					targetContext.critical = false;
					targetContext.attackRotation = 0;
					targets.Add(targetContext);
				}			
			}
			//gather hit info and send it to the server
			Network.Instance.SendHitReq ( _Owner.GetComponent<TorchCharacterController>(), targets.ToArray(), _skillIndex, 0, 0, true);		

			// Passes are spaced 0.9 s apart.
			yield return new WaitForSeconds(0.9f);
			accumTime += Time.deltaTime;
		}
	}
	#endregion
}
