/*
 * Dresses a character model with equipment meshes and weapons loaded from Resources.
 * LoadCustomizingPart rebinds the skinned meshes of a loaded part onto this character's bones and
 * keeps one part object per item category, replacing the previous one. LoadWeapon instantiates a
 * weapon and attaches it to the controller's left or right socket depending on the race. Part
 * names can also be read from stored preferences keyed by class and slot. Everything relies on the
 * TorchCharacterController fetched in Awake.
 */
using UnityEngine;

public class TorchCharacterCustomizer : MonoBehaviour 
{
	/// <summary>
	/// Bone root that SkinnedMeshTools.ProcessBonedObject binds part meshes to.
	/// </summary>
	public Transform 	_rootBone;
	
	private TorchCharacterController _charController;
	
	
	public string _defaultPart_Hair		= "starting";
	public string _defaultPart_Body		= "starting";
	public string _defaultPart_Gloves	= "starting";
	public string _defaultPart_Boots	= "starting";

	public string _defaultWeapon = "Bow03";


	/// <summary>
	/// Holds CustomizingData entries, at most one per item category, each pointing at the current
	/// part object.
	/// </summary>
	private System.Collections.ArrayList _customizingParts = new System.Collections.ArrayList();
	
	public class CustomizingData
	{
		public TorchItemDef.ItemCategory	partType;
		public GameObject					partObj;
	}

	void Awake()
	{
		_charController = transform.GetComponent<TorchCharacterController>();
	}
	
	/// <summary>
	/// For an Assassin with category Body the key is "Assassin_Body"; other races use only "_" plus
	/// the category name. defaultName is returned when the key is absent.
	/// </summary>
	private string LoadPartsName( TorchItemDef.ItemCategory partID, string defaultName )
	{
		string partsName = defaultName;

		string param = "_" + partID;
		
		// for storing class info for each character prefab
		TorchRaceContext.eRaceID race = _charController.GetObjectType();
		if( race == TorchRaceContext.eRaceID.e_Assassin)
		{
			param = "Assassin" + param;
		}
		else if( race == TorchRaceContext.eRaceID.e_Vanquisher)
		{
			param = "Vanquisher" + param;
		}

		if( PridaRix.CustomPlayerPrefs.HasKey( param) )
		{
			partsName = PridaRix.CustomPlayerPrefs.GetString( param );
		}
		
		return partsName;
	}
	
	private void AttachWeapon( GameObject weapon, bool isLeftSocket)
	{
		weapon.transform.parent = (isLeftSocket) ? _charController._leftWeaponSocket : _charController._rightWeaponSocket;
		weapon.transform.localPosition = Vector3.zero;
		// The rotation the instance was created with becomes its local rotation, keeping the
		// prefab's own orientation relative to the socket.
		weapon.transform.localRotation = weapon.transform.rotation;
		weapon.transform.localScale = Vector3.one;
		
		// The previous weapon on this socket is destroyed after the new one is parented, and the
		// controller's reference is replaced below.
		Transform prevWeapon = (isLeftSocket) ? _charController._leftWeapon : _charController._rightWeapon;
		if( prevWeapon != null )
		{
			Destroy( prevWeapon.gameObject );
		}
		
		// The as-casts give null for other controller types, so only these two player controller
		// types receive trail references.
		TorchPCLocalController localPC = _charController as TorchPCLocalController;
		TorchPCSimulatedController simulPC = _charController as TorchPCSimulatedController;

		if (isLeftSocket)
		{
			_charController._leftWeapon = weapon.transform;
			if(localPC)
			{
				localPC._leftWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();
			}
			if(simulPC)
			{
				simulPC._leftWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();
			}
		}
		else
		{
			_charController._rightWeapon = weapon.transform;

			if( localPC )
			{
				localPC._rightWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();
			}
			if(simulPC)
			{
				simulPC._rightWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();
			}
		}

		// Uses the material of the first MeshRenderer under the weapon; for the Assassin's second
		// weapon this replaces the first one's.
		_charController._weaponMat = weapon.transform.GetComponentInChildren<MeshRenderer>().material;
	}


