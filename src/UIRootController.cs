using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// In-game UI root on the first UI camera: notices, pop-up texts over characters, and the HUD
/// parts the game code reads. The static dialog helpers also serve the menu scene.
/// </summary>
public class UIRootController : MonoBehaviour
{
	public UIButton _btnTimer;
	public UIButton _btnPause;
	public UIButton _resurrectTime;
	public ResurrectMenuController _resurrectMenu;
	public GameResultMenuController _gameResultMenu;
	public Transform _timeGainedEffectPrefab;
	public GameObject _uiChatControl;
	public NoticeMessageController _noticeMessage;
	
	public Transform _popupTextPrefab;
	public Transform _mobHPBarPrefab;
	public Transform _pcNamePrefab;
	
	Dictionary<Transform, Transform> _mobHPBars = new Dictionary<Transform, Transform>();
	Dictionary<Transform, Transform> _pcNames = new Dictionary<Transform, Transform>();
	
	public void Initialize()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		
		// Activated once so the notice's Awake runs; its Start hides it again.
		_noticeMessage.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// A null parent means the first UI camera. The dialog sits dist units in front of its parent,
	/// toward the camera.
	/// </summary>
	public static ModalDialogController CreateSimpleModalDialog(Transform parent = null, float dist = 1f)
	{
		Transform uiCamera = UIManager.instance.uiCameras[0].camera.transform;
		if (null == parent)
		{
			parent = uiCamera;
		}
		
		GameObject dialogObj = Instantiate(Resources.Load("Dialog_SimpleModal")) as GameObject;
		dialogObj.transform.parent = parent;
		dialogObj.transform.localRotation = Quaternion.identity;
		dialogObj.transform.localPosition = (parent == uiCamera ? Vector3.forward : Vector3.back) * dist;
		
		return dialogObj.GetComponent<ModalDialogController>();
	}
	
	public static void ShowLikeModal(Transform dlg, bool show)
	{
		dlg.gameObject.SetActiveRecursively(show);
	}
	
	/// <summary>
	/// With ignoreSameMsg, a notice already showing the same text is left running. Returns how
	/// long the text stays.
	/// </summary>
	public float ShowNotice(string msg, float duration, bool ignoreSameMsg = false)
	{
		if (ignoreSameMsg && _noticeMessage.gameObject.active && _noticeMessage.GetComponent<UIButton>().Text == msg)
		{
			return duration;
		}
		
		_noticeMessage.Show(msg, duration);
		return duration;
	}
	
	public void HideNoticeMsg()
	{
		_noticeMessage.gameObject.SetActiveRecursively(false);
	}
	
	public void ShowHitDamage(Transform target, int damage, Color color, bool isCritical, bool isBlocked, bool isResisted)
	{
		string text = damage.ToString();
		if (isResisted)
		{
			text = TorchStringTable.Instance.GetString("resisted");
		}
		else if (isBlocked)
		{
			text = TorchStringTable.Instance.GetString("blocked") + " " + text;
		}
		else if (isCritical)
		{
			text = TorchStringTable.Instance.GetString("critical") + " " + text;
		}
		
		showPopupText(target, text, color);
	}
	
	public void ShowGainedGold(Transform target, int gold)
	{
		showPopupText(target, "+" + gold + " " + TorchStringTable.Instance.GetString("gold"), Color.yellow);
	}
	
	public void ShowGainedExp(Transform target, int exp)
	{
		showPopupText(target, "+" + exp + " " + TorchStringTable.Instance.GetString("exp"), Color.green);
	}
	
	public void ShowGainedTime(Transform target, int sec)
	{
		showPopupText(target, string.Format(TorchStringTable.Instance.GetString("gained_sec"), sec), Color.cyan);
	}
	
	public void ShowGainedPoint(Transform target, int point)
	{
		showPopupText(target, "+" + point + " " + TorchStringTable.Instance.GetString("score"), Color.white);
	}
	
