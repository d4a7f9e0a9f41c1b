/*
 * Moves one missile along a keyed path and deals area damage where it lands. SetMissilePath must
 * be called to load the path, set the yaw and start the flight. Process_Missile samples the path
 * each frame for _duration seconds, then shakes the camera and hits nearby living characters of
 * other teams.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissileProjectileUpdater : ProjectileBase
{
	public float _duration = 0.8f;
	public float _camshakeDuration = 0.2f;
	public float _hitDetectRadii = 0.5f;
	List<Vector3> _listPathPoints = new List<Vector3>();

	#region Public Methods
	/// <summary>
	/// Each point's x is a normalized time key from 0 to 1, y is height and z is forward distance.
	/// Only z is scaled by forwardRatio.
	/// </summary>
	public void SetMissilePath(Vector3[] pathPoints, float forwardRatio, float rotYaw)
	{
		_listPathPoints.Clear();
		Vector3 buff;
		foreach(Vector3 point in pathPoints)
		{
			buff = point;
			buff.z *= forwardRatio;
			_listPathPoints.Add(buff);
		}
		transform.Rotate (Vector3.up, rotYaw, Space.World);

		// Stopping first means a second call restarts the flight instead of running two flights at
		// once.
		StopCoroutine ("Process_Missile");
		StartCoroutine("Process_Missile", _duration);
	}
	#endregion

	IEnumerator Process_Missile()
	{
		float accumTime = 0.0f;
		Vector3 lerpPos = Vector3.zero;
		Vector3 initialPos = transform.position;
		while (accumTime < _duration)
		{
			float normalizedTime = accumTime / _duration;
			// The loop finds the segment whose x keys contain the current normalized time. For
			// keys 0, 0.5 and 1 at time 0.25, segment 0 is used with ratio 0.5. If no segment
			// contains the time, lerpPos keeps its last value.
			for (int i=0; i<_listPathPoints.Count-1; i++)
			{
				float startTime = _listPathPoints[i].x;
				float endTime = _listPathPoints[i+1].x;
				float timeDuration = endTime - startTime;
				if (normalizedTime >= startTime && normalizedTime <= endTime)
				{
					float ratio = (normalizedTime - startTime) / timeDuration;
					lerpPos.y = Mathf.Lerp(_listPathPoints[i].y, _listPathPoints[i+1].y,ratio);
					lerpPos.z = Mathf.Lerp(_listPathPoints[i].z, _listPathPoints[i+1].z,ratio);
					break;
				}
			}

			// lerpPos.x stays 0, so the missile moves in its own up-forward plane, turned by its
			// yaw, from where it started.
			transform.position = initialPos + transform.rotation * lerpPos;
			yield return null;
			accumTime += Time.deltaTime;
		}

		IsometricCameraController camController = Camera.main.GetComponent<IsometricCameraController>();
		if (null != camController)
		{
			camController.ShakeCamera_iTweenPath("DarkPagan_Skill2Shake", _camshakeDuration);
		}

		//check damage to char
		Collider[] colliders = Physics.OverlapSphere(transform.position, _hitDetectRadii, TorchCharacterController.charLayerMask);
		foreach(Collider collider in colliders)
		{
			//not myself
			if (collider.transform == _Owner)
			{
				continue;
			}

			//not alive
			TorchCharacterController controller = collider.transform.GetComponent<TorchCharacterController>();
			if (null != controller && controller.GetCharState() != TorchCharacterController.eCharState.e_Dead)
			{
				TorchCharacterController ownerController = _Owner.GetComponent<TorchCharacterController>();
				//not hit friends
				if (null != ownerController && ownerController.GetTeamID() == controller.GetTeamID())
				{
					continue;
				}
				// A null owner controller passes the team check and uses the base damage here.
				int damage = (null != ownerController) ? ownerController.CalcAttack(_damage) : _damage;
				controller.ProcessHit_Local(_Owner, _skillIndex, 0u, 0u, damage, _applyAttr, true, _critical, SkillStartPos, SkillStartRotY);
			}
		}
	}
}
