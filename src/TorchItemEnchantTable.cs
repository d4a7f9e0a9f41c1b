/*
 * Looks up per-level enchant entries for an item type. Each entry carries a fixed value range, a
 * stone count, two gold figures and a success chance in percent. Init fills a static dictionary
 * from item type to a list of entries once, and both lookups call it lazily. When an item type has
 * no list of its own, both lookups ask JDItemTable for the item's data and retry with its grade
 * cast to an item type, so an item can share the table of its grade. The list length also serves
 * as the maximum enchant level, which relies on Init adding levels 1 through N in order.
 */
using System.Collections.Generic;

using UnityEngine;

using PridaRix;

public class TorchItemEnchantTable
{
    /// <summary>
    /// Each list holds one entry per enchant level in the order Init adds them. Lookup goes by the
    /// stored _level, and list position matters only for the count in GetMaxEnchantLevel.
    /// </summary>
    static Dictionary<TorchItemDef.ItemType, List<TorchItemDef.ItemEnchantData>> _data;

    public TorchItemEnchantTable() { }

    /// <summary>
    /// Returns the entry whose _level matches, first trying the item's own type and then its
    /// grade's table. Level numbering starts at 1.
    /// </summary>
    public static TorchItemDef.ItemEnchantData GetEnchantData(TorchItemDef.ItemType itemType ,uint level )
    {
        if (_data == null)
        {
            Init();
        }

        // 자신랭크 몰루면, 핀매용 등급으로 찾기.
        if (false == _data.ContainsKey(itemType))
        {
            // This fallback runs on every call for item types without their own list, because the
            // resolved grade is not stored.
            TorchItemDef.ItemData itemData = JDItemTable.GetItemData(itemType);
            if (itemData == null)
            {
                // Without item data there is no grade to fall back to, so the lookup ends with
                // null.
                return null;
            }

            // The grade's numeric value is read as an ItemType. The retry below finds a list only
            // when that value equals one of the keys Init adds: Hair_G, Hair_F or Hair_SS.
            itemType = (TorchItemDef.ItemType)itemData.grade;
        }

        if (false == _data.ContainsKey(itemType))
        {
            // Null here as well when the grade maps to no list, so a caller cannot tell a missing
            // item from a missing table.
            return null;
        }

        List<TorchItemDef.ItemEnchantData> enchantDataList = _data[itemType];
        // A linear scan compares the stored _level. Level 0, or a level past the last entry,
        // returns null: Hair_G level 4 finds the 30 percent entry, and Hair_G level 5 returns
        // null.
        foreach (TorchItemDef.ItemEnchantData enchantData in enchantDataList)
        {
            if (level == enchantData._level)
            {
                return enchantData;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts entries rather than reading the highest _level, using the same grade fallback as
    /// GetEnchantData.
    /// </summary>
    public static uint GetMaxEnchantLevel(TorchItemDef.ItemType itemType)
    {
        if (_data == null)
        {
            Init();
        }

        // 자신랭크 몰루면, 핀매용 등급으로 찾기.
        if (false == _data.ContainsKey(itemType))
        {
            TorchItemDef.ItemData itemData = JDItemTable.GetItemData(itemType);
            if (itemData == null)
            {
                // Zero here and below means that no enchant table applies to the type.
                return 0;
            }

            itemType = (TorchItemDef.ItemType)itemData.grade;
        }

        if (false == _data.ContainsKey(itemType))
        {
            return 0;
        }

        List<TorchItemDef.ItemEnchantData> enchantDataList = _data[itemType];

        // The count equals the top level only because each list holds levels 1 to N with no gaps:
        // 4 for Hair_G, and 7 for Hair_F and Hair_SS.
        return (uint)enchantDataList.Count;
    }


    // 초기화
    public static void Init()
    {
        if (_data != null)
        {
            // Repeated calls return here, so the table is built once and both lookups can call
            // Init whenever _data is null.
            return;
        }
        _data = new Dictionary<TorchItemDef.ItemType, List<TorchItemDef.ItemEnchantData>>();

        //=====================
        // G Class 강화
        //=====================
        {
            // Every block below follows the same steps: fill one entry, create the list for its
            // item type on first use, then append. The blocks run in ascending level for each
            // type, which keeps GetMaxEnchantLevel's count equal to the top level.
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_G;

            data._level = 1;
            // _minVal equals _maxVal in every entry of this table, so each level's range is a
            // single value.
            data._minVal = 4;
            data._maxVal = 4;
            // Hair_G costs rise from 1 to 3, 6 and 9 stones and from 100 to 500 in _gold_b, while
            // _gold_a stays at 60. Success falls from 100 to 70, 50 and 30.
            data._stone = 1;
            data._gold_b = 100;
            data._gold_a = 60;

            data._successProb100 = 100; // 100%
            // The first Hair_G entry creates the list, and the later Hair_G blocks find it and
            // only append.
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_G;

            data._level = 2;
            data._minVal = 4;
            data._maxVal = 4;
            data._stone = 3;
            data._gold_b = 200;
            data._gold_a = 60;
            data._successProb100 = 70; // 70%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_G;

            data._level = 3;
            data._minVal = 12;
            data._maxVal = 12;
            data._stone = 6;
            data._gold_b = 300;
            data._gold_a = 60;
            data._successProb100 = 50; // 50%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_G;

            data._level = 4;
            data._minVal = 20;
            data._maxVal = 20;
            data._stone = 9;
            data._gold_b = 500;
            data._gold_a = 60;
            data._successProb100 = 30; // 30%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }

        //=====================
        // F Class 강화
        //=====================
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_F;

            data._level = 1;
            data._minVal = 3;
            data._maxVal = 3;
            // Hair_F stones go 2, 5, 8, 10, 14, 19, 25 over seven levels, while success drops from
            // 90 to 20.
            data._stone = 2;
            // Hair_F and Hair_SS entries set _gold_b to 0 and keep _gold_a at 57 at every level,
            // unlike Hair_G.
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 90; // 90%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_F;

            data._level = 2;
            data._minVal = 4;
            data._maxVal = 4;
            data._stone = 5;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 70; // 70%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_F;

            data._level = 3;
            data._minVal = 5;
            data._maxVal = 5;
            data._stone = 8;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 60; // 60%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_F;

            data._level = 4;
            data._minVal = 6;
            data._maxVal = 6;
            data._stone = 10;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 55; // 55%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_F;

            data._level = 5;
            data._minVal = 8;
            data._maxVal = 8;
            data._stone = 14;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 35; // 35%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_F;

            data._level = 6;
            data._minVal = 10;
            data._maxVal = 10;
            data._stone = 19;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 25; // 25%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_F;

            // Level 7 is the last Hair_F entry, so GetMaxEnchantLevel(Hair_F) returns 7.
            data._level = 7;
            data._minVal = 15;
            data._maxVal = 15;
            data._stone = 25;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 20; // 20%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }

        //=====================
        // SS Class 강화
        //=====================
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            // Hair_SS has the same seven levels and gold figures as Hair_F but needs more stones
            // (3, 6, 9, 12, 16, 22, 28). Its success chance is lower at levels 4, 6 and 7.
            data._itemType = TorchItemDef.ItemType.Hair_SS;

            data._level = 1;
            data._minVal = 3;
            data._maxVal = 3;
            data._stone = 3;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 90; // 90%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_SS;

            data._level = 2;
            data._minVal = 4;
            data._maxVal = 4;
            data._stone = 6;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 70; // 70%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_SS;

            data._level = 3;
            data._minVal = 5;
            data._maxVal = 5;
            data._stone = 9;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 60; // 60%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_SS;

            data._level = 4;
            data._minVal = 6;
            data._maxVal = 6;
            data._stone = 12;
            data._gold_b = 0;
            data._gold_a = 57;
        
            data._successProb100 = 50; // 50%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_SS;

            data._level = 5;
            data._minVal = 8;
            data._maxVal = 8;
            data._stone = 16;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 40; // 40%
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
        {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_SS;

            data._level = 6;
            data._minVal = 10;
            data._maxVal = 10;
            data._stone = 22;
            data._gold_b = 0;
            data._gold_a = 57;
    
            data._successProb100 = 20; // 20%   
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
         {
            TorchItemDef.ItemEnchantData data = new TorchItemDef.ItemEnchantData();
            data._itemType = TorchItemDef.ItemType.Hair_SS;

            // This is the last entry added. With it Hair_SS reaches seven entries, and
            // GetEnchantData(Hair_SS, 7) returns this 10 percent entry.
            data._level = 7;
            data._minVal = 15;
            data._maxVal = 15;
            data._stone = 28;
            data._gold_b = 0;
            data._gold_a = 57;

            data._successProb100 = 10; // 10%   
            if (_data.ContainsKey(data._itemType) == false) { _data.Add(data._itemType, new List<TorchItemDef.ItemEnchantData>()); }
            List<TorchItemDef.ItemEnchantData> list = _data[data._itemType];
            list.Add(data);
        }
    }
}
