/*
 * Provides one scene-wide, persistent holder for sword elemental prefabs, their scaled-up variants
 * and shared materials. Instance prefers the copy that last ran Awake and falls back to a scene
 * search, returning null when none is found.
 */
using UnityEngine;

public class TorchGlobalPrefabs : MonoBehaviour 
{
	static TorchGlobalPrefabs _instance = null;
	public static TorchGlobalPrefabs Instance
	{
		get
		{
			if( _instance == null)
			{
				_instance = FindObjectOfType(typeof(TorchGlobalPrefabs)) as TorchGlobalPrefabs;
				if (_instance == null) 
				{
					return null;
				}
			}
			return _instance;
		}	
	}
	
	void Awake()
	{
		// A later copy's Awake replaces the stored instance; the earlier copy is still kept alive.
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);
	}

		public Transform _swordElemental_Fire;
	public Transform _swordElemental_Ice;
	public Transform _swordElemental_Poison;

	public Transform _swordElemental_Fire_ScaleUp;
	public Transform _swordElemental_Ice_ScaleUp;
	public Transform _swordElemental_Poison_ScaleUp;

	public Material _xRayMat;
	public Material _deathDissolveMat;
}
