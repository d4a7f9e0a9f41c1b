/*
 * Wraps an item name in a colour tag chosen by grade plus a closing "[#FFFFFF]" tag. For English,
 * the name is pluralised and the count is placed in front; for other languages, the count and the
 * "gae" string follow the name.
 */
using UnityEngine;

public class TorchColorTag
{
	public static string ColoredItemName( int itemGrade, string itemName, uint stackCount = 1, bool isGemGold = false )
	{
		string coloredItemName = "";
		switch(itemGrade) {
		case (int)PridaRix.ItemGrade.eRare :  coloredItemName = "[#49C5FE]"; break;
		case (int)PridaRix.ItemGrade.eEpic :  coloredItemName = "[#FADF46]"; break;
		case (int)PridaRix.ItemGrade.eUnique: coloredItemName = "[#FFA500]"; break;
		default : coloredItemName = "[#F0F0F0]"; break;
		
		}			
		
		// English adds "s" unless the item is gem/gold or the name already ends in 's'. For
		// example, "Potion" with stack 3 becomes "3 " + tag + "Potions[#FFFFFF]".
		if ( TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English && 
			isGemGold == false && stackCount > 1 && itemName[itemName.Length-1] != 's' )
		{
			coloredItemName = coloredItemName + itemName + "s" + "[#FFFFFF]";	
		} else {
			coloredItemName = coloredItemName + itemName + "[#FFFFFF]";	
		}
		
		if (stackCount > 1) {
			if (isGemGold || TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English ) {	
				coloredItemName = stackCount.ToString() + " " + coloredItemName;
			} else {
				coloredItemName = coloredItemName + " " + stackCount.ToString() + TorchStringTable.Instance.GetString("gae", true);				
			}
		} 
		
		return coloredItemName;
	}
}
