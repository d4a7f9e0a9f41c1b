/*
 * A dropped necklace holds its options, keyed by option name.
 */
using System.Collections.Generic;

using obritia.Game;

public class TorchItemBehaviour_Accessary : TorchItemBehaviour
{
	public Dictionary<TorchItemDef.ItemData.OptionName, ItemOption> _options = new Dictionary<TorchItemDef.ItemData.OptionName, ItemOption>();
}
