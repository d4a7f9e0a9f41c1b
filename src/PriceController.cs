/*
 * Shows a price in one of four currencies. Each setter stores the type and amount, writes the text
 * and calls refreshUI, which activates the object and finds the unit icon. The icon is hidden for
 * cash; for the other currencies it is shown in the control state matching the currency.
 */
using UnityEngine;

public class PriceController : MonoBehaviour {

	/// <summary>
	/// refreshUI casts these values to UIButton control states, so each number picks a unit icon
	/// state; renumbering changes which icon shows.
	/// </summary>
	public enum PriceType
	{
		e_Gold	= 0,	// don't touch
		e_Gem	= 1,	// don't touch
		e_BP	= 2,	// don't touch
		e_Cash	= 3		// don't touch
	};
	
	public SpriteText	_textPrice = null;
	private UIButton	_imgUnit = null;
	
	private PriceType	_type;
	private uint		_price;
	/// <summary>
	/// Only cash prices are kept as text; GetPrice returns the last numeric price, which
	/// SetPrice_Cash leaves unchanged.
	/// </summary>
	private string		_cashPrice;
	
	public bool	_alignCenter = true;

	void Awake()
	{
	}
	
	public void SetPrice_Gold(uint price)
	{
		_type = PriceType.e_Gold;
		_price = price;
		_textPrice.Text = price.ToString();
		refreshUI();
	}
	
	public void SetPrice_Gem(uint price)
	{
		_type = PriceType.e_Gem;
		_price = price;
		_textPrice.Text = price.ToString();
		refreshUI();
	}
	
	public void SetPrice_BP(uint price)
	{
		_type = PriceType.e_BP;
		_price = price;
		_textPrice.Text = price.ToString();
		refreshUI();
	}
	
	public void SetPrice_Cash(string price)
	{
		_type = PriceType.e_Cash;
		_cashPrice = price;
		_textPrice.Text = price;
		refreshUI();
	}
	
	public uint GetPrice()
	{
		return _price;
	}
	
	public string GetCashPrice()
	{
		return _cashPrice;
	}
	
	public PriceType GetPriceType()
	{
		return _type;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void refreshUI()
	{
		if ( gameObject.active == false )
			gameObject.SetActiveRecursively(true);
		
		// Found by child name on the first refresh and kept afterwards.
		if ( null == _imgUnit )
			_imgUnit = UnityUtil.FindChild(transform, "img_unit").GetComponent<UIButton>();
		
		if ( _type == PriceType.e_Cash )
		{
			_imgUnit.gameObject.SetActiveRecursively(false);
		}
		else
		{
			if ( _alignCenter )
			{
				float width = _textPrice.GetWidth(_textPrice.Text);
				// Puts the unit icon left of the centred text at half the text width plus 5: text
				// 40 wide gives x = -25.
				_imgUnit.transform.localPosition = Vector3.left * (width/2 + 5);
				_textPrice.SetAlignment(SpriteText.Alignment_Type.Center);
				_textPrice.SetAnchor(SpriteText.Anchor_Pos.Middle_Center);
				_imgUnit.SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT);
			}
			
			_imgUnit.gameObject.SetActiveRecursively(true);
			_imgUnit.SetControlState((UIButton.CONTROL_STATE)_type);
		}
	}
}
