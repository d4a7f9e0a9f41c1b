/*
 * Shows the single-player stage map: each child button of _stageButtonParent takes its stage
 * number from its name, and its texture column marks it locked, unlocked, or cleared in normal or
 * time-attack mode from the selected character's stage table. Tapping an unlocked stage moves a
 * highlight overlay onto it, writes the stage into JDConfig and fills the stage info dialog. Mode
 * buttons change JDConfig's room type and redraw the dialog. _selectedButton is shared state:
 * ChangeDescription reads the stage number from it, not from its caller.
 */
using UnityEngine;
using System.Collections.Generic;
using PridaRix;
using obritia.Game;

public class SinglePlayMenuController : MonoBehaviour
{
	public Transform _dialogStageInfo;
	public UIButton _dialogStageInfo_Title;
	public UIButton _dialogStageInfo_Normal;
	public UIButton _dialogStageInfo_TimeAttack;
	public SpriteText _dialogStageInfo_Description;
	public SpriteText _dialogStageInfo_SubDesc;
	public SpriteText _dialogStageInfo_Rank;
	public UIButton _dialogStageInfo_RankMark;
	public UIButton _dialogStageInfo_StartGame;

	public UIScrollList _stageMapScrollList;
	public UIButton _selectedStageBtn;
	public Transform _stageButtonParent;
	public UIListItemContainer _mapListItemContainer;
	public UIButton _btnMap;

	private Dictionary<uint, JDSaveData_v1.PerStageInfo> _stageTable = new Dictionary<uint, JDSaveData_v1.PerStageInfo>();

	private UIButton	_selectedButton = null;
	private Vector3 _panelPos;

	/// <summary>
	/// One column of a three-column sprite sheet; twice this value is the third column.
	/// </summary>
	private Vector2 _defaultTexOffset = new Vector2(0.33333f, 0.0f);
	void Awake()
	{
		// DontRequireReceiver lets children without PositionOnScreen ignore the broadcast without
		// an error.
		this.gameObject.transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
	}

	void DisplayStageButtons() {
		// 리스트에 표시되는 버튼 갱신
		int cndItem = _stageButtonParent.GetChildCount();
		for(int i = 0; i < cndItem; ++i)
		{
			UIButton btn = _stageButtonParent.GetChild(i).GetComponent<UIButton>();
			// The highlight overlay sits among the stage buttons and is skipped so it is not
			// handled as a stage.
			if(btn == _selectedStageBtn)
				continue;
			
			btn.SetInputDelegate(OnBtnSelectStage);
			int order = parseStageOrder(btn);
			// A name that does not parse gives 0 and hides the button; earlier stages show their
			// rank column, the current one is selected, later ones get offset zero.
			if(order == 0) {
				btn.gameObject.SetActiveRecursively(false);
			}
			else if(order < JDGameData.Stage) {
				SetUnlockMaterial(btn, (uint)order); 
			} 
			else if(order == JDGameData.Stage)  { 
				selectButton(btn);
			} else {
				btn.renderer.material.SetTextureOffset("_MainTex", Vector2.zero);
			}
		}
		moveScreenToCurStage();
	}

	void Start()
	{
		this.gameObject.transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);

		_dialogStageInfo_Normal.Text = TorchStringTable.Instance.GetString("stage_normal");
		_dialogStageInfo_TimeAttack.Text = TorchStringTable.Instance.GetString("stage_timeattack");
		_dialogStageInfo_SubDesc.Text = string.Empty;
		_dialogStageInfo_Rank.Text = TorchStringTable.Instance.GetString("rank");

		MenuManager.Instance.HideLocalPC();
		MenuManager.Instance.Toggle3DBackGround(false);
		MenuManager.Instance.ShowChatButton(true);

