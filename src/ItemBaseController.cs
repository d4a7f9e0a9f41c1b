/*
 * Holds the name, icon, stat, stack, price and enchant widgets shared by the inventory and shop
 * slots; Init hides the enchant and stack labels before a subclass fills them.
 */
using UnityEngine;
using obritia.Shop;
using obritia.Game;

public class ItemBaseController : MonoBehaviour
{
	public SpriteText _textItemName;
	public GameObject _itemImgHolder;
	public SpriteText _textMainStat;
	public SpriteText _textStackCount;
	public PriceController _itemPrice;
	public SpriteText _textEnchantLevel;
	public UIButton _imgAttDef;

	protected void Init()
	{
		_textEnchantLevel.gameObject.SetActiveRecursively(false);
		_textStackCount.gameObject.SetActiveRecursively(false);
	}
}
