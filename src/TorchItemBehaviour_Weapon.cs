/*
 * A dropped weapon holds its attack range and its options, keyed by option name.
 */
using System.Collections.Generic;

using obritia.Game;

public class TorchItemBehaviour_Weapon : TorchItemBehaviour
{
	public uint _attackMinVal;
	public uint _attackMaxVal;
	public Dictionary<TorchItemDef.ItemData.OptionName, ItemOption> _options = new Dictionary<TorchItemDef.ItemData.OptionName, ItemOption>();
}
