/*
 * Renders a given object once into a private 32x32 off-screen texture, through a camera placed 10
 * units above the object and looking down at it; the camera stays inactive except around that
 * explicit render.
 */
using UnityEngine;

public class AssetGPUPreLoader : MonoBehaviour {
	public Camera _preRenderCamera;
	private RenderTexture _rt;

	void Awake () {
		_rt = new RenderTexture(32, 32, 24);
		_rt.Create();
		
		_preRenderCamera.targetTexture = _rt;
		
		// Kept off so the camera draws only when Process_SnapShotObject enables it for a Render
		// call.
		_preRenderCamera.gameObject.active = false;
	}
	
	public void PreLoadObject(GameObject obj) {
		Process_SnapShotObject(obj);
	}

	void Process_SnapShotObject(GameObject obj) {
		
		_preRenderCamera.gameObject.active = true;
		
		Vector3 pos = obj.transform.position;
		pos += new Vector3(0, 10, 0);
		_preRenderCamera.transform.position = pos;
		_preRenderCamera.transform.LookAt(obj.transform.position);
		
		_preRenderCamera.Render();
		
		RenderTexture.active = _rt;
		
		_preRenderCamera.targetTexture = null;
		RenderTexture.active = null;

		_preRenderCamera.gameObject.active = false;
	}
}