		// Unity runs OnEnable before Start, so the first DisplayStageButtons pass sees an empty
		// table and paints earlier stages at zero; this reload and second pass correct them.
		_stageTable.Clear();
		_stageTable = JDGameData.GetSelCharStageInfos();
		DisplayStageButtons();
	}

	#region Mono Behaviours
	// Use this for initialization
	void OnEnable() {
		DisplayStageButtons();
		MenuManager.Instance.ShowChatButton(true);
	}

	void moveScreenToCurStage() {
		float ratio = 0.0f;
		// Scrolls to stage over 60 only past stage 8: stage 30 gives 0.5, stage 8 or lower stays
		// at 0.
		if(JDGameData.Stage > 8) {
			ratio = (float)JDGameData.Stage / 60.0f;
		}

		_stageMapScrollList.ScrollListTo(ratio);
	}
	#endregion

	int parseStageOrder(UIButton stageButton) {
		string name = stageButton.transform.name;
		// Drops the first nine characters and parses the rest, so a nine-character prefix plus
		// "12" gives 12. A name shorter than nine characters makes Remove throw; a non-numeric
		// remainder returns 0.
		name = name.Remove(0, 9);
		int retValue = 0;
		if(false == int.TryParse(name, out retValue)) {
			return 0;
		}
		return retValue;
	}

	void SetUnlockMaterial(UIButton stageButton, uint stageOrder) 
	{
		UIButton btn = stageButton;
		// A non-zero time-attack rank gives x 0.66666, else a non-zero normal rank gives 0.33333;
		// otherwise, and for stages missing from the table, x is 0.
		if(_stageTable.ContainsKey(stageOrder))
		{
			JDSaveData_v1.PerStageInfo perStageInfo = (JDSaveData_v1.PerStageInfo)_stageTable[stageOrder];
			if(perStageInfo.timeAttackRank != 0) {
				btn.renderer.material.SetTextureOffset("_MainTex", 2.0f * _defaultTexOffset);
			} else {
				if(perStageInfo.normalRank == 0)
					btn.renderer.material.SetTextureOffset("_MainTex", Vector2.zero);
				else
					btn.renderer.material.SetTextureOffset("_MainTex", _defaultTexOffset);
			}
		} else {
			btn.renderer.material.SetTextureOffset("_MainTex", Vector2.zero);
		}
	}

	void selectButton(UIButton stageButton) {
		int order = parseStageOrder(stageButton);
		if(order == 0)
			return;

		if(_selectedButton == stageButton)
		{
			// 스테이지 상세 정보 열림
			ChangeStageDialog(order);
		}

		// Locked stages stop here, so tapping them leaves the highlight and the dialog as they
		// were.
		if(order > JDGameData.Stage)
			return;

		// The previous selection gets its rank column back before the overlay leaves it.
		if(null != _selectedButton) {
			SetUnlockMaterial(_selectedButton, (uint)parseStageOrder(_selectedButton));
		}
	
		// The overlay is scaled to 1.73 times the tapped button and placed one unit along -z from
		// it.
		_selectedStageBtn.SetSize(1.73f * stageButton.width, 1.73f * stageButton.height);
		_selectedStageBtn.gameObject.SetActiveRecursively(true);
		_selectedStageBtn.gameObject.transform.localPosition = stageButton.gameObject.transform.localPosition - 1.0f * Vector3.forward;
		_stageMapScrollList.RepositionItems();

		// Must be set before ChangeStageDialog, because ChangeDescription reads the stage number
		// from _selectedButton.
		_selectedButton = stageButton;
		ChangeStageDialog(order);
	}

	private void ChangeStageDialog(int stageOrder) {
		TorchSceneLevelTable.StageContext stageCtx = TorchSceneLevelTable.Instance.GetStageContext(stageOrder);
		// Stages without a context show "coming soon" only above 40; at 40 or below the dialog is
		// left unchanged.
		if(null == stageCtx) {
			if(stageOrder > 40)
				BlockComingSoon((uint)stageOrder);
			return;
		}

		_dialogStageInfo_Title.Text = TorchStringTable.Instance.GetString("stage") + " " + stageOrder.ToString();
		JDConfig.Instance._levelIndex = (uint)stageCtx._stageIndex;
		JDConfig.Instance._stageNo = (uint)stageOrder;
		JDConfig.Instance._roomType = stageCtx._levelType;

		// 타임어택, 일반 모드에 관련된 상세 정보 전시
		ChangeDescription();
	}
	#region Ui Events
	private void OnBtnSelectStage(ref POINTER_INFO ptr) {
		if(ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;

		selectButton((UIButton)ptr.targetObj);
	}

	private void OnBtnCancel() {	// 닫기
		_dialogStageInfo.gameObject.SetActiveRecursively(false);
	}

	private void OnBtnSelectNormalMode() {
		JDConfig.Instance._roomType = RoomType.Normal;
		ChangeDescription();
	}

	private void OnBtnStart() {
		// A full inventory stops the start and shows an OK dialog instead.
		if(JDGameData.CurInvenSize >= JDGameData.MaxInvenSize) {
			ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2.0f);
			dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
			dialog._flag = ModalDialogController.MB_OK;
			dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
			dialog._textMessage.Text = TorchStringTable.Instance.GetString("max_inven_warning");
			dialog.Show(true);
		} else {
			// 어떤 모드이든 시도 횟수 가산.
			if(JDConfig.Instance._roomType == RoomType.Normal)
				++JDGameData.GetStatistics().normalStageStartCount;
			else
				++JDGameData.GetStatistics().timeAttackStartCount;
			// Any room type other than Normal counts as a time-attack start.
			JDGameData.SetDirty();

			MenuManager.Instance.EnterGameScene(false);
		}
	}

	private void OnBtnSelectTimeAttackMode() {
		JDConfig.Instance._roomType = RoomType.TimeAttack_Single;
		ChangeDescription();
	}
	#endregion

	private void BlockComingSoon(uint stageNo) {
		_dialogStageInfo_Title.Text = TorchStringTable.Instance.GetString("stage") + " " + stageNo.ToString();
		_dialogStageInfo_Description.Text = TorchStringTable.Instance.GetString("coming_soon");
		_dialogStageInfo_SubDesc.Text = string.Empty;
		// ChangeDescription enables the start button again when it shows a stage at 40 or below.
		_dialogStageInfo_StartGame.controlIsEnabled = false;
		_dialogStageInfo_StartGame.Text = "[#808080]" + TorchStringTable.Instance.GetString("stage_start");
	}

	private void ChangeDescription() {
		uint stageOrder = (uint)parseStageOrder(_selectedButton);
		if(stageOrder > 40) {
			BlockComingSoon(stageOrder);
			return;
		}

		
		JDSaveData_v1.PerStageInfo stageInfo = JDGameData.GetSelCharStage(stageOrder);
		bool isStageCleared = false;

		// Time attack can start only once the normal rank is not None; normal mode can always
		// start. In normal mode the time-attack tab stays at column 0 until the normal stage has a
		// rank.
		if(JDConfig.Instance._roomType == RoomType.TimeAttack_Single) {
			SetRankMark(stageInfo.timeAttackRank);
			_dialogStageInfo_Description.Text = TorchStringTable.Instance.GetString("timeattackmode_desc");
			_dialogStageInfo_SubDesc.Text = TorchStringTable.Instance.GetString("timeattackmode_sub_desc");
			_dialogStageInfo_Normal.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.3333f, 0.0f));
			_dialogStageInfo_TimeAttack.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.0f));
			isStageCleared = (stageInfo.normalRank != JDSaveData_v1.PerStageInfo.Rank.None);
		} else {
			SetRankMark(stageInfo.normalRank);
			_dialogStageInfo_Description.Text = TorchStringTable.Instance.GetString("normalmode_desc");
			_dialogStageInfo_SubDesc.Text = string.Empty;
			_dialogStageInfo_Normal.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.0f));
			_dialogStageInfo_TimeAttack.renderer.material.SetTextureOffset("_MainTex", new Vector2((stageInfo.normalRank == JDSaveData_v1.PerStageInfo.Rank.None) ? 0.0f : 0.333f, 0.0f));
			isStageCleared = true;
		}

		string stateSwitch = (isStageCleared) ? "[#67FFEB]" : "[#808080]";
		_dialogStageInfo_StartGame.Text = stateSwitch + TorchStringTable.Instance.GetString("stage_start");
		_dialogStageInfo_StartGame.controlIsEnabled = (isStageCleared);
	}

	void SetRankMark(JDSaveData_v1.PerStageInfo.Rank stageModeRank) {
		if(stageModeRank == JDSaveData_v1.PerStageInfo.Rank.None) {
			_dialogStageInfo_RankMark.gameObject.active = false;
		} else {
			// Columns are counted down from 3: an enum value of 1 gives column 2, x 0.6666.
			int colOffset = 3 - (int)stageModeRank;
			_dialogStageInfo_RankMark.gameObject.active = true;
			_dialogStageInfo_RankMark.renderer.material.SetTextureOffset("_MainTex", new Vector2(colOffset * 0.3333f, 0.0f));
		}
	}
}