	public void LoadWeapon( string weaponName, TorchItemDef.ItemData.OptionName elementalOption)
	{
		TorchItemDef.CharClass charClass = (TorchItemDef.CharClass)_charController.GetObjectType();

		string commonWeaponName = TorchItemManager.ExtractCommonPrefabName(weaponName);
		// Path is Weapon/<class>/<common name>_EquipMesh, with the class taken from the
		// controller's object type cast to CharClass.
		string weaponRes = "Weapon/" + charClass + "/" + commonWeaponName + "_EquipMesh";

		GameObject weapon = ( Resources.Load( weaponRes ) as GameObject );
		if( null == weapon )
		{
			TorchLogger.LogError( "[ERROR] cannot find weapon prefab - " + weaponRes );
			return;
		}
		GameObject newWeapon = (GameObject)Instantiate( weapon, weapon.transform.position, weapon.transform.rotation );

		if( null == newWeapon)
		{
			return;
		}


		TorchRaceContext.eRaceID race = _charController.GetObjectType();

		// Assassins get two copies, one on each socket; Vanquishers get a single one on the left
		// socket.
		if( race == TorchRaceContext.eRaceID.e_Assassin )
		{
			// left
			AttachWeapon( newWeapon, true );

			// two weapon
			newWeapon = (GameObject)Instantiate( weapon, weapon.transform.position, weapon.transform.rotation );
			AttachWeapon( newWeapon, false );
		}
		else if( race == TorchRaceContext.eRaceID.e_Vanquisher )
		{
			AttachWeapon( newWeapon, true );
		}


		// invoke
		TorchCharacterController charCon = transform.GetComponent<TorchCharacterController>();
		if(null != charCon)
		{
			// Weapon effects are shown only while the inven or shop menu is open.
			bool show = false;
			if( JDConfig.Instance._menuPhase )
			{
				if(JDConfig.Instance._menuName == "inven" || JDConfig.Instance._menuName == "shop")
				{
					show = true;
				}
			}
			charCon.SetWeaponElementalOption(elementalOption);
			charCon.ShowWeaponEffect(show);
		}

	}
	
	public void LoadCustomizingPart( TorchItemDef.ItemData itemData )
	{
		string resFolderName = itemData.category.ToString();
		string commonObjectName = TorchItemManager.ExtractCommonPrefabName( itemData.name );
		// The path has the form <category>/<class requirement>/<common name>_EquipMesh.
		string resourceName = resFolderName + "/" + itemData.req.classReq + "/" + commonObjectName + "_EquipMesh";
		
		GameObject source = ( Resources.Load( resourceName ) as GameObject );
		if( null == source )
		{
			TorchLogger.LogError( "[ERROR] cannot find parts prefab - " + resourceName );
			return;
		}
		GameObject go = (GameObject)Instantiate(source, Vector3.zero, source.transform.rotation );

		// Empty holder under this character that receives the rebound skinned meshes.
		GameObject partGO = new GameObject(resFolderName + "_" + itemData.name);
		partGO.transform.parent = transform;

		// reparenting SkinnedMeshRenderer GO
		SkinnedMeshRenderer[] parts = go.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer part in parts)
		{
			// Each skinned mesh is rebuilt under partGO against _rootBone and moved to the player
			// character layer.
			GameObject temp = SkinnedMeshTools.ProcessBonedObject( part, partGO.transform, _rootBone);
			temp.layer = TorchCharacterController.charPCLayer;
		}

		// The loaded copy only serves as a mesh source and is destroyed once its meshes are
		// rebuilt.
		Destroy( go );	// parts GO
		go = null;
		source = null;


		// AddChild 2 Old Parts
		GameObject oldPart = null;
		// Finds the entry for this category and points it at the new part, remembering the old
		// part for removal.
		for( int i = 0; i < _customizingParts.Count; i++ )
		{
			if( _customizingParts[i] != null )
			{
				CustomizingData partInfo = (CustomizingData)_customizingParts[i];
				if( partInfo.partType == itemData.category )
				{
					oldPart = partInfo.partObj;
					
					// keep new part obj
					partInfo.partObj = partGO;
					break;
				}
			}
		}

		if( null == oldPart )
		{            // 새로운 CustomizingData 생성
			CustomizingData newPartInfo = new CustomizingData();
			newPartInfo.partType = itemData.category;
			newPartInfo.partObj = partGO;
			_customizingParts.Add( newPartInfo );
		}

		// Destroy old part obj
		if (null != oldPart )
		{
			// Unparenting first takes the old part off the character at once, since Destroy only
			// takes effect at the end of the frame.
			oldPart.transform.parent = null;
			Destroy( oldPart );
			oldPart = null;
		}
	}
}
