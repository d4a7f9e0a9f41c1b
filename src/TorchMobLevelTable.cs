/*
 * Builds per-level stat tables for mobs once, at load, and keeps them in a singleton component
 * that survives scene loads. Awake registers the component as the shared instance and marks it
 * persistent. It then calls a fixed series of Add...LevelData methods in order.
 * AddKingServantLevelData fills a shared scratch list with one MobLevelData per level, 1 through
 * 40. It then stores an array copy of that list in the hashtable under the int key 70. Readers
 * look up a key and cast the stored object back to a MobLevelData array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class TorchMobLevelTable : MonoBehaviour
{
    /// <summary>
    /// Maps an int key to a MobLevelData array. Because it is a non-generic Hashtable, values come
    /// back as object and a reader must cast them to MobLevelData[]. Hashtable.Add throws
    /// ArgumentException when a key is added twice, so each key can be registered once per
    /// component. Running AddKingServantLevelData a second time on the same component would throw
    /// at key 70.
    /// </summary>
    Hashtable _table = new Hashtable();

    /// <summary>
    /// Static, so one reference is shared by every scene and every instance of the class. Awake
    /// overwrites it unconditionally, so when two TorchMobLevelTable components exist, the one
    /// whose Awake ran last is the one Instance returns.
    /// </summary>
    static TorchMobLevelTable _instance = null;

    /// <summary>
    /// Gives other scripts the table without a serialized reference. If it is read before this
    /// component's Awake, for example from another script's Awake, the getter falls back to a scene
    /// search. The component it finds may not have filled _table yet at that moment.
    /// </summary>
    public static TorchMobLevelTable Instance
    {
        get
        {
            // The comparison uses Unity's overloaded equality, so a destroyed component also
            // counts as null and triggers a new search. FindObjectOfType returns null when no
            // active TorchMobLevelTable exists. The getter then returns null and searches again on
            // the next call.
            if (null == _instance)
                _instance = FindObjectOfType(typeof(TorchMobLevelTable)) as TorchMobLevelTable;
            return _instance;
        }
    }

    /// <summary>
    /// Scratch buffer filled by the Add methods. Only the array made by ToArray is kept in _table.
    /// Clearing or refilling this list later leaves tables already stored untouched.
    /// </summary>
    List<MobLevelData> _mobLevelDataList = new List<MobLevelData>();

    /// <summary>
    /// Unity calls Awake once when the component loads, before any Start. The tables filled here
    /// therefore exist before other components reach their Start. The Add calls share
    /// _mobLevelDataList, so each one that builds a table depends on clearing it first.
    /// </summary>
    void Awake()
    {
        // Assigned before the tables are built, so Instance returns this component without a scene
        // search from here on.
        _instance = this;

        // Keeps the GameObject and this component alive across scene loads, so the tables are
        // built once per run. DontDestroyOnLoad acts on root GameObjects, so this holds only while
        // the object has no parent.
        DontDestroyOnLoad(transform.gameObject);
        DontDestroyOnLoad(this);

        // The Add calls run one after another within this Awake. If any of them throws, for
        // example because Hashtable.Add meets a key already present, the calls after it never run
        // and their tables stay absent.
        AddKingServantLevelData();
        AddHellAvengerLevelData();
        AddUndeadDogLevelData();
        AddTheInfernalLevelData();
        AddBainLevelData();
        AddDarkPaganLevelData();
        AddWarlockLevelData();
        AddHellWhispererLevelData();
        AddSkeleton_SoldierLevelData();
        AddSkeleton_ArcherLevelData();
        AddMummyLevelData();
        AddSkeleton_Soldier_ChampionLevelData();
        AddSkeleton_Archer_ChampionLevelData();
        AddHellWhisperer_ChampionLevelData();
        AddMummy_ChampionLevelData();
        AddHellAvenger_ChampionLevelData();
        AddServantLevelData();
    }

    /// <summary>
    /// Builds a 40-entry table in ascending level order. Index 0 holds level 1 and index 39 holds
    /// level 40, so a level maps to index level - 1. The finished array is stored in _table under
    /// key 70.
    /// </summary>
    void AddKingServantLevelData()
    {
        // Without this clear, ToArray below would also copy whatever the list already held. Every
        // level would then be shifted by that many slots, and the array would be longer than 40.
        _mobLevelDataList.Clear();

        // Ten fields never change across the 40 entries: attackSpeedRate 1, moveSpeed 3.5,
        // critProb 0.01, attackProb 0.8, rangeAttackProb 0, attackDelayRate 1, decisionInterval
        // 1.8, chanceToHit 0, timeEarned 0 and blockProb 0. Only level, attack, hp, gainExp, armor
        // and specialAttackProb vary from level to level.
        MobLevelData mobLevelData_1 = new MobLevelData();
        // Each level value is one more than the entry's index in the list, because blocks are
        // appended in ascending level order. Moving a block without changing its level breaks that
        // pairing.
        mobLevelData_1.level = 1;
        // Attack starts at 80 and reaches 6057 at level 40, about 75.7 times the level 1 value.
        mobLevelData_1.attack = 80;
        // hp starts at 4000 and reaches 100926 at level 40, about 25 times the level 1 value.
        mobLevelData_1.hp = 4000;
        mobLevelData_1.gainExp = 397;
        mobLevelData_1.attackSpeedRate = 1f;
        mobLevelData_1.moveSpeed = 3.5f;
        mobLevelData_1.critProb = 0.01f;
        mobLevelData_1.attackProb = 0.8f;
        mobLevelData_1.rangeAttackProb = 0.0f;
        // specialAttackProb moves in three bands: 0.1 for levels 1–5, 0.2 for levels 6–20 and 0.3
        // for levels 21–40. It changes only at levels 6 and 21.
        mobLevelData_1.specialAttackProb = 0.1f;
        mobLevelData_1.attackDelayRate = 1.0f;
        mobLevelData_1.decisionInterval = 1.8f;
        mobLevelData_1.chanceToHit = 0.0f;
        // Armor equals the level for levels 1 through 20, so level 1 gets 1.0 and level 20 gets
        // 20.0. It then stays at 20.0 for levels 21 through 40.
        mobLevelData_1.armor = 1.0f;
        mobLevelData_1.timeEarned = 0.0f;
        mobLevelData_1.blockProb = 0.0f;
        // Add appends, so the order of these blocks fixes the index. This first entry lands at
        // index 0.
        _mobLevelDataList.Add(mobLevelData_1);

        // Level 2 adds 10 attack and 50 hp over level 1. gainExp rises from 397 to 585. gainExp
        // grows at every one of the 40 levels, ending at 4613. The step shrinks from 188 (level 1
        // to 2) to 62 (level 39 to 40).
        MobLevelData mobLevelData_2 = new MobLevelData();
        mobLevelData_2.level = 2;
        mobLevelData_2.attack = 90;
        mobLevelData_2.hp = 4050;
        mobLevelData_2.gainExp = 585;
        mobLevelData_2.attackSpeedRate = 1f;
        mobLevelData_2.moveSpeed = 3.5f;
        mobLevelData_2.critProb = 0.01f;
        mobLevelData_2.attackProb = 0.8f;
        mobLevelData_2.rangeAttackProb = 0.0f;
        mobLevelData_2.specialAttackProb = 0.1f;
        mobLevelData_2.attackDelayRate = 1.0f;
        mobLevelData_2.decisionInterval = 1.8f;
        mobLevelData_2.chanceToHit = 0.0f;
        mobLevelData_2.armor = 2.0f;
        mobLevelData_2.timeEarned = 0.0f;
        mobLevelData_2.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_2);

        // Attack jumps to 130 at level 3 and stays at 130 through level 5. Meanwhile hp grows by
        // 270 per level: 5400, 5670, 5940.
        MobLevelData mobLevelData_3 = new MobLevelData();
        mobLevelData_3.level = 3;
        mobLevelData_3.attack = 130;
        mobLevelData_3.hp = 5400;
        mobLevelData_3.gainExp = 764;
        mobLevelData_3.attackSpeedRate = 1f;
        mobLevelData_3.moveSpeed = 3.5f;
        mobLevelData_3.critProb = 0.01f;
        mobLevelData_3.attackProb = 0.8f;
        mobLevelData_3.rangeAttackProb = 0.0f;
        mobLevelData_3.specialAttackProb = 0.1f;
        mobLevelData_3.attackDelayRate = 1.0f;
        mobLevelData_3.decisionInterval = 1.8f;
        mobLevelData_3.chanceToHit = 0.0f;
        mobLevelData_3.armor = 3.0f;
        mobLevelData_3.timeEarned = 0.0f;
        mobLevelData_3.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_3);

        // Level 4 keeps attack at 130 and adds 270 hp (5400 + 270 = 5670). Armor still equals the
        // level at 4.0.
        MobLevelData mobLevelData_4 = new MobLevelData();
        mobLevelData_4.level = 4;
        mobLevelData_4.attack = 130;
        mobLevelData_4.hp = 5670;
        mobLevelData_4.gainExp = 938;
        mobLevelData_4.attackSpeedRate = 1f;
        mobLevelData_4.moveSpeed = 3.5f;
        mobLevelData_4.critProb = 0.01f;
        mobLevelData_4.attackProb = 0.8f;
        mobLevelData_4.rangeAttackProb = 0.0f;
        mobLevelData_4.specialAttackProb = 0.1f;
        mobLevelData_4.attackDelayRate = 1.0f;
        mobLevelData_4.decisionInterval = 1.8f;
        mobLevelData_4.chanceToHit = 0.0f;
        mobLevelData_4.armor = 4.0f;
        mobLevelData_4.timeEarned = 0.0f;
        mobLevelData_4.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_4);

        // Level 5 is the last entry with specialAttackProb 0.1. Its hp is 5940 and its gainExp is
        // 1105.
        MobLevelData mobLevelData_5 = new MobLevelData();
        mobLevelData_5.level = 5;
        mobLevelData_5.attack = 130;
        mobLevelData_5.hp = 5940;
        mobLevelData_5.gainExp = 1105;
        mobLevelData_5.attackSpeedRate = 1f;
        mobLevelData_5.moveSpeed = 3.5f;
        mobLevelData_5.critProb = 0.01f;
        mobLevelData_5.attackProb = 0.8f;
        mobLevelData_5.rangeAttackProb = 0.0f;
        mobLevelData_5.specialAttackProb = 0.1f;
        mobLevelData_5.attackDelayRate = 1.0f;
        mobLevelData_5.decisionInterval = 1.8f;
        mobLevelData_5.chanceToHit = 0.0f;
        mobLevelData_5.armor = 5.0f;
        mobLevelData_5.timeEarned = 0.0f;
        mobLevelData_5.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_5);

        // Level 6 is the first entry with specialAttackProb 0.2. Attack nearly doubles here, from
        // 130 to 250, and hp rises from 5940 to 8000.
        MobLevelData mobLevelData_6 = new MobLevelData();
        mobLevelData_6.level = 6;
        mobLevelData_6.attack = 250;
        mobLevelData_6.hp = 8000;
        mobLevelData_6.gainExp = 1266;
        mobLevelData_6.attackSpeedRate = 1f;
        mobLevelData_6.moveSpeed = 3.5f;
        mobLevelData_6.critProb = 0.01f;
        mobLevelData_6.attackProb = 0.8f;
        mobLevelData_6.rangeAttackProb = 0.0f;
        mobLevelData_6.specialAttackProb = 0.2f;
        mobLevelData_6.attackDelayRate = 1.0f;
        mobLevelData_6.decisionInterval = 1.8f;
        mobLevelData_6.chanceToHit = 0.0f;
        mobLevelData_6.armor = 6.0f;
        mobLevelData_6.timeEarned = 0.0f;
        mobLevelData_6.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_6);

        // Attack stays at 250 from level 6 through level 10. hp runs 8000, 9000, 10000, 10500,
        // 11000, so the per-level hp step halves from 1000 to 500 after level 8.
        MobLevelData mobLevelData_7 = new MobLevelData();
        mobLevelData_7.level = 7;
        mobLevelData_7.attack = 250;
        mobLevelData_7.hp = 9000;
        mobLevelData_7.gainExp = 1421;
        mobLevelData_7.attackSpeedRate = 1f;
        mobLevelData_7.moveSpeed = 3.5f;
        mobLevelData_7.critProb = 0.01f;
        mobLevelData_7.attackProb = 0.8f;
        mobLevelData_7.rangeAttackProb = 0.0f;
        mobLevelData_7.specialAttackProb = 0.2f;
        mobLevelData_7.attackDelayRate = 1.0f;
        mobLevelData_7.decisionInterval = 1.8f;
        mobLevelData_7.chanceToHit = 0.0f;
        mobLevelData_7.armor = 7.0f;
        mobLevelData_7.timeEarned = 0.0f;
        mobLevelData_7.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_7);

        MobLevelData mobLevelData_8 = new MobLevelData();
        mobLevelData_8.level = 8;
        mobLevelData_8.attack = 250;
        mobLevelData_8.hp = 10000;
        mobLevelData_8.gainExp = 1572;
        mobLevelData_8.attackSpeedRate = 1f;
        mobLevelData_8.moveSpeed = 3.5f;
        mobLevelData_8.critProb = 0.01f;
        mobLevelData_8.attackProb = 0.8f;
        mobLevelData_8.rangeAttackProb = 0.0f;
        mobLevelData_8.specialAttackProb = 0.2f;
        mobLevelData_8.attackDelayRate = 1.0f;
        mobLevelData_8.decisionInterval = 1.8f;
        mobLevelData_8.chanceToHit = 0.0f;
        mobLevelData_8.armor = 8.0f;
        mobLevelData_8.timeEarned = 0.0f;
        mobLevelData_8.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_8);

        MobLevelData mobLevelData_9 = new MobLevelData();
        mobLevelData_9.level = 9;
        mobLevelData_9.attack = 250;
        mobLevelData_9.hp = 10500;
        mobLevelData_9.gainExp = 1716;
        mobLevelData_9.attackSpeedRate = 1f;
        mobLevelData_9.moveSpeed = 3.5f;
        mobLevelData_9.critProb = 0.01f;
        mobLevelData_9.attackProb = 0.8f;
        mobLevelData_9.rangeAttackProb = 0.0f;
        mobLevelData_9.specialAttackProb = 0.2f;
        mobLevelData_9.attackDelayRate = 1.0f;
        mobLevelData_9.decisionInterval = 1.8f;
        mobLevelData_9.chanceToHit = 0.0f;
        mobLevelData_9.armor = 9.0f;
        mobLevelData_9.timeEarned = 0.0f;
        mobLevelData_9.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_9);

        // Level 10 is the last entry with attack 250. Armor is 10.0 and gainExp is 1857.
        MobLevelData mobLevelData_10 = new MobLevelData();
        mobLevelData_10.level = 10;
        mobLevelData_10.attack = 250;
        mobLevelData_10.hp = 11000;
        mobLevelData_10.gainExp = 1857;
        mobLevelData_10.attackSpeedRate = 1f;
        mobLevelData_10.moveSpeed = 3.5f;
        mobLevelData_10.critProb = 0.01f;
        mobLevelData_10.attackProb = 0.8f;
        mobLevelData_10.rangeAttackProb = 0.0f;
        mobLevelData_10.specialAttackProb = 0.2f;
        mobLevelData_10.attackDelayRate = 1.0f;
        mobLevelData_10.decisionInterval = 1.8f;
        mobLevelData_10.chanceToHit = 0.0f;
        mobLevelData_10.armor = 10.0f;
        mobLevelData_10.timeEarned = 0.0f;
        mobLevelData_10.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_10);

        // Level 11 raises attack from 250 to 380. hp rises from 11000 to 17600, a 60% step (11000
        // × 1.6 = 17600).
        MobLevelData mobLevelData_11 = new MobLevelData();
        mobLevelData_11.level = 11;
        mobLevelData_11.attack = 380;
        mobLevelData_11.hp = 17600;
        mobLevelData_11.gainExp = 1992;
        mobLevelData_11.attackSpeedRate = 1f;
        mobLevelData_11.moveSpeed = 3.5f;
        mobLevelData_11.critProb = 0.01f;
        mobLevelData_11.attackProb = 0.8f;
        mobLevelData_11.rangeAttackProb = 0.0f;
        mobLevelData_11.specialAttackProb = 0.2f;
        mobLevelData_11.attackDelayRate = 1.0f;
        mobLevelData_11.decisionInterval = 1.8f;
        mobLevelData_11.chanceToHit = 0.0f;
        mobLevelData_11.armor = 11.0f;
        mobLevelData_11.timeEarned = 0.0f;
        mobLevelData_11.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_11);

        // hp rises by 2200 at levels 12 and 13 (19800, 22000) and by 1100 at levels 14 and 15
        // (23100, 24200). Attack climbs 430, 494, 535, 645.
        MobLevelData mobLevelData_12 = new MobLevelData();
        mobLevelData_12.level = 12;
        mobLevelData_12.attack = 430;
        mobLevelData_12.hp = 19800;
        mobLevelData_12.gainExp = 2123;
        mobLevelData_12.attackSpeedRate = 1f;
        mobLevelData_12.moveSpeed = 3.5f;
        mobLevelData_12.critProb = 0.01f;
        mobLevelData_12.attackProb = 0.8f;
        mobLevelData_12.rangeAttackProb = 0.0f;
        mobLevelData_12.specialAttackProb = 0.2f;
        mobLevelData_12.attackDelayRate = 1.0f;
        mobLevelData_12.decisionInterval = 1.8f;
        mobLevelData_12.chanceToHit = 0.0f;
        mobLevelData_12.armor = 12.0f;
        mobLevelData_12.timeEarned = 0.0f;
        mobLevelData_12.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_12);

        MobLevelData mobLevelData_13 = new MobLevelData();
        mobLevelData_13.level = 13;
        mobLevelData_13.attack = 494;
        mobLevelData_13.hp = 22000;
        mobLevelData_13.gainExp = 2250;
        mobLevelData_13.attackSpeedRate = 1f;
        mobLevelData_13.moveSpeed = 3.5f;
        mobLevelData_13.critProb = 0.01f;
        mobLevelData_13.attackProb = 0.8f;
        mobLevelData_13.rangeAttackProb = 0.0f;
        mobLevelData_13.specialAttackProb = 0.2f;
        mobLevelData_13.attackDelayRate = 1.0f;
        mobLevelData_13.decisionInterval = 1.8f;
        mobLevelData_13.chanceToHit = 0.0f;
        mobLevelData_13.armor = 13.0f;
        mobLevelData_13.timeEarned = 0.0f;
        mobLevelData_13.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_13);

        MobLevelData mobLevelData_14 = new MobLevelData();
        mobLevelData_14.level = 14;
        mobLevelData_14.attack = 535;
        mobLevelData_14.hp = 23100;
        mobLevelData_14.gainExp = 2373;
        mobLevelData_14.attackSpeedRate = 1f;
        mobLevelData_14.moveSpeed = 3.5f;
        mobLevelData_14.critProb = 0.01f;
        mobLevelData_14.attackProb = 0.8f;
        mobLevelData_14.rangeAttackProb = 0.0f;
        mobLevelData_14.specialAttackProb = 0.2f;
        mobLevelData_14.attackDelayRate = 1.0f;
        mobLevelData_14.decisionInterval = 1.8f;
        mobLevelData_14.chanceToHit = 0.0f;
        mobLevelData_14.armor = 14.0f;
        mobLevelData_14.timeEarned = 0.0f;
        mobLevelData_14.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_14);

        // Level 15 lifts attack by 110 over level 14 (535 + 110 = 645). gainExp reaches 2492.
        MobLevelData mobLevelData_15 = new MobLevelData();
        mobLevelData_15.level = 15;
        mobLevelData_15.attack = 645;
        mobLevelData_15.hp = 24200;
        mobLevelData_15.gainExp = 2492;
        mobLevelData_15.attackSpeedRate = 1f;
        mobLevelData_15.moveSpeed = 3.5f;
        mobLevelData_15.critProb = 0.01f;
        mobLevelData_15.attackProb = 0.8f;
        mobLevelData_15.rangeAttackProb = 0.0f;
        mobLevelData_15.specialAttackProb = 0.2f;
        mobLevelData_15.attackDelayRate = 1.0f;
        mobLevelData_15.decisionInterval = 1.8f;
        mobLevelData_15.chanceToHit = 0.0f;
        mobLevelData_15.armor = 15.0f;
        mobLevelData_15.timeEarned = 0.0f;
        mobLevelData_15.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_15);

        MobLevelData mobLevelData_16 = new MobLevelData();
        mobLevelData_16.level = 16;
        mobLevelData_16.attack = 684;
        mobLevelData_16.hp = 24000;
        mobLevelData_16.gainExp = 2608;
        mobLevelData_16.attackSpeedRate = 1f;
        mobLevelData_16.moveSpeed = 3.5f;
        mobLevelData_16.critProb = 0.01f;
        mobLevelData_16.attackProb = 0.8f;
        mobLevelData_16.rangeAttackProb = 0.0f;
        mobLevelData_16.specialAttackProb = 0.2f;
        mobLevelData_16.attackDelayRate = 1.0f;
        mobLevelData_16.decisionInterval = 1.8f;
        mobLevelData_16.chanceToHit = 0.0f;
        mobLevelData_16.armor = 16.0f;
        mobLevelData_16.timeEarned = 0.0f;
        mobLevelData_16.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_16);

        // From level 17 the hp step changes again. hp is 27000 at level 17, then 30000 (+3000),
        // 31500 (+1500) and 33000 (+1500). Attack climbs 720, 760, 800, 900.
        MobLevelData mobLevelData_17 = new MobLevelData();
        mobLevelData_17.level = 17;
        mobLevelData_17.attack = 720;
        mobLevelData_17.hp = 27000;
        mobLevelData_17.gainExp = 2720;
        mobLevelData_17.attackSpeedRate = 1f;
        mobLevelData_17.moveSpeed = 3.5f;
        mobLevelData_17.critProb = 0.01f;
        mobLevelData_17.attackProb = 0.8f;
        mobLevelData_17.rangeAttackProb = 0.0f;
        mobLevelData_17.specialAttackProb = 0.2f;
        mobLevelData_17.attackDelayRate = 1.0f;
        mobLevelData_17.decisionInterval = 1.8f;
        mobLevelData_17.chanceToHit = 0.0f;
        mobLevelData_17.armor = 17.0f;
        mobLevelData_17.timeEarned = 0.0f;
        mobLevelData_17.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_17);

        MobLevelData mobLevelData_18 = new MobLevelData();
        mobLevelData_18.level = 18;
        mobLevelData_18.attack = 760;
        mobLevelData_18.hp = 30000;
        mobLevelData_18.gainExp = 2829;
        mobLevelData_18.attackSpeedRate = 1f;
        mobLevelData_18.moveSpeed = 3.5f;
        mobLevelData_18.critProb = 0.01f;
        mobLevelData_18.attackProb = 0.8f;
        mobLevelData_18.rangeAttackProb = 0.0f;
        mobLevelData_18.specialAttackProb = 0.2f;
        mobLevelData_18.attackDelayRate = 1.0f;
        mobLevelData_18.decisionInterval = 1.8f;
        mobLevelData_18.chanceToHit = 0.0f;
        mobLevelData_18.armor = 18.0f;
        mobLevelData_18.timeEarned = 0.0f;
        mobLevelData_18.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_18);

        MobLevelData mobLevelData_19 = new MobLevelData();
        mobLevelData_19.level = 19;
        mobLevelData_19.attack = 800;
        mobLevelData_19.hp = 31500;
        mobLevelData_19.gainExp = 2935;
        mobLevelData_19.attackSpeedRate = 1f;
        mobLevelData_19.moveSpeed = 3.5f;
        mobLevelData_19.critProb = 0.01f;
        mobLevelData_19.attackProb = 0.8f;
        mobLevelData_19.rangeAttackProb = 0.0f;
        mobLevelData_19.specialAttackProb = 0.2f;
        mobLevelData_19.attackDelayRate = 1.0f;
        mobLevelData_19.decisionInterval = 1.8f;
        mobLevelData_19.chanceToHit = 0.0f;
        mobLevelData_19.armor = 19.0f;
        mobLevelData_19.timeEarned = 0.0f;
        mobLevelData_19.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_19);

        // Level 20 is the last entry where armor equals the level. Every later entry keeps armor
        // at 20.0.
        MobLevelData mobLevelData_20 = new MobLevelData();
        mobLevelData_20.level = 20;
        mobLevelData_20.attack = 900;
        mobLevelData_20.hp = 33000;
        mobLevelData_20.gainExp = 3038;
        mobLevelData_20.attackSpeedRate = 1f;
        mobLevelData_20.moveSpeed = 3.5f;
        mobLevelData_20.critProb = 0.01f;
        mobLevelData_20.attackProb = 0.8f;
        mobLevelData_20.rangeAttackProb = 0.0f;
        mobLevelData_20.specialAttackProb = 0.2f;
        mobLevelData_20.attackDelayRate = 1.0f;
        mobLevelData_20.decisionInterval = 1.8f;
        mobLevelData_20.chanceToHit = 0.0f;
        mobLevelData_20.armor = 20.0f;
        mobLevelData_20.timeEarned = 0.0f;
        mobLevelData_20.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_20);

        // Level 21 is the first entry with specialAttackProb 0.3. Attack rises from 900 to 1037
        // and hp from 33000 to 41960.
        MobLevelData mobLevelData_21 = new MobLevelData();
        mobLevelData_21.level = 21;
        mobLevelData_21.attack = 1037;
        mobLevelData_21.hp = 41960;
        mobLevelData_21.gainExp = 3137;
        mobLevelData_21.attackSpeedRate = 1f;
        mobLevelData_21.moveSpeed = 3.5f;
        mobLevelData_21.critProb = 0.01f;
        mobLevelData_21.attackProb = 0.8f;
        mobLevelData_21.rangeAttackProb = 0.0f;
        mobLevelData_21.specialAttackProb = 0.3f;
        mobLevelData_21.attackDelayRate = 1.0f;
        mobLevelData_21.decisionInterval = 1.8f;
        mobLevelData_21.chanceToHit = 0.0f;
        mobLevelData_21.armor = 20.0f;
        mobLevelData_21.timeEarned = 0.0f;
        mobLevelData_21.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_21);

        // Levels 22 to 25 add 57 or 58 attack per level (1094, 1152, 1210, 1267). hp runs 43840,
        // 45600, 48480, 51360, so the last two steps are 2880 each.
        MobLevelData mobLevelData_22 = new MobLevelData();
        mobLevelData_22.level = 22;
        mobLevelData_22.attack = 1094;
        mobLevelData_22.hp = 43840;
        mobLevelData_22.gainExp = 3235;
        mobLevelData_22.attackSpeedRate = 1f;
        mobLevelData_22.moveSpeed = 3.5f;
        mobLevelData_22.critProb = 0.01f;
        mobLevelData_22.attackProb = 0.8f;
        mobLevelData_22.rangeAttackProb = 0.0f;
        mobLevelData_22.specialAttackProb = 0.3f;
        mobLevelData_22.attackDelayRate = 1.0f;
        mobLevelData_22.decisionInterval = 1.8f;
        mobLevelData_22.chanceToHit = 0.0f;
        mobLevelData_22.armor = 20.0f;
        mobLevelData_22.timeEarned = 0.0f;
        mobLevelData_22.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_22);

        MobLevelData mobLevelData_23 = new MobLevelData();
        mobLevelData_23.level = 23;
        mobLevelData_23.attack = 1152;
        mobLevelData_23.hp = 45600;
        mobLevelData_23.gainExp = 3329;
        mobLevelData_23.attackSpeedRate = 1f;
        mobLevelData_23.moveSpeed = 3.5f;
        mobLevelData_23.critProb = 0.01f;
        mobLevelData_23.attackProb = 0.8f;
        mobLevelData_23.rangeAttackProb = 0.0f;
        mobLevelData_23.specialAttackProb = 0.3f;
        mobLevelData_23.attackDelayRate = 1.0f;
        mobLevelData_23.decisionInterval = 1.8f;
        mobLevelData_23.chanceToHit = 0.0f;
        mobLevelData_23.armor = 20.0f;
        mobLevelData_23.timeEarned = 0.0f;
        mobLevelData_23.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_23);

        MobLevelData mobLevelData_24 = new MobLevelData();
        mobLevelData_24.level = 24;
        mobLevelData_24.attack = 1210;
        mobLevelData_24.hp = 48480;
        mobLevelData_24.gainExp = 3421;
        mobLevelData_24.attackSpeedRate = 1f;
        mobLevelData_24.moveSpeed = 3.5f;
        mobLevelData_24.critProb = 0.01f;
        mobLevelData_24.attackProb = 0.8f;
        mobLevelData_24.rangeAttackProb = 0.0f;
        mobLevelData_24.specialAttackProb = 0.3f;
        mobLevelData_24.attackDelayRate = 1.0f;
        mobLevelData_24.decisionInterval = 1.8f;
        mobLevelData_24.chanceToHit = 0.0f;
        mobLevelData_24.armor = 20.0f;
        mobLevelData_24.timeEarned = 0.0f;
        mobLevelData_24.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_24);

        MobLevelData mobLevelData_25 = new MobLevelData();
        mobLevelData_25.level = 25;
        mobLevelData_25.attack = 1267;
        mobLevelData_25.hp = 51360;
        mobLevelData_25.gainExp = 3510;
        mobLevelData_25.attackSpeedRate = 1f;
        mobLevelData_25.moveSpeed = 3.5f;
        mobLevelData_25.critProb = 0.01f;
        mobLevelData_25.attackProb = 0.8f;
        mobLevelData_25.rangeAttackProb = 0.0f;
        mobLevelData_25.specialAttackProb = 0.3f;
        mobLevelData_25.attackDelayRate = 1.0f;
        mobLevelData_25.decisionInterval = 1.8f;
        mobLevelData_25.chanceToHit = 0.0f;
        mobLevelData_25.armor = 20.0f;
        mobLevelData_25.timeEarned = 0.0f;
        mobLevelData_25.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_25);

        // Level 26 lifts attack by 173 (1267 to 1440), a larger step than the 57 or 58 per level
        // from 21 to 25. hp reaches 53600.
        MobLevelData mobLevelData_26 = new MobLevelData();
        mobLevelData_26.level = 26;
        mobLevelData_26.attack = 1440;
        mobLevelData_26.hp = 53600;
        mobLevelData_26.gainExp = 3597;
        mobLevelData_26.attackSpeedRate = 1f;
        mobLevelData_26.moveSpeed = 3.5f;
        mobLevelData_26.critProb = 0.01f;
        mobLevelData_26.attackProb = 0.8f;
        mobLevelData_26.rangeAttackProb = 0.0f;
        mobLevelData_26.specialAttackProb = 0.3f;
        mobLevelData_26.attackDelayRate = 1.0f;
        mobLevelData_26.decisionInterval = 1.8f;
        mobLevelData_26.chanceToHit = 0.0f;
        mobLevelData_26.armor = 20.0f;
        mobLevelData_26.timeEarned = 0.0f;
        mobLevelData_26.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_26);

        // Attack rises by 80 at levels 27 and 28 (1520, 1600), then by 48 at levels 29 and 30
        // (1648, 1696).
        MobLevelData mobLevelData_27 = new MobLevelData();
        mobLevelData_27.level = 27;
        mobLevelData_27.attack = 1520;
        mobLevelData_27.hp = 55400;
        mobLevelData_27.gainExp = 3682;
        mobLevelData_27.attackSpeedRate = 1f;
        mobLevelData_27.moveSpeed = 3.5f;
        mobLevelData_27.critProb = 0.01f;
        mobLevelData_27.attackProb = 0.8f;
        mobLevelData_27.rangeAttackProb = 0.0f;
        mobLevelData_27.specialAttackProb = 0.3f;
        mobLevelData_27.attackDelayRate = 1.0f;
        mobLevelData_27.decisionInterval = 1.8f;
        mobLevelData_27.chanceToHit = 0.0f;
        mobLevelData_27.armor = 20.0f;
        mobLevelData_27.timeEarned = 0.0f;
        mobLevelData_27.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_27);

        MobLevelData mobLevelData_28 = new MobLevelData();
        mobLevelData_28.level = 28;
        mobLevelData_28.attack = 1600;
        mobLevelData_28.hp = 58000;
        mobLevelData_28.gainExp = 3765;
        mobLevelData_28.attackSpeedRate = 1f;
        mobLevelData_28.moveSpeed = 3.5f;
        mobLevelData_28.critProb = 0.01f;
        mobLevelData_28.attackProb = 0.8f;
        mobLevelData_28.rangeAttackProb = 0.0f;
        mobLevelData_28.specialAttackProb = 0.3f;
        mobLevelData_28.attackDelayRate = 1.0f;
        mobLevelData_28.decisionInterval = 1.8f;
        mobLevelData_28.chanceToHit = 0.0f;
        mobLevelData_28.armor = 20.0f;
        mobLevelData_28.timeEarned = 0.0f;
        mobLevelData_28.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_28);

        MobLevelData mobLevelData_29 = new MobLevelData();
        mobLevelData_29.level = 29;
        mobLevelData_29.attack = 1648;
        mobLevelData_29.hp = 59800;
        mobLevelData_29.gainExp = 3845;
        mobLevelData_29.attackSpeedRate = 1f;
        mobLevelData_29.moveSpeed = 3.5f;
        mobLevelData_29.critProb = 0.01f;
        mobLevelData_29.attackProb = 0.8f;
        mobLevelData_29.rangeAttackProb = 0.0f;
        mobLevelData_29.specialAttackProb = 0.3f;
        mobLevelData_29.attackDelayRate = 1.0f;
        mobLevelData_29.decisionInterval = 1.8f;
        mobLevelData_29.chanceToHit = 0.0f;
        mobLevelData_29.armor = 20.0f;
        mobLevelData_29.timeEarned = 0.0f;
        mobLevelData_29.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_29);

        MobLevelData mobLevelData_30 = new MobLevelData();
        mobLevelData_30.level = 30;
        mobLevelData_30.attack = 1696;
        mobLevelData_30.hp = 62600;
        mobLevelData_30.gainExp = 3924;
        mobLevelData_30.attackSpeedRate = 1f;
        mobLevelData_30.moveSpeed = 3.5f;
        mobLevelData_30.critProb = 0.01f;
        mobLevelData_30.attackProb = 0.8f;
        mobLevelData_30.rangeAttackProb = 0.0f;
        mobLevelData_30.specialAttackProb = 0.3f;
        mobLevelData_30.attackDelayRate = 1.0f;
        mobLevelData_30.decisionInterval = 1.8f;
        mobLevelData_30.chanceToHit = 0.0f;
        mobLevelData_30.armor = 20.0f;
        mobLevelData_30.timeEarned = 0.0f;
        mobLevelData_30.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_30);

        // Attack jumps from 1696 at level 30 to 3090 here, about 1.82 times. It then holds at 3090
        // through level 35 while hp keeps rising.
        MobLevelData mobLevelData_31 = new MobLevelData();
        mobLevelData_31.level = 31;
        mobLevelData_31.attack = 3090;
        mobLevelData_31.hp = 65500;
        mobLevelData_31.gainExp = 4000;
        mobLevelData_31.attackSpeedRate = 1f;
        mobLevelData_31.moveSpeed = 3.5f;
        mobLevelData_31.critProb = 0.01f;
        mobLevelData_31.attackProb = 0.8f;
        mobLevelData_31.rangeAttackProb = 0.0f;
        mobLevelData_31.specialAttackProb = 0.3f;
        mobLevelData_31.attackDelayRate = 1.0f;
        mobLevelData_31.decisionInterval = 1.8f;
        mobLevelData_31.chanceToHit = 0.0f;
        mobLevelData_31.armor = 20.0f;
        mobLevelData_31.timeEarned = 0.0f;
        mobLevelData_31.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_31);

        // hp steps from 65500 to 70250 at level 32 (+4750), then to 72000 and 74000. Level 35 then
        // adds 8600 to reach 82600.
        MobLevelData mobLevelData_32 = new MobLevelData();
        mobLevelData_32.level = 32;
        mobLevelData_32.attack = 3090;
        mobLevelData_32.hp = 70250;
        mobLevelData_32.gainExp = 4075;
        mobLevelData_32.attackSpeedRate = 1f;
        mobLevelData_32.moveSpeed = 3.5f;
        mobLevelData_32.critProb = 0.01f;
        mobLevelData_32.attackProb = 0.8f;
        mobLevelData_32.rangeAttackProb = 0.0f;
        mobLevelData_32.specialAttackProb = 0.3f;
        mobLevelData_32.attackDelayRate = 1.0f;
        mobLevelData_32.decisionInterval = 1.8f;
        mobLevelData_32.chanceToHit = 0.0f;
        mobLevelData_32.armor = 20.0f;
        mobLevelData_32.timeEarned = 0.0f;
        mobLevelData_32.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_32);

        MobLevelData mobLevelData_33 = new MobLevelData();
        mobLevelData_33.level = 33;
        mobLevelData_33.attack = 3090;
        mobLevelData_33.hp = 72000;
        mobLevelData_33.gainExp = 4148;
        mobLevelData_33.attackSpeedRate = 1f;
        mobLevelData_33.moveSpeed = 3.5f;
        mobLevelData_33.critProb = 0.01f;
        mobLevelData_33.attackProb = 0.8f;
        mobLevelData_33.rangeAttackProb = 0.0f;
        mobLevelData_33.specialAttackProb = 0.3f;
        mobLevelData_33.attackDelayRate = 1.0f;
        mobLevelData_33.decisionInterval = 1.8f;
        mobLevelData_33.chanceToHit = 0.0f;
        mobLevelData_33.armor = 20.0f;
        mobLevelData_33.timeEarned = 0.0f;
        mobLevelData_33.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_33);

        MobLevelData mobLevelData_34 = new MobLevelData();
        mobLevelData_34.level = 34;
        mobLevelData_34.attack = 3090;
        mobLevelData_34.hp = 74000;
        mobLevelData_34.gainExp = 4219;
        mobLevelData_34.attackSpeedRate = 1f;
        mobLevelData_34.moveSpeed = 3.5f;
        mobLevelData_34.critProb = 0.01f;
        mobLevelData_34.attackProb = 0.8f;
        mobLevelData_34.rangeAttackProb = 0.0f;
        mobLevelData_34.specialAttackProb = 0.3f;
        mobLevelData_34.attackDelayRate = 1.0f;
        mobLevelData_34.decisionInterval = 1.8f;
        mobLevelData_34.chanceToHit = 0.0f;
        mobLevelData_34.armor = 20.0f;
        mobLevelData_34.timeEarned = 0.0f;
        mobLevelData_34.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_34);

        MobLevelData mobLevelData_35 = new MobLevelData();
        mobLevelData_35.level = 35;
        mobLevelData_35.attack = 3090;
        mobLevelData_35.hp = 82600;
        mobLevelData_35.gainExp = 4288;
        mobLevelData_35.attackSpeedRate = 1f;
        mobLevelData_35.moveSpeed = 3.5f;
        mobLevelData_35.critProb = 0.01f;
        mobLevelData_35.attackProb = 0.8f;
        mobLevelData_35.rangeAttackProb = 0.0f;
        mobLevelData_35.specialAttackProb = 0.3f;
        mobLevelData_35.attackDelayRate = 1.0f;
        mobLevelData_35.decisionInterval = 1.8f;
        mobLevelData_35.chanceToHit = 0.0f;
        mobLevelData_35.armor = 20.0f;
        mobLevelData_35.timeEarned = 0.0f;
        mobLevelData_35.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_35);

        // Level 36 lifts attack from 3090 to 5157, an increase of 2067. That is the largest
        // single-level attack step in the table. Attack then holds at 5157 through level 39.
        MobLevelData mobLevelData_36 = new MobLevelData();
        mobLevelData_36.level = 36;
        mobLevelData_36.attack = 5157;
        mobLevelData_36.hp = 89500;
        mobLevelData_36.gainExp = 4356;
        mobLevelData_36.attackSpeedRate = 1f;
        mobLevelData_36.moveSpeed = 3.5f;
        mobLevelData_36.critProb = 0.01f;
        mobLevelData_36.attackProb = 0.8f;
        mobLevelData_36.rangeAttackProb = 0.0f;
        mobLevelData_36.specialAttackProb = 0.3f;
        mobLevelData_36.attackDelayRate = 1.0f;
        mobLevelData_36.decisionInterval = 1.8f;
        mobLevelData_36.chanceToHit = 0.0f;
        mobLevelData_36.armor = 20.0f;
        mobLevelData_36.timeEarned = 0.0f;
        mobLevelData_36.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_36);

        // hp for levels 37 to 39 runs 91326, 93500, 95206. Level 40 then adds 5720 to reach
        // 100926.
        MobLevelData mobLevelData_37 = new MobLevelData();
        mobLevelData_37.level = 37;
        mobLevelData_37.attack = 5157;
        mobLevelData_37.hp = 91326;
        mobLevelData_37.gainExp = 4422;
        mobLevelData_37.attackSpeedRate = 1f;
        mobLevelData_37.moveSpeed = 3.5f;
        mobLevelData_37.critProb = 0.01f;
        mobLevelData_37.attackProb = 0.8f;
        mobLevelData_37.rangeAttackProb = 0.0f;
        mobLevelData_37.specialAttackProb = 0.3f;
        mobLevelData_37.attackDelayRate = 1.0f;
        mobLevelData_37.decisionInterval = 1.8f;
        mobLevelData_37.chanceToHit = 0.0f;
        mobLevelData_37.armor = 20.0f;
        mobLevelData_37.timeEarned = 0.0f;
        mobLevelData_37.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_37);

        MobLevelData mobLevelData_38 = new MobLevelData();
        mobLevelData_38.level = 38;
        mobLevelData_38.attack = 5157;
        mobLevelData_38.hp = 93500;
        mobLevelData_38.gainExp = 4488;
        mobLevelData_38.attackSpeedRate = 1f;
        mobLevelData_38.moveSpeed = 3.5f;
        mobLevelData_38.critProb = 0.01f;
        mobLevelData_38.attackProb = 0.8f;
        mobLevelData_38.rangeAttackProb = 0.0f;
        mobLevelData_38.specialAttackProb = 0.3f;
        mobLevelData_38.attackDelayRate = 1.0f;
        mobLevelData_38.decisionInterval = 1.8f;
        mobLevelData_38.chanceToHit = 0.0f;
        mobLevelData_38.armor = 20.0f;
        mobLevelData_38.timeEarned = 0.0f;
        mobLevelData_38.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_38);

        MobLevelData mobLevelData_39 = new MobLevelData();
        mobLevelData_39.level = 39;
        mobLevelData_39.attack = 5157;
        mobLevelData_39.hp = 95206;
        mobLevelData_39.gainExp = 4551;
        mobLevelData_39.attackSpeedRate = 1f;
        mobLevelData_39.moveSpeed = 3.5f;
        mobLevelData_39.critProb = 0.01f;
        mobLevelData_39.attackProb = 0.8f;
        mobLevelData_39.rangeAttackProb = 0.0f;
        mobLevelData_39.specialAttackProb = 0.3f;
        mobLevelData_39.attackDelayRate = 1.0f;
        mobLevelData_39.decisionInterval = 1.8f;
        mobLevelData_39.chanceToHit = 0.0f;
        mobLevelData_39.armor = 20.0f;
        mobLevelData_39.timeEarned = 0.0f;
        mobLevelData_39.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_39);

        // Level 40 is the last entry and holds the table's highest attack (6057) and hp (100926).
        // The array stored below therefore has length 40 and a top index of 39.
        MobLevelData mobLevelData_40 = new MobLevelData();
        mobLevelData_40.level = 40;
        mobLevelData_40.attack = 6057;
        mobLevelData_40.hp = 100926;
        mobLevelData_40.gainExp = 4613;
        mobLevelData_40.attackSpeedRate = 1f;
        mobLevelData_40.moveSpeed = 3.5f;
        mobLevelData_40.critProb = 0.01f;
        mobLevelData_40.attackProb = 0.8f;
        mobLevelData_40.rangeAttackProb = 0.0f;
        mobLevelData_40.specialAttackProb = 0.3f;
        mobLevelData_40.attackDelayRate = 1.0f;
        mobLevelData_40.decisionInterval = 1.8f;
        mobLevelData_40.chanceToHit = 0.0f;
        mobLevelData_40.armor = 20.0f;
        mobLevelData_40.timeEarned = 0.0f;
        mobLevelData_40.blockProb = 0.0f;
        _mobLevelDataList.Add(mobLevelData_40);
        // ToArray copies the 40 entries into a new array. The Clear at the start of the next
        // method that reuses the list therefore cannot empty this table. Key 70 must be absent
        // from _table. Otherwise Hashtable.Add throws ArgumentException and the Add calls after
        // this one in Awake never run.
        _table.Add(70, _mobLevelDataList.ToArray());
    }
}
