/*
 * A Unity menu that shows the selected character's active and passive skill trees and lets the
 * player learn the next level of a skill with gold or gems. On enable it binds each button to its
 * level-table row, colours learned levels, adds "new" marks where a level can be learned now, and
 * wires tap handlers. A tap fills the description, detail and required-level texts and decides
 * which buy buttons are enabled. A purchase updates JDGameData and records an offline purchase,
 * which is sent on destroy. The static checks answer whether anything is learnable without an open
 * menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PridaRix;
using obritia.Game;

/// <summary>
/// A single component per menu; the static Instance points at the most recently awakened one.
/// </summary>
public class SkillMenuController : MonoBehaviour {
#region member variables
	[Serializable]
	public class PassiveSkillButtonPair {
		public int _skillIndex;
		public UIButton _button;
	}

	/// <summary>
	/// Active skill buttons keyed by skillIndex * 10 + skillLevel, so key 23 means skill 2, level
	/// 3; the level must fit in one digit. bindActiveSkills refills this map on every enable.
	/// </summary>
	public Dictionary<uint, UIButton> _skills = new Dictionary<uint, UIButton>();
	public PassiveSkillButtonPair[] _passiveSkillButtonPairs;
	public SpriteText _skillDesc;
	public SpriteText _skillDetail;
	public SpriteText _reqLevel;

	public UIButton _btnBuyGold;
	public PriceController _priceGold;
	public UIButton _btnBuyGem;
	public PriceController _priceGem;
	
	public UIButton _btnTabActive;
	public UIButton _btnTabPassive;
	public UIButton _btnTabRelocation;
	public GameObject _panelActive;
	public GameObject _panelPassive;
	public GameObject _panelRelocation;

	public SpriteText _passiveTextCategory1;
	public SpriteText _passiveTextCategory2;
	public SpriteText _passiveTextCategory3;
	
	public GameObject _activeSkillButtons;
	public GameObject _passiveSkillButtons;
	public SkillRelocationDialog _skillRelocationDialog;
	
	public Material _activeNotLearned;
	public Material _activeLearned;
	
	public GameObject _exclamationMarkPrefab;
	
	/// <summary>
	/// The last tapped skill button, or null when nothing is selected. learnSkill reads its Data to
	/// know which level to buy.
	/// </summary>
	private UIButton _selectedSkillBtn = null;
	/// <summary>
	/// Chooses between the active and passive branches in UpdateUI_SkillButtonCliked, learnSkill
	/// and deleteExclamationMark.
	/// </summary>
	private bool _isActiveSkillTab = true;

	/// <summary>
	/// The selection circle of the current tab. Each tab method re-points this field, so it must be
	/// set by one of them before any button is tapped.
	/// </summary>
	private Transform _selectCircleAnim;
	/// <summary>
	/// Static, so the prefab loaded once from Resources is shared by every instance.
	/// </summary>
	private static GameObject _disableCapPrefab = null;
    /// <summary>
    /// Every "new" mark this component created, kept so that OnDisable can detach and destroy them.
    /// </summary>
    private List<GameObject> _tempMarkList = new List<GameObject>();

	/// <summary>
	/// Local offsets for a newly created mark, one for active buttons and one for passive buttons;
	/// the z value puts the mark slightly in front of the button.
	/// </summary>
	private Vector3 _tempActiveExclamationMarkPos = new Vector3( -27f, 24f, -0.2f );
	private Vector3 _tempPassiveExclamationMarkPos = new Vector3( -46.82727f, 37.79308f, -0.2f );
#endregion





#region accessor
	private static SkillMenuController _instance = null;
	public static SkillMenuController Instance {
		get { return _instance; }
	}
#endregion




#region MonoBehaviour_functions
	void Awake() {
		_instance = this;
	}

	/// <summary>
	/// The order matters here. OnActiveSkillTab runs first so the tab flag and the selection circle
	/// are set. Binding fills _skills before setInputDelegate iterates over it, and the tab marks
	/// are computed last.
	/// </summary>
	void OnEnable() {
		transform.BroadcastMessage( "PositionOnScreen", SendMessageOptions.DontRequireReceiver );

		_btnTabActive.Text = TorchStringTable.Instance.GetString( "active" );
		_btnTabPassive.Text = TorchStringTable.Instance.GetString( "passive" );
		_btnTabRelocation.Text = TorchStringTable.Instance.GetString( "relocation" );
		_btnBuyGold.Text = TorchStringTable.Instance.GetString( "learn" );
		_btnBuyGem.Text = TorchStringTable.Instance.GetString( "learn" );

		MenuManager.Instance.Toggle3DBackGround( false );
		MenuManager.Instance.HideLocalPC();
		MenuManager.Instance.ShowMenuButtons( false );
		MenuManager.Instance.ShowChatButton( false );
		
		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;
        _selectedSkillBtn = null;

        this.OnActiveSkillTab();

		BindSkillButtonWithSkillLevelData();
		MarkLearnedSkills();

		MenuManager.Instance.ShowGoldAndGemUI( true );
		MenuManager.Instance.UpdateUI_Gem();
		MenuManager.Instance.UpdateUI_Gold();

		setInputDelegate();
		updateExclamationMarkOfTabs();
		UnityUtil.FindChild( _panelActive.transform, "UI_Emphas_Circle" ).gameObject.SetActiveRecursively( false );
		UnityUtil.FindChild( _panelPassive.transform, "UI_Emphas_Circle" ).gameObject.SetActiveRecursively( false );
		UnityUtil.FindChild( _panelRelocation.transform, "UI_Emphas_Circle" ).gameObject.SetActiveRecursively( false );
	}

	void OnDisable() {
		// cleanup on deletion of this GO because all children objects are destroyed when the parent is destroyed.
		// for cleanup missions, only destroy the parent GO
		if( ! this.gameObject.active )
			return;

		ClearSkillButtons();
		MenuManager.Instance.ShowGoldAndGemUI( false );
		MenuManager.Instance.ShowMenuButtons( true );

        // A null check covers marks that were already destroyed elsewhere. Each mark is detached
        // before it is destroyed.
        foreach (GameObject go in this._tempMarkList)
        {
            if (null == go)
                continue;

            go.transform.parent = null;
            GameObject.Destroy(go);
        }

        this._tempMarkList.Clear();
	}
	
	void OnDestroy(){
		if( ! this.gameObject.active )
			return;

		// send offline skill records
		if( JDGameData.GetOfflinePurchaseRecords().Count > 0 ) {
			TorchLogger.Log( "[SYNC] send skill sync packet to server" );
			ShopClient.Instance.SendOfflineRecordsSync();
		}
	}

    /// <summary>
    /// Each tab button must have a "UI_NewAnim" child, because the FindChild result is used without
    /// a null check. The global DirtySkill flag becomes true if any of the three tabs shows its
    /// mark.
    /// </summary>
    public void updateExclamationMarkOfTabs()
    {
		// active tab
        bool activeTabHasExclamationMark = CheckNotLearnedRest_Active();
        
        Transform emTransform = UnityUtil.FindChild( _btnTabActive.transform, "UI_NewAnim" );
        emTransform.gameObject.SetActiveRecursively( activeTabHasExclamationMark );
        
		// passive tab
        bool passiveTabHasExclamationMark = CheckNotLearnedRest_Passive();
        
        emTransform = UnityUtil.FindChild( _btnTabPassive.transform, "UI_NewAnim" );
        emTransform.gameObject.SetActiveRecursively( passiveTabHasExclamationMark );
 
		// relocation tab
        bool relocTabHasExclamationMark = PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Count > 0 ? true : false;
        
        emTransform = UnityUtil.FindChild( _btnTabRelocation.transform, "UI_NewAnim" );
        emTransform.gameObject.SetActiveRecursively( relocTabHasExclamationMark );
        
		PridaRix.JDGameData.DirtySkill = activeTabHasExclamationMark || passiveTabHasExclamationMark || relocTabHasExclamationMark;
    }

	/// <summary>
	/// Active buttons are reached through _skills, so this must run after bindActiveSkills has
	/// filled it.
	/// </summary>
	private void setInputDelegate()
    {
		foreach( KeyValuePair< uint, UIButton > kvp in _skills ) {
			UIButton button = kvp.Value;
			button.SetInputDelegate( this.OnActiveSkillButtonClicked );
		}
		
		foreach( SkillMenuController.PassiveSkillButtonPair button in _passiveSkillButtonPairs ) {
			button._button.SetInputDelegate( this.OnPassiveSkillButtonClicked );
		}
	}

	private void clearActiveSkills()
    {
		foreach( KeyValuePair< uint, UIButton > kvp in _skills ) {
			UIButton button = kvp.Value; // levelbutton
			string txt = button.Text; // 스킬에 그려져 있는 maxlevel (누적 스킬 포인트 숫자)
			// Strips that inline colour code from every active button label so it does not remain
			// on the button.
			button.Text = txt.Replace( "[#0000FF]", string.Empty );
		}
	}

	private void clearPassiveSkills()
    {
	}

	private void ClearSkillButtons()
    {
		clearActiveSkills();
		clearPassiveSkills();
	}

	/// <summary>
	/// Button names follow "Btn_Skill" followed by the key digits. For "Btn_Skill23", Remove(0, 9)
	/// drops the nine-character prefix and leaves "23", which gives skill 2 at level 3. A name
	/// whose remainder is not numeric makes uint.Parse throw.
	/// </summary>
	private void bindActiveSkills()
    {
		_skills.Clear();

		TorchRaceContext.eRaceID raceId = ( TorchRaceContext.eRaceID )( int )JDGameData.GetSelCharClassType();
        for (int i = 0, len = this._activeSkillButtons.transform.GetChildCount(); i < len; ++i)
        {
            Transform childTransform = this._activeSkillButtons.transform.GetChild(i);
            UIButton button = childTransform.GetComponent<UIButton>();
            
			string tag = button.transform.name.Remove( 0, 9 ); //ok "Btn_Skill10" -> "10"
			uint key = uint.Parse( tag );
			uint skillIndex = key / 10;
			uint skillLevel = key % 10;
			SkillLevelData skillData = TorchSkillLevelTable.GetSkillLevelData( raceId, skillIndex, skillLevel );
			// Data holds this level's own table row. learnSkill buys exactly that level, and
			// checkRelocationDirty reads SkillGroup from it.
			button.Data = skillData;
			_skills.Add( key, button );

			// get current saved skill level from character data for coloring skill tree
			JDSaveData_v1.PerSkillInfo charSkillInfo = JDGameData.GetSelCharSkill( skillIndex );
			// A level gets a "new" mark only if it is the first level the character lacks and the
			// level cap is already met. For example, with a saved level of 2, only the level-3
			// button can be marked.
			if( charSkillInfo == null ) { // has not learned this skill yet
				button.SetMaterial( _activeNotLearned );

				// set exclamation mark if it is first level of skill and learnable now
				if( skillData != null && skillData.SkillLevel == 1 && skillData.PCLevelCap <= JDGameData.Level )
					showExclamationMark( button.transform, true, true );
			} else {
				// Inclusive: with a saved level of 3, the buttons for levels 1 to 3 all get the
				// learned material.
				if( skillLevel <= charSkillInfo.skillLevel ) // learned. inclusive
					button.SetMaterial( _activeLearned );
				else {
					button.SetMaterial( _activeNotLearned );

					// set exclamation mark if this button would be learned skill and learnable now
					if( skillData != null && skillData.SkillLevel == charSkillInfo.skillLevel + 1 && skillData.PCLevelCap <= JDGameData.Level )
						showExclamationMark( button.transform, true, true );
				}
			}
		}
	}

    /// <summary>
    /// Reuses an existing "UI_NewAnim" child or creates one, so repeated binding never stacks
    /// marks. For active buttons it also switches the material to _activeLearned and adds a "cap"
    /// overlay, replacing the not-learned material set just before the call.
    /// </summary>
    public void showExclamationMark(Transform buttonObj, bool isActiveButton, bool isShow)
    {
        Transform markTransform = UnityUtil.FindChild(buttonObj, "UI_NewAnim");
        
		if( null == markTransform ) {
			GameObject exclamationMark = Instantiate( _exclamationMarkPrefab ) as GameObject;
			
			exclamationMark.transform.parent = buttonObj;
			if( isActiveButton )
				exclamationMark.transform.localPosition = _tempActiveExclamationMarkPos;
			else
				exclamationMark.transform.localPosition = _tempPassiveExclamationMarkPos;
			exclamationMark.transform.localRotation = Quaternion.identity;
			exclamationMark.name = "UI_NewAnim";
            this._tempMarkList.Add(exclamationMark);
            
			markTransform = exclamationMark.transform;
		}

		markTransform.gameObject.SetActiveRecursively( isShow );
		
        if( isActiveButton ) {
            UIButton button = buttonObj.GetComponent<UIButton>();
			button.SetMaterial( _activeLearned );
		
			Transform t = UnityUtil.FindChild( button.transform, "cap" );
			if( null == t ) {
				if( null == _disableCapPrefab )
					_disableCapPrefab = Resources.Load( "UI_SkillDisableCap" ) as GameObject;
				GameObject disableObj = Instantiate( _disableCapPrefab ) as GameObject;
				disableObj.transform.parent = buttonObj;
				disableObj.transform.localPosition = Vector3.forward * -0.1f;
				disableObj.transform.localRotation = Quaternion.identity;
				disableObj.transform.name = "cap";
				// The cap sits 0.1 units toward the camera and goes on the static UI layer, like
				// the rest of the menu.
				disableObj.layer = TorchCharacterController.uiStaticLayer;
			}
		}
	}
	
	/// <summary>
	/// The mark is removed from _tempMarkList before it is destroyed, so OnDisable does not touch
	/// it again. The cap is removed only while the active tab is shown, since passive buttons never
	/// receive one.
	/// </summary>
	public void deleteExclamationMark(Transform buttonObj)
    {
		Transform markTransform = UnityUtil.FindChild( buttonObj, "UI_NewAnim" );
		if( null != markTransform ) {
			this._tempMarkList.Remove( markTransform.gameObject );
			
			Destroy( markTransform.gameObject );
		}
		
		if( this._isActiveSkillTab ) {
			Transform t = UnityUtil.FindChild( buttonObj, "cap" );
			if( null != t ) {
				Destroy( t.gameObject );
			}
		}
	}
	
	/// <summary>
	/// Passive marks are created with isShow false, so they exist but stay hidden. The mark is
	/// created if level 1 (when nothing is learned) or the next level is within the character's
	/// level.
	/// </summary>
	private void bindPassiveSkills()
    {
		foreach( PassiveSkillButtonPair button in this._passiveSkillButtonPairs ) {
			uint skillLevel = 0;
			PassiveSkillLevelData skillData = TorchSkillLevelTable.GetPassiveSkillLevelData( ( uint )button._skillIndex, 1 );
			
			JDSaveData_v1.PerSkillInfo charSkillInfo = JDGameData.GetSelCharSkill( ( uint )button._skillIndex );
			if( charSkillInfo == null ) {
				PassiveSkillLevelData skillLevelData = skillData;
				if( null != skillLevelData && skillLevelData.SkillLevel == 1 && skillLevelData.PCLevelCap <= JDGameData.Level )
					showExclamationMark( button._button.transform, false, false );
			} else {
				skillLevel = charSkillInfo.skillLevel;
				
				PassiveSkillLevelData skillLevelData = TorchSkillLevelTable.GetPassiveSkillLevelData( ( uint )button._skillIndex, skillLevel + 1 );
				if( null != skillLevelData && skillLevelData.PCLevelCap <= JDGameData.Level )
					showExclamationMark( button._button.transform, false, false );
			}
			
			Transform topTransform = button._button.transform.FindChild( "Btn_Gage" );
			UIButton topButton = topTransform.GetComponent< UIButton >();
			// The gauge fill is the learned level over 10. For example, level 3 gives 0.3 and
			// level 0 gives an empty gauge.
			topButton.TruncateTop( ( float )skillLevel / 10f );
		}
	}

	private void BindSkillButtonWithSkillLevelData()
    {
		bindActiveSkills();
		bindPassiveSkills();
	}

	/// <summary>
	/// Saved skill indices above 1000 are looked up in the passive table and all others in the
	/// race's active table. A skill with no matching row is skipped.
	/// </summary>
	private void MarkLearnedSkills()
    {
		JDSaveData_v1.PerCharData pcData = JDGameData.GetSelectedCharData();
		foreach( JDSaveData_v1.PerSkillInfo skillInfo in pcData.skills ) {
			SkillLevelDataBase skillData = null;
			
			if( skillInfo.skillIndex > 1000 )
				skillData = TorchSkillLevelTable.GetPassiveSkillLevelData( skillInfo.skillIndex, skillInfo.skillLevel );
			else
				skillData = TorchSkillLevelTable.GetSkillLevelData( ( TorchRaceContext.eRaceID ) ( int )JDGameData.GetSelCharClassType(), skillInfo.skillIndex, skillInfo.skillLevel );
			if( skillData != null ) {
				this.MarkAsLearned( ( uint )skillData.SkillIndex, skillInfo.skillLevel );
			}
		}

	}

	private uint makeKey( uint skillIndex, uint skillLevel )
    {
		return skillIndex * 10 + skillLevel;
	}

	private void MarkAsLearned( uint skillIndex, uint skillLevel )
    {
		// Passive skills only update their gauge. Active skills colour every level button from 1
		// up to the learned level, and missing keys are skipped.
		if( skillIndex > 1000 ) {
			UIButton button = findButtonBySkillIndex( ( int )skillIndex );
			if( null != button ) {
				Transform topTransform = button.transform.FindChild( "Btn_Gage" );
				UIButton topButton = topTransform.GetComponent< UIButton >();
				topButton.TruncateTop( ( float )skillLevel / 10f );
			}
		} else {
			for( uint lv = 1; lv <= skillLevel; ++lv ) {
				uint key = makeKey( skillIndex, lv );
				if( ! _skills.ContainsKey( key ) )
					continue;
				
				UIButton button = _skills[ key ];
				button.SetMaterial( _activeLearned );
			}
		}
	}
	
    /// <summary>
    /// Returns an empty string for data that is not passive. Per-mille values divided by 10 become
    /// percentages with one decimal, so 125 shows as "12.5". MP regen divides by 100, so 250 shows
    /// as "2.5". An index that is not listed gives only the "Lv.N: " prefix.
    /// </summary>
    private string getPassiveSkillDesc(SkillLevelDataBase levelData)
    {
		PassiveSkillLevelData level = levelData as PassiveSkillLevelData;
		if( level == null )
			return string.Empty;

		string currentLevelDesc = "Lv." + level.SkillLevel.ToString() + ": ";
		string desc = string.Empty;
		
		switch( level.SkillIndex ) {
			case 1001: // rage gain rate
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), level.DecRageReqCount, level.AddRageDuration );
				break;
			case 1002: // critical damage
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), ( level.CritDmg1000 / 10f ).ToString( "0.0" ) );
				break;
			case 1003: // critical chance
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), ( level.CritPer1000 / 10f ).ToString( "0.0" ) );
				break;
			case 1004: // HP increase
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), level.AddHp );
				break;
			case 1005: // MP increase
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), level.AddMp );
				break;
			case 1006: // dodge
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), ( level.DodgePer1000 / 10f ).ToString( "0.0" ) );
				break;
			case 1007: // mp regen
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), ( level.MpRegenPer1000 / 100f ).ToString( "0.0" ) );
				break;
			case 1008: // attack
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), ( level.AttackPer1000 / 10f ).ToString( "0.0" ) );
				break;
			case 1009: // resist
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), ( level.ResistPer1000 / 10f ).ToString( "0.0" ) );
				break;
			case 1010: // potion amount
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), ( level.PotionPer1000 / 10f ).ToString( "0.0" ) );
				break;
			case 1011: // gold increase rate
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), ( level.AddGoldPer1000 / 10f ).ToString( "0.0" ) );
				break;
			case 1012: // defense
				desc = string.Format( TorchStringTable.Instance.GetString( level.Description + "_desc" ), ( level.ArmorPer1000 / 10f ).ToString( "0.0" ) );
				break;
			default:
				break;
		}
		
		return currentLevelDesc + desc;
	}
	
	/// <summary>
	/// Returns the row that a purchase would buy. On the passive tab this is the row for skillLevel
	/// + 1, the next level after the saved one, while the texts show both the current and the next
	/// level. On the active tab it is the clicked level's own row, and the method returns null
	/// early when that row is missing.
	/// </summary>
	private SkillLevelDataBase UpdateUI_SkillButtonCliked( uint skillIndex, uint skillLevel )
    {
		SkillLevelDataBase levelData = null;

        this._skillDesc.Text = string.Empty;
		this._skillDetail.Text = string.Empty;
		this._reqLevel.Text = string.Empty;

		if( ! _isActiveSkillTab ) {
			// The title comes from the current level when one exists, otherwise from the next
			// level. If neither exists, title stays null and the concatenation below treats it as
			// empty.
			string title = null;
			
			PassiveSkillLevelData firstLevelData = TorchSkillLevelTable.GetPassiveSkillLevelData( skillIndex, 1 );
			if( null != firstLevelData ) {
				this._skillDesc.Text = TorchStringTable.Instance.GetString( firstLevelData.SkillName );
			}
			
			SkillLevelDataBase currentLevelData = TorchSkillLevelTable.GetPassiveSkillLevelData( skillIndex, skillLevel );
			if( null != currentLevelData ) {
				this._skillDetail.Text = TorchStringTable.Instance.GetString( "now_level" ) + " " + getPassiveSkillDesc( currentLevelData );
				title = TorchStringTable.Instance.GetString( currentLevelData.Description + "_title" );
			}
			
			levelData = TorchSkillLevelTable.GetPassiveSkillLevelData( skillIndex, skillLevel + 1 );
			if( null != levelData ) {
				if( null != currentLevelData )
					this._skillDetail.Text += "\r\n";
				
				this._skillDetail.Text += TorchStringTable.Instance.GetString( "next_level" ) + " " + getPassiveSkillDesc( levelData );
				
				if( null == title ) {
					title = TorchStringTable.Instance.GetString( levelData.Description + "_title" );
				}
				
				this._reqLevel.Text = TorchStringTable.Instance.GetString( "levelcap" ) + " " + levelData.PCLevelCap; //요구레벨
			}
			
			this._skillDetail.Text = "[#B9C2C0]" + title + "\r\n\r\n" + this._skillDetail.Text;
		} else {
			levelData = TorchSkillLevelTable.GetSkillLevelData( ( TorchRaceContext.eRaceID ) ( int )JDGameData.GetSelCharClassType(), skillIndex, skillLevel );
			if( null == levelData )
				return null;

			this._skillDesc.Text = TorchStringTable.Instance.GetString( levelData.SkillName ) + " Lv." + levelData.SkillLevel.ToString();
			this._skillDetail.Text = TorchStringTable.Instance.GetString( levelData.Description );
			this._reqLevel.Text = TorchStringTable.Instance.GetString( "levelcap" ) + " " + levelData.PCLevelCap; //요구레벨
		}
		
		bool canBuyGold = true;
		bool canBuyGem = true;
		if( levelData == null ) { // not learnable skill
			canBuyGold = false;
			canBuyGem = false;
			this._priceGold.gameObject.SetActiveRecursively( false );
			this._priceGem.gameObject.SetActiveRecursively( false );
		}
		else
		{
			uint savedLevel = 0;
			JDSaveData_v1.PerSkillInfo charSkillInfo = JDGameData.GetSelCharSkill( skillIndex );
			if( charSkillInfo != null )
				savedLevel = charSkillInfo.skillLevel;

			// If the row's level is at or below the saved level, it is already learned. If it is
			// the next level, a gem purchase is always allowed but gold requires the level cap.
			// Any higher level means an earlier level is still missing.
			if( levelData.SkillLevel <= savedLevel ) { //학습완료
				canBuyGold = false;
				canBuyGem = false;
			} else if( levelData.SkillLevel == savedLevel + 1 ) {
			if( levelData.PCLevelCap <= JDGameData.Level ) {
					canBuyGold = true;
					canBuyGem = true;
				} else {
					canBuyGold = false;
					canBuyGem = true;
				}
			} else { // 필요한 선행학습스킬을 학습하지 않음
				canBuyGold = false;
				canBuyGem = false;
			}

			// A gold price of zero turns the purchase into gem-only. learnSkill applies the same
			// rule by returning when the gold price is zero.
			if( canBuyGold && levelData.Gold == 0 ) { // gold price zero
				canBuyGold = false;
				canBuyGem = true;
			}
			
			// Both prices are shown first; enableBuyButtons then hides the price of any button it
			// disables.
			this._priceGold.gameObject.SetActiveRecursively( true );
			this._priceGem.gameObject.SetActiveRecursively( true );
			this._priceGold.SetPrice_Gold( ( uint )levelData.Gold );
			this._priceGem.SetPrice_Gem( ( uint )levelData.Gem );
		}

		enableBuyButtons( canBuyGold, canBuyGem );

		return levelData;
	}

	private void OnActiveSkillButtonClicked( ref POINTER_INFO ptr )
    {
		if( ptr.evt != POINTER_INFO.INPUT_EVENT.TAP )
			return;

		// The tapped button is matched by reference against _skills, and its key is decoded back
		// into an index and level. For example, key 41 is skill 4, level 1.
		UIButton button = ( UIButton )( object )ptr.targetObj;
		_selectedSkillBtn = button;

		foreach( KeyValuePair< uint, UIButton > kvp in _skills ) {
			UIButton dictionaryButtonPair = kvp.Value;
			
			if( _selectedSkillBtn == dictionaryButtonPair ) { //clicked skill index & level
				uint skillIndex = kvp.Key / 10;
				uint skillLevel = kvp.Key % 10;
				this.UpdateUI_SkillButtonCliked( skillIndex, skillLevel);
				// The circle is placed one unit nearer the camera than the button so it draws on
				// top of it.
				_selectCircleAnim.transform.position = _selectedSkillBtn.transform.position - Vector3.forward;
				_selectCircleAnim.transform.localRotation = Quaternion.identity;
				_selectCircleAnim.gameObject.SetActiveRecursively( true );
				return;
			}
		}
	}

    private void enableBuyButtons(bool canBuyGold, bool canBuyGem)
    {
		_btnBuyGold.SetControlState( canBuyGold ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
		if( ! canBuyGold )
			_priceGold.gameObject.SetActiveRecursively( false );
		_btnBuyGem.SetControlState( canBuyGem ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
		if( ! canBuyGem )
			_priceGem.gameObject.SetActiveRecursively( false );
	}

	private void OnBuyByGold()
    {
		learnSkill( false );
	}
	
	private void OnBuyByGem()
    {
		learnSkill( true );
	}
	
	/// <summary>
	/// Called only after level 1 of an active skill is learned. If any other learned active skill
	/// shares the new skill's SkillGroup, the new index is queued once in relocDirtySkills and the
	/// save is marked dirty.
	/// </summary>
	private void checkRelocationDirty( SkillLevelDataBase levelData )
    {
		SkillLevelData slevelData = levelData as SkillLevelData;

		if( slevelData == null )
			return;

		// passive not included.
		foreach( KeyValuePair< uint, UIButton > kvp in _skills ) {
			UIButton button = kvp.Value;
			SkillLevelData skillData = ( SkillLevelData )button.Data;
			
			if( skillData != null ) {
				JDSaveData_v1.PerSkillInfo charSkillInfo = PridaRix.JDGameData.GetSelCharSkill( ( uint )skillData.SkillIndex );
				if( charSkillInfo == null )
					continue;

				if( skillData.SkillIndex != slevelData.SkillIndex && skillData.SkillGroup == slevelData.SkillGroup ) {
					PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Add( ( uint )slevelData.SkillIndex );
					PridaRix.JDGameData.SetDirty();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Levels above 1 require the saved level to be exactly one less. Gold purchases also check the
	/// level cap and the gold balance, while gem purchases only check the gem balance. After the
	/// currency is deducted, the skill is learned, an offline record is queued, the UI is refreshed
	/// and the save is flushed.
	/// </summary>
	private void learnSkill( bool isGem )
    {
		if( null == _selectedSkillBtn )
			return;
		
		SkillLevelDataBase levelData = ( SkillLevelDataBase )_selectedSkillBtn.Data;
		if( levelData == null )
			return;

		// check prerequisites
		if( levelData.SkillLevel > 1 ) {
			JDSaveData_v1.PerSkillInfo skillInfo = PridaRix.JDGameData.GetSelCharSkill( ( uint )levelData.SkillIndex );
			if( skillInfo == null || skillInfo.skillLevel != levelData.SkillLevel - 1 ) {
                this._skillDesc.Text = TorchStringTable.Instance.GetString("need_prev_skill");
				return;
			}
		}

		if( ! isGem ) {
			if( levelData.Gold == 0 )
				return;
			
			if( levelData.PCLevelCap > JDGameData.Level ) {
                this._skillDesc.Text = TorchStringTable.Instance.GetString("level_low");
				return;				
			}
			
			if( levelData.Gold > JDGameData.Gold ) {
				ModalDialogController mc = UIRootController.CreateSimpleModalDialog();
				mc._btnBackground.Text = TorchStringTable.Instance.GetString( "notice" );
				mc._textMessage.Text = TorchStringTable.Instance.GetString( "not_enough_gold" );
				mc._btnOK.Text = TorchStringTable.Instance.GetString( "ok" );
				mc._flag = ModalDialogController.MB_OK;
				mc.Show( true );
				return;
			}

			JDGameData.Gold -= ( uint )levelData.Gold;
			JDGameData.GetStatistics().goldUseSkill += ( uint )levelData.Gold;
			JDGameData.SetDirty();
		} else { // buy with gem
			if( levelData.Gem > JDGameData.Gem ) {
				ModalDialogController mc = UIRootController.CreateSimpleModalDialog();
				mc._btnBackground.Text = TorchStringTable.Instance.GetString( "notice" );
				mc._textMessage.Text = TorchStringTable.Instance.GetString( "not_enough_gem" );
				mc._btnOK.Text = TorchStringTable.Instance.GetString( "ok" );
				mc._flag = ModalDialogController.MB_OK;
				mc.Show( true );
				return;
			}

			JDGameData.Gem -= ( uint )levelData.Gem;
		}
		
		JDGameData.LearnSkill( ( uint )levelData.SkillIndex, ( uint )levelData.SkillLevel );
		JDGameData.AddOfflinePurchaseRecord_BuySkill( ( uint )levelData.SkillIndex, ( uint )levelData.SkillLevel, isGem );

        // The button's Data is replaced with the row UpdateUI_SkillButtonCliked returns. For
        // active skills this is the same level, now learned. For passive skills it is the next
        // level, or null at the top level, which the passive branch below checks.
        _selectedSkillBtn.Data = this.UpdateUI_SkillButtonCliked((uint)levelData.SkillIndex, (uint)levelData.SkillLevel);

		MenuManager.Instance.UpdateUI_Gold();
		MarkAsLearned( ( uint )levelData.SkillIndex, ( uint )levelData.SkillLevel );

		if( _isActiveSkillTab && levelData.SkillLevel == 1 ) // checking relocation
			this.checkRelocationDirty( levelData );

		JDGameData.Flush();
		updateExclamationMarkOfTabs();

		if( _isActiveSkillTab ) {
			deleteExclamationMark( _selectedSkillBtn.transform );
			enableBuyButtons( false, false );

			// This builds the next level's button name. For skill 3 just learned at level 1, the
			// name is "Btn_Skill32", and that button gets a mark if its cap is already met.
			string skillButtonName = "Btn_Skill" + levelData.SkillIndex.ToString() + ( levelData.SkillLevel + 1 ).ToString();
			Transform buttonTransform = UnityUtil.FindChild( _activeSkillButtons.transform, skillButtonName );
			if( null != buttonTransform ) {
				UIButton button = buttonTransform.GetComponent< UIButton >();
				SkillLevelData skillData = ( SkillLevelData )button.Data;
				if( skillData != null && skillData.PCLevelCap <= JDGameData.Level )
					showExclamationMark( buttonTransform, true, true );
			}
		} else { // passive tab
			PassiveSkillLevelData passiveLevelData = ( PassiveSkillLevelData )_selectedSkillBtn.Data;

			// A null row means the passive skill has no further level, so its mark is removed and
			// both buttons are disabled.
			if( passiveLevelData == null ) {
				deleteExclamationMark( _selectedSkillBtn.transform );
				enableBuyButtons( false, false );
			}
			else if( passiveLevelData.PCLevelCap > JDGameData.Level ) { // level condition
				deleteExclamationMark( _selectedSkillBtn.transform );
				if( ! isGem ) {
					enableBuyButtons( false, false );
				} else {
					enableBuyButtons( false, true );
				}
			}
		}
	}

	/// <summary>
	/// Rebinding here refreshes passive marks and gauges each time the tab is opened. The buy
	/// buttons start disabled until a skill is tapped.
	/// </summary>
	private void OnPassiveSkillTab()
    {
		_isActiveSkillTab = false;

		bindPassiveSkills();

		_passiveSkillButtons.SetActiveRecursively( true );
		_activeSkillButtons.SetActiveRecursively( false );
		_skillRelocationDialog.gameObject.SetActiveRecursively( false );
		
		// switch tab info buttons
		_passiveTextCategory1.gameObject.SetActiveRecursively( true );
		_passiveTextCategory2.gameObject.SetActiveRecursively( true );
		_passiveTextCategory3.gameObject.SetActiveRecursively( true );
		
		_passiveTextCategory1.Text = TorchStringTable.Instance.GetString( "passive_attack" );
		_passiveTextCategory2.Text = TorchStringTable.Instance.GetString( "passive_defense" );
		_passiveTextCategory3.Text = TorchStringTable.Instance.GetString( "passive_etc" );
		
		// buy buttons
		_btnBuyGold.gameObject.SetActiveRecursively( true );
		_btnBuyGem.gameObject.SetActiveRecursively( true );
		
		enableBuyButtons( false, false );
		
		_btnBuyGold.Text = TorchStringTable.Instance.GetString( "learn" );
		_btnBuyGem.Text = TorchStringTable.Instance.GetString( "learn" );

		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;
		
		_panelActive.active = false;
		_panelPassive.active = true;
		_panelRelocation.active = false;
		
		if( null != _selectCircleAnim ) {
			_selectCircleAnim.gameObject.SetActiveRecursively( false );
		}
		_selectCircleAnim = UnityUtil.FindChild( _panelPassive.transform, "UI_Emphas_Circle" );
		_selectCircleAnim.gameObject.SetActiveRecursively( false );
	}

	/// <summary>
	/// Unlike the passive tab, this does not rebind; active buttons keep the state from OnEnable
	/// and from purchases.
	/// </summary>
	private void OnActiveSkillTab()
    {
		_isActiveSkillTab = true;

		_passiveSkillButtons.SetActiveRecursively( false );
		_activeSkillButtons.SetActiveRecursively( true );
		_skillRelocationDialog.gameObject.SetActiveRecursively( false );
		
		_passiveTextCategory1.gameObject.SetActiveRecursively( false );
		_passiveTextCategory2.gameObject.SetActiveRecursively( false );
		_passiveTextCategory3.gameObject.SetActiveRecursively( false );
		
		// buy buttons
		_btnBuyGold.gameObject.SetActiveRecursively( true );
		_btnBuyGem.gameObject.SetActiveRecursively( true );
		
		enableBuyButtons( false, false );
		
		_btnBuyGold.Text = TorchStringTable.Instance.GetString( "learn" );
		_btnBuyGem.Text = TorchStringTable.Instance.GetString( "learn" );

		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;

		_panelActive.active = true;
		_panelPassive.active = false;
		_panelRelocation.active = false;
		
		if( null != _selectCircleAnim ) {
			_selectCircleAnim.gameObject.SetActiveRecursively( false );
		}
		_selectCircleAnim = UnityUtil.FindChild( _panelActive.transform, "UI_Emphas_Circle" );
		_selectCircleAnim.gameObject.SetActiveRecursively( false );
	}

	/// <summary>
	/// Returns early if the relocation dialog is already open. This tab hides the buy buttons
	/// entirely instead of disabling them.
	/// </summary>
	private void OnSkillRelocation()
    {
		if( _skillRelocationDialog.gameObject.active )
			return;
		
		_passiveSkillButtons.SetActiveRecursively( false );
		_activeSkillButtons.SetActiveRecursively( false );
		_skillRelocationDialog.gameObject.SetActiveRecursively( true );

		_passiveTextCategory1.gameObject.SetActiveRecursively( false );
		_passiveTextCategory2.gameObject.SetActiveRecursively( false );
		_passiveTextCategory3.gameObject.SetActiveRecursively( false );
		
		// buy buttons
		_btnBuyGold.gameObject.SetActiveRecursively( false );
		_btnBuyGem.gameObject.SetActiveRecursively( false );
		
		_skillDesc.Text = string.Empty;
		_skillDetail.Text = string.Empty;
		_reqLevel.Text = string.Empty;
		
		_panelActive.active = false;
		_panelPassive.active = false;
		_panelRelocation.active = true;
		
		if( null != _selectCircleAnim ) {
			_selectCircleAnim.gameObject.SetActiveRecursively( false );
		}
		
		_selectCircleAnim = UnityUtil.FindChild( _panelRelocation.transform, "UI_Emphas_Circle" );
		_selectCircleAnim.gameObject.SetActiveRecursively( false );
	}

	/// <summary>
	/// Returns -1 when the button belongs to no pair; the passive click handler treats that value
	/// as "ignore".
	/// </summary>
	private int findSkillIndexByButton( UIButton button )
    {
		foreach( PassiveSkillButtonPair pair in _passiveSkillButtonPairs ) {
			if( pair._button == button )
				return pair._skillIndex;
		}
		
		return -1;
	}

	private UIButton findButtonBySkillIndex( int skillIndex )
    {
		foreach( PassiveSkillButtonPair pair in _passiveSkillButtonPairs ) {
			if( pair._skillIndex == skillIndex )
				return pair._button;
		}
		
		return null;
	}

	private void OnPassiveSkillButtonClicked( ref POINTER_INFO ptr )
    {
		if( ptr.evt != POINTER_INFO.INPUT_EVENT.TAP )
			return;

		// The saved level is 0 when nothing is learned. The row returned for the next level
		// becomes the button's Data, so learnSkill buys the level shown as "next".
		_selectedSkillBtn = ( UIButton )( object )( ptr.targetObj );

		int skillIndex = findSkillIndexByButton( _selectedSkillBtn );
		if( skillIndex == -1 )
			return;

		uint skillLevel = 0;
		JDSaveData_v1.PerSkillInfo charSkillInfo = JDGameData.GetSelCharSkill( ( uint )skillIndex );
		if( charSkillInfo != null )
			skillLevel = charSkillInfo.skillLevel;

		SkillLevelDataBase skillLevelData = this.UpdateUI_SkillButtonCliked( ( uint )skillIndex, skillLevel );
		_selectedSkillBtn.Data = skillLevelData;

		_selectCircleAnim.transform.position = _selectedSkillBtn.transform.position - Vector3.forward;
		_selectCircleAnim.transform.localRotation = Quaternion.identity;
		_selectCircleAnim.gameObject.SetActiveRecursively( true );
	}
#endregion




#region static_utility
	
	/// <summary>
	/// The same rule as the three tab marks, usable without an open menu. It returns true at the
	/// first tab that has something to show.
	/// </summary>
	public static bool CheckNotLearnedRest()
    {
		if( CheckNotLearnedRest_Active() )
			return true;
		if( CheckNotLearnedRest_Passive() ) 
			return true;
			
		//  relocation dirty skills
		if( PridaRix.JDGameData.GetSelectedCharData() != null && 
			PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Count > 0 )
			return true;

		return false;
	}
	
	/// <summary>
	/// The array position is used as the skill index, and null entries are skipped. It returns true
	/// as soon as level 1 of an unlearned skill, or the next level of a learned one, fits within
	/// the character's level.
	/// </summary>
	public static bool CheckNotLearnedRest_Active()
    {
		TorchRaceContext.eRaceID raceId = ( TorchRaceContext.eRaceID ) ( int )JDGameData.GetSelCharClassType();
		
		TorchPCSkillTable.Skill[] skillList = TorchPCSkillTable.Instance.GetSkillList( raceId );
		for( int i = 0; i < skillList.Length; ++i ) {
			TorchPCSkillTable.Skill skill = skillList[ i ];
			if( skill == null ) continue;
			
			JDSaveData_v1.PerSkillInfo charSkillInfo = JDGameData.GetSelCharSkill( ( uint )i );
			if( charSkillInfo == null ) {
				SkillLevelData skLevelData = TorchSkillLevelTable.GetSkillLevelData( raceId, ( uint )i, 1 );
				if( skLevelData != null && skLevelData.PCLevelCap <= JDGameData.Level )
					return true;
			} else {
				SkillLevelData skLevelData = TorchSkillLevelTable.GetSkillLevelData( raceId, ( uint )i, charSkillInfo.skillLevel + 1 );
				if( skLevelData != null && skLevelData.PCLevelCap <= JDGameData.Level )
					return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Walks every passive level row and returns true for a row that is the first level the
	/// character lacks and is within the level cap.
	/// </summary>
	public static bool CheckNotLearnedRest_Passive()
    {
		foreach( PassiveSkillLevelData passiveSkillData in TorchSkillLevelTable._passiveSkills ) {
			JDSaveData_v1.PerSkillInfo charSkillInfo = JDGameData.GetSelCharSkill( ( uint )passiveSkillData.SkillIndex );
			if( charSkillInfo != null ) {
				if( passiveSkillData.SkillLevel == charSkillInfo.skillLevel + 1 &&
						passiveSkillData.PCLevelCap <= JDGameData.Level )
					return true;
			} else {
				if( passiveSkillData.SkillLevel == 1 && passiveSkillData.PCLevelCap <= JDGameData.Level )
					return true;
			}
		}

		return false;
	}

#endregion

}
