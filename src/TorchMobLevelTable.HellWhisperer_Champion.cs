/*
 * Builds the level table for one mob: forty hand-written MobLevelData rows for levels 1 to 40,
 * stored in _table under key 81 as an array. The shared _mobLevelDataList is cleared first. Each
 * row is then filled field by field and appended in ascending level order, so a row's array
 * position is always its level minus one. Attack and hp rise in steps over bands of levels, and
 * gainExp rises at every level. Nine of the fifteen stat fields hold one value in all forty rows.
 * The list is copied out with ToArray only after the last row is added, so _table receives the
 * finished set of forty rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TorchMobLevelTable : MonoBehaviour
{
    /// <summary>
    /// Takes no arguments and writes only to _mobLevelDataList and _table. It must run before
    /// anything reads key 81 from _table. All values are literals, so retuning this mob means
    /// editing the rows below directly.
    /// </summary>
    private void AddHellWhisperer_ChampionLevelData()
    {
        // The clear is needed because _mobLevelDataList is a class field, not a local. Without it,
        // rows left over from an earlier fill would be copied into the array ahead of level 1, and
        // every level would shift to a wrong index. After the clear, the list holds exactly the
        // forty rows added below when ToArray runs.
        _mobLevelDataList.Clear();

        // Each row starts from a fresh MobLevelData. All sixteen fields this table uses are set
        // explicitly, zeros included, so no row relies on the type's default values or on values
        // from the row before it.
        var data1 = new MobLevelData();
        // The level value matches the order of the Add calls: level n lands at array index n - 1,
        // for example level 1 at index 0 and level 40 at index 39. The trailing number pairs group
        // rows into bands with steps inside each band.
        data1.level = 1; //1 - 1
        // In this first band hp is attack times 9.6: 75 × 9.6 = 720. Later rows keep a fixed
        // multiplier within several bands, which gives a quick check when editing a pair.
        data1.attack = 75;
        data1.hp = 720;
        // gainExp is the only stat that rises at every one of the forty levels. The step between
        // neighbouring rows shrinks from 113 (238 to 351) to about 38 near the end (2730 to 2768).
        // Edits here should keep the column strictly increasing.
        data1.gainExp = 238;
        // attackSpeedRate 1.1, moveSpeed 5.6 and critProb 0.01 are the same in all forty rows, so
        // changing one of them for this mob means changing it in every row.
        data1.attackSpeedRate = 1.1f;
        data1.moveSpeed = 5.6f;
        data1.critProb = 0.01f;
        // attackProb is 0.6 for levels 1 to 10 and 0.7 from level 11 through level 40.
        data1.attackProb = 0.6f;
        // rangeAttackProb is 0 in every row of this table.
        data1.rangeAttackProb = 0.0f;
        // specialAttackProb is 0.2 for levels 1 to 20 and rises to 0.5 from level 21 onward.
        data1.specialAttackProb = 0.2f;
        // attackDelayRate 1.0 and decisionInterval 2.0 do not change at any level here.
        data1.attackDelayRate = 1.0f;
        data1.decisionInterval = 2.0f;
        // chanceToHit, timeEarned and blockProb are 0 in all forty rows.
        data1.chanceToHit = 0.0f;
        // Armor equals the level for levels 1 to 10 (1.0 up to 10.0). It then stays at 10 through
        // level 29, is 15 for levels 30 to 35, and is 10 again for levels 36 to 40.
        data1.armor = 1.0f;
        data1.timeEarned = 0f;
        data1.blockProb = 0f;
        // Add appends to the end, so the order of these Add calls, not the level field, decides
        // each row's index in the final array.
        _mobLevelDataList.Add(data1);

        var data2 = new MobLevelData();
        data2.level = 2; //1 - 2
        // Level 2 scales level 1 by 1.5: 75 × 1.5 = 112.5, stored as 113. hp uses the unrounded
        // value: 112.5 × 9.6 = 1080, which is also 720 × 1.5.
        data2.attack = 113;
        data2.hp = 1080;
        data2.gainExp = 351;
        data2.attackSpeedRate = 1.1f;
        data2.moveSpeed = 5.6f;
        data2.critProb = 0.01f;
        data2.attackProb = 0.6f;
        data2.rangeAttackProb = 0.0f;
        data2.specialAttackProb = 0.2f;
        data2.attackDelayRate = 1.0f;
        data2.decisionInterval = 2.0f;
        data2.chanceToHit = 0.0f;
        data2.armor = 2.0f;
        data2.timeEarned = 0f;
        data2.blockProb = 0f;
        _mobLevelDataList.Add(data2);

        var data3 = new MobLevelData();
        data3.level = 3; //1 - 3
        // Level 3 is exactly double level 1: attack 150 = 75 × 2 and hp 1440 = 150 × 9.6.
        data3.attack = 150;
        data3.hp = 1440;
        data3.gainExp = 458;
        data3.attackSpeedRate = 1.1f;
        data3.moveSpeed = 5.6f;
        data3.critProb = 0.01f;
        data3.attackProb = 0.6f;
        data3.rangeAttackProb = 0.0f;
        data3.specialAttackProb = 0.2f;
        data3.attackDelayRate = 1.0f;
        data3.decisionInterval = 2.0f;
        data3.chanceToHit = 0.0f;
        data3.armor = 3.0f;
        data3.timeEarned = 0f;
        data3.blockProb = 0f;
        _mobLevelDataList.Add(data3);

        // 4레벨부터는 공격력, HP 동일하나 레벨대에 따라 경험치, 방어력 조정
        var data4 = new MobLevelData();
        data4.level = 4; //1 - 4
        // Levels 3, 4 and 5 all carry attack 150 and hp 1440. The next change in these two fields
        // comes at level 6.
        data4.attack = 150;
        data4.hp = 1440;
        data4.gainExp = 563;
        data4.attackSpeedRate = 1.1f;
        data4.moveSpeed = 5.6f;
        data4.critProb = 0.01f;
        data4.attackProb = 0.6f;
        data4.rangeAttackProb = 0.0f;
        data4.specialAttackProb = 0.2f;
        data4.attackDelayRate = 1.0f;
        data4.decisionInterval = 2.0f;
        data4.chanceToHit = 0.0f;
        // Armor keeps rising by one per level here even though attack and hp stay flat.
        data4.armor = 4.0f;
        data4.timeEarned = 0f;
        data4.blockProb = 0f;
        _mobLevelDataList.Add(data4);

        var data5 = new MobLevelData();
        data5.level = 5; //1 - 5
        data5.attack = 150;
        data5.hp = 1440;
        data5.gainExp = 663;
        data5.attackSpeedRate = 1.1f;
        data5.moveSpeed = 5.6f;
        data5.critProb = 0.01f;
        data5.attackProb = 0.6f;
        data5.rangeAttackProb = 0.0f;
        data5.specialAttackProb = 0.2f;
        data5.attackDelayRate = 1.0f;
        data5.decisionInterval = 2.0f;
        data5.chanceToHit = 0.0f;
        data5.armor = 5.0f;
        data5.timeEarned = 0f;
        data5.blockProb = 0f;
        _mobLevelDataList.Add(data5);

        var data6 = new MobLevelData();
        data6.level = 6; //2 - 1
        // The second band starts here. Attack is 150 × 1.75 = 262.5, stored as 263. hp switches to
        // a 11.52 multiplier on the unrounded attack: 262.5 × 11.52 = 3024. Levels 6 to 10 share
        // both values.
        data6.attack = 263;
        data6.hp = 3024;
        data6.gainExp = 760;
        data6.attackSpeedRate = 1.1f;
        data6.moveSpeed = 5.6f;
        data6.critProb = 0.01f;
        data6.attackProb = 0.6f;
        data6.rangeAttackProb = 0.0f;
        data6.specialAttackProb = 0.2f;
        data6.attackDelayRate = 1.0f;
        data6.decisionInterval = 2.0f;
        data6.chanceToHit = 0.0f;
        // Armor still equals the level and reaches its first ceiling of 10 at level 10.
        data6.armor = 6.0f;
        data6.timeEarned = 0f; 
        data6.blockProb = 0f;
        _mobLevelDataList.Add(data6);

        var data7 = new MobLevelData();
        data7.level = 7; //2 - 2
        data7.attack = 263;
        data7.hp = 3024;
        data7.gainExp = 853;
        data7.attackSpeedRate = 1.1f;
        data7.moveSpeed = 5.6f;
        data7.critProb = 0.01f;
        data7.attackProb = 0.6f;
        data7.rangeAttackProb = 0.0f;
        data7.specialAttackProb = 0.2f;
        data7.attackDelayRate = 1.0f;
        data7.decisionInterval = 2.0f;
        data7.chanceToHit = 0.0f;
        data7.armor = 7.0f;
        data7.timeEarned = 0f;
        data7.blockProb = 0f;
        _mobLevelDataList.Add(data7);

        var data8 = new MobLevelData();
        data8.level = 8;//2 - 3
        data8.attack = 263;
        data8.hp = 3024;
        data8.gainExp = 943;
        data8.attackSpeedRate = 1.1f;
        data8.moveSpeed = 5.6f;
        data8.critProb = 0.01f;
        data8.attackProb = 0.6f;
        data8.rangeAttackProb = 0.0f;
        data8.specialAttackProb = 0.2f;
        data8.attackDelayRate = 1.0f;
        data8.decisionInterval = 2.0f;
        data8.chanceToHit = 0.0f;
        data8.armor = 8.0f;
        data8.timeEarned = 0f;
        data8.blockProb = 0f;
        _mobLevelDataList.Add(data8);

        var data9 = new MobLevelData();
        data9.level = 9;//2 - 4
        data9.attack = 263;
        data9.hp = 3024;
        data9.gainExp = 1030;
        data9.attackSpeedRate = 1.1f;
        data9.moveSpeed = 5.6f;
        data9.critProb = 0.01f;
        data9.attackProb = 0.6f;
        data9.rangeAttackProb = 0.0f;
        data9.specialAttackProb = 0.2f;
        data9.attackDelayRate = 1.0f;
        data9.decisionInterval = 2.0f;
        data9.chanceToHit = 0.0f;
        data9.armor = 9.0f;
        data9.timeEarned = 0f;
        data9.blockProb = 0f;
        _mobLevelDataList.Add(data9);

        var data10 = new MobLevelData();
        data10.level = 10;//2 - 5
        data10.attack = 263;
        data10.hp = 3024;
        data10.gainExp = 1114;
        data10.attackSpeedRate = 1.1f;
        data10.moveSpeed = 5.6f;
        data10.critProb = 0.01f;
        data10.attackProb = 0.6f;
        data10.rangeAttackProb = 0.0f;
        data10.specialAttackProb = 0.2f;
        data10.attackDelayRate = 1.0f;
        data10.decisionInterval = 2.0f;
        data10.chanceToHit = 0.0f;
        data10.armor = 10.0f;
        data10.timeEarned = 0f;
        data10.blockProb = 0f;
        _mobLevelDataList.Add(data10);

        var data11 = new MobLevelData();
        data11.level = 11;//3 - 1
        // Third band, levels 11 to 15. Attack is 575 and hp is 575 × 11.52 = 6624, both unchanged
        // for five rows.
        data11.attack = 575;
        data11.hp = 6624;
        data11.gainExp = 1195;
        data11.attackSpeedRate = 1.1f;
        data11.moveSpeed = 5.6f;
        data11.critProb = 0.01f;
        // From this row on, attackProb is 0.7 in every remaining level.
        data11.attackProb = 0.7f;
        data11.rangeAttackProb = 0.0f;
        data11.specialAttackProb = 0.2f;
        data11.attackDelayRate = 1.0f;
        data11.decisionInterval = 2.0f;
        data11.chanceToHit = 0.0f;
        // Armor no longer follows the level. It holds at 10 from here until level 29.
        data11.armor = 10.0f;
        data11.timeEarned = 0f;
        data11.blockProb = 0f;
        _mobLevelDataList.Add(data11);

        var data12 = new MobLevelData();
        data12.level = 12;//3 - 2
        data12.attack = 575;
        data12.hp = 6624;
        data12.gainExp = 1274;
        data12.attackSpeedRate = 1.1f;
        data12.moveSpeed = 5.6f;
        data12.critProb = 0.01f;
        data12.attackProb = 0.7f;
        data12.rangeAttackProb = 0.0f;
        data12.specialAttackProb = 0.2f;
        data12.attackDelayRate = 1.0f;
        data12.decisionInterval = 2.0f;
        data12.chanceToHit = 0.0f;
        data12.armor = 10.0f;
        data12.timeEarned = 0f;
        data12.blockProb = 0f;
        _mobLevelDataList.Add(data12);

        var data13 = new MobLevelData();
        data13.level = 13;//3 - 3
        data13.attack = 575;
        data13.hp = 6624;
        data13.gainExp = 1350;
        data13.attackSpeedRate = 1.1f;
        data13.moveSpeed = 5.6f;
        data13.critProb = 0.01f;
        data13.attackProb = 0.7f;
        data13.rangeAttackProb = 0.0f;
        data13.specialAttackProb = 0.2f;
        data13.attackDelayRate = 1.0f;
        data13.decisionInterval = 2.0f;
        data13.chanceToHit = 0.0f;
        data13.armor = 10.0f;
        data13.timeEarned = 0f;
        data13.blockProb = 0f;
        _mobLevelDataList.Add(data13);

        var data14= new MobLevelData();
        data14.level = 14;//3 - 4
        data14.attack = 575;
        data14.hp = 6624;
        data14.gainExp = 1424;
        data14.attackSpeedRate = 1.1f;
        data14.moveSpeed = 5.6f;
        data14.critProb = 0.01f;
        data14.attackProb = 0.7f;
        data14.rangeAttackProb = 0.0f;
        data14.specialAttackProb = 0.2f;
        data14.attackDelayRate = 1.0f;
        data14.decisionInterval = 2.0f;
        data14.chanceToHit = 0.0f;
        data14.armor = 10.0f;
        data14.timeEarned = 0f;
        data14.blockProb = 0f;
        _mobLevelDataList.Add(data14);

        var data15 = new MobLevelData();
        data15.level = 15;//3 - 5
        data15.attack = 575;
        data15.hp = 6624;
        data15.gainExp = 1495;
        data15.attackSpeedRate = 1.1f;
        data15.moveSpeed = 5.6f;
        data15.critProb = 0.01f;
        data15.attackProb = 0.7f;
        data15.rangeAttackProb = 0.0f;
        data15.specialAttackProb = 0.2f;
        data15.attackDelayRate = 1.0f;
        data15.decisionInterval = 2.0f;
        data15.chanceToHit = 0.0f;
        data15.armor = 10.0f;
        data15.timeEarned = 0f;
        data15.blockProb = 0f;
        _mobLevelDataList.Add(data15);

        var data16 = new MobLevelData();
        data16.level = 16;//4 - 1
        // Fourth band, levels 16 to 20. Attack is 825 and hp keeps the 11.52 multiplier: 825 ×
        // 11.52 = 9504.
        data16.attack = 825;
        data16.hp = 9504;
        data16.gainExp = 1565;
        data16.attackSpeedRate = 1.1f;
        data16.moveSpeed = 5.6f;
        data16.critProb = 0.01f;
        data16.attackProb = 0.7f;
        data16.rangeAttackProb = 0.0f;
        data16.specialAttackProb = 0.2f;
        data16.attackDelayRate = 1.0f;
        data16.decisionInterval = 2.0f;
        data16.chanceToHit = 0.0f;
        data16.armor = 10.0f;
        data16.timeEarned = 0f;
        data16.blockProb = 0f;
        _mobLevelDataList.Add(data16);

        var data17 = new MobLevelData();
        data17.level = 17;//4 - 2
        data17.attack = 825;
        data17.hp = 9504;
        data17.gainExp = 1632;
        data17.attackSpeedRate = 1.1f;
        data17.moveSpeed = 5.6f;
        data17.critProb = 0.01f;
        data17.attackProb = 0.7f;
        data17.rangeAttackProb = 0.0f;
        data17.specialAttackProb = 0.2f;
        data17.attackDelayRate = 1.0f;
        data17.decisionInterval = 2.0f;
        data17.chanceToHit = 0.0f;
        data17.armor = 10.0f;
        data17.timeEarned = 0f;
        data17.blockProb = 0f;
        _mobLevelDataList.Add(data17);

        var data18 = new MobLevelData();
        data18.level = 18;//4 - 3
        data18.attack = 825;
        data18.hp = 9504;
        data18.gainExp = 1698;
        data18.attackSpeedRate = 1.1f;
        data18.moveSpeed = 5.6f;
        data18.critProb = 0.01f;
        data18.attackProb = 0.7f;
        data18.rangeAttackProb = 0.0f;
        data18.specialAttackProb = 0.2f;
        data18.attackDelayRate = 1.0f;
        data18.decisionInterval = 2.0f;
        data18.chanceToHit = 0.0f;
        data18.armor = 10.0f;
        data18.timeEarned = 0f;
        data18.blockProb = 0f;
        _mobLevelDataList.Add(data18);

        var data19 = new MobLevelData();
        data19.level = 19;//4 - 4
        data19.attack = 825;
        data19.hp = 9504;
        data19.gainExp = 1761;
        data19.attackSpeedRate = 1.1f;
        data19.moveSpeed = 5.6f;
        data19.critProb = 0.01f;
        data19.attackProb = 0.7f;
        data19.rangeAttackProb = 0.0f;
        data19.specialAttackProb = 0.2f;
        data19.attackDelayRate = 1.0f;
        data19.decisionInterval = 2.0f;
        data19.chanceToHit = 0.0f;
        data19.armor = 10.0f;
        data19.timeEarned = 0f;
        data19.blockProb = 0f;
        _mobLevelDataList.Add(data19);

        var data20 = new MobLevelData();
        data20.level = 20;//4 - 5
        data20.attack = 825;
        data20.hp = 9504;
        data20.gainExp = 1823;
        data20.attackSpeedRate = 1.1f;
        data20.moveSpeed = 5.6f;
        data20.critProb = 0.01f;
        data20.attackProb = 0.7f;
        data20.rangeAttackProb = 0.0f;
        data20.specialAttackProb = 0.2f;
        data20.attackDelayRate = 1.0f;
        data20.decisionInterval = 2.0f;
        data20.chanceToHit = 0.0f;
        data20.armor = 10.0f;
        data20.timeEarned = 0f;
        data20.blockProb = 0f;
        _mobLevelDataList.Add(data20);

        var data21 = new MobLevelData();
        data21.level = 21;//5 - 1
        // Fifth band, levels 21 to 25. Attack nearly doubles to 1600, and hp returns to the first
        // band's 9.6 multiplier: 1600 × 9.6 = 15360.
        data21.attack = 1600;
        data21.hp = 15360;
        data21.gainExp = 1882;
        data21.attackSpeedRate = 1.1f;
        data21.moveSpeed = 5.6f;
        data21.critProb = 0.01f;
        data21.attackProb = 0.7f;
        data21.rangeAttackProb = 0.0f;
        // specialAttackProb jumps from 0.2 to 0.5 here and stays there through level 40.
        data21.specialAttackProb = 0.5f;
        data21.attackDelayRate = 1.0f;
        data21.decisionInterval = 2.0f;
        data21.chanceToHit = 0.0f;
        data21.armor = 10.0f;
        data21.timeEarned = 0f;
        data21.blockProb = 0f;
        _mobLevelDataList.Add(data21);

        var data22 = new MobLevelData();
        data22.level = 22;//5 - 2
        data22.attack = 1600;
        data22.hp = 15360;
        data22.gainExp = 1941;
        data22.attackSpeedRate = 1.1f;
        data22.moveSpeed = 5.6f;
        data22.critProb = 0.01f;
        data22.attackProb = 0.7f;
        data22.rangeAttackProb = 0.0f;
        data22.specialAttackProb = 0.5f;
        data22.attackDelayRate = 1.0f;
        data22.decisionInterval = 2.0f;
        data22.chanceToHit = 0.0f;
        data22.armor = 10.0f;
        data22.timeEarned = 0f;
        data22.blockProb = 0f;
        _mobLevelDataList.Add(data22);

        var data23 = new MobLevelData();
        data23.level = 23;//5 - 3
        data23.attack = 1600;
        data23.hp = 15360;
        data23.gainExp = 1997;
        data23.attackSpeedRate = 1.1f;
        data23.moveSpeed = 5.6f;
        data23.critProb = 0.01f;
        data23.attackProb = 0.7f;
        data23.rangeAttackProb = 0.0f;
        data23.specialAttackProb = 0.5f;
        data23.attackDelayRate = 1.0f;
        data23.decisionInterval = 2.0f;
        data23.chanceToHit = 0.0f;
        data23.armor = 10.0f;
        data23.timeEarned = 0f;
        data23.blockProb = 0f;
        _mobLevelDataList.Add(data23);

        var data24 = new MobLevelData();
        data24.level = 24;//5 - 4
        data24.attack = 1600;
        data24.hp = 15360;
        data24.gainExp = 2053;
        data24.attackSpeedRate = 1.1f;
        data24.moveSpeed = 5.6f;
        data24.critProb = 0.01f;
        data24.attackProb = 0.7f;
        data24.rangeAttackProb = 0.0f;
        data24.specialAttackProb = 0.5f;
        data24.attackDelayRate = 1.0f;
        data24.decisionInterval = 2.0f;
        data24.chanceToHit = 0.0f;
        data24.armor = 10.0f;
        data24.timeEarned = 0f;
        data24.blockProb = 0f;
        _mobLevelDataList.Add(data24);

        var data25 = new MobLevelData();
        data25.level = 25;//5 - 5
        data25.attack = 1600;
        data25.hp = 15360;
        data25.gainExp = 2106;
        data25.attackSpeedRate = 1.1f;
        data25.moveSpeed = 5.6f;
        data25.critProb = 0.01f;
        data25.attackProb = 0.7f;
        data25.rangeAttackProb = 0.0f;
        data25.specialAttackProb = 0.5f;
        data25.attackDelayRate = 1.0f;
        data25.decisionInterval = 2.0f;
        data25.chanceToHit = 0.0f;
        data25.armor = 10.0f;
        data25.timeEarned = 0f;
        data25.blockProb = 0f;
        _mobLevelDataList.Add(data25);

        var data26 = new MobLevelData();
        // Levels 26 to 30 carry no band label but form a band of their own. Attack is 1975 and hp
        // is 1975 × 9.6 = 18960 for all five rows.
        data26.level = 26;
        data26.attack = 1975;
        data26.hp = 18960;
        data26.gainExp = 2159;
        data26.attackSpeedRate = 1.1f;
        data26.moveSpeed = 5.6f;
        data26.critProb = 0.01f;
        data26.attackProb = 0.7f;
        data26.rangeAttackProb = 0.0f;
        data26.specialAttackProb = 0.5f;
        data26.attackDelayRate = 1.0f;
        data26.decisionInterval = 2.0f;
        data26.chanceToHit = 0.0f;
        data26.armor = 10.0f;
        data26.timeEarned = 0f;
        data26.blockProb = 0f;
        _mobLevelDataList.Add(data26);

        var data27 = new MobLevelData();
        data27.level = 27;
        data27.attack = 1975;
        data27.hp = 18960;
        data27.gainExp = 2209;
        data27.attackSpeedRate = 1.1f;
        data27.moveSpeed = 5.6f;
        data27.critProb = 0.01f;
        data27.attackProb = 0.7f;
        data27.rangeAttackProb = 0.0f;
        data27.specialAttackProb = 0.5f;
        data27.attackDelayRate = 1.0f;
        data27.decisionInterval = 2.0f;
        data27.chanceToHit = 0.0f;
        data27.armor = 10.0f;
        data27.timeEarned = 0f;
        data27.blockProb = 0f;
        _mobLevelDataList.Add(data27);

        var data28 = new MobLevelData();
        data28.level = 28;
        data28.attack = 1975;
        data28.hp = 18960;
        data28.gainExp = 2259;
        data28.attackSpeedRate = 1.1f;
        data28.moveSpeed = 5.6f;
        data28.critProb = 0.01f;
        data28.attackProb = 0.7f;
        data28.rangeAttackProb = 0.0f;
        data28.specialAttackProb = 0.5f;
        data28.attackDelayRate = 1.0f;
        data28.decisionInterval = 2.0f;
        data28.chanceToHit = 0.0f;
        data28.armor = 10.0f;
        data28.timeEarned = 0f;
        data28.blockProb = 0f;
        _mobLevelDataList.Add(data28);

        var data29 = new MobLevelData();
        data29.level = 29;
        data29.attack = 1975;
        data29.hp = 18960;
        data29.gainExp = 2307;
        data29.attackSpeedRate = 1.1f;
        data29.moveSpeed = 5.6f;
        data29.critProb = 0.01f;
        data29.attackProb = 0.7f;
        data29.rangeAttackProb = 0.0f;
        data29.specialAttackProb = 0.5f;
        data29.attackDelayRate = 1.0f;
        data29.decisionInterval = 2.0f;
        data29.chanceToHit = 0.0f;
        data29.armor = 10.0f;
        data29.timeEarned = 0f;
        data29.blockProb = 0f;
        _mobLevelDataList.Add(data29);

        var data30 = new MobLevelData();
        data30.level = 30;
        data30.attack = 1975;
        data30.hp = 18960;
        data30.gainExp = 2354;
        data30.attackSpeedRate = 1.1f;
        data30.moveSpeed = 5.6f;
        data30.critProb = 0.01f;
        data30.attackProb = 0.7f;
        data30.rangeAttackProb = 0.0f;
        data30.specialAttackProb = 0.5f;
        data30.attackDelayRate = 1.0f;
        data30.decisionInterval = 2.0f;
        data30.chanceToHit = 0.0f;
        // Level 30 is the first row with armor 15. The value carries into the next band through
        // level 35 while attack and hp stay at level 26's values.
        data30.armor = 15.0f;
        data30.timeEarned = 0f;
        data30.blockProb = 0f;
        _mobLevelDataList.Add(data30);

        var data31 = new MobLevelData();
        data31.level = 31;//6 - 1
        // Levels 31 to 35 share attack 3050 and hp 32560. The hp-to-attack ratio here is about
        // 10.68 and matches neither earlier multiplier.
        data31.attack = 3050;
        data31.hp = 32560;
        data31.gainExp = 2400;
        data31.attackSpeedRate = 1.1f;
        data31.moveSpeed = 5.6f;
        data31.critProb = 0.01f;
        data31.attackProb = 0.7f;
        data31.rangeAttackProb = 0.0f;
        data31.specialAttackProb = 0.5f;
        data31.attackDelayRate = 1.0f;
        data31.decisionInterval = 2.0f;
        data31.chanceToHit = 0.0f;
        data31.armor = 15.0f;
        data31.timeEarned = 0f;
        data31.blockProb = 0f;
        _mobLevelDataList.Add(data31);

        var data32 = new MobLevelData();
        data32.level = 32;//6 - 2
        data32.attack = 3050;
        data32.hp = 32560;
        data32.gainExp = 2445;
        data32.attackSpeedRate = 1.1f;
        data32.moveSpeed = 5.6f;
        data32.critProb = 0.01f;
        data32.attackProb = 0.7f;
        data32.rangeAttackProb = 0.0f;
        data32.specialAttackProb = 0.5f;
        data32.attackDelayRate = 1.0f;
        data32.decisionInterval = 2.0f;
        data32.chanceToHit = 0.0f;
        data32.armor = 15.0f;
        data32.timeEarned = 0f;
        data32.blockProb = 0f;
        _mobLevelDataList.Add(data32);

        var data33 = new MobLevelData();
        data33.level = 33;//6 - 3
        data33.attack = 3050;
        data33.hp = 32560;
        data33.gainExp = 2489;
        data33.attackSpeedRate = 1.1f;
        data33.moveSpeed = 5.6f;
        data33.critProb = 0.01f;
        data33.attackProb = 0.7f;
        data33.rangeAttackProb = 0.0f;
        data33.specialAttackProb = 0.5f;
        data33.attackDelayRate = 1.0f;
        data33.decisionInterval = 2.0f;
        data33.chanceToHit = 0.0f;
        data33.armor = 15.0f;
        data33.timeEarned = 0f;
        data33.blockProb = 0f;
        _mobLevelDataList.Add(data33);

        var data34 = new MobLevelData();
        data34.level = 34;//6 - 4
        data34.attack = 3050;
        data34.hp = 32560;
        data34.gainExp = 2532;
        data34.attackSpeedRate = 1.1f;
        data34.moveSpeed = 5.6f;
        data34.critProb = 0.01f;
        data34.attackProb = 0.7f;
        data34.rangeAttackProb = 0.0f;
        data34.specialAttackProb = 0.5f;
        data34.attackDelayRate = 1.0f;
        data34.decisionInterval = 2.0f;
        data34.chanceToHit = 0.0f;
        data34.armor = 15.0f;
        data34.timeEarned = 0f;
        data34.blockProb = 0f;
        _mobLevelDataList.Add(data34);

        var data35 = new MobLevelData();
        data35.level = 35;//6 - 5
        data35.attack = 3050;
        data35.hp = 32560;
        data35.gainExp = 2573;
        data35.attackSpeedRate = 1.1f;
        data35.moveSpeed = 5.6f;
        data35.critProb = 0.01f;
        data35.attackProb = 0.7f;
        data35.rangeAttackProb = 0.0f;
        data35.specialAttackProb = 0.5f;
        data35.attackDelayRate = 1.0f;
        data35.decisionInterval = 2.0f;
        data35.chanceToHit = 0.0f;
        data35.armor = 15.0f;
        data35.timeEarned = 0f;
        data35.blockProb = 0f;
        _mobLevelDataList.Add(data35);

        var data36 = new MobLevelData();
        data36.level = 36; //7 - 1
        // Levels 36 to 39 share attack 4425 and hp 42160. Unlike the earlier bands, this band's
        // values do not extend to its fifth row.
        data36.attack = 4425;
        data36.hp = 42160;
        data36.gainExp = 2614;
        data36.attackSpeedRate = 1.1f;
        data36.moveSpeed = 5.6f;
        data36.critProb = 0.01f;
        data36.attackProb = 0.7f;
        data36.rangeAttackProb = 0.0f;
        data36.specialAttackProb = 0.5f;
        data36.attackDelayRate = 1.0f;
        data36.decisionInterval = 2.0f;
        data36.chanceToHit = 0.0f;
        // Armor drops back from 15 to 10 at level 36 and stays at 10 for the last five rows.
        data36.armor = 10.0f;
        data36.timeEarned = 0f;
        data36.blockProb = 0f;
        _mobLevelDataList.Add(data36);

        var data37 = new MobLevelData();
        data37.level = 37; //7 - 2
        data37.attack = 4425;
        data37.hp = 42160;
        data37.gainExp = 2653;
        data37.attackSpeedRate = 1.1f;
        data37.moveSpeed = 5.6f;
        data37.critProb = 0.01f;
        data37.attackProb = 0.7f;
        data37.rangeAttackProb = 0.0f;
        data37.specialAttackProb = 0.5f;
        data37.attackDelayRate = 1.0f;
        data37.decisionInterval = 2.0f;
        data37.chanceToHit = 0.0f;
        data37.armor = 10.0f;
        data37.timeEarned = 0f;
        data37.blockProb = 0f;
        _mobLevelDataList.Add(data37);

        var data38 = new MobLevelData();
        data38.level = 38; //7 - 3
        data38.attack = 4425;
        data38.hp = 42160;
        data38.gainExp = 2693;
        data38.attackSpeedRate = 1.1f;
        data38.moveSpeed = 5.6f;
        data38.critProb = 0.01f;
        data38.attackProb = 0.7f;
        data38.rangeAttackProb = 0.0f;
        data38.specialAttackProb = 0.5f;
        data38.attackDelayRate = 1.0f;
        data38.decisionInterval = 2.0f;
        data38.chanceToHit = 0.0f;
        data38.armor = 10.0f;
        data38.timeEarned = 0f;
        data38.blockProb = 0f;
        _mobLevelDataList.Add(data38);

        var data39 = new MobLevelData();
        data39.level = 39; //7 - 4
        data39.attack = 4425;
        data39.hp = 42160;
        data39.gainExp = 2730;
        data39.attackSpeedRate = 1.1f;
        data39.moveSpeed = 5.6f;
        data39.critProb = 0.01f;
        data39.attackProb = 0.7f;
        data39.rangeAttackProb = 0.0f;
        data39.specialAttackProb = 0.5f;
        data39.attackDelayRate = 1.0f;
        data39.decisionInterval = 2.0f;
        data39.chanceToHit = 0.0f;
        data39.armor = 10.0f;
        data39.timeEarned = 0f;
        data39.blockProb = 0f;
        _mobLevelDataList.Add(data39);

        var data40 = new MobLevelData();
        data40.level = 40; //7 - 5
        // Level 40 is the only row in its band with its own attack and hp, 4897 and 50084, both
        // above levels 36 to 39. It is the highest level stored for key 81.
        data40.attack = 4897;
        data40.hp = 50084;
        data40.gainExp = 2768;
        data40.attackSpeedRate = 1.1f;
        data40.moveSpeed = 5.6f;
        data40.critProb = 0.01f;
        data40.attackProb = 0.7f;
        data40.rangeAttackProb = 0.0f;
        data40.specialAttackProb = 0.5f;
        data40.attackDelayRate = 1.0f;
        data40.decisionInterval = 2.0f;
        data40.chanceToHit = 0.0f;
        data40.armor = 10.0f;
        data40.timeEarned = 0f;
        data40.blockProb = 0f;
        _mobLevelDataList.Add(data40);

        // ToArray copies the list into a new array, so the Clear at the start of the next call
        // does not empty the stored table. The array holds the forty rows at indexes 0 to 39.
        // Calling the method again passes key 81 to _table.Add a second time.
        _table.Add(81, _mobLevelDataList.ToArray());
    }
}
