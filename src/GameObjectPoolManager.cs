/*
 * Keeps one GameObjectPool per drop item type and one per race ID, each created on request and
 * cached in a hashtable so later calls and lookups reuse the same pool. A drop item pool is built
 * from a prefab path that the item manager resolves from the item's category and type. A mob pool
 * is built from the race's simulated prefab and warmed by spawning objects and handing them back.
 * The Instance getter finds or creates the component, and Awake also sets the shared instance, so
 * whichever runs first fills it.
 */
using UnityEngine;
using System.Collections;

public class GameObjectPoolManager : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////////
	//instance fields
	Hashtable _pools = new Hashtable();
	/// <summary>
	/// Mob pools keyed by race ID; filled only by CreateMobPool.
	/// </summary>
	Hashtable _preloadedObjectPools = new Hashtable();
	
	/////////////////////////////////////////////////////////////////////////////
	//static property
	private static GameObjectPoolManager _instance = null;
	public static GameObjectPoolManager Instance
	{
		get{
			// Resolves the instance lazily: it searches the scene first, and only if nothing is
			// found it creates a new GameObject with this component, then searches again to pick
			// up that component.
			if( null == _instance )
			{
				_instance = UnityEngine.Object.FindObjectOfType(typeof(GameObjectPoolManager)) as GameObjectPoolManager;
				if( null == _instance ) 
				{
			        GameObject container = new GameObject();
			        container.AddComponent("GameObjectPoolManager");
			        container.name = "GameObjectPoolManager";
				    _instance = UnityEngine.Object.FindObjectOfType(typeof(GameObjectPoolManager)) as GameObjectPoolManager;
				}
			}
			return _instance;
		}
	}
	
	/////////////////////////////////////////////////////////////////////////////
	//MonoBehaviour messages
	void Awake()
	{		
		_instance = this;
	}	

	/////////////////////////////////////////////////////////////////////////////
	//public methods
	public GameObjectPool CreateDropItemPool(TorchItemDef.ItemType id, uint count )
	{
		// On a repeat call for the same item type the cached pool is returned and count is
		// ignored.
		if( false== _pools.ContainsKey(id) )
		{
			TorchItemDef.ItemData itemData = TorchItemManager.Instance.GetItemData(id);
			if( null == itemData )
			{
				TorchLogger.LogError(string.Format("CreateDropItemPool: cannot find item - {0}", id ));
				return null;
			}
			
			// The path depends on the item's category as well as its type, so the item data is
			// looked up first.
			string meshPath = TorchItemManager.Instance.LoadPath_ItemDropPrefab(itemData.category, id);
			if( null == meshPath )
			{
				TorchLogger.Log(string.Format("CreateDropItemPool: cannot find item drop mesh prefab path - {0}", id ));
				return null;
			}			
			
			GameObject meshPrefab = Resources.Load( meshPath ) as GameObject;
			
			GameObjectPool pool = new GameObjectPool(meshPrefab.transform, count, null, true);
			_pools[id] = pool;
			return pool;
		}
		
		return (GameObjectPool)_pools[id];
	}
	
	public GameObjectPool GetItemPool(TorchItemDef.ItemType id)
	{
		if( false== _pools.ContainsKey(id) )
		{
			return null;
		}
		
		return (GameObjectPool)_pools[id];
	}

	/////////////////////////////////////////////////////////////////////////////
	//public methods
	public GameObjectPool CreateMobPool(TorchRaceContext.eRaceID objectType, int initialPoolSize)
	{
		Transform prefab = TorchRaceContext.Instance.GetRacePrefab( objectType ).racePrefab_Simulated;
		GameObjectPool pool = null;
		// An existing mob pool is reused, but the warm-up loop below still runs on every call.
		if( _preloadedObjectPools.ContainsKey( objectType ) ) {
			pool = (GameObjectPool)_preloadedObjectPools[ objectType ];
		}
		else {
			pool = new GameObjectPool(prefab, (uint)initialPoolSize, null, true);
			_preloadedObjectPools.Add( objectType, pool );
		}	
		{					
			// 미리 풀에 몹을 생성해 둔다.
			GameObject obj;
			// Warms the pool: each pass spawns an object at the origin with no rotation and passes
			// it straight to the pool's Destroy, initialPoolSize times in all.
			for(int i = 0; i < initialPoolSize; i++){
				obj = pool.Spawn(Vector3.zero, Quaternion.identity);
				pool.Destroy(obj);	
			}			
		}
		
		return pool;
	}

	public GameObjectPool GetMobPool( TorchRaceContext.eRaceID objectType ) 
	{
		// Returns null for a race that CreateMobPool has not handled yet.
		if( _preloadedObjectPools.ContainsKey( objectType ) ) {			
			return( GameObjectPool )_preloadedObjectPools[ objectType ];
		}
		
		return null;
	}
}
