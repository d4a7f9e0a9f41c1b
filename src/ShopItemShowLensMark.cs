/*
 * Shows or hides a marker on a shop list entry based on shop mode and the entry's product,
 * checking again every frame from Update. Once the marker is hidden, a coroutine on the list item
 * keeps calling the same check so the marker can come back. The marker's button sends clicks to
 * OnDetail.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
public class ShopItemShowLensMark : MonoBehaviour 
{
    public UIListItemContainer _item;

	/////////////////////////////////////////////////////////////////////////////
	//MonoBehaviour messages
	void Awake()
	{
		// Routes the sibling button's click to OnDetail by method name; this needs a UIButton on
		// the same object.
		UIButton btService = GetComponent<UIButton>();
        btService.scriptWithMethodToInvoke = this;
	    btService.methodToInvoke = "OnDetail";	
	}
	
	public void ShowLensMark( )
    {
        if( null == gameObject )
		{
			return;
		}
		
		// Outside shop mode the marker is always hidden.
		if( !InvenMenuController.Instance.ShopMode )
		{
			if( gameObject.active )
			{
				gameObject.SetActiveRecursively( false );				
			}
			
			return;
		}
		
		bool bres = false;
		
		obritia.Shop.ProductInfo productInfo = (obritia.Shop.ProductInfo)_item.Data;
		if( null == productInfo )
		{
			if( gameObject.active )
			{
				gameObject.SetActiveRecursively( false );				
			}
			
			return;
		}
		
		// A product with exactly one item shows the mark only for an equipable category; any other
		// count, including zero, shows it.
		if( productInfo.items.Count == 1 ) {
			// 아이템이면 켜고 아니면 끈다.
			TorchItemDef.ItemData item = PridaRix.JDItemTable.GetItemData( ( TorchItemDef.ItemType )productInfo.items[0].itemType );
			if( null == item )
			{
				if( gameObject.active )
				{
					gameObject.SetActiveRecursively( false );				
				}
				
				return;				
			}
			
			// 장비 계통이면 무조건 ON
			bres = TorchItemDef.ItemData.IsEquipable( item.category );
		}
		else 
		{
			bres = true;
		}
		
		// The object is switched only when the wanted state differs, which avoids a recursive
		// activation every frame.
		if( bres != gameObject.active )
		{
			gameObject.SetActiveRecursively( bres );
		}		
	}


	void Start()
	{
	
	}
	
	void OnDisable()
	{
		// Update no longer runs while hidden, so the item container keeps re-evaluating the mark.
		if( null != _item && _item.gameObject.active )
		{
			// Started on _item because coroutines on a deactivated object stop running.
			_item.StartCoroutine( WaitLensMark() );
		}
	}
	
	private System.Collections.IEnumerator WaitLensMark()
	{
		// Waits one frame, then keeps checking while this component exists and its object is
		// inactive; once ShowLensMark turns the object back on, the loop ends and Update takes
		// over.
		yield return null;
		while( null != this && !gameObject.active )
		{
			ShowLensMark();
			yield return null;
		}
	}
	
	void Update()
	{
		ShowLensMark();
    }

    void OnDetail()
    {
        InvenMenuController.Instance.OnShopDetailItem( _item );
    }		
}
