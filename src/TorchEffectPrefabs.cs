/*
 * Holds the sword elemental effect prefabs in one scene object that survives scene loads. Instance
 * returns the object that last ran Awake, or else searches the scene once and returns null if none
 * exists.
 */
using UnityEngine;

public class TorchEffectPrefabs : MonoBehaviour 
{
	static TorchEffectPrefabs _instance = null;
	public static TorchEffectPrefabs Instance
	{
		get
		{
			if( _instance == null)
			{
				_instance = FindObjectOfType(typeof(TorchEffectPrefabs)) as TorchEffectPrefabs;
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
		// Each Awake overwrites _instance, so the newest copy wins.
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);
	}

	public Transform _swordElemental_Fire;
	public Transform _swordElemental_Ice;
	public Transform _swordElemental_Poison;
}
