/*
 * A dropped cloth item holds its armor value and its options, keyed by option name.
 */
using System.Collections.Generic;

using obritia.Game;

public class TorchItemBehaviour_Cloth : TorchItemBehaviour
{
	public uint _armorVal;
	public Dictionary<TorchItemDef.ItemData.OptionName, ItemOption> _options = new Dictionary<TorchItemDef.ItemData.OptionName, ItemOption>();
}
