/*
 * Show stores the product and activates the popup; the cancel handler deactivates it again.
 */
using UnityEngine;

public class RandomBoxDetailPopupDialog : MonoBehaviour 
{
	public SpriteText	_textTitle = null;
	public SpriteText	_textSummaryTitle = null;
	public SpriteText	_textSummary = null;
	
	obritia.Shop.ProductInfo	_product;
	
	public void Show(obritia.Shop.ProductInfo product)
	{
		_product = product;
		
		gameObject.SetActiveRecursively(true);
	}
	
	void OnBtnBuy()
	{
	}
	
	void OnBtnCancel()
	{
		gameObject.SetActiveRecursively(false);
	}
}
