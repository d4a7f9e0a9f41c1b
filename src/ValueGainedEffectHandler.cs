/*
 * Flies a gain effect from its world spot to a UI element and then notifies the time-attack
 * context. Awake hides the trail on low quality. SetUITarget starts a coroutine that waits delay
 * seconds and then eases the effect toward the UI element over duration seconds before destroying
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ValueGainedEffectHandler : MonoBehaviour
{
	#region Public Variables
	public Transform _trailRoot;
	#endregion

	void Awake()
	{
		if (null != _trailRoot)
		{
			if (TorchQualitySetting.Instance.IsHighQuality() == false)
			{
				_trailRoot.gameObject.SetActiveRecursively(false);
			}
		}
	}

	#region Public Methods
	public void SetUITarget(Transform uiCtrl, float duration, float delay)
	{
		StartCoroutine (UpdateTrail (uiCtrl, duration, delay));
	}
	#endregion

	IEnumerator UpdateTrail(Transform targetCtrl, float duration, float delay)
	{
		yield return new WaitForSeconds (delay);

		float accumTime = 0.0f;
		float lookAtDist = 0.0f;
		Vector3 screenPos = Vector3.zero;
		Vector3 targetPos = Vector3.zero;
		Vector3 currPos = Vector3.zero;
		Vector3 intialPos = transform.position;
		// The aim point lies this far along the main camera's ray. Without the controller it stays
		// 0, which is the ray's origin.
		IsometricCameraController camController = Camera.mainCamera.GetComponent<IsometricCameraController>();
		if (null != camController)
		{
			lookAtDist = camController.distance;
		}
		while (accumTime <= duration)
		{
			// The target is recomputed every frame, so the effect follows a moving UI element or
			// camera. The UI camera projects the element to the screen, and the main camera casts
			// that screen point back into the world.
			screenPos = UIManager.instance.uiCameras[0].camera.WorldToScreenPoint(targetCtrl.position);
			Ray ray = Camera.mainCamera.ScreenPointToRay(screenPos);
			targetPos = ray.GetPoint(lookAtDist);

			float ratio = Mathf.Min(1.0f, accumTime/duration);
			// easeInCubic starts slowly and speeds up, so the effect accelerates into the UI
			// element.
			currPos.x = TorchEaseFunctions.easeInCubic(intialPos.x, targetPos.x, ratio);
			currPos.y = TorchEaseFunctions.easeInCubic(intialPos.y, targetPos.y, ratio);
			currPos.z = TorchEaseFunctions.easeInCubic(intialPos.z, targetPos.z, ratio);
			transform.position = currPos;

			yield return null;
			accumTime += Time.deltaTime;
		}

		// The context is notified only after the flight ends, just before the effect is destroyed.
		TimeAttackContext.Instance.OnFinishTimeGainEffect();
		Destroy(transform.gameObject, 0.0f);
	}
}
