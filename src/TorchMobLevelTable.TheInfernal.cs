/*
 * Fills the shared _mobLevelDataList with forty MobLevelData rows for levels 1 to 40, then
 * registers them as one array under key 10 in _table. The work happens in a single method of the
 * partial TorchMobLevelTable MonoBehaviour. It clears the list, then builds each row by setting
 * the same sixteen fields in the same order and appends it. Only after the fortieth row does it
 * hand the list's contents to _table. Because the list is a field rather than a local, its earlier
 * contents are dropped at the start, and it still holds these forty rows when the method returns.
 */
using UnityEngine;

public partial class TorchMobLevelTable : MonoBehaviour
{
    /// <summary>
    /// Takes no input and returns nothing; its only effects are on _mobLevelDataList and _table.
    /// Each row is fully set before it is appended, so the list never holds a half-built row. Most
    /// columns are identical in all forty rows. The ones that vary are level, attack, hp, gainExp,
    /// armor and attackProb, and of those, attack, hp and attackProb move in steps rather than at
    /// every level.
    /// </summary>
    void AddTheInfernalLevelData()
    {
        // Clearing first matters because the list is shared state. Without it, rows left from any
        // earlier use of the list would sit ahead of level 1, the index-to-level mapping used
        // below would shift, and the array stored under key 10 would hold more than forty rows.
        _mobLevelDataList.Clear();

        // Level 1 sets the base of the table with attack 80 and hp 6240, so hp is 78 times attack
        // (80 × 78 = 6240). That ratio holds exactly in levels 1 to 10 and 16 to 20, for example
        // 280 × 78 = 21840 and 880 × 78 = 68640.
        MobLevelData _ltd_1 = new MobLevelData();
        _ltd_1.level = 1;
        // Attack rises by 40 per level for levels 1 to 3, then stays flat inside bands: 160 for 3
        // to 5, 280 for 6 to 10, 613 for 11 to 15, 880 for 16 to 20, 1707 for 21 to 25, 2507 for
        // 26 to 30, 5000 for 31 to 35, 6157 for 36 to 39 and 6307 at 40.
        _ltd_1.attack = 80;
        // hp follows the same bands as attack and changes only at the levels where attack changes.
        // Two levels in one band, such as 7 and 9, therefore share both values and differ only in
        // level and gainExp.
        _ltd_1.hp = 6240;
        // gainExp changes at every level and increases each time, while the step keeps shrinking.
        // From level 1 to 2 it goes 596 to 877, which is +281; from 2 to 3 it goes 877 to 1146,
        // which is +269; and at the top it goes 6826 to 6919 at level 40, only +93.
        _ltd_1.gainExp = 596;
        // attackSpeedRate, moveSpeed, critProb, rangeAttackProb, specialAttackProb,
        // attackDelayRate and decisionInterval have the same values in all forty rows: 1.0, 4.0,
        // 0.01, 0.5, 0.3, 1.0 and 1.0. Changing one of them for this table means editing it in
        // every row.
        _ltd_1.attackSpeedRate = 1.0f;
        _ltd_1.moveSpeed = 4.0f;
        _ltd_1.critProb = 0.01f;
        // attackProb moves in three steps: 0.6 for levels 1 to 10, 0.8 for 11 to 20, and 1 for 21
        // to 40. Like the other probability fields in this table, it stays within 0 to 1.
        _ltd_1.attackProb = 0.6f;
        _ltd_1.rangeAttackProb = 0.5f;
        _ltd_1.specialAttackProb = 0.3f;
        _ltd_1.attackDelayRate = 1.0f;
        _ltd_1.decisionInterval = 1.0f;
        // chanceToHit, timeEarned and blockProb are 0.0 in every row of this table.
        _ltd_1.chanceToHit = 0.0f;
        // Armor equals the level for levels 1 to 7; for example, level 5 has armor 5.0. It then
        // stays at 7.0 through level 39 and rises to 10.0 only at level 40.
        _ltd_1.armor = 1.0f;
        _ltd_1.timeEarned = 0.0f;
        _ltd_1.blockProb = 0.0f;
        // Rows are appended in level order starting from 1, so a row's list index is its level
        // minus one. Level 1 sits at index 0 and level 21 at index 20.
        _mobLevelDataList.Add(_ltd_1);


        // Levels 1 to 3 are the only stretch where attack and hp grow at every level. Attack goes
        // 80, 120, 160 and hp goes 6240, 9360, 12480, that is +40 and +3120 per step, which keeps
        // the ratio of 78.
        MobLevelData _ltd_2 = new MobLevelData();
        _ltd_2.level = 2;
        _ltd_2.attack = 120;
        _ltd_2.hp = 9360;
        _ltd_2.gainExp = 877;
        _ltd_2.attackSpeedRate = 1.0f;
        _ltd_2.moveSpeed = 4.0f;
        _ltd_2.critProb = 0.01f;
        _ltd_2.attackProb = 0.6f;
        _ltd_2.rangeAttackProb = 0.5f;
        _ltd_2.specialAttackProb = 0.3f;
        _ltd_2.attackDelayRate = 1.0f;
        _ltd_2.decisionInterval = 1.0f;
        _ltd_2.chanceToHit = 0.0f;
        _ltd_2.armor = 2.0f;
        _ltd_2.timeEarned = 0.0f;
        _ltd_2.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_2);


