/*
 * Drops a burst of prefab effects on the ground and damages characters under each drop. Start
 * moves the object to its rotated target offset, snaps its height to the ground and schedules its
 * own destruction. Update then releases one randomly picked prefab every
 * overThisTime/thisManyTimes seconds until thisManyTimes drops are made, cycling the spawn point
 * through a fixed set of offsets. Each drop hits living characters of other teams within
 * hitDetectRadii and shakes the camera.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FallingProjectileUpdater : ProjectileBase
{
	public Vector3 targetOffset;
	public GameObject[] projectilePrefabs;
	public int thisManyTimes;
	public float overThisTime;
	public float hitDetectRadii = 1.0f;
	public float spawnRadii;
	public float xRotMax;
	public float yRotMax;
	public float zRotMax;
	public bool allUseSameRotation;
	public bool detachToWorld;
	public float destroyDelay = 1.5f;
	
	bool allRotationDecided = false;
	
	/// <summary>
	/// Indexed by drop count modulo 5. Drop 0 lands at the centre, 1 forward, 2 left, 3 right and 4
	/// back, then drop 5 is at the centre again. Each offset is scaled by spawnRadii and turned by
	/// the object's rotation.
	/// </summary>
	Vector3[] spawnDirs = new Vector3[5]
	{
		Vector3.zero,
		Vector3.forward,
		Vector3.left,
		Vector3.right,
		Vector3.back,
	};
	
	int randNumber;
	Vector3 currPos;
	float currXRot;
	float currYRot;
	float currZRot;
	

	float timeCounter = 0;
	int effectCounter = 0;
	float trigger;
	
	IsometricCameraController camController;

	void Start()
	{
		camController = Camera.mainCamera.transform.GetComponent<IsometricCameraController>();
		
		// Seconds between drops, for example 2.0 / 5 = 0.4. If thisManyTimes is 0, the float
		// division gives infinity (or NaN when overThisTime is also 0), so no drop ever fires.
		trigger = overThisTime / (float)thisManyTimes;

		//update target pos
		Vector3 targetPos = transform.position + transform.rotation * targetOffset;
		RaycastHit hitInfo;
		// The ray starts 3 units above and reaches 5 units down, so ground up to 2 units below is
		// found. On a miss the target keeps its offset height.
		Vector3 raySrc = transform.position + 3.0f * Vector3.up;
		if ( Physics.Raycast(raySrc, Vector3.down, out hitInfo, 5.0f, TorchCharacterController.bgLayerMask) )
		{
			targetPos.y = hitInfo.point.y;
		}
		transform.position = targetPos;

		StartCoroutine("Process_AutoDestroy");
	}
	
	IEnumerator Process_AutoDestroy()
	{
		// The object lives for the drop window plus destroyDelay. Drops parented to it are
		// destroyed with it.
		yield return new WaitForSeconds(overThisTime+destroyDelay);
		Destroy (transform.gameObject);
	}

	void Update() 
	{
		timeCounter += Time.deltaTime;
		
		// The < condition allows thisManyTimes drops in total.
		if (timeCounter > trigger &&
		    effectCounter < thisManyTimes)
		{
			
			randNumber = UnityEngine.Random.Range(0, projectilePrefabs.Length);
			
			currPos = transform.position
				+ spawnRadii * (transform.rotation * spawnDirs[effectCounter % spawnDirs.Length]);		
			
			// With allUseSameRotation set, the angles are drawn only on the first drop and reused;
			// otherwise every drop draws new ones. Each random part lies in [-max, max].
			if (allUseSameRotation == false ||
			    allRotationDecided == false)
			{
				currXRot = transform.rotation.x + UnityEngine.Random.value * xRotMax * 2.0f - xRotMax;
				currYRot = transform.rotation.y + UnityEngine.Random.value * yRotMax * 2.0f - yRotMax;
				currZRot = transform.rotation.z + UnityEngine.Random.value * zRotMax * 2.0f - zRotMax;
				
				allRotationDecided = true;
			}
			
			
			GameObject panel = Instantiate(projectilePrefabs[randNumber],
			                               currPos,
			                               transform.rotation) as GameObject;		
			
			panel.transform.Rotate(currXRot, 
			                       currYRot,  
			                       currZRot);
			
			
			if (detachToWorld == false)
			{
				panel.transform.parent = transform;
			}

			//check damage to char
			Collider[] colliders = Physics.OverlapSphere(currPos, hitDetectRadii, TorchCharacterController.charLayerMask);
			foreach(Collider collider in colliders)
			{
				//not alive
				TorchCharacterController controller = collider.transform.GetComponent<TorchCharacterController>();
				if (null != controller && controller.GetCharState() != TorchCharacterController.eCharState.e_Dead)
				{
					// A player-character owner scales damage through CalcAttack; any other owner
					// deals the raw _damage.
					int damage = _damage;
					TorchCharacterController ownerController = _Owner.GetComponent<TorchCharacterController>();
					if (null != ownerController && ownerController._isPC)
					{
						TorchPCLocalController pcOwnerController = ownerController as TorchPCLocalController;
						if (null != pcOwnerController)
						{
							damage = pcOwnerController.CalcAttack(_damage);
						}
					}
					//not hit friends
					if (null != ownerController && ownerController.GetTeamID() == controller.GetTeamID())
						continue;
					
					controller.ProcessHit_Local(_Owner, _skillIndex, 0u, 0u, damage, _applyAttr, true, _critical, _skillStartPos, _skillStartRotY);
					// Only the first character hit in the whole burst gets the critical flag.
					_critical = false;
				}
			}
			// The shake lasts trigger minus 0.1 s, with a 0.1 s floor: a trigger of 0.4 gives 0.3,
			// and 0.15 gives 0.1.
			camController.ShakeCamera_iTweenPath("Critical", Mathf.Max (0.1f, trigger - 0.1f));
			// Subtracting keeps the leftover time so the cadence stays even. At most one drop
			// happens per frame, even after a long frame.
			timeCounter -= trigger;
			effectCounter ++;
		}
	}
}
