/*
 * Flies a projectile straight forward for LifeTime seconds and applies a hit through a child
 * TriggerDetector's collision event. Start subscribes HandleCollision and launches FireProjectile.
 * The coroutine moves the projectile, opens hit detection after _initialDelay and destroys the
 * projectile when time runs out. HandleCollision filters the owner, early contacts, repeats, other
 * layers, dead characters and teammates. Unless bRepeatHitDetect is set, it ends the projectile on
 * its first hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProjectileUpdater : ProjectileBase
{
	#region Public Variables
	public float LifeTime = 2.0f;
	public float Speed = 5.0f;
	public float _initialDelay = 0.0f;
	public ParticleSystem[] Trails;

	public bool bRepeatHitDetect;
	public Light hitLight;
	public float hitLightDuration = 0.2f;
	#endregion

	#region Private Variables
	private TriggerDetector triggerDetector;
	private bool bHitDetected;
	private bool _startHitDetect;
	public bool _intialAccel;
	#endregion

	#region Unity Basic Functions
	void Start() 
	{
		triggerDetector = transform.GetComponentInChildren<TriggerDetector>();
		if (null == triggerDetector)
		{
			DebugConsole.LogWarning("can`t detect projectile collision. attach TriggerDetector script in one of children");
		}
		else
		{
			// Without a TriggerDetector child, the projectile still flies but never hits anything.
			triggerDetector.EvtCollisionTrigger += HandleCollision;
		}

		if (null != hitLight)
		{
			hitLight.enabled = false;
		}
		StartCoroutine("FireProjectile");
	}
	#endregion

	#region Private Methods
	IEnumerator FireProjectile()
	{
		// Trails must be assigned, even as an empty array, because its Length is read here and on
		// hit.
		if (Trails.Length > 0)
		{			
			for (int i=0; i<Trails.Length; i++)
			{
				Trails[i].Play();
			}
		}

		bHitDetected = false;
		
		float moveDuration = LifeTime;
		float accumTime = 0.0f;
		Vector3 originalPos = transform.position;
		// The eased mode heads for the point Speed × LifeTime ahead, for example 5 × 2 = 10 units.
		Vector3 targetPos = originalPos + Speed * moveDuration * transform.forward;
		Vector3 currPos = originalPos;
		while (accumTime < moveDuration)
		{
			// The check comes after the first yield, so even a zero _initialDelay opens detection
			// only from the first frame onward.
			yield return null;
			accumTime += Time.deltaTime;
			
			//initial delay handling ==================================
			//prevent collision detect with myself
			if (accumTime > _initialDelay)
			{
				_startHitDetect = true;
			}
			
			//update projectile pos
			if (_intialAccel)
			{
				float ratio = accumTime / moveDuration;
				// The projectile decelerates toward targetPos under easeOutCubic. On the last
				// frame, ratio can slightly exceed 1.
				currPos.x = TorchEaseFunctions.easeOutCubic(originalPos.x, targetPos.x, ratio);
				currPos.y = TorchEaseFunctions.easeOutCubic(originalPos.y, targetPos.y, ratio);
				currPos.z = TorchEaseFunctions.easeOutCubic(originalPos.z, targetPos.z, ratio);
				transform.position = currPos;
			}
			else
			{
				// Without easing, it moves at a constant speed along its current forward, which
				// the base chase may be turning.
				transform.position += Speed * Time.deltaTime * transform.forward;
			}
		}
		
		Destroy (transform.gameObject);
	}
	
	private void HandleCollision(Collider other)
	{
		if ((null == _Owner) ||
		    (other.gameObject.transform == _Owner))
		{
			return;
		}

		//prevent collision detect with myself
		if (!_startHitDetect)
			return;

		//repeated hit detect expire
		if (!bRepeatHitDetect && bHitDetected)
			return;
		
		if (other.gameObject.layer == TorchCharacterController.charMobLayer 
		    || other.gameObject.layer == TorchCharacterController.charPCLayer 
		    || other.gameObject.layer == TorchCharacterController.charInteractiveObjLayer)
		{
			TorchCharacterController controller = other.transform.GetComponent<TorchCharacterController>();
			if (null != controller && controller.GetCharState() != TorchCharacterController.eCharState.e_Dead)
			{
				//not hit friends
				TorchCharacterController ownerController = _Owner.GetComponent<TorchCharacterController>();
				if (null != ownerController && ownerController.GetTeamID() == controller.GetTeamID())
					return;
				
				// A null owner controller passes the team check and uses the base damage here.
				int damage = (null != ownerController) ? ownerController.CalcAttack(_damage) : _damage;
				controller.ProcessHit_Local(_Owner, _skillIndex, 0u, 0u, damage, _applyAttr, true, _critical, SkillStartPos, SkillStartRotY);
				// Only the first character hit receives the critical flag.
				_critical = false;

				// With bRepeatHitDetect set, the projectile keeps flying and may hit on every
				// trigger event, including the same character again.
				bHitDetected = true;
				if (!bRepeatHitDetect)
				{
					//stop trail
					if (Trails.Length > 0)
					{
						for (int i=0; i<Trails.Length; i++)
						{
							Trails[i].Stop ();
							Trails[i].Clear ();
						}
					}
					// Stopping coroutines before Destroy keeps FireProjectile from moving the
					// projectile during the rest of the frame.
					StopAllCoroutines ();

					Destroy (transform.gameObject);				
				}
			}
		}
	}
	
	IEnumerator Process_HitLight()
	{
		if (null == hitLight)
			yield break;
		
		hitLight.enabled = true;
		yield return new WaitForSeconds(hitLightDuration);
		hitLight.enabled = false;
	}
	#endregion
}
