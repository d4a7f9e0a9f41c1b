/*
 * Builds one monster's per-level stat table. The method empties the shared _mobLevelDataList
 * buffer, creates forty MobLevelData records for levels 1 to 40 in ascending order, and appends
 * each one to the buffer. It then copies the buffer into an array and stores it in _table under
 * key 21. The buffer is a field, not a local, so it is shared state: the Clear at the start throws
 * away whatever an earlier fill left, and only the array copy made at the end survives the next
 * fill. Combat stats rise in tiers, while experience rises at every level.
 */
using UnityEngine;

public partial class TorchMobLevelTable : MonoBehaviour
{
    /// <summary>
    /// Key 21 exists in _table only after this method has run, because this is where it is written.
    /// Every record sets the same sixteen fields explicitly, so no level relies on a MobLevelData
    /// default value. Changing a stat for a whole tier means editing each record in that tier,
    /// because no values are shared between records.
    /// </summary>
    private void AddHellAvenger_ChampionLevelData() {
        // The clear has to come first because the list is a shared field. Without it, these forty
        // entries would be appended after any records left by an earlier fill. The stored array
        // would then contain those records too, and level 1 would no longer sit at index 0.
        _mobLevelDataList.Clear();

        // Level 1 is the weakest record: 150 attack, 1000 hp, 349 experience.
        MobLevelData l1 = new MobLevelData();
        // The level field repeats the record's position. Records are added in ascending order, so
        // index i of the final array holds level i + 1. For example, index 0 is level 1 and index
        // 39 is level 40.
        l1.level = 1;
        // Attack and hp change only at tier boundaries. Attack changes at levels 2, 3, 6, 11, 16,
        // 21, 26, 31, 35 and 40. Hp changes at the same levels except that its step comes at 36
        // instead of 35. Inside a tier, the records repeat the same combat values.
        l1.attack = 150;
        l1.hp = 1000;
        // Apart from level, gainExp is the only field that changes at every level. It always
        // rises, by a step that mostly shrinks: +165 from level 1 to 2 (349 to 514), down to +55
        // from level 39 to 40 (4004 to 4059).
        l1.gainExp = 349;
        // attackSpeedRate and attackDelayRate are 1, moveSpeed is 4.5, critProb is 0.01 and
        // decisionInterval is 1.5 at all forty levels. Speed, crit chance and decision rate
        // therefore do not scale with level. Only attack, hp, armor, attackProb and gainExp do.
        l1.attackSpeedRate = 1f;
        l1.moveSpeed = 4.50f;
        l1.critProb = 0.01f;
        // attackProb moves in three bands: 0.6 for levels 1 to 10, 0.8 for levels 11 to 20, and 1
        // for levels 21 to 40.
        l1.attackProb = 0.6f;
        // Every level pairs rangeAttackProb 0 with specialAttackProb 0.6. Neither value changes
        // anywhere in the table, so tuning either one means editing all forty records.
        l1.rangeAttackProb = 0.0f;
        l1.specialAttackProb = 0.6f;
        l1.attackDelayRate = 1.00f;
        l1.decisionInterval = 1.5f;
        l1.chanceToHit = 0f;
        // armor is 0 through level 30. It becomes 10 at level 31 and 15 from level 36 on.
        // chanceToHit, timeEarned and blockProb are 0 at every level.
        l1.armor = 0;
        l1.timeEarned = 0;
        l1.blockProb = 0f;
        
        // Each record is appended as soon as it is filled. The order of these Add calls, not the
        // level field, decides where each record lands in the stored array.
        _mobLevelDataList.Add(l1);

        // Level 2 is a one-level tier: attack rises by half, from 150 to 225, and hp triples, from
        // 1000 to 3000.
        MobLevelData l2 = new MobLevelData();
        l2.level = 2;
        l2.attack = 225;
        l2.hp = 3000;
        l2.gainExp = 514;
        l2.attackSpeedRate = 1f;
        l2.moveSpeed = 4.50f;
        l2.critProb = 0.01f;
        l2.attackProb = 0.6f;
        l2.rangeAttackProb = 0.0f;
        l2.specialAttackProb = 0.6f;
        l2.attackDelayRate = 1.00f;
        l2.decisionInterval = 1.5f;
        l2.chanceToHit = 0f;
        l2.armor = 0;
        l2.timeEarned = 0;
        l2.blockProb = 0f;
        
        _mobLevelDataList.Add(l2);

        // Levels 3 to 5 share attack 300 and hp 4000. Only level and gainExp differ between these
        // three records.
        MobLevelData l3 = new MobLevelData();
        l3.level = 3;
        l3.attack = 300;
        l3.hp = 4000;
        l3.gainExp = 673;
        l3.attackSpeedRate = 1f;
        l3.moveSpeed = 4.50f;
        l3.critProb = 0.01f;
        l3.attackProb = 0.6f;
        l3.rangeAttackProb = 0.0f;
        l3.specialAttackProb = 0.6f;
        l3.attackDelayRate = 1.00f;
        l3.decisionInterval = 1.5f;
        l3.chanceToHit = 0f;
        l3.armor = 0;
        l3.timeEarned = 0;
        l3.blockProb = 0f;
        
        _mobLevelDataList.Add(l3);

        // Level 4 repeats level 3's combat values exactly. Its gainExp of 825 is the only real
        // difference.
        MobLevelData l4 = new MobLevelData();
        l4.level = 4;
        l4.attack = 300;
        l4.hp = 4000;
        l4.gainExp = 825;
        l4.attackSpeedRate = 1f;
        l4.moveSpeed = 4.50f;
        l4.critProb = 0.01f;
        l4.attackProb = 0.6f;
        l4.rangeAttackProb = 0.0f;
        l4.specialAttackProb = 0.6f;
        l4.attackDelayRate = 1.00f;
        l4.decisionInterval = 1.5f;
        l4.chanceToHit = 0f;
        l4.armor = 0;
        l4.timeEarned = 0;
        l4.blockProb = 0f;
        
        _mobLevelDataList.Add(l4);

        MobLevelData l5 = new MobLevelData();
        l5.level = 5;
        l5.attack = 300;
        l5.hp = 4000;
        l5.gainExp = 972;
        l5.attackSpeedRate = 1f;
        l5.moveSpeed = 4.50f;
        l5.critProb = 0.01f;
        l5.attackProb = 0.6f;
        l5.rangeAttackProb = 0.0f;
        l5.specialAttackProb = 0.6f;
        l5.attackDelayRate = 1.00f;
        l5.decisionInterval = 1.5f;
        l5.chanceToHit = 0f;
        l5.armor = 0;
        l5.timeEarned = 0;
        l5.blockProb = 0f;
        
        _mobLevelDataList.Add(l5);

        // Tier for levels 6 to 10: attack 525, which is 1.75 times 300, and hp 7000. Inside the
        // tier, only level and gainExp vary.
        MobLevelData l6 = new MobLevelData();
        l6.level = 6;
        l6.attack = 525;
        l6.hp = 7000;
        l6.gainExp = 1113;
        l6.attackSpeedRate = 1f;
        l6.moveSpeed = 4.50f;
        l6.critProb = 0.01f;
        l6.attackProb = 0.6f;
        l6.rangeAttackProb = 0.0f;
        l6.specialAttackProb = 0.6f;
        l6.attackDelayRate = 1.00f;
        l6.decisionInterval = 1.5f;
        l6.chanceToHit = 0f;
        l6.armor = 0;
        l6.timeEarned = 0;
        l6.blockProb = 0f;
        
        _mobLevelDataList.Add(l6);

        MobLevelData l7 = new MobLevelData();
        l7.level = 7;
        l7.attack = 525;
        l7.hp = 7000;
        l7.gainExp = 1251;
        l7.attackSpeedRate = 1f;
        l7.moveSpeed = 4.50f;
        l7.critProb = 0.01f;
        l7.attackProb = 0.6f;
        l7.rangeAttackProb = 0.0f;
        l7.specialAttackProb = 0.6f;
        l7.attackDelayRate = 1.00f;
        l7.decisionInterval = 1.5f;
        l7.chanceToHit = 0f;
        l7.armor = 0;
        l7.timeEarned = 0;
        l7.blockProb = 0f;
        
        _mobLevelDataList.Add(l7);

        MobLevelData l8 = new MobLevelData();
        l8.level = 8;
        l8.attack = 525;
        l8.hp = 7000;
        l8.gainExp = 1383;
        l8.attackSpeedRate = 1f;
        l8.moveSpeed = 4.50f;
        l8.critProb = 0.01f;
        l8.attackProb = 0.6f;
        l8.rangeAttackProb = 0.0f;
        l8.specialAttackProb = 0.6f;
        l8.attackDelayRate = 1.00f;
        l8.decisionInterval = 1.5f;
        l8.chanceToHit = 0f;
        l8.armor = 0;
        l8.timeEarned = 0;
        l8.blockProb = 0f;
        
        _mobLevelDataList.Add(l8);

        MobLevelData l9 = new MobLevelData();
        l9.level = 9;
        l9.attack = 525;
        l9.hp = 7000;
        l9.gainExp = 1510;
        l9.attackSpeedRate = 1f;
        l9.moveSpeed = 4.50f;
        l9.critProb = 0.01f;
        l9.attackProb = 0.6f;
        l9.rangeAttackProb = 0.0f;
        l9.specialAttackProb = 0.6f;
        l9.attackDelayRate = 1.00f;
        l9.decisionInterval = 1.5f;
        l9.chanceToHit = 0f;
        l9.armor = 0;
        l9.timeEarned = 0;
        l9.blockProb = 0f;
        
        _mobLevelDataList.Add(l9);

        MobLevelData l10 = new MobLevelData();
        l10.level = 10;
        l10.attack = 525;
        l10.hp = 7000;
        l10.gainExp = 1633;
        l10.attackSpeedRate = 1f;
        l10.moveSpeed = 4.50f;
        l10.critProb = 0.01f;
        l10.attackProb = 0.6f;
        l10.rangeAttackProb = 0.0f;
        l10.specialAttackProb = 0.6f;
        l10.attackDelayRate = 1.00f;
        l10.decisionInterval = 1.5f;
        l10.chanceToHit = 0f;
        l10.armor = 0;
        l10.timeEarned = 0;
        l10.blockProb = 0f;
        
        _mobLevelDataList.Add(l10);

        // Level 11 starts the tier for levels 11 to 15, at attack 1150 and hp 15334. Both stats
        // roughly double from level 10: 525 to 1150, and 7000 to 15334.
        MobLevelData l11 = new MobLevelData();
        l11.level = 11;
        l11.attack = 1150;
        l11.hp = 15334;
        l11.gainExp = 1752;
        l11.attackSpeedRate = 1f;
        l11.moveSpeed = 4.50f;
        l11.critProb = 0.01f;
        // attackProb rises from 0.6 to 0.8 here, at the same level as the attack and hp jump.
        l11.attackProb = 0.8f;
        l11.rangeAttackProb = 0.0f;
        l11.specialAttackProb = 0.6f;
        l11.attackDelayRate = 1.00f;
        l11.decisionInterval = 1.5f;
        l11.chanceToHit = 0f;
        l11.armor = 0;
        l11.timeEarned = 0;
        l11.blockProb = 0f;
        
        _mobLevelDataList.Add(l11);

        MobLevelData l12 = new MobLevelData();
        l12.level = 12;
        l12.attack = 1150;
        l12.hp = 15334;
        l12.gainExp = 1869;
        l12.attackSpeedRate = 1f;
        l12.moveSpeed = 4.50f;
        l12.critProb = 0.01f;
        l12.attackProb = 0.8f;
        l12.rangeAttackProb = 0.0f;
        l12.specialAttackProb = 0.6f;
        l12.attackDelayRate = 1.00f;
        l12.decisionInterval = 1.5f;
        l12.chanceToHit = 0f;
        l12.armor = 0;
        l12.timeEarned = 0;
        l12.blockProb = 0f;
        
        _mobLevelDataList.Add(l12);

        MobLevelData l13 = new MobLevelData();
        l13.level = 13;
        l13.attack = 1150;
        l13.hp = 15334;
        l13.gainExp = 1980;
        l13.attackSpeedRate = 1f;
        l13.moveSpeed = 4.50f;
        l13.critProb = 0.01f;
        l13.attackProb = 0.8f;
        l13.rangeAttackProb = 0.0f;
        l13.specialAttackProb = 0.6f;
        l13.attackDelayRate = 1.00f;
        l13.decisionInterval = 1.5f;
        l13.chanceToHit = 0f;
        l13.armor = 0;
        l13.timeEarned = 0;
        l13.blockProb = 0f;
        
        _mobLevelDataList.Add(l13);

        MobLevelData l14 = new MobLevelData();
        l14.level = 14;
        l14.attack = 1150;
        l14.hp = 15334;
        l14.gainExp = 2088;
        l14.attackSpeedRate = 1f;
        l14.moveSpeed = 4.50f;
        l14.critProb = 0.01f;
        l14.attackProb = 0.8f;
        l14.rangeAttackProb = 0.0f;
        l14.specialAttackProb = 0.6f;
        l14.attackDelayRate = 1.00f;
        l14.decisionInterval = 1.5f;
        l14.chanceToHit = 0f;
        l14.armor = 0;
        l14.timeEarned = 0;
        l14.blockProb = 0f;
        
        _mobLevelDataList.Add(l14);

        MobLevelData l15 = new MobLevelData();
        l15.level = 15;
        l15.attack = 1150;
        l15.hp = 15334;
        l15.gainExp = 2193;
        l15.attackSpeedRate = 1f;
        l15.moveSpeed = 4.50f;
        l15.critProb = 0.01f;
        l15.attackProb = 0.8f;
        l15.rangeAttackProb = 0.0f;
        l15.specialAttackProb = 0.6f;
        l15.attackDelayRate = 1.00f;
        l15.decisionInterval = 1.5f;
        l15.chanceToHit = 0f;
        l15.armor = 0;
        l15.timeEarned = 0;
        l15.blockProb = 0f;
        
        _mobLevelDataList.Add(l15);

        // Levels 16 to 20: attack 1650 and hp 22000. attackProb stays at 0.8 through this tier.
        MobLevelData l16 = new MobLevelData();
        l16.level = 16;
        l16.attack = 1650;
        l16.hp = 22000;
        l16.gainExp = 2295;
        l16.attackSpeedRate = 1f;
        l16.moveSpeed = 4.50f;
        l16.critProb = 0.01f;
        l16.attackProb = 0.8f;
        l16.rangeAttackProb = 0.0f;
        l16.specialAttackProb = 0.6f;
        l16.attackDelayRate = 1.00f;
        l16.decisionInterval = 1.5f;
        l16.chanceToHit = 0f;
        l16.armor = 0;
        l16.timeEarned = 0;
        l16.blockProb = 0f;
        
        _mobLevelDataList.Add(l16);

        MobLevelData l17 = new MobLevelData();
        l17.level = 17;
        l17.attack = 1650;
        l17.hp = 22000;
        l17.gainExp = 2394;
        l17.attackSpeedRate = 1f;
        l17.moveSpeed = 4.50f;
        l17.critProb = 0.01f;
        l17.attackProb = 0.8f;
        l17.rangeAttackProb = 0.0f;
        l17.specialAttackProb = 0.6f;
        l17.attackDelayRate = 1.00f;
        l17.decisionInterval = 1.5f;
        l17.chanceToHit = 0f;
        l17.armor = 0;
        l17.timeEarned = 0;
        l17.blockProb = 0f;
        
        _mobLevelDataList.Add(l17);

        MobLevelData l18 = new MobLevelData();
        l18.level = 18;
        l18.attack = 1650;
        l18.hp = 22000;
        l18.gainExp = 2490;
        l18.attackSpeedRate = 1f;
        l18.moveSpeed = 4.50f;
        l18.critProb = 0.01f;
        l18.attackProb = 0.8f;
        l18.rangeAttackProb = 0.0f;
        l18.specialAttackProb = 0.6f;
        l18.attackDelayRate = 1.00f;
        l18.decisionInterval = 1.5f;
        l18.chanceToHit = 0f;
        l18.armor = 0;
        l18.timeEarned = 0;
        l18.blockProb = 0f;
        
        _mobLevelDataList.Add(l18);

        MobLevelData l19 = new MobLevelData();
        l19.level = 19;
        l19.attack = 1650;
        l19.hp = 22000;
        l19.gainExp = 2583;
        l19.attackSpeedRate = 1f;
        l19.moveSpeed = 4.50f;
        l19.critProb = 0.01f;
        l19.attackProb = 0.8f;
        l19.rangeAttackProb = 0.0f;
        l19.specialAttackProb = 0.6f;
        l19.attackDelayRate = 1.00f;
        l19.decisionInterval = 1.5f;
        l19.chanceToHit = 0f;
        l19.armor = 0;
        l19.timeEarned = 0;
        l19.blockProb = 0f;
        
        _mobLevelDataList.Add(l19);

        MobLevelData l20 = new MobLevelData();
        l20.level = 20;
        l20.attack = 1650;
        l20.hp = 22000;
        l20.gainExp = 2673;
        l20.attackSpeedRate = 1f;
        l20.moveSpeed = 4.50f;
        l20.critProb = 0.01f;
        l20.attackProb = 0.8f;
        l20.rangeAttackProb = 0.0f;
        l20.specialAttackProb = 0.6f;
        l20.attackDelayRate = 1.00f;
        l20.decisionInterval = 1.5f;
        l20.chanceToHit = 0f;
        l20.armor = 0;
        l20.timeEarned = 0;
        l20.blockProb = 0f;
        
        _mobLevelDataList.Add(l20);

        // Levels 21 to 25: attack 2560 and hp 34132.
        MobLevelData l21 = new MobLevelData();
        l21.level = 21;
        l21.attack = 2560;
        l21.hp = 34132;
        l21.gainExp = 2761;
        l21.attackSpeedRate = 1f;
        l21.moveSpeed = 4.50f;
        l21.critProb = 0.01f;
        // attackProb reaches 1 at level 21 and stays at 1 for every remaining level, so it never
        // goes above 1 anywhere in the table.
        l21.attackProb = 1f;
        l21.rangeAttackProb = 0.0f;
        l21.specialAttackProb = 0.6f;
        l21.attackDelayRate = 1.00f;
        l21.decisionInterval = 1.5f;
        l21.chanceToHit = 0f;
        l21.armor = 0;
        l21.timeEarned = 0;
        l21.blockProb = 0f;
        
        _mobLevelDataList.Add(l21);

        MobLevelData l22 = new MobLevelData();
        l22.level = 22;
        l22.attack = 2560;
        l22.hp = 34132;
        l22.gainExp = 2847;
        l22.attackSpeedRate = 1f;
        l22.moveSpeed = 4.50f;
        l22.critProb = 0.01f;
        l22.attackProb = 1f;
        l22.rangeAttackProb = 0.0f;
        l22.specialAttackProb = 0.6f;
        l22.attackDelayRate = 1.00f;
        l22.decisionInterval = 1.5f;
        l22.chanceToHit = 0f;
        l22.armor = 0;
        l22.timeEarned = 0;
        l22.blockProb = 0f;
        
        _mobLevelDataList.Add(l22);

        MobLevelData l23 = new MobLevelData();
        l23.level = 23;
        l23.attack = 2560;
        l23.hp = 34132;
        l23.gainExp = 2929;
        l23.attackSpeedRate = 1f;
        l23.moveSpeed = 4.50f;
        l23.critProb = 0.01f;
        l23.attackProb = 1f;
        l23.rangeAttackProb = 0.0f;
        l23.specialAttackProb = 0.6f;
        l23.attackDelayRate = 1.00f;
        l23.decisionInterval = 1.5f;
        l23.chanceToHit = 0f;
        l23.armor = 0;
        l23.timeEarned = 0;
        l23.blockProb = 0f;
        
        _mobLevelDataList.Add(l23);

        MobLevelData l24 = new MobLevelData();
        l24.level = 24;
        l24.attack = 2560;
        l24.hp = 34132;
        l24.gainExp = 3010;
        l24.attackSpeedRate = 1f;
        l24.moveSpeed = 4.50f;
        l24.critProb = 0.01f;
        l24.attackProb = 1f;
        l24.rangeAttackProb = 0.0f;
        l24.specialAttackProb = 0.6f;
        l24.attackDelayRate = 1.00f;
        l24.decisionInterval = 1.5f;
        l24.chanceToHit = 0f;
        l24.armor = 0;
        l24.timeEarned = 0;
        l24.blockProb = 0f;
        
        _mobLevelDataList.Add(l24);

        MobLevelData l25 = new MobLevelData();
        l25.level = 25;
        l25.attack = 2560;
        l25.hp = 34132;
        l25.gainExp = 3089;
        l25.attackSpeedRate = 1f;
        l25.moveSpeed = 4.50f;
        l25.critProb = 0.01f;
        l25.attackProb = 1f;
        l25.rangeAttackProb = 0.0f;
        l25.specialAttackProb = 0.6f;
        l25.attackDelayRate = 1.00f;
        l25.decisionInterval = 1.5f;
        l25.chanceToHit = 0f;
        l25.armor = 0;
        l25.timeEarned = 0;
        l25.blockProb = 0f;
        
        _mobLevelDataList.Add(l25);

        // Levels 26 to 30: attack 3160 and hp 42132. That is 600 attack and 8000 hp above the
        // previous tier (2560 + 600, 34132 + 8000).
        MobLevelData l26 = new MobLevelData();
        l26.level = 26;
        l26.attack = 3160;
        l26.hp = 42132;
        l26.gainExp = 3165;
        l26.attackSpeedRate = 1f;
        l26.moveSpeed = 4.50f;
        l26.critProb = 0.01f;
        l26.attackProb = 1f;
        l26.rangeAttackProb = 0.0f;
        l26.specialAttackProb = 0.6f;
        l26.attackDelayRate = 1.00f;
        l26.decisionInterval = 1.5f;
        l26.chanceToHit = 0f;
        l26.armor = 0;
        l26.timeEarned = 0;
        l26.blockProb = 0f;
        
        _mobLevelDataList.Add(l26);

        MobLevelData l27 = new MobLevelData();
        l27.level = 27;
        l27.attack = 3160;
        l27.hp = 42132;
        l27.gainExp = 3240;
        l27.attackSpeedRate = 1f;
        l27.moveSpeed = 4.50f;
        l27.critProb = 0.01f;
        l27.attackProb = 1f;
        l27.rangeAttackProb = 0.0f;
        l27.specialAttackProb = 0.6f;
        l27.attackDelayRate = 1.00f;
        l27.decisionInterval = 1.5f;
        l27.chanceToHit = 0f;
        l27.armor = 0;
        l27.timeEarned = 0;
        l27.blockProb = 0f;
        
        _mobLevelDataList.Add(l27);

        MobLevelData l28 = new MobLevelData();
        l28.level = 28;
        l28.attack = 3160;
        l28.hp = 42132;
        l28.gainExp = 3313;
        l28.attackSpeedRate = 1f;
        l28.moveSpeed = 4.50f;
        l28.critProb = 0.01f;
        l28.attackProb = 1f;
        l28.rangeAttackProb = 0.0f;
        l28.specialAttackProb = 0.6f;
        l28.attackDelayRate = 1.00f;
        l28.decisionInterval = 1.5f;
        l28.chanceToHit = 0f;
        l28.armor = 0;
        l28.timeEarned = 0;
        l28.blockProb = 0f;
        
        _mobLevelDataList.Add(l28);

        MobLevelData l29 = new MobLevelData();
        l29.level = 29;
        l29.attack = 3160;
        l29.hp = 42132;
        l29.gainExp = 3384;
        l29.attackSpeedRate = 1f;
        l29.moveSpeed = 4.50f;
        l29.critProb = 0.01f;
        l29.attackProb = 1f;
        l29.rangeAttackProb = 0.0f;
        l29.specialAttackProb = 0.6f;
        l29.attackDelayRate = 1.00f;
        l29.decisionInterval = 1.5f;
        l29.chanceToHit = 0f;
        l29.armor = 0;
        l29.timeEarned = 0;
        l29.blockProb = 0f;
        
        _mobLevelDataList.Add(l29);

        MobLevelData l30 = new MobLevelData();
        l30.level = 30;
        l30.attack = 3160;
        l30.hp = 42132;
        l30.gainExp = 3453;
        l30.attackSpeedRate = 1f;
        l30.moveSpeed = 4.50f;
        l30.critProb = 0.01f;
        l30.attackProb = 1f;
        l30.rangeAttackProb = 0.0f;
        l30.specialAttackProb = 0.6f;
        l30.attackDelayRate = 1.00f;
        l30.decisionInterval = 1.5f;
        l30.chanceToHit = 0f;
        l30.armor = 0;
        l30.timeEarned = 0;
        l30.blockProb = 0f;
        
        _mobLevelDataList.Add(l30);

        // Levels 31 to 34: attack 4360, which is 1200 more than before, and hp 50132, again 8000
        // more (42132 + 8000).
        MobLevelData l31 = new MobLevelData();
        l31.level = 31;
        l31.attack = 4360;
        l31.hp = 50132;
        l31.gainExp = 3520;
        l31.attackSpeedRate = 1f;
        l31.moveSpeed = 4.50f;
        l31.critProb = 0.01f;
        l31.attackProb = 1f;
        l31.rangeAttackProb = 0.0f;
        l31.specialAttackProb = 0.6f;
        l31.attackDelayRate = 1.00f;
        l31.decisionInterval = 1.5f;
        l31.chanceToHit = 0f;
        // This is the first nonzero armor value. It stays 10 from level 31 through level 35.
        l31.armor = 10;
        l31.timeEarned = 0;
        l31.blockProb = 0f;
        
        _mobLevelDataList.Add(l31);

        MobLevelData l32 = new MobLevelData();
        l32.level = 32;
        l32.attack = 4360;
        l32.hp = 50132;
        l32.gainExp = 3586;
        l32.attackSpeedRate = 1f;
        l32.moveSpeed = 4.50f;
        l32.critProb = 0.01f;
        l32.attackProb = 1f;
        l32.rangeAttackProb = 0.0f;
        l32.specialAttackProb = 0.6f;
        l32.attackDelayRate = 1.00f;
        l32.decisionInterval = 1.5f;
        l32.chanceToHit = 0f;
        l32.armor = 10;
        l32.timeEarned = 0;
        l32.blockProb = 0f;
        
        _mobLevelDataList.Add(l32);

        MobLevelData l33 = new MobLevelData();
        l33.level = 33;
        l33.attack = 4360;
        l33.hp = 50132;
        l33.gainExp = 3650;
        l33.attackSpeedRate = 1f;
        l33.moveSpeed = 4.50f;
        l33.critProb = 0.01f;
        l33.attackProb = 1f;
        l33.rangeAttackProb = 0.0f;
        l33.specialAttackProb = 0.6f;
        l33.attackDelayRate = 1.00f;
        l33.decisionInterval = 1.5f;
        l33.chanceToHit = 0f;
        l33.armor = 10;
        l33.timeEarned = 0;
        l33.blockProb = 0f;
        
        _mobLevelDataList.Add(l33);

        MobLevelData l34 = new MobLevelData();
        l34.level = 34;
        l34.attack = 4360;
        l34.hp = 50132;
        l34.gainExp = 3713;
        l34.attackSpeedRate = 1f;
        l34.moveSpeed = 4.50f;
        l34.critProb = 0.01f;
        l34.attackProb = 1f;
        l34.rangeAttackProb = 0.0f;
        l34.specialAttackProb = 0.6f;
        l34.attackDelayRate = 1.00f;
        l34.decisionInterval = 1.5f;
        l34.chanceToHit = 0f;
        l34.armor = 10;
        l34.timeEarned = 0;
        l34.blockProb = 0f;
        
        _mobLevelDataList.Add(l34);

        // Level 35 changes attack but not hp. It keeps the 50132 hp and armor 10 of levels 31 to
        // 34, yet already uses the 5550 attack of levels 36 to 39. So the attack and hp tier
        // boundaries fall one level apart here.
        MobLevelData l35 = new MobLevelData();
        l35.level = 35;
        l35.attack = 5550;
        l35.hp = 50132;
        l35.gainExp = 3774;
        l35.attackSpeedRate = 1f;
        l35.moveSpeed = 4.50f;
        l35.critProb = 0.01f;
        l35.attackProb = 1f;
        l35.rangeAttackProb = 0.0f;
        l35.specialAttackProb = 0.6f;
        l35.attackDelayRate = 1.00f;
        l35.decisionInterval = 1.5f;
        l35.chanceToHit = 0f;
        l35.armor = 10;
        l35.timeEarned = 0;
        l35.blockProb = 0f;
        
        _mobLevelDataList.Add(l35);

        // Levels 36 to 39: hp rises from 50132 to 72666, while attack stays at the 5550 set at
        // level 35.
        MobLevelData l36 = new MobLevelData();
        l36.level = 36;
        l36.attack = 5550;
        l36.hp = 72666;
        l36.gainExp = 3833;
        l36.attackSpeedRate = 1f;
        l36.moveSpeed = 4.50f;
        l36.critProb = 0.01f;
        l36.attackProb = 1f;
        l36.rangeAttackProb = 0.0f;
        l36.specialAttackProb = 0.6f;
        l36.attackDelayRate = 1.00f;
        l36.decisionInterval = 1.5f;
        l36.chanceToHit = 0f;
        // armor steps from 10 to 15 at this level and stays 15 through level 40.
        l36.armor = 15;
        l36.timeEarned = 0;
        l36.blockProb = 0f;
        
        _mobLevelDataList.Add(l36);

        MobLevelData l37 = new MobLevelData();
        l37.level = 37;
        l37.attack = 5550;
        l37.hp = 72666;
        l37.gainExp = 3892;
        l37.attackSpeedRate = 1f;
        l37.moveSpeed = 4.50f;
        l37.critProb = 0.01f;
        l37.attackProb = 1f;
        l37.rangeAttackProb = 0.0f;
        l37.specialAttackProb = 0.6f;
        l37.attackDelayRate = 1.00f;
        l37.decisionInterval = 1.5f;
        l37.chanceToHit = 0f;
        l37.armor = 15;
        l37.timeEarned = 0;
        l37.blockProb = 0f;
        
        _mobLevelDataList.Add(l37);

        MobLevelData l38 = new MobLevelData();
        l38.level = 38;
        l38.attack = 5550;
        l38.hp = 72666;
        l38.gainExp = 3949;
        l38.attackSpeedRate = 1f;
        l38.moveSpeed = 4.50f;
        l38.critProb = 0.01f;
        l38.attackProb = 1f;
        l38.rangeAttackProb = 0.0f;
        l38.specialAttackProb = 0.6f;
        l38.attackDelayRate = 1.00f;
        l38.decisionInterval = 1.5f;
        l38.chanceToHit = 0f;
        l38.armor = 15;
        l38.timeEarned = 0;
        l38.blockProb = 0f;
        
        _mobLevelDataList.Add(l38);

        MobLevelData l39 = new MobLevelData();
        l39.level = 39;
        l39.attack = 5550;
        l39.hp = 72666;
        l39.gainExp = 4004;
        l39.attackSpeedRate = 1f;
        l39.moveSpeed = 4.50f;
        l39.critProb = 0.01f;
        l39.attackProb = 1f;
        l39.rangeAttackProb = 0.0f;
        l39.specialAttackProb = 0.6f;
        l39.attackDelayRate = 1.00f;
        l39.decisionInterval = 1.5f;
        l39.chanceToHit = 0f;
        l39.armor = 15;
        l39.timeEarned = 0;
        l39.blockProb = 0f;
        
        _mobLevelDataList.Add(l39);

        // Level 40 is the last and highest record, a one-level tier. Attack rises by 600 (5550 to
        // 6150) and hp by 7266 (72666 to 79932).
        MobLevelData l40 = new MobLevelData();
        l40.level = 40;
        l40.attack = 6150;
        l40.hp = 79932;
        l40.gainExp = 4059;
        l40.attackSpeedRate = 1f;
        l40.moveSpeed = 4.50f;
        l40.critProb = 0.01f;
        l40.attackProb = 1f;
        // This is written as 0.00f rather than 0.0f, but it is the same float value used for
        // rangeAttackProb at every other level.
        l40.rangeAttackProb = 0.00f;
        l40.specialAttackProb = 0.6f;
        l40.attackDelayRate = 1.00f;
        l40.decisionInterval = 1.5f;
        l40.chanceToHit = 0f;
        l40.armor = 15;
        l40.timeEarned = 0;
        l40.blockProb = 0f;
        
        _mobLevelDataList.Add(l40);

        // ToArray copies the forty records into a new array in list order. The stored entry
        // therefore keeps all forty levels even after a later fill clears _mobLevelDataList. Key
        // 21 is the only link from _table to this monster's table.
        _table.Add(21,_mobLevelDataList.ToArray());
    }
}
