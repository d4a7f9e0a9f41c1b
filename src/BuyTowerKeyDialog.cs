/*
 * Shows a modal dialog offering to buy one more tower try for a gem price, and reports the
 * player's choice to the caller through the OK or cancel callback. Show registers the dialog as
 * the top-most control so the back button cancels it. Both buttons hide the dialog, call their
 * callback and then destroy the object, so each dialog instance answers once.
 */
using UnityEngine;

public class BuyTowerKeyDialog : MonoBehaviour
{
	public UIButton _btnBackground;
	public UIButton _btnOK;
	public UIButton _btnCancel;
	public SpriteText _textMessage;
	public PriceController _price;
	
	public BuyTowerKeyDialog.OnOK				 _callbackOK;
	public BuyTowerKeyDialog.OnCancel			 _callbackCancel;
	
	/// <summary>
	/// Caller-owned payload that the callbacks can read back from the dialog they receive.
	/// </summary>
	public object		Data;
	
	private void		 Awake()
	{
		_btnBackground.Text 		= TorchStringTable.Instance.GetString("notice");
		_textMessage.Text 			= string.Format(TorchStringTable.Instance.GetString("tower_try_count_limit_error"), 5u);
		_btnOK.Text				 	= TorchStringTable.Instance.GetString("buy");
		_btnCancel.Text				= TorchStringTable.Instance.GetString("close");
		_price.SetPrice_Gem(JDConfig.TowerKeyPriceGem);
	}
	
	private void 	OnEnable()
	{
	}
	
	private void 	OnDisable()
	{
	}
	
	private void 	Hide()
	{
		Show(false);
	}
	
	public void 	Show(bool isShow)
	{
		UIRootController.ShowLikeModal(transform, isShow);
		if (isShow) {
			// The back-button handler is registered only while shown, and OnClickBackButton
			// ignores it unless this dialog is still the top-most control.
			UIManager.instance.SetTopMostCtrl(transform, new UIManager.OnTopMostCtrlChanged(OnClickBackButton));
		} else {
			UIManager.instance.RemoveTopMostCtrl(transform);
		}
	}
	
	private void 	OnClickBackButton(Transform topMostCtrl)
	{
		if (transform == topMostCtrl) {
			OnBtnCancel();
		}
	}
		
	private void 	OnBtnOK()
	{
		// The button is disabled and the dialog hidden before the callback runs, so a second tap
		// cannot fire the callback twice.
		_btnOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Hide();
		
		if (_callbackOK != null) {
			_callbackOK(this);
		}
		Destroy(gameObject);
	}
	
	private void 	OnBtnCancel()
	{
		_btnCancel.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Hide();

		if (_callbackCancel != null) {
			_callbackCancel(this);
		}
		Destroy(gameObject);
	}
	
	
	public delegate void OnOK(BuyTowerKeyDialog dialog);
	public delegate void OnCancel(BuyTowerKeyDialog dialog);
}
