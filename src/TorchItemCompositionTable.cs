/*
 * Holds item composition recipes, such as three lower stones plus gold and gems turned into one
 * higher stone at a given success chance. The recipes are built once into a static dictionary on
 * the first lookup.
 */
using System.Collections.Generic;

using UnityEngine;

using PridaRix;


public class TorchItemCompositionTable
{

    /// <summary>
    /// Keyed by source item type, so each source type has at most one recipe, and a second Add with
    /// the same source would throw.
    /// </summary>
    static Dictionary<TorchItemDef.ItemType, TorchItemDef.ItemCompositionData> _data;

    public TorchItemCompositionTable() { }

    public static TorchItemDef.ItemCompositionData GetCompositionData(TorchItemDef.ItemType itemType)
    {
        if (_data == null)
        {
            Init();
        }

        if (_data.ContainsKey(itemType))
        {
            return _data[itemType];
        }
        // A type with no recipe, including HighStone here, yields null rather than an exception.
        return null;
    }


    //==== 초기화
    public static void Init()
    {
        // Repeated calls return here, so GetCompositionData can call Init without checking first.
        if (_data != null)
        {
            return;
        }
        _data = new Dictionary<TorchItemDef.ItemType, TorchItemDef.ItemCompositionData>();

        //==== 하급석 => 중급석
        TorchItemDef.ItemCompositionData data00 = new TorchItemDef.ItemCompositionData();
        data00._srcItemType = TorchItemDef.ItemType.NormalStone;    // 하급 
        data00._srcCount = 3;   // 3개
        data00._dstItemType = TorchItemDef.ItemType.MiddleStone;    // => 중급
        data00._dstCount = 1;   // 1개
        data00._gold = 100;
        data00._gem = 1;
        data00._successProb100 = 90;    // 90%
        _data.Add(data00._srcItemType, data00);

        //==== 중급석 => 상급석
        TorchItemDef.ItemCompositionData data01 = new TorchItemDef.ItemCompositionData();
        data01._srcItemType = TorchItemDef.ItemType.MiddleStone;    // 중급 
        data01._srcCount = 3;   // 3개
        data01._dstItemType = TorchItemDef.ItemType.HighStone;    // => 상급
        data01._dstCount = 1;   // 1개
        data01._gold = 500;
        data01._gem = 2;
        data01._successProb100 = 80;    // 80%
        _data.Add(data01._srcItemType, data01);
    }
}