	public void ShowMobHP(Transform mob)
	{
		if (false == _mobHPBars.ContainsKey(mob))
		{
			_mobHPBars.Add(mob, createFollower(_mobHPBarPrefab));
		}
	}
	
	public void HideMobHP(Transform mob)
	{
		removeFollower(_mobHPBars, mob);
	}
	
	/// <summary>
	/// The name is drawn in the font of the player's own language.
	/// </summary>
	public void ShowPartyPCName(Transform pc, obritia.Shop.Lang lang)
	{
		if (_pcNames.ContainsKey(pc))
		{
			return;
		}
		
		Transform nameObj = createFollower(_pcNamePrefab);
		SpriteText text = nameObj.GetComponent<SpriteText>();
		TorchStringTable.LangID langId = (TorchStringTable.LangID)lang;
		text.SetFont(TorchStringTable.Instance.GetFont(langId), TorchStringTable.Instance.GetFontMaterial(langId));
		text.Text = pc.GetComponent<TorchPCSimulatedController>()._info.simpleInfo.name;
		_pcNames.Add(pc, nameObj);
	}
	
	public void HidePartyPCName(Transform pc)
	{
		removeFollower(_pcNames, pc);
	}
	
	public void ShowLevelUpEffect()
	{
		TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("level_up"), TorchTitleMessage.BackColor.e_Yellow, 1.5f, true);
	}
	
	public void ShowStageClearEffect()
	{
		TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("success"), TorchTitleMessage.BackColor.e_Blue, 1.5f, true);
	}
	
	void LateUpdate()
	{
		foreach (KeyValuePair<Transform, Transform> pair in _mobHPBars)
		{
			// A destroyed mob leaves its bar in place until HideMobHP.
			if (null == pair.Key)
			{
				continue;
			}
			
			pair.Value.position = toUIPosition(pair.Key.position);
			TorchCharacterController mob = pair.Key.GetComponent<TorchCharacterController>();
			pair.Value.GetComponent<AutoSpriteControlBase>().TruncateRight(mob._currHP / mob._MaxHP);
		}
		
		foreach (KeyValuePair<Transform, Transform> pair in _pcNames)
		{
			if (null != pair.Key)
			{
				pair.Value.position = toUIPosition(pair.Key.position);
			}
		}
	}
	
	/// <summary>
	/// Maps a point 2 units above a world position onto the UI plane, 10 units in front of the UI
	/// camera.
	/// </summary>
	Vector3 toUIPosition(Vector3 worldPos)
	{
		Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(worldPos + Vector3.up * 2f);
		screenPos.z = 10f;
		return UIManager.instance.uiCameras[0].camera.ScreenToWorldPoint(screenPos);
	}
	
	Transform createFollower(Transform prefab)
	{
		Transform obj = Instantiate(prefab) as Transform;
		obj.parent = transform;
		obj.localRotation = Quaternion.identity;
		return obj;
	}
	
	void removeFollower(Dictionary<Transform, Transform> followers, Transform target)
	{
		Transform obj;
		if (followers.TryGetValue(target, out obj))
		{
			followers.Remove(target);
			Destroy(obj.gameObject);
		}
	}
	
	void showPopupText(Transform target, string text, Color color)
	{
		Transform popup = createFollower(_popupTextPrefab);
		popup.position = toUIPosition(target.position);
		SpriteText spriteText = popup.GetComponent<SpriteText>();
		spriteText.Text = text;
		spriteText.SetColor(color);
		StartCoroutine(Process_PopupText(popup));
	}
	
	/// <summary>
	/// The text rises for one second, then is destroyed.
	/// </summary>
	IEnumerator Process_PopupText(Transform popup)
	{
		float elapsed = 0f;
		while (elapsed < 1f)
		{
			yield return null;
			elapsed += Time.deltaTime;
			popup.localPosition += Vector3.up * (40f * Time.deltaTime);
		}
		
		Destroy(popup.gameObject);
	}
}