        // Level 3 opens the first flat band: levels 3, 4 and 5 share attack 160 and hp 12480. This
        // band is three levels wide, while the later bands are five levels wide, apart from the
        // four-level band 36 to 39 and the single row at level 40.
        MobLevelData _ltd_3 = new MobLevelData();
        _ltd_3.level = 3;
        _ltd_3.attack = 160;
        _ltd_3.hp = 12480;
        _ltd_3.gainExp = 1146;
        _ltd_3.attackSpeedRate = 1.0f;
        _ltd_3.moveSpeed = 4.0f;
        _ltd_3.critProb = 0.01f;
        _ltd_3.attackProb = 0.6f;
        _ltd_3.rangeAttackProb = 0.5f;
        _ltd_3.specialAttackProb = 0.3f;
        _ltd_3.attackDelayRate = 1.0f;
        _ltd_3.decisionInterval = 1.0f;
        _ltd_3.chanceToHit = 0.0f;
        _ltd_3.armor = 3.0f;
        _ltd_3.timeEarned = 0.0f;
        _ltd_3.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_3);


        // Apart from level itself, level 4 differs from level 3 only in gainExp (1146 to 1406) and
        // armor (3.0 to 4.0); every other field is identical.
        MobLevelData _ltd_4 = new MobLevelData();
        _ltd_4.level = 4;
        _ltd_4.attack = 160;
        _ltd_4.hp = 12480;
        _ltd_4.gainExp = 1406;
        _ltd_4.attackSpeedRate = 1.0f;
        _ltd_4.moveSpeed = 4.0f;
        _ltd_4.critProb = 0.01f;
        _ltd_4.attackProb = 0.6f;
        _ltd_4.rangeAttackProb = 0.5f;
        _ltd_4.specialAttackProb = 0.3f;
        _ltd_4.attackDelayRate = 1.0f;
        _ltd_4.decisionInterval = 1.0f;
        _ltd_4.chanceToHit = 0.0f;
        _ltd_4.armor = 4.0f;
        _ltd_4.timeEarned = 0.0f;
        _ltd_4.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_4);


        MobLevelData _ltd_5 = new MobLevelData();
        _ltd_5.level = 5;
        _ltd_5.attack = 160;
        _ltd_5.hp = 12480;
        _ltd_5.gainExp = 1657;
        _ltd_5.attackSpeedRate = 1.0f;
        _ltd_5.moveSpeed = 4.0f;
        _ltd_5.critProb = 0.01f;
        _ltd_5.attackProb = 0.6f;
        _ltd_5.rangeAttackProb = 0.5f;
        _ltd_5.specialAttackProb = 0.3f;
        _ltd_5.attackDelayRate = 1.0f;
        _ltd_5.decisionInterval = 1.0f;
        _ltd_5.chanceToHit = 0.0f;
        _ltd_5.armor = 5.0f;
        _ltd_5.timeEarned = 0.0f;
        _ltd_5.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_5);


        // Level 6 starts the 280 / 21840 band. Both attack and hp rise by a factor of 1.75 over
        // level 5 (160 × 1.75 = 280 and 12480 × 1.75 = 21840), so the ratio of 78 is unchanged.
        MobLevelData _ltd_6 = new MobLevelData();
        _ltd_6.level = 6;
        _ltd_6.attack = 280;
        _ltd_6.hp = 21840;
        _ltd_6.gainExp = 1899;
        _ltd_6.attackSpeedRate = 1.0f;
        _ltd_6.moveSpeed = 4.0f;
        _ltd_6.critProb = 0.01f;
        _ltd_6.attackProb = 0.6f;
        _ltd_6.rangeAttackProb = 0.5f;
        _ltd_6.specialAttackProb = 0.3f;
        _ltd_6.attackDelayRate = 1.0f;
        _ltd_6.decisionInterval = 1.0f;
        _ltd_6.chanceToHit = 0.0f;
        _ltd_6.armor = 6.0f;
        _ltd_6.timeEarned = 0.0f;
        _ltd_6.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_6);


        MobLevelData _ltd_7 = new MobLevelData();
        _ltd_7.level = 7;
        _ltd_7.attack = 280;
        _ltd_7.hp = 21840;
        _ltd_7.gainExp = 2132;
        _ltd_7.attackSpeedRate = 1.0f;
        _ltd_7.moveSpeed = 4.0f;
        _ltd_7.critProb = 0.01f;
        _ltd_7.attackProb = 0.6f;
        _ltd_7.rangeAttackProb = 0.5f;
        _ltd_7.specialAttackProb = 0.3f;
        _ltd_7.attackDelayRate = 1.0f;
        _ltd_7.decisionInterval = 1.0f;
        _ltd_7.chanceToHit = 0.0f;
        _ltd_7.armor = 7.0f;
        _ltd_7.timeEarned = 0.0f;
        _ltd_7.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_7);


        // From level 8 on, armor no longer follows the level and repeats 7.0. Rows 8 to 10
        // therefore differ from level 7 only in level and gainExp.
        MobLevelData _ltd_8 = new MobLevelData();
        _ltd_8.level = 8;
        _ltd_8.attack = 280;
        _ltd_8.hp = 21840;
        _ltd_8.gainExp = 2357;
        _ltd_8.attackSpeedRate = 1.0f;
        _ltd_8.moveSpeed = 4.0f;
        _ltd_8.critProb = 0.01f;
        _ltd_8.attackProb = 0.6f;
        _ltd_8.rangeAttackProb = 0.5f;
        _ltd_8.specialAttackProb = 0.3f;
        _ltd_8.attackDelayRate = 1.0f;
        _ltd_8.decisionInterval = 1.0f;
        _ltd_8.chanceToHit = 0.0f;
        _ltd_8.armor = 7.0f;
        _ltd_8.timeEarned = 0.0f;
        _ltd_8.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_8);


        MobLevelData _ltd_9 = new MobLevelData();
        _ltd_9.level = 9;
        _ltd_9.attack = 280;
        _ltd_9.hp = 21840;
        _ltd_9.gainExp = 2575;
        _ltd_9.attackSpeedRate = 1.0f;
        _ltd_9.moveSpeed = 4.0f;
        _ltd_9.critProb = 0.01f;
        _ltd_9.attackProb = 0.6f;
        _ltd_9.rangeAttackProb = 0.5f;
        _ltd_9.specialAttackProb = 0.3f;
        _ltd_9.attackDelayRate = 1.0f;
        _ltd_9.decisionInterval = 1.0f;
        _ltd_9.chanceToHit = 0.0f;
        _ltd_9.armor = 7.0f;
        _ltd_9.timeEarned = 0.0f;
        _ltd_9.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_9);


        MobLevelData _ltd_10 = new MobLevelData();
        _ltd_10.level = 10;
        _ltd_10.attack = 280;
        _ltd_10.hp = 21840;
        _ltd_10.gainExp = 2785;
        _ltd_10.attackSpeedRate = 1.0f;
        _ltd_10.moveSpeed = 4.0f;
        _ltd_10.critProb = 0.01f;
        _ltd_10.attackProb = 0.6f;
        _ltd_10.rangeAttackProb = 0.5f;
        _ltd_10.specialAttackProb = 0.3f;
        _ltd_10.attackDelayRate = 1.0f;
        _ltd_10.decisionInterval = 1.0f;
        _ltd_10.chanceToHit = 0.0f;
        _ltd_10.armor = 7.0f;
        _ltd_10.timeEarned = 0.0f;
        _ltd_10.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_10);


        // Level 11 starts the 613 / 47839 band and is also where attackProb first rises, from 0.6
        // to 0.8. Attack more than doubles over level 10 (280 to 613), and hp goes from 21840 to
        // 47839.
        MobLevelData _ltd_11 = new MobLevelData();
        _ltd_11.level = 11;
        _ltd_11.attack = 613;
        _ltd_11.hp = 47839;
        _ltd_11.gainExp = 2988;
        _ltd_11.attackSpeedRate = 1.0f;
        _ltd_11.moveSpeed = 4.0f;
        _ltd_11.critProb = 0.01f;
        _ltd_11.attackProb = 0.8f;
        _ltd_11.rangeAttackProb = 0.5f;
        _ltd_11.specialAttackProb = 0.3f;
        _ltd_11.attackDelayRate = 1.0f;
        _ltd_11.decisionInterval = 1.0f;
        _ltd_11.chanceToHit = 0.0f;
        _ltd_11.armor = 7.0f;
        _ltd_11.timeEarned = 0.0f;
        _ltd_11.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_11);


        MobLevelData _ltd_12 = new MobLevelData();
        _ltd_12.level = 12;
        _ltd_12.attack = 613;
        _ltd_12.hp = 47839;
        _ltd_12.gainExp = 3185;
        _ltd_12.attackSpeedRate = 1.0f;
        _ltd_12.moveSpeed = 4.0f;
        _ltd_12.critProb = 0.01f;
        _ltd_12.attackProb = 0.8f;
        _ltd_12.rangeAttackProb = 0.5f;
        _ltd_12.specialAttackProb = 0.3f;
        _ltd_12.attackDelayRate = 1.0f;
        _ltd_12.decisionInterval = 1.0f;
        _ltd_12.chanceToHit = 0.0f;
        _ltd_12.armor = 7.0f;
        _ltd_12.timeEarned = 0.0f;
        _ltd_12.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_12);


        MobLevelData _ltd_13 = new MobLevelData();
        _ltd_13.level = 13;
        _ltd_13.attack = 613;
        _ltd_13.hp = 47839;
        _ltd_13.gainExp = 3375;
        _ltd_13.attackSpeedRate = 1.0f;
        _ltd_13.moveSpeed = 4.0f;
        _ltd_13.critProb = 0.01f;
        _ltd_13.attackProb = 0.8f;
        _ltd_13.rangeAttackProb = 0.5f;
        _ltd_13.specialAttackProb = 0.3f;
        _ltd_13.attackDelayRate = 1.0f;
        _ltd_13.decisionInterval = 1.0f;
        _ltd_13.chanceToHit = 0.0f;
        _ltd_13.armor = 7.0f;
        _ltd_13.timeEarned = 0.0f;
        _ltd_13.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_13);


        MobLevelData _ltd_14 = new MobLevelData();
        _ltd_14.level = 14;
        _ltd_14.attack = 613;
        _ltd_14.hp = 47839;
        _ltd_14.gainExp = 3560;
        _ltd_14.attackSpeedRate = 1.0f;
        _ltd_14.moveSpeed = 4.0f;
        _ltd_14.critProb = 0.01f;
        _ltd_14.attackProb = 0.8f;
        _ltd_14.rangeAttackProb = 0.5f;
        _ltd_14.specialAttackProb = 0.3f;
        _ltd_14.attackDelayRate = 1.0f;
        _ltd_14.decisionInterval = 1.0f;
        _ltd_14.chanceToHit = 0.0f;
        _ltd_14.armor = 7.0f;
        _ltd_14.timeEarned = 0.0f;
        _ltd_14.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_14);


        MobLevelData _ltd_15 = new MobLevelData();
        _ltd_15.level = 15;
        _ltd_15.attack = 613;
        _ltd_15.hp = 47839;
        _ltd_15.gainExp = 3738;
        _ltd_15.attackSpeedRate = 1.0f;
        _ltd_15.moveSpeed = 4.0f;
        _ltd_15.critProb = 0.01f;
        _ltd_15.attackProb = 0.8f;
        _ltd_15.rangeAttackProb = 0.5f;
        _ltd_15.specialAttackProb = 0.3f;
        _ltd_15.attackDelayRate = 1.0f;
        _ltd_15.decisionInterval = 1.0f;
        _ltd_15.chanceToHit = 0.0f;
        _ltd_15.armor = 7.0f;
        _ltd_15.timeEarned = 0.0f;
        _ltd_15.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_15);


        // Level 16 starts the 880 / 68640 band, which is back on the exact ratio of 78 (880 × 78 =
        // 68640).
        MobLevelData _ltd_16 = new MobLevelData();
        _ltd_16.level = 16;
        _ltd_16.attack = 880;
        _ltd_16.hp = 68640;
        _ltd_16.gainExp = 3912;
        _ltd_16.attackSpeedRate = 1.0f;
        _ltd_16.moveSpeed = 4.0f;
        _ltd_16.critProb = 0.01f;
        _ltd_16.attackProb = 0.8f;
        _ltd_16.rangeAttackProb = 0.5f;
        _ltd_16.specialAttackProb = 0.3f;
        _ltd_16.attackDelayRate = 1.0f;
        _ltd_16.decisionInterval = 1.0f;
        _ltd_16.chanceToHit = 0.0f;
        _ltd_16.armor = 7.0f;
        _ltd_16.timeEarned = 0.0f;
        _ltd_16.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_16);


        MobLevelData _ltd_17 = new MobLevelData();
        _ltd_17.level = 17;
        _ltd_17.attack = 880;
        _ltd_17.hp = 68640;
        _ltd_17.gainExp = 4081;
        _ltd_17.attackSpeedRate = 1.0f;
        _ltd_17.moveSpeed = 4.0f;
        _ltd_17.critProb = 0.01f;
        _ltd_17.attackProb = 0.8f;
        _ltd_17.rangeAttackProb = 0.5f;
        _ltd_17.specialAttackProb = 0.3f;
        _ltd_17.attackDelayRate = 1.0f;
        _ltd_17.decisionInterval = 1.0f;
        _ltd_17.chanceToHit = 0.0f;
        _ltd_17.armor = 7.0f;
        _ltd_17.timeEarned = 0.0f;
        _ltd_17.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_17);


        MobLevelData _ltd_18 = new MobLevelData();
        _ltd_18.level = 18;
        _ltd_18.attack = 880;
        _ltd_18.hp = 68640;
        _ltd_18.gainExp = 4244;
        _ltd_18.attackSpeedRate = 1.0f;
        _ltd_18.moveSpeed = 4.0f;
        _ltd_18.critProb = 0.01f;
        _ltd_18.attackProb = 0.8f;
        _ltd_18.rangeAttackProb = 0.5f;
        _ltd_18.specialAttackProb = 0.3f;
        _ltd_18.attackDelayRate = 1.0f;
        _ltd_18.decisionInterval = 1.0f;
        _ltd_18.chanceToHit = 0.0f;
        _ltd_18.armor = 7.0f;
        _ltd_18.timeEarned = 0.0f;
        _ltd_18.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_18);


        MobLevelData _ltd_19 = new MobLevelData();
        _ltd_19.level = 19;
        _ltd_19.attack = 880;
        _ltd_19.hp = 68640;
        _ltd_19.gainExp = 4402;
        _ltd_19.attackSpeedRate = 1.0f;
        _ltd_19.moveSpeed = 4.0f;
        _ltd_19.critProb = 0.01f;
        _ltd_19.attackProb = 0.8f;
        _ltd_19.rangeAttackProb = 0.5f;
        _ltd_19.specialAttackProb = 0.3f;
        _ltd_19.attackDelayRate = 1.0f;
        _ltd_19.decisionInterval = 1.0f;
        _ltd_19.chanceToHit = 0.0f;
        _ltd_19.armor = 7.0f;
        _ltd_19.timeEarned = 0.0f;
        _ltd_19.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_19);


        // Level 20 is the last row with attackProb 0.8 and the last row where hp is 78 times
        // attack.
        MobLevelData _ltd_20 = new MobLevelData();
        _ltd_20.level = 20;
        _ltd_20.attack = 880;
        _ltd_20.hp = 68640;
        _ltd_20.gainExp = 4556;
        _ltd_20.attackSpeedRate = 1.0f;
        _ltd_20.moveSpeed = 4.0f;
        _ltd_20.critProb = 0.01f;
        _ltd_20.attackProb = 0.8f;
        _ltd_20.rangeAttackProb = 0.5f;
        _ltd_20.specialAttackProb = 0.3f;
        _ltd_20.attackDelayRate = 1.0f;
        _ltd_20.decisionInterval = 1.0f;
        _ltd_20.chanceToHit = 0.0f;
        _ltd_20.armor = 7.0f;
        _ltd_20.timeEarned = 0.0f;
        _ltd_20.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_20);


        // Level 21 starts the 1707 / 90934 band and is where attackProb reaches 1. From here on,
        // hp grows much more slowly than attack: 90934 / 1707 is about 53, against 78 in the
        // earlier bands.
        MobLevelData _ltd_21 = new MobLevelData();
        _ltd_21.level = 21;
        _ltd_21.attack = 1707;
        _ltd_21.hp = 90934;
        _ltd_21.gainExp = 4706;
        _ltd_21.attackSpeedRate = 1.0f;
        _ltd_21.moveSpeed = 4.0f;
        _ltd_21.critProb = 0.01f;
        _ltd_21.attackProb = 1f;
        _ltd_21.rangeAttackProb = 0.5f;
        _ltd_21.specialAttackProb = 0.3f;
        _ltd_21.attackDelayRate = 1.0f;
        _ltd_21.decisionInterval = 1.0f;
        _ltd_21.chanceToHit = 0.0f;
        _ltd_21.armor = 7.0f;
        _ltd_21.timeEarned = 0.0f;
        _ltd_21.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_21);


        MobLevelData _ltd_22 = new MobLevelData();
        _ltd_22.level = 22;
        _ltd_22.attack = 1707;
        _ltd_22.hp = 90934;
        _ltd_22.gainExp = 4852;
        _ltd_22.attackSpeedRate = 1.0f;
        _ltd_22.moveSpeed = 4.0f;
        _ltd_22.critProb = 0.01f;
        _ltd_22.attackProb = 1f;
        _ltd_22.rangeAttackProb = 0.5f;
        _ltd_22.specialAttackProb = 0.3f;
        _ltd_22.attackDelayRate = 1.0f;
        _ltd_22.decisionInterval = 1.0f;
        _ltd_22.chanceToHit = 0.0f;
        _ltd_22.armor = 7.0f;
        _ltd_22.timeEarned = 0.0f;
        _ltd_22.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_22);


        MobLevelData _ltd_23 = new MobLevelData();
        _ltd_23.level = 23;
        _ltd_23.attack = 1707;
        _ltd_23.hp = 90934;
        _ltd_23.gainExp = 4993;
        _ltd_23.attackSpeedRate = 1.0f;
        _ltd_23.moveSpeed = 4.0f;
        _ltd_23.critProb = 0.01f;
        _ltd_23.attackProb = 1f;
        _ltd_23.rangeAttackProb = 0.5f;
        _ltd_23.specialAttackProb = 0.3f;
        _ltd_23.attackDelayRate = 1.0f;
        _ltd_23.decisionInterval = 1.0f;
        _ltd_23.chanceToHit = 0.0f;
        _ltd_23.armor = 7.0f;
        _ltd_23.timeEarned = 0.0f;
        _ltd_23.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_23);


        MobLevelData _ltd_24 = new MobLevelData();
        _ltd_24.level = 24;
        _ltd_24.attack = 1707;
        _ltd_24.hp = 90934;
        _ltd_24.gainExp = 5131;
        _ltd_24.attackSpeedRate = 1.0f;
        _ltd_24.moveSpeed = 4.0f;
        _ltd_24.critProb = 0.01f;
        _ltd_24.attackProb = 1f;
        _ltd_24.rangeAttackProb = 0.5f;
        _ltd_24.specialAttackProb = 0.3f;
        _ltd_24.attackDelayRate = 1.0f;
        _ltd_24.decisionInterval = 1.0f;
        _ltd_24.chanceToHit = 0.0f;
        _ltd_24.armor = 7.0f;
        _ltd_24.timeEarned = 0.0f;
        _ltd_24.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_24);


        MobLevelData _ltd_25 = new MobLevelData();
        _ltd_25.level = 25;
        _ltd_25.attack = 1707;
        _ltd_25.hp = 90934;
        _ltd_25.gainExp = 5265;
        _ltd_25.attackSpeedRate = 1.0f;
        _ltd_25.moveSpeed = 4.0f;
        _ltd_25.critProb = 0.01f;
        _ltd_25.attackProb = 1f;
        _ltd_25.rangeAttackProb = 0.5f;
        _ltd_25.specialAttackProb = 0.3f;
        _ltd_25.attackDelayRate = 1.0f;
        _ltd_25.decisionInterval = 1.0f;
        _ltd_25.chanceToHit = 0.0f;
        _ltd_25.armor = 7.0f;
        _ltd_25.timeEarned = 0.0f;
        _ltd_25.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_25);


        // Level 26 raises attack by 800 (1707 to 2507) and hp by 26000 (90934 to 116934).
        MobLevelData _ltd_26 = new MobLevelData();
        _ltd_26.level = 26;
        _ltd_26.attack = 2507;
        _ltd_26.hp = 116934;
        _ltd_26.gainExp = 5396;
        _ltd_26.attackSpeedRate = 1.0f;
        _ltd_26.moveSpeed = 4.0f;
        _ltd_26.critProb = 0.01f;
        _ltd_26.attackProb = 1f;
        _ltd_26.rangeAttackProb = 0.5f;
        _ltd_26.specialAttackProb = 0.3f;
        _ltd_26.attackDelayRate = 1.0f;
        _ltd_26.decisionInterval = 1.0f;
        _ltd_26.chanceToHit = 0.0f;
        _ltd_26.armor = 7.0f;
        _ltd_26.timeEarned = 0.0f;
        _ltd_26.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_26);


        MobLevelData _ltd_27 = new MobLevelData();
        _ltd_27.level = 27;
        _ltd_27.attack = 2507;
        _ltd_27.hp = 116934;
        _ltd_27.gainExp = 5523;
        _ltd_27.attackSpeedRate = 1.0f;
        _ltd_27.moveSpeed = 4.0f;
        _ltd_27.critProb = 0.01f;
        _ltd_27.attackProb = 1f;
        _ltd_27.rangeAttackProb = 0.5f;
        _ltd_27.specialAttackProb = 0.3f;
        _ltd_27.attackDelayRate = 1.0f;
        _ltd_27.decisionInterval = 1.0f;
        _ltd_27.chanceToHit = 0.0f;
        _ltd_27.armor = 7.0f;
        _ltd_27.timeEarned = 0.0f;
        _ltd_27.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_27);


        MobLevelData _ltd_28 = new MobLevelData();
        _ltd_28.level = 28;
        _ltd_28.attack = 2507;
        _ltd_28.hp = 116934;
        _ltd_28.gainExp = 5647;
        _ltd_28.attackSpeedRate = 1.0f;
        _ltd_28.moveSpeed = 4.0f;
        _ltd_28.critProb = 0.01f;
        _ltd_28.attackProb = 1f;
        _ltd_28.rangeAttackProb = 0.5f;
        _ltd_28.specialAttackProb = 0.3f;
        _ltd_28.attackDelayRate = 1.0f;
        _ltd_28.decisionInterval = 1.0f;
        _ltd_28.chanceToHit = 0.0f;
        _ltd_28.armor = 7.0f;
        _ltd_28.timeEarned = 0.0f;
        _ltd_28.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_28);


        MobLevelData _ltd_29 = new MobLevelData();
        _ltd_29.level = 29;
        _ltd_29.attack = 2507;
        _ltd_29.hp = 116934;
        _ltd_29.gainExp = 5768;
        _ltd_29.attackSpeedRate = 1.0f;
        _ltd_29.moveSpeed = 4.0f;
        _ltd_29.critProb = 0.01f;
        _ltd_29.attackProb = 1f;
        _ltd_29.rangeAttackProb = 0.5f;
        _ltd_29.specialAttackProb = 0.3f;
        _ltd_29.attackDelayRate = 1.0f;
        _ltd_29.decisionInterval = 1.0f;
        _ltd_29.chanceToHit = 0.0f;
        _ltd_29.armor = 7.0f;
        _ltd_29.timeEarned = 0.0f;
        _ltd_29.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_29);


        MobLevelData _ltd_30 = new MobLevelData();
        _ltd_30.level = 30;
        _ltd_30.attack = 2507;
        _ltd_30.hp = 116934;
        _ltd_30.gainExp = 5886;
        _ltd_30.attackSpeedRate = 1.0f;
        _ltd_30.moveSpeed = 4.0f;
        _ltd_30.critProb = 0.01f;
        _ltd_30.attackProb = 1f;
        _ltd_30.rangeAttackProb = 0.5f;
        _ltd_30.specialAttackProb = 0.3f;
        _ltd_30.attackDelayRate = 1.0f;
        _ltd_30.decisionInterval = 1.0f;
        _ltd_30.chanceToHit = 0.0f;
        _ltd_30.armor = 7.0f;
        _ltd_30.timeEarned = 0.0f;
        _ltd_30.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_30);


        // Level 31 nearly doubles attack (2507 to 5000), while hp rises by only 16000 (116934 to
        // 132934). At this point hp per attack drops to about 27, the lowest so far in the table.
        MobLevelData _ltd_31 = new MobLevelData();
        _ltd_31.level = 31;
        _ltd_31.attack = 5000;
        _ltd_31.hp = 132934;
        _ltd_31.gainExp = 6000;
        _ltd_31.attackSpeedRate = 1.0f;
        _ltd_31.moveSpeed = 4.0f;
        _ltd_31.critProb = 0.01f;
        _ltd_31.attackProb = 1f;
        _ltd_31.rangeAttackProb = 0.5f;
        _ltd_31.specialAttackProb = 0.3f;
        _ltd_31.attackDelayRate = 1.0f;
        _ltd_31.decisionInterval = 1.0f;
        _ltd_31.chanceToHit = 0.0f;
        _ltd_31.armor = 7.0f;
        _ltd_31.timeEarned = 0.0f;
        _ltd_31.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_31);


        MobLevelData _ltd_32 = new MobLevelData();
        _ltd_32.level = 32;
        _ltd_32.attack = 5000;
        _ltd_32.hp = 132934;
        _ltd_32.gainExp = 6112;
        _ltd_32.attackSpeedRate = 1.0f;
        _ltd_32.moveSpeed = 4.0f;
        _ltd_32.critProb = 0.01f;
        _ltd_32.attackProb = 1f;
        _ltd_32.rangeAttackProb = 0.5f;
        _ltd_32.specialAttackProb = 0.3f;
        _ltd_32.attackDelayRate = 1.0f;
        _ltd_32.decisionInterval = 1.0f;
        _ltd_32.chanceToHit = 0.0f;
        _ltd_32.armor = 7.0f;
        _ltd_32.timeEarned = 0.0f;
        _ltd_32.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_32);


        MobLevelData _ltd_33 = new MobLevelData();
        _ltd_33.level = 33;
        _ltd_33.attack = 5000;
        _ltd_33.hp = 132934;
        _ltd_33.gainExp = 6222;
        _ltd_33.attackSpeedRate = 1.0f;
        _ltd_33.moveSpeed = 4.0f;
        _ltd_33.critProb = 0.01f;
        _ltd_33.attackProb = 1f;
        _ltd_33.rangeAttackProb = 0.5f;
        _ltd_33.specialAttackProb = 0.3f;
        _ltd_33.attackDelayRate = 1.0f;
        _ltd_33.decisionInterval = 1.0f;
        _ltd_33.chanceToHit = 0.0f;
        _ltd_33.armor = 7.0f;
        _ltd_33.timeEarned = 0.0f;
        _ltd_33.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_33);


        MobLevelData _ltd_34 = new MobLevelData();
        _ltd_34.level = 34;
        _ltd_34.attack = 5000;
        _ltd_34.hp = 132934;
        _ltd_34.gainExp = 6329;
        _ltd_34.attackSpeedRate = 1.0f;
        _ltd_34.moveSpeed = 4.0f;
        _ltd_34.critProb = 0.01f;
        _ltd_34.attackProb = 1f;
        _ltd_34.rangeAttackProb = 0.5f;
        _ltd_34.specialAttackProb = 0.3f;
        _ltd_34.attackDelayRate = 1.0f;
        _ltd_34.decisionInterval = 1.0f;
        _ltd_34.chanceToHit = 0.0f;
        _ltd_34.armor = 7.0f;
        _ltd_34.timeEarned = 0.0f;
        _ltd_34.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_34);


        MobLevelData _ltd_35 = new MobLevelData();
        _ltd_35.level = 35;
        _ltd_35.attack = 5000;
        _ltd_35.hp = 132934;
        _ltd_35.gainExp = 6432;
        _ltd_35.attackSpeedRate = 1.0f;
        _ltd_35.moveSpeed = 4.0f;
        _ltd_35.critProb = 0.01f;
        _ltd_35.attackProb = 1f;
        _ltd_35.rangeAttackProb = 0.5f;
        _ltd_35.specialAttackProb = 0.3f;
        _ltd_35.attackDelayRate = 1.0f;
        _ltd_35.decisionInterval = 1.0f;
        _ltd_35.chanceToHit = 0.0f;
        _ltd_35.armor = 7.0f;
        _ltd_35.timeEarned = 0.0f;
        _ltd_35.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_35);


        // Level 36 starts the four-level band 36 to 39, with attack 6157 and hp 158934. Here hp
        // again rises by 26000, the same step as at level 26.
        MobLevelData _ltd_36 = new MobLevelData();
        _ltd_36.level = 36;
        _ltd_36.attack = 6157;
        _ltd_36.hp = 158934;
        _ltd_36.gainExp = 6534;
        _ltd_36.attackSpeedRate = 1.0f;
        _ltd_36.moveSpeed = 4.0f;
        _ltd_36.critProb = 0.01f;
        _ltd_36.attackProb = 1f;
        _ltd_36.rangeAttackProb = 0.5f;
        _ltd_36.specialAttackProb = 0.3f;
        _ltd_36.attackDelayRate = 1.0f;
        _ltd_36.decisionInterval = 1.0f;
        _ltd_36.chanceToHit = 0.0f;
        _ltd_36.armor = 7.0f;
        _ltd_36.timeEarned = 0.0f;
        _ltd_36.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_36);


        MobLevelData _ltd_37 = new MobLevelData();
        _ltd_37.level = 37;
        _ltd_37.attack = 6157;
        _ltd_37.hp = 158934;
        _ltd_37.gainExp = 6634;
        _ltd_37.attackSpeedRate = 1.0f;
        _ltd_37.moveSpeed = 4.0f;
        _ltd_37.critProb = 0.01f;
        _ltd_37.attackProb = 1f;
        _ltd_37.rangeAttackProb = 0.5f;
        _ltd_37.specialAttackProb = 0.3f;
        _ltd_37.attackDelayRate = 1.0f;
        _ltd_37.decisionInterval = 1.0f;
        _ltd_37.chanceToHit = 0.0f;
        _ltd_37.armor = 7.0f;
        _ltd_37.timeEarned = 0.0f;
        _ltd_37.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_37);


        MobLevelData _ltd_38 = new MobLevelData();
        _ltd_38.level = 38;
        _ltd_38.attack = 6157;
        _ltd_38.hp = 158934;
        _ltd_38.gainExp = 6731;
        _ltd_38.attackSpeedRate = 1.0f;
        _ltd_38.moveSpeed = 4.0f;
        _ltd_38.critProb = 0.01f;
        _ltd_38.attackProb = 1f;
        _ltd_38.rangeAttackProb = 0.5f;
        _ltd_38.specialAttackProb = 0.3f;
        _ltd_38.attackDelayRate = 1.0f;
        _ltd_38.decisionInterval = 1.0f;
        _ltd_38.chanceToHit = 0.0f;
        _ltd_38.armor = 7.0f;
        _ltd_38.timeEarned = 0.0f;
        _ltd_38.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_38);


        MobLevelData _ltd_39 = new MobLevelData();
        _ltd_39.level = 39;
        _ltd_39.attack = 6157;
        _ltd_39.hp = 158934;
        _ltd_39.gainExp = 6826;
        _ltd_39.attackSpeedRate = 1.0f;
        _ltd_39.moveSpeed = 4.0f;
        _ltd_39.critProb = 0.01f;
        _ltd_39.attackProb = 1f;
        _ltd_39.rangeAttackProb = 0.5f;
        _ltd_39.specialAttackProb = 0.3f;
        _ltd_39.attackDelayRate = 1.0f;
        _ltd_39.decisionInterval = 1.0f;
        _ltd_39.chanceToHit = 0.0f;
        _ltd_39.armor = 7.0f;
        _ltd_39.timeEarned = 0.0f;
        _ltd_39.blockProb = 0.0f;
        _mobLevelDataList.Add(_ltd_39);


        // Level 40 is the last row and is alone in its band. Attack rises by only 150 over level
        // 39 (6157 to 6307), while hp rises by 48894 (158934 to 207828) and armor jumps from 7.0
        // to 10.0.
        MobLevelData _ltd_40 = new MobLevelData();
        _ltd_40.level = 40;
        _ltd_40.attack = 6307;
        _ltd_40.hp = 207828;
        _ltd_40.gainExp = 6919;
        _ltd_40.attackSpeedRate = 1.0f;
        _ltd_40.moveSpeed = 4.0f;
        _ltd_40.critProb = 0.01f;
        _ltd_40.attackProb = 1f;
        _ltd_40.rangeAttackProb = 0.5f;
        _ltd_40.specialAttackProb = 0.3f;
        _ltd_40.attackDelayRate = 1.0f;
        _ltd_40.decisionInterval = 1.0f;
        _ltd_40.chanceToHit = 0.0f;
        _ltd_40.armor = 10.0f;
        _ltd_40.timeEarned = 0.0f;
        _ltd_40.blockProb = 0.0f;
        // Appending level 40 completes the list at forty rows, at indexes 0 to 39, before it is
        // handed to _table.
        _mobLevelDataList.Add(_ltd_40);


        // The forty rows go into _table as a single array under the integer key 10, which is
        // unrelated to any level value in the rows. Looking up key 10 gives level 1 at index 0 and
        // level 40 at index 39. This call runs last so that the array holds the complete table.
        _table.Add(10, _mobLevelDataList.ToArray());
    }
}
