/*
 * Offers to buy a fixed gem product when the player lacks gems. Awake fills the labels and looks
 * up the product both in the shop's cash list and in the in-app purchase manager, deactivating
 * itself if either lookup fails; otherwise it shows the store price and registers for the back
 * key. Yes hides the dialog and sends a buy request. If the shop answers with the store-kit code,
 * a store purchase starts with the returned transaction id; any other answer only clears the
 * spinner.
 */
using UnityEngine;

public class NotEnoughGemBuyDialog : MonoBehaviour 
{
	public SpriteText	_title = null;
	public SpriteText	_desc = null;
	public SpriteText	_yes = null;
	public SpriteText	_no = null;
	public SpriteText	_gemName = null;
	public SpriteText	_gemPrice = null;
	
	obritia.Shop.ProductInfo	_product = null;
	/// <summary>
	/// The same id is used for the shop lookup, the store lookup and the purchase.
	/// </summary>
	string					_productId = "DAIF_7Gem";	
	
	void Awake () 
	{
		_title.Text = TorchStringTable.Instance.GetString ("notice", true);       
		_desc.Text = TorchStringTable.Instance.GetString ("not_enough_gem", true) + " " +
						TorchStringTable.Instance.GetString ("q_goto_shop", true);
		_yes.Text = TorchStringTable.Instance.GetString ("yes", true);
		_no.Text = TorchStringTable.Instance.GetString ("no", true);

		_product = ShopClient.Instance.GetCashProduct(_productId);
		if ( _product == null )
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		
		IAPManager.Product iapProduct = IAPManager.Instance.GetProduct(_productId);
		if ( iapProduct == null )
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		
		// The shown price comes from the store product, not from the shop data.
		_gemPrice.Text = iapProduct._price;
		
		TorchItemDef.ItemData data = PridaRix.JDItemTable.GetItemData(TorchItemDef.ItemType.Gem);
		_gemName.Text = TorchColorTag.ColoredItemName(data.grade, data.displayName, 7, true);
		
		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
	}
	
	protected void OnClickBackButton(Transform topMostCtrl)
	{
		if ( transform == topMostCtrl )
			OnBtnNo();
	}
	
	void showShopDisconnectedNotice()
	{
		ModalDialogController modalCtrl = UIRootController.CreateSimpleModalDialog(null, 0.5f);
		modalCtrl._btnBackground.Text = TorchStringTable.Instance.GetString ("notice", true);
		modalCtrl._textMessage.Text = TorchStringTable.Instance.GetString ("shop_disconnected", true);
		modalCtrl._btnOK.Text = TorchStringTable.Instance.GetString ("ok", true);
		modalCtrl._flag = ModalDialogController.MB_OK;
		modalCtrl.Show(true);
	}
	
	#region blocking EventHandler
	void OnBtnYes()
	{
		UIRootController.ShowLikeModal(transform, false);
		UIManager.instance.RemoveTopMostCtrl(transform);
		// A false return means the request was not sent. After Yes the game object is kept, so
		// OnProductBuyAns can still read _product.
		if ( ShopClient.Instance.SendProductBuyReq(_product.productCode, OnProductBuyAns) == false )
		{
			showShopDisconnectedNotice();
			return;
		}
		
		TorchSpinner.Instance.ShowSpinner(true);
	}

	void OnBtnNo()
	{
		UIRootController.ShowLikeModal(transform, false);
		UIManager.instance.RemoveTopMostCtrl(transform);
		Destroy(this.gameObject);
	}
	
	void OnProductBuyAns(obritia.Shop.ProductBuyAns ans)
	{
		// Only this error code continues to the store purchase, and the spinner is not cleared on
		// that path.
		if ( ans.errorCode == obritia.Shop.ProductBuyAns.Error.CartridgeStoreKit )
		{
			IAPManager.Instance.StartPurchaseTransaction(_productId, ans.trid.ToString(), _product.name);
		}
		else
		{
			TorchSpinner.Instance.ShowSpinner(false);
		}
	}
	#endregion
}
