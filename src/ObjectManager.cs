/*
 * Keeps one table from object ids to the scene Transforms of the local player, simulated players,
 * mobs and reused background objects, and creates and removes those objects through it. Spawn
 * calls pick an id, taking the next local id when offline or when given 0. They then build the
 * object from a mob pool, a hidden background object or a race prefab, set up its character
 * controller and register it. The spawn paths raise _maxObjectId past the id they used so later
 * local ids don't collide. DestroyObject and DestroyAllObjects take entries out and hand each
 * Transform to destroyObject, which returns it to its mob pool if the pool accepts it and destroys
 * it otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using obritia.Game;

public class ObjectManager : MonoBehaviour
{
	/// <summary>
	/// Set by SpawnLocalPC and cleared by DestroyLocalPC; DestroyAllObjects compares entries
	/// against it to decide which one to keep.
	/// </summary>
	private Transform _localPC = null;
	/// <summary>
	/// Kept beside the table key so IsLocalPC and DestroyAllObjects can find the local entry;
	/// ReplaceLocalPCObjectId updates both together.
	/// </summary>
	private uint _localPCObjectId = 0; // serverside objectId

	/// <summary>
	/// Keys are uint object ids and values are Transforms, which every reader casts back.
	/// Hashtable.Add throws when an id is already present, so a spawn with a taken id fails at
	/// registration.
	/// </summary>
	private Hashtable _objectTable = new Hashtable();

	/// <summary>
	/// Next locally issued id. It starts at 1 so that 0 stays the value the spawn methods replace;
	/// after registering id 7 it is at least 8.
	/// </summary>
	private uint _maxObjectId = 1;
	/// <summary>
	/// Counts registered objects that carry a TorchMobAIController; it is raised in SpawnObject and
	/// lowered in destroyObject.
	/// </summary>
	private int _mobCount = 0;

	/// <summary>
	/// Inactive background objects waiting to be matched by ShowBgObject; entries Unity has already
	/// destroyed compare equal to null and are skipped there.
	/// </summary>
	List<GameObject> _bgObjects = new List<GameObject>();

	// PC Method ================================================================================================
	public bool DestroyLocalPC()
	{
		// Removes the table entry through DestroyObject, which also pools or destroys the
		// GameObject, then clears the reference; returns false when there is no local player, and
		// _localPCObjectId is left as it was.
		if( null != _localPC )
		{
			TorchPCLocalController localController = _localPC.GetComponent<TorchPCLocalController>();

			// delete local PC from Object table
			DestroyObject( localController.GetObjectId() );

			_localPC = null;
			return true;
		}

		return false;
	}

	public Transform GetLocalPC()
	{
		return _localPC;
	}

	public bool IsLocalPC( uint objectId )
	{
		return (_localPCObjectId == objectId);
	}

	public Transform SpawnSimulatedPC( obritia.Game.CharacterTotalInfo info)
	{
		uint race = info.simpleInfo.objectType;
		uint objectId = info.instanceInfo.objectId;
		Vector3 pos = Network.ToVector(info.instanceInfo.move.curPos);
		float rot_y = info.instanceInfo.move.rot_y;
		string name = info.simpleInfo.name;
		int level = (int)info.simpleInfo.level;
		uint hp = info.instanceInfo.curHp;
		uint mp = info.instanceInfo.curMp;

		// Offline or without a server id, no simulated player is created; unlike SpawnLocalPC, no
		// local id is substituted.
		if( Network.Instance._offlineMode || objectId == 0 ) return null;

		Transform sim = ( Instantiate(TorchRaceContext.Instance.GetRacePrefab(race).racePrefab_Simulated, pos, Quaternion.Euler(0, rot_y, 0) ) as Transform );
		TorchPCSimulatedController simCon = sim.GetComponent<TorchPCSimulatedController>();

		if( simCon )
		{
			simCon._info = info;

			// When the character reports its own destruction, OnNotifySimPCDestroy removes it from
			// the table by id.
			simCon.EvtCharDestroy += new TorchCharacterController.OnCharDestroyed( OnNotifySimPCDestroy );

			simCon.SetObjectType( (TorchRaceContext.eRaceID)race );
			simCon.SetObjectId( objectId );
			simCon.SetTeamID( TorchCharacterController.TeamID.e_NoTeam );

			simCon._OwnerNetId = name;
			simCon._level = level;

			simCon.InitStatus( hp, mp );

			// For example, server id 40 with _maxObjectId at 5 raises it to 41, so a later offline
			// spawn can't reuse 40.
			_maxObjectId = Math.Max( _maxObjectId, objectId + 1 );
			_objectTable.Add( objectId, sim );

			return sim;
		}

		

		return null;
	}

	public Transform SpawnLocalPC( uint objectType, uint objectId, Vector3 pos, Quaternion rotation )
	{
		// Offline or with id 0 the next local id is used, e.g. _maxObjectId 12 gives id 12 and
		// leaves 13.
		if( Network.Instance._offlineMode || objectId == 0) objectId = _maxObjectId++;

		TorchRaceContext.RacePrefab racePrefab = TorchRaceContext.Instance.GetRacePrefab(objectType);
		if( null == racePrefab)
		{
			TorchLogger.LogError( "[ERROR] SpawnLocalPC: cannot find pc object prefab - " + objectType );
			return null;
		}
		if( null == racePrefab.racePrefab_Local )
		{
			TorchLogger.LogError( "[ERROR] SpawnLocalPC: cannot find pc object prefab local - " + objectType );
			return null;
		}
		_localPC = ( Instantiate(racePrefab.racePrefab_Local, pos, rotation ) as Transform );
		_localPCObjectId = objectId;


		TorchPCLocalController localController = _localPC.GetComponent<TorchPCLocalController>();
		if( localController )
		{
			localController.SetPositionForcely( pos );
			
			localController.SetObjectType((TorchRaceContext.eRaceID)objectType);
			localController.SetObjectId( objectId );
			localController.SetTeamID( TorchCharacterController.TeamID.e_NoTeam );

			// Starts with hp and mp at 0, whereas simulated players take the server's current
			// values.
			localController.InitStatus( 0, 0 );

			_maxObjectId = System.Math.Max( _maxObjectId, objectId + 1);
			_objectTable.Add( objectId, _localPC );

			return _localPC;
		}

		return null;
	}
	// ================================================================================================

	//==============================================================================
	// Public Method

	public Transform SpawnObject( uint objectType, uint objectId, Vector3 position, float rot_y )
	{
		// Status starts at hp 0 and mp 0.
		return SpawnObject( objectType, objectId, position, rot_y, 0, 0 );
	}

	public Transform SpawnObject( uint objectType, uint objectId, Vector3 position, float rot_y, uint hp, uint mp)
	{
		if( Network.Instance._offlineMode || objectId == 0) objectId = _maxObjectId++;

		// A hidden background object of the same type standing at this spot is reused first.
		// ShowBgObject already registers it in the table, so only the id bound and the destroy
		// handler are added here.
		GameObject bgObj = ShowBgObject( (TorchRaceContext.eRaceID)objectType, objectId, position);
		if( null != bgObj )
		{
			_maxObjectId = System.Math.Max( _maxObjectId, objectId + 1 );

			TorchCharacterController charCon = bgObj.GetComponent<TorchCharacterController>();
			if( null != charCon )
			{
				charCon.EvtCharDestroy += new TorchCharacterController.OnCharDestroyed(TorchAIManager_Single.Instance.OnNotifyMobCharDestroy);
			}
			return bgObj.transform;
		}

		Quaternion rot = Quaternion.Euler( 0, rot_y, 0 );

		Transform newMob = null;
		bool bIsReuse = false;
		// AI Race
		{
			// A pooled instance is preferred; a fresh prefab instance is made only when the pool
			// is missing or has none available.
			GameObjectPool pool = GameObjectPoolManager.Instance.GetMobPool( (TorchRaceContext.eRaceID)objectType );
			if( pool != null && pool.numAvailable > 0 )
			{
				newMob = pool.Spawn(position, rot).transform;
				bIsReuse = true;
			}
			else
			{
				TorchRaceContext.RacePrefab racePrefab = TorchRaceContext.Instance.GetRacePrefab(objectType);
				if( racePrefab == null )
				{
					TorchLogger.LogError( string.Format( "[Error] SpawnObject: cannot find race prefab - {0}", (TorchRaceContext.eRaceID)objectType));
					return null;
				}

				newMob = ( Instantiate(racePrefab.racePrefab_Simulated, position, rot ) as Transform );
			}
		}

		TorchCharacterController charController = newMob.GetComponent<TorchCharacterController>();
		if( null != charController)
		{
			charController.SetOnDestroy( new TorchCharacterController.OnCharDestroyed( TorchAIManager_Single.Instance.OnNotifyMobCharDestroy ) );
			
			charController.SetObjectType((TorchRaceContext.eRaceID)objectType);
			// Recycle runs only on instances taken from the pool, and before InitStatus sets the
			// new hp and mp.
			if(bIsReuse) charController.Recycle();
			charController.InitStatus( hp, mp );

			charController.SetObjectId( objectId );
			_maxObjectId = System.Math.Max( _maxObjectId, objectId + 1);

			// Objects without a TorchCharacterController skip this block and are returned without
			// an id or table entry.
			_objectTable.Add( objectId, newMob );

			// AI check
			TorchMobAIController mobControl = newMob.GetComponent<TorchMobAIController>();
			// Only objects with a mob AI controller count toward GetMobCount.
			if( null != mobControl)
			{
				_mobCount++;
			}
		}

		return newMob;
	}

	/// <summary>
	/// Local-only spawn: it always takes the next local id and starts at hp 0 and mp 0.
	/// </summary>
	public Transform SpawnObject( uint objectType, Vector3 position, Quaternion rot)
	{
		Transform newMob = null;
		bool bIsReuse = false;
		// AI Race
		{
			GameObjectPool pool = GameObjectPoolManager.Instance.GetMobPool( (TorchRaceContext.eRaceID)objectType );
			if( pool != null && pool.numAvailable > 0 )
			{
				newMob = pool.Spawn(position, rot).transform;
				bIsReuse = true;
			}
			else
			{
				newMob = ( Instantiate(TorchRaceContext.Instance.GetRacePrefab(objectType).racePrefab_Simulated, position, rot ) as Transform );
			}
		}

		TorchCharacterController charController = newMob.GetComponent<TorchCharacterController>();
		if( null != charController)
		{
			charController.SetOnDestroy( new TorchCharacterController.OnCharDestroyed( TorchAIManager_Single.Instance.OnNotifyMobCharDestroy ) );

			charController.SetObjectType((TorchRaceContext.eRaceID)objectType);
			if(bIsReuse) charController.Recycle();
			charController.InitStatus( 0, 0 );

			// The id comes from the counter and is read back from the controller to form the table
			// key.
			charController.SetObjectId( _maxObjectId++ );
			_objectTable.Add( charController.GetObjectId(), newMob );

			// AI check
			TorchMobAIController mobControl = newMob.GetComponent<TorchMobAIController>();
			if( null != mobControl)
			{
				_mobCount++;
			}
		}

		return newMob;
	}

	// only from Server!
	public bool DestroyObject( uint objectId )
	{
		// The entry is removed before destruction starts, and an unknown id returns false while
		// leaving the scene untouched.
		Transform charToDelete = null;
		if( _objectTable.ContainsKey( objectId ) )
		{
			charToDelete = (Transform)_objectTable[objectId];
			_objectTable.Remove( objectId );
		}
		else
		{
			return false;
		}

		destroyObject(charToDelete);
		return true;
	}

	private void destroyObject(Transform charToDelete)
	{
		if(null == charToDelete) return;

		// Stays true unless the mob pool takes the object back, in which case it must not be
		// destroyed.
		bool destroyOld = true;

		// AI Object
		TorchCharacterController charController = charToDelete.GetComponent<TorchCharacterController>();
		if( null != charController )
		{
			// OnPreDestroy runs for pooled and destroyed objects alike, before the pool sees the
			// object.
			charController.OnPreDestroy();

			if( null != GameObjectPoolManager.Instance )
			{
				GameObjectPool pool = GameObjectPoolManager.Instance.GetMobPool( charController.GetObjectType() );
				if( pool != null )
				{
					if( pool.Destroy( charToDelete.gameObject ) )
					{
						destroyOld = false;
					}
				}
			}

			//=============================================
			TorchMobAIController mobController = charToDelete.GetComponent<TorchMobAIController>();
			// Mirrors the increment in SpawnObject, which counts the same component.
			if( null != mobController )
			{
				_mobCount--;
			}
			//=============================================
		}



		if( destroyOld )
		{
			Destroy ( charToDelete.gameObject );
		}
	}

	/// <summary>
	/// destroyObject never touches the table, so iterating it here while objects are destroyed is
	/// undisturbed; the table is emptied afterwards in one step.
	/// </summary>
	public void DestroyAllObjects( bool exceptLocalPC)
	{
		foreach (DictionaryEntry de in _objectTable) 
		{
			// 1. Destroy Object
			Transform obj = (Transform)de.Value;

			// if exception
			if(exceptLocalPC && obj == _localPC)
			{
			}
			else
			{
				destroyObject(obj);
			}
		}

		// The local PC entry is added back only when it was kept and exists.
		_objectTable.Clear();

		// add _localPC
		if( exceptLocalPC && null != _localPC )
			_objectTable.Add( _localPCObjectId, _localPC );
	}
	//==============================================================================

	// Singleton 패턴 구현
	//==============================================================================
	// Singleton instance.
	static ObjectManager _instance = null;
	
	// Singleton accessor.
	public static ObjectManager Instance
	{
		get
		{
			if (_instance == null)
			{
				// An existing component in the scene is used first; only if none exists is a new
				// GameObject created to hold one.
				_instance = FindObjectOfType(typeof(ObjectManager)) as ObjectManager;
				
				if (_instance == null) 
				{
					// If it is still null, create a new instance
					GameObject obj = new GameObject();
					// Adding the component runs its Awake, which sets _instance; the search below
					// then finds the same component.
					obj.AddComponent("ObjectManager");
					obj.name = "ObjectManager";
					_instance = FindObjectOfType(typeof(ObjectManager)) as ObjectManager;
				}	
			}
			
			return _instance;
		}
	}
	
	// If no other MonoBehaviour request the instance in an awake function
	// executing before this one, no need to search the object.
	void Awake()
	{
		// Whichever instance awakes last becomes the singleton; both the GameObject and the
		// component survive scene loads, so the table outlives level changes.
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);

	}

	//==============================================================================

	public uint GetLocalPCObjectId()
	{
		return _localPCObjectId;
	}

	/// <summary>
	/// Returns the live table itself, so callers that add or remove entries bypass _maxObjectId and
	/// _mobCount.
	/// </summary>
	public Hashtable GetObjectTable()
	{
		return _objectTable;
	}

	public int GetMobCount()
	{
		return _mobCount;
	}

	/// <summary>
	/// Unknown ids log a warning and give null.
	/// </summary>
	public Transform FindObject( uint objectId )
	{
		if( _objectTable.ContainsKey( objectId ) )
		{
			return (Transform)_objectTable[objectId];
		}
		else
		{	
			DebugConsole.LogWarning( "Can`t Find Object id:" + objectId );
			return null;
		}
	}

	public void BroadcastToAllMob(string func)
	{
		// SendMessage reaches only table objects that have a TorchMobAIController; the loop reads
		// the singleton's table rather than this instance's field.
		foreach (DictionaryEntry de in Instance.GetObjectTable()) 
		{
			Transform obj = (Transform)de.Value;
			
			TorchMobAIController mobScript = (TorchMobAIController)obj.GetComponent<TorchMobAIController>();
			if(null != mobScript)
			{
				obj.SendMessage( func );
			}
		}
	}

	/// <summary>
	/// Re-keys the local player, e.g. from a local id to the server's. The new key is added before
	/// the old one is removed, so if newId is already taken, Hashtable.Add throws before anything
	/// changes. _maxObjectId then rises past newId.
	/// </summary>
	public void ReplaceLocalPCObjectId( uint prevId, uint newId)
	{
		if( prevId == newId ) return;

		_objectTable.Add( newId, _localPC );
		_objectTable.Remove( prevId );


		TorchPCLocalController localController = _localPC.GetComponent<TorchPCLocalController>();
		localController.SetObjectId( newId );
		_localPCObjectId = newId;
		_maxObjectId = System.Math.Max(_localPCObjectId + 1, _maxObjectId);
	}

	/// <summary>
	/// Handler for EvtCharDestroy subscribed in SpawnSimulatedPC; it reads the id from the
	/// controller and removes the object through the singleton.
	/// </summary>
	public void OnNotifySimPCDestroy( Transform sim )
	{
		TorchPCSimulatedController simCon = sim.GetComponent<TorchPCSimulatedController>();
		if( null != simCon)
		{
			ObjectManager.Instance.DestroyObject(simCon.GetObjectId());
		}
	}

	// background object
	public void ClearBgObjects()
	{
		// Only forgets the hidden objects; they are not destroyed here.
		_bgObjects.Clear();
	}

	public void HideBgObject( GameObject obj )
	{
		// Deactivates the whole hierarchy and queues the object for reuse by ShowBgObject.
		obj.SetActiveRecursively( false );
		_bgObjects.Add( obj );
	}

	public GameObject ShowBgObject( TorchRaceContext.eRaceID objectType, uint objectId, Vector3 pos )
	{
		// Takes the first queued object of the same type whose horizontal distance to pos is under
		// 0.1 units (squared 0.01), ignoring height. For example, offsets of 0.05 and 0.05 give
		// 0.005 and match.
		foreach( GameObject obj in _bgObjects)
		{
			if( null == obj)
			{
				continue;
			}
			TorchCharacterController charCon = obj.GetComponent<TorchCharacterController>();
			if( null == charCon )
			{
				continue;
			}

			if( charCon.GetObjectType() == objectType )
			{
				Vector3 diff = (obj.transform.position - pos);
				diff.y = 0;
				if( diff.sqrMagnitude < 0.01f)
				{
					// Removing during the foreach is only possible because the method returns
					// right after.
					_bgObjects.Remove( obj );
					obj.SetActiveRecursively( true );

					charCon.SetObjectId( objectId );
					// Registered here, so callers must not add this object to the table again.
					_objectTable.Add( objectId, obj.transform );

					return obj;
				}
			}
		}

		return null;
	}
}
