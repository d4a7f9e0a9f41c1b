/*
 * Builds the stat table for one mob kind: forty MobLevelData entries, for levels 1 through 40, are
 * filled in one at a time and appended in ascending level order to the shared _mobLevelDataList.
 * The list is then turned into an array and stored in _table under key 20. _mobLevelDataList
 * serves only as a working buffer. It is emptied at the start and read once at the end, so the
 * array holds exactly these forty entries. Most fields are the same at every level; only level,
 * attack, hp, gainExp, attackProb, specialAttackProb and armor change from row to row.
 */
using UnityEngine;

public partial class TorchMobLevelTable : MonoBehaviour
{
    /// <summary>
    /// Takes no input and returns nothing; its whole effect is the Clear and Add calls on
    /// _mobLevelDataList and the single Add on _table at the end. Because entries are appended in
    /// level order with no gaps, position i in the stored array holds the entry whose level field
    /// is i + 1, for example index 0 is level 1 and index 39 is level 40.
    /// </summary>
    void AddHellAvengerLevelData()
    {
        // Emptying the shared list first matters because the array is built from the whole list at
        // the end; without this, entries left from an earlier fill would sit in front of level 1
        // and shift every index.
        _mobLevelDataList.Clear();
        // Each level gets its own new MobLevelData, and every field is set before the Add, so the
        // stored entry is complete whether the list keeps a reference or a copy.
        MobLevelData md1 = new MobLevelData();
        md1.level = 1;
        md1.attack = 60;
        md1.hp = 1000;
        md1.gainExp = 175;
        // attackSpeedRate 1, moveSpeed 3.2, critProb 0.01, rangeAttackProb 0, attackDelayRate 2,
        // decisionInterval 2, chanceToHit 0, timeEarned 0 and blockProb 0 are set to these same
        // values in all forty entries, so changing one of them for the whole mob means editing it
        // in every block.
        md1.attackSpeedRate = 1f;
        md1.moveSpeed = 3.2f;
        md1.critProb = 0.01f;
        // attackProb rises in steps by level band: 0.7 for levels 1 to 15, 0.8 for 16 to 20, 0.9
        // for 21 to 29 and 1 for 30 to 40.
        md1.attackProb = 0.7f;
        md1.rangeAttackProb = 0;
        // specialAttackProb also rises in bands, but on different boundaries from attackProb: 0.1
        // for levels 1 to 9, 0.15 for 10 to 20, 0.2 for 21 to 29 and 0.3 for 30 to 40.
        md1.specialAttackProb = 0.1f;
        md1.attackDelayRate =2f;
        md1.decisionInterval = 2f;
        md1.chanceToHit = 0;
        // armor stays 0 through level 30, then becomes 10 for levels 31 to 35 and 15 for levels 36
        // to 40.
        md1.armor = 0;
        md1.timeEarned = 0;
        md1.blockProb = 0;
        // Level 1 is the first element added, so it lands at index 0 of the array stored in
        // _table.
        _mobLevelDataList.Add(md1);

        MobLevelData md2 = new MobLevelData();
        md2.level = 2;
        // In many rows hp is exactly 18 times attack. Here 90 × 18 = 1620, and the same holds for
        // level 1 (60 → 1000 is the exception, about 16.7 times) and for level 3 (120 × 18 =
        // 2160).
        md2.attack = 90;
        md2.hp = 1620;
        // gainExp grows every level by a shrinking step: 175 → 257 is +82, 257 → 336 is +79, and
        // by the top 2002 → 2029 is only +27, so experience per kill never drops as level rises.
        md2.gainExp = 257;
        md2.attackSpeedRate = 1f;
        md2.moveSpeed = 3.2f;
        md2.critProb = 0.01f;
        md2.attackProb = 0.7f;
        md2.rangeAttackProb = 0;
        md2.specialAttackProb = 0.1f;
        md2.attackDelayRate =2f;
        md2.decisionInterval = 2f;
        md2.chanceToHit = 0;
        md2.armor = 0;
        md2.timeEarned = 0;
        md2.blockProb = 0;
        _mobLevelDataList.Add(md2);

        MobLevelData md3 = new MobLevelData();
        md3.level = 3;
        md3.attack = 120;
        md3.hp = 2160;
        md3.gainExp = 336;
        md3.attackSpeedRate = 1f;
        md3.moveSpeed = 3.2f;
        md3.critProb = 0.01f;
        md3.attackProb = 0.7f;
        md3.rangeAttackProb = 0;
        md3.specialAttackProb = 0.1f;
        md3.attackDelayRate =2f;
        md3.decisionInterval = 2f;
        md3.chanceToHit = 0;
        md3.armor = 0;
        md3.timeEarned = 0;
        md3.blockProb = 0;
        _mobLevelDataList.Add(md3);
        
        // Levels 3, 4 and 5 share attack 120 and hp 2160; only gainExp changes (336, 413, 486), so
        // these three levels fight identically and differ only in reward.
        MobLevelData md4 = new MobLevelData();
        md4.level = 4;
        md4.attack = 120;
        md4.hp = 2160;
        md4.gainExp = 413;
        md4.attackSpeedRate = 1f;
        md4.moveSpeed = 3.2f;
        md4.critProb = 0.01f;
        md4.attackProb = 0.7f;
        md4.rangeAttackProb = 0;
        md4.specialAttackProb = 0.1f;
        md4.attackDelayRate =2f;
        md4.decisionInterval = 2f;
        md4.chanceToHit = 0;
        md4.armor = 0;
        md4.timeEarned = 0;
        md4.blockProb = 0;
        _mobLevelDataList.Add(md4);

        MobLevelData md5 = new MobLevelData();
        md5.level = 5;
        md5.attack = 120;
        md5.hp = 2160;
        md5.gainExp = 486;
        md5.attackSpeedRate = 1f;
        md5.moveSpeed = 3.2f;
        md5.critProb = 0.01f;
        md5.attackProb = 0.7f;
        md5.rangeAttackProb = 0;
        md5.specialAttackProb = 0.1f;
        md5.attackDelayRate =2f;
        md5.decisionInterval = 2f;
        md5.chanceToHit = 0;
        md5.armor = 0;
        md5.timeEarned = 0;
        md5.blockProb = 0;
        _mobLevelDataList.Add(md5);


        // Level 6 breaks the 18-to-1 ratio: attack 160 with hp 4580, more than double level 5's
        // 2160 hp, while attack rises by only a third.
        MobLevelData md6 = new MobLevelData();
        md6.level = 6;
        md6.attack = 160;
        md6.hp = 4580;
        md6.gainExp = 557;
        md6.attackSpeedRate = 1f;
        md6.moveSpeed = 3.2f;
        md6.critProb = 0.01f;
        md6.attackProb = 0.7f;
        md6.rangeAttackProb = 0;
        md6.specialAttackProb = 0.1f;
        md6.attackDelayRate =2f;
        md6.decisionInterval = 2f;
        md6.chanceToHit = 0;
        md6.armor = 0;
        md6.timeEarned = 0;
        md6.blockProb = 0;
        _mobLevelDataList.Add(md6);

        // Levels 7 to 10 raise attack 190, 215, 240, 245 while hp barely moves, 6300 to 6500, so
        // the hp-to-attack ratio falls from about 33 to about 26.5.
        MobLevelData md7 = new MobLevelData();
        md7.level = 7;
        md7.attack = 190;
        md7.hp = 6300;
        md7.gainExp = 625;
        md7.attackSpeedRate = 1f;
        md7.moveSpeed = 3.2f;
        md7.critProb = 0.01f;
        md7.attackProb = 0.7f;
        md7.rangeAttackProb = 0;
        md7.specialAttackProb = 0.1f;
        md7.attackDelayRate =2f;
        md7.decisionInterval = 2f;
        md7.chanceToHit = 0;
        md7.armor = 0;
        md7.timeEarned = 0;
        md7.blockProb = 0;
        _mobLevelDataList.Add(md7);

        MobLevelData md8 = new MobLevelData();
        md8.level = 8;
        md8.attack = 215;
        md8.hp = 6350;
        md8.gainExp = 691;
        md8.attackSpeedRate = 1f;
        md8.moveSpeed = 3.2f;
        md8.critProb = 0.01f;
        md8.attackProb = 0.7f;
        md8.rangeAttackProb = 0;
        md8.specialAttackProb = 0.1f;
        md8.attackDelayRate =2f;
        md8.decisionInterval = 2f;
        md8.chanceToHit = 0;
        md8.armor = 0;
        md8.timeEarned = 0;
        md8.blockProb = 0;
        _mobLevelDataList.Add(md8);

        MobLevelData md9 = new MobLevelData();
        md9.level = 9;
        md9.attack = 240;
        md9.hp = 6400;
        md9.gainExp = 755;
        md9.attackSpeedRate = 1f;
        md9.moveSpeed = 3.2f;
        md9.critProb = 0.01f;
        md9.attackProb = 0.7f;
        md9.rangeAttackProb = 0;
        md9.specialAttackProb = 0.1f;
        md9.attackDelayRate =2f;
        md9.decisionInterval = 2f;
        md9.chanceToHit = 0;
        md9.armor = 0;
        md9.timeEarned = 0;
        md9.blockProb = 0;
        _mobLevelDataList.Add(md9);

        // Level 10 is the first row with specialAttackProb 0.15; every other field apart from
        // level, attack, hp and gainExp matches level 9.
        MobLevelData md10 = new MobLevelData();
        md10.level = 10;
        md10.attack = 245;
        md10.hp = 6500;
        md10.gainExp = 817;
        md10.attackSpeedRate = 1f;
        md10.moveSpeed = 3.2f;
        md10.critProb = 0.01f;
        md10.attackProb = 0.7f;
        md10.rangeAttackProb = 0;
        md10.specialAttackProb = 0.15f;
        md10.attackDelayRate =2f;
        md10.decisionInterval = 2f;
        md10.chanceToHit = 0;
        md10.armor = 0;
        md10.timeEarned = 0;
        md10.blockProb = 0;
        _mobLevelDataList.Add(md10);

        // From here to level 15 the 18-to-1 ratio holds exactly: 368 × 18 = 6624, 414 × 18 = 7452,
        // 460 × 18 = 8280, 483 × 18 = 8694 and 506 × 18 = 9108.
        MobLevelData md11 = new MobLevelData();
        md11.level = 11;
        md11.attack = 368;
        md11.hp = 6624;
        md11.gainExp = 876;
        md11.attackSpeedRate = 1f;
        md11.moveSpeed = 3.2f;
        md11.critProb = 0.01f;
        md11.attackProb = 0.7f;
        md11.rangeAttackProb = 0;
        md11.specialAttackProb = 0.15f;
        md11.attackDelayRate =2f;
        md11.decisionInterval = 2f;
        md11.chanceToHit = 0;
        md11.armor = 0;
        md11.timeEarned = 0;
        md11.blockProb = 0;
        _mobLevelDataList.Add(md11);

        MobLevelData md12 = new MobLevelData();
        md12.level = 12;
        md12.attack = 414;
        md12.hp = 7452;
        md12.gainExp = 934;
        md12.attackSpeedRate = 1f;
        md12.moveSpeed = 3.2f;
        md12.critProb = 0.01f;
        md12.attackProb = 0.7f;
        md12.rangeAttackProb = 0;
        md12.specialAttackProb = 0.15f;
        md12.attackDelayRate =2f;
        md12.decisionInterval = 2f;
        md12.chanceToHit = 0;
        md12.armor = 0;
        md12.timeEarned = 0;
        md12.blockProb = 0;
        _mobLevelDataList.Add(md12);

        MobLevelData md13 = new MobLevelData();
        md13.level = 13;
        md13.attack = 460;
        md13.hp = 8280;
        md13.gainExp = 990;
        md13.attackSpeedRate = 1f;
        md13.moveSpeed = 3.2f;
        md13.critProb = 0.01f;
        md13.attackProb = 0.7f;
        md13.rangeAttackProb = 0;
        md13.specialAttackProb = 0.15f;
        md13.attackDelayRate =2f;
        md13.decisionInterval = 2f;
        md13.chanceToHit = 0;
        md13.armor = 0;
        md13.timeEarned = 0;
        md13.blockProb = 0;
        _mobLevelDataList.Add(md13);

        MobLevelData md14 = new MobLevelData();
        md14.level = 14;
        md14.attack = 483;
        md14.hp = 8694;
        md14.gainExp = 1045;
        md14.attackSpeedRate = 1f;
        md14.moveSpeed = 3.2f;
        md14.critProb = 0.01f;
        md14.attackProb = 0.7f;
        md14.rangeAttackProb = 0;
        md14.specialAttackProb = 0.15f;
        md14.attackDelayRate =2f;
        md14.decisionInterval = 2f;
        md14.chanceToHit = 0;
        md14.armor = 0;
        md14.timeEarned = 0;
        md14.blockProb = 0;
        _mobLevelDataList.Add(md14);

        MobLevelData md15 = new MobLevelData();
        md15.level = 15;
        md15.attack = 506;
        md15.hp = 9108;
        md15.gainExp = 1097;
        md15.attackSpeedRate = 1f;
        md15.moveSpeed = 3.2f;
        md15.critProb = 0.01f;
        md15.attackProb = 0.7f;
        md15.rangeAttackProb = 0;
        md15.specialAttackProb = 0.15f;
        md15.attackDelayRate =2f;
        md15.decisionInterval = 2f;
        md15.chanceToHit = 0;
        md15.armor = 0;
        md15.timeEarned = 0;
        md15.blockProb = 0;
        _mobLevelDataList.Add(md15);

        // Level 16 starts a new band with attackProb 0.8 and a step up to attack 720 and hp 11880,
        // a ratio of 16.5. hp then stays at 11880 through level 20.
        MobLevelData md16 = new MobLevelData();
        md16.level = 16;
        md16.attack = 720;
        md16.hp = 11880;
        md16.gainExp = 1148;
        md16.attackSpeedRate = 1f;
        md16.moveSpeed = 3.2f;
        md16.critProb = 0.01f;
        md16.attackProb = 0.8f;
        md16.rangeAttackProb = 0;
        md16.specialAttackProb = 0.15f;
        md16.attackDelayRate =2f;
        md16.decisionInterval = 2f;
        md16.chanceToHit = 0;
        md16.armor = 0;
        md16.timeEarned = 0;
        md16.blockProb = 0;
        _mobLevelDataList.Add(md16);

        MobLevelData md17 = new MobLevelData();
        md17.level = 17;
        md17.attack = 720;
        md17.hp = 11880;
        md17.gainExp = 1197;
        md17.attackSpeedRate = 1f;
        md17.moveSpeed = 3.2f;
        md17.critProb = 0.01f;
        md17.attackProb = 0.8f;
        md17.rangeAttackProb = 0;
        md17.specialAttackProb = 0.15f;
        md17.attackDelayRate =2f;
        md17.decisionInterval = 2f;
        md17.chanceToHit = 0;
        md17.armor = 0;
        md17.timeEarned = 0;
        md17.blockProb = 0;
        _mobLevelDataList.Add(md17);

        // At level 18 attack jumps to 940 while hp stays 11880, and levels 19 and 20 repeat those
        // numbers, so within this band only gainExp changes after the jump.
        MobLevelData md18 = new MobLevelData();
        md18.level = 18;
        md18.attack = 940;
        md18.hp = 11880;
        md18.gainExp = 1245;
        md18.attackSpeedRate = 1f;
        md18.moveSpeed = 3.2f;
        md18.critProb = 0.01f;
        md18.attackProb = 0.8f;
        md18.rangeAttackProb = 0;
        md18.specialAttackProb = 0.15f;
        md18.attackDelayRate =2f;
        md18.decisionInterval = 2f;
        md18.chanceToHit = 0;
        md18.armor = 0;
        md18.timeEarned = 0;
        md18.blockProb = 0;
        _mobLevelDataList.Add(md18);

        MobLevelData md19 = new MobLevelData();
        md19.level = 19;
        md19.attack = 940;
        md19.hp = 11880;
        md19.gainExp = 1291;
        md19.attackSpeedRate = 1f;
        md19.moveSpeed = 3.2f;
        md19.critProb = 0.01f;
        md19.attackProb = 0.8f;
        md19.rangeAttackProb = 0;
        md19.specialAttackProb = 0.15f;
        md19.attackDelayRate =2f;
        md19.decisionInterval = 2f;
        md19.chanceToHit = 0;
        md19.armor = 0;
        md19.timeEarned = 0;
        md19.blockProb = 0;
        _mobLevelDataList.Add(md19);

        MobLevelData md20 = new MobLevelData();
        md20.level = 20;
        md20.attack = 940;
        md20.hp = 11880;
        md20.gainExp = 1336;
        md20.attackSpeedRate = 1f;
        md20.moveSpeed = 3.2f;
        md20.critProb = 0.01f;
        md20.attackProb = 0.8f;
        md20.rangeAttackProb = 0;
        md20.specialAttackProb = 0.15f;
        md20.attackDelayRate =2f;
        md20.decisionInterval = 2f;
        md20.chanceToHit = 0;
        md20.armor = 0;
        md20.timeEarned = 0;
        md20.blockProb = 0;
        _mobLevelDataList.Add(md20);

        // Level 21 opens the 0.9 attackProb, 0.2 specialAttackProb band. Attack 1280 and hp 23040
        // again give exactly 18 times, and these numbers stay fixed for levels 21 to 25.
        MobLevelData md21 = new MobLevelData();
        md21.level = 21;
        md21.attack = 1280;
        md21.hp = 23040;
        // The tab before the semicolon is only whitespace; the value stored is 1380.
        md21.gainExp = 1380	;
        md21.attackSpeedRate = 1f;
        md21.moveSpeed = 3.2f;
        md21.critProb = 0.01f;
        md21.attackProb = 0.9f;
        md21.rangeAttackProb = 0;
        md21.specialAttackProb = 0.2f;
        md21.attackDelayRate =2f;
        md21.decisionInterval = 2f;
        md21.chanceToHit = 0;
        md21.armor = 0;
        md21.timeEarned = 0;
        md21.blockProb = 0;
        _mobLevelDataList.Add(md21);

        MobLevelData md22 = new MobLevelData();
        md22.level = 22;
        md22.attack = 1280;
        md22.hp = 23040;
        md22.gainExp = 1423;
        md22.attackSpeedRate = 1f;
        md22.moveSpeed = 3.2f;
        md22.critProb = 0.01f;
        md22.attackProb = 0.9f;
        md22.rangeAttackProb = 0;
        md22.specialAttackProb = 0.2f;
        md22.attackDelayRate =2f;
        md22.decisionInterval = 2f;
        md22.chanceToHit = 0;
        md22.armor = 0;
        md22.timeEarned = 0;
        md22.blockProb = 0;
        _mobLevelDataList.Add(md22);

        MobLevelData md23 = new MobLevelData();
        md23.level = 23;
        md23.attack = 1280;
        md23.hp = 23040;
        md23.gainExp = 1464;
        md23.attackSpeedRate = 1f;
        md23.moveSpeed = 3.2f;
        md23.critProb = 0.01f;
        md23.attackProb = 0.9f;
        md23.rangeAttackProb = 0;
        md23.specialAttackProb = 0.2f;
        md23.attackDelayRate =2f;
        md23.decisionInterval = 2f;
        md23.chanceToHit = 0;
        md23.armor = 0;
        md23.timeEarned = 0;
        md23.blockProb = 0;
        _mobLevelDataList.Add(md23);

        MobLevelData md24 = new MobLevelData();
        md24.level = 24;
        md24.attack = 1280;
        md24.hp = 23040;
        md24.gainExp = 1505;
        md24.attackSpeedRate = 1f;
        md24.moveSpeed = 3.2f;
        md24.critProb = 0.01f;
        md24.attackProb = 0.9f;
        md24.rangeAttackProb = 0;
        md24.specialAttackProb = 0.2f;
        md24.attackDelayRate =2f;
        md24.decisionInterval = 2f;
        md24.chanceToHit = 0;
        md24.armor = 0;
        md24.timeEarned = 0;
        md24.blockProb = 0;
        _mobLevelDataList.Add(md24);

        MobLevelData md25 = new MobLevelData();
        md25.level = 25;
        md25.attack = 1280;
        md25.hp = 23040;
        md25.gainExp = 1545;
        md25.attackSpeedRate = 1f;
        md25.moveSpeed = 3.2f;
        md25.critProb = 0.01f;
        md25.attackProb = 0.9f;
        md25.rangeAttackProb = 0;
        md25.specialAttackProb = 0.2f;
        md25.attackDelayRate =2f;
        md25.decisionInterval = 2f;
        md25.chanceToHit = 0;
        md25.armor = 0;
        md25.timeEarned = 0;
        md25.blockProb = 0;
        _mobLevelDataList.Add(md25);

        // Levels 26 to 30 share attack 1580 and hp 28440, again 1580 × 18 = 28440, and level 30
        // changes only the probabilities.
        MobLevelData md26 = new MobLevelData();
        md26.level = 26;
        md26.attack = 1580;
        md26.hp = 28440;
        md26.gainExp = 1583;
        md26.attackSpeedRate = 1f;
        md26.moveSpeed = 3.2f;
        md26.critProb = 0.01f;
        md26.attackProb = 0.9f;
        md26.rangeAttackProb = 0;
        md26.specialAttackProb = 0.2f;
        md26.attackDelayRate =2f;
        md26.decisionInterval = 2f;
        md26.chanceToHit = 0;
        md26.armor = 0;
        md26.timeEarned = 0;
        md26.blockProb = 0;
        _mobLevelDataList.Add(md26);

        MobLevelData md27 = new MobLevelData();
        md27.level = 27;
        md27.attack = 1580;
        md27.hp = 28440;
        md27.gainExp = 1620;
        md27.attackSpeedRate = 1f;
        md27.moveSpeed = 3.2f;
        md27.critProb = 0.01f;
        md27.attackProb = 0.9f;
        md27.rangeAttackProb = 0;
        md27.specialAttackProb = 0.2f;
        md27.attackDelayRate =2f;
        md27.decisionInterval = 2f;
        md27.chanceToHit = 0;
        md27.armor = 0;
        md27.timeEarned = 0;
        md27.blockProb = 0;
        _mobLevelDataList.Add(md27);

        MobLevelData md28 = new MobLevelData();
        md28.level = 28;
        md28.attack = 1580;
        md28.hp = 28440;
        md28.gainExp = 1656;
        md28.attackSpeedRate = 1f;
        md28.moveSpeed = 3.2f;
        md28.critProb = 0.01f;
        md28.attackProb = 0.9f;
        md28.rangeAttackProb = 0;
        md28.specialAttackProb = 0.2f;
        md28.attackDelayRate =2f;
        md28.decisionInterval = 2f;
        md28.chanceToHit = 0;
        md28.armor = 0;
        md28.timeEarned = 0;
        md28.blockProb = 0;
        _mobLevelDataList.Add(md28);

        MobLevelData md29 = new MobLevelData();
        md29.level = 29;
        md29.attack = 1580;
        md29.hp = 28440;
        md29.gainExp = 1692;
        md29.attackSpeedRate = 1f;
        md29.moveSpeed = 3.2f;
        md29.critProb = 0.01f;
        md29.attackProb = 0.9f;
        md29.rangeAttackProb = 0;
        md29.specialAttackProb = 0.2f;
        md29.attackDelayRate =2f;
        md29.decisionInterval = 2f;
        md29.chanceToHit = 0;
        md29.armor = 0;
        md29.timeEarned = 0;
        md29.blockProb = 0;
        _mobLevelDataList.Add(md29);

        MobLevelData md30 = new MobLevelData();
        md30.level = 30;
        md30.attack = 1580;
        md30.hp = 28440;
        md30.gainExp = 1726;
        md30.attackSpeedRate = 1f;
        md30.moveSpeed = 3.2f;
        md30.critProb = 0.01f;
        // Level 30 is the first row with attackProb 1 and specialAttackProb 0.3. Both values then
        // stay fixed through level 40.
        md30.attackProb = 1;
        md30.rangeAttackProb = 0;
        md30.specialAttackProb = 0.3f;
        md30.attackDelayRate =2f;
        md30.decisionInterval = 2f;
        md30.chanceToHit = 0;
        md30.armor = 0;
        md30.timeEarned = 0;
        md30.blockProb = 0;
        _mobLevelDataList.Add(md30);

        // Level 31 jumps to attack 2900 and hp 45840, a ratio of about 15.8, and is the first
        // level with nonzero armor (10). Levels 31 to 35 keep these stats.
        MobLevelData md31 = new MobLevelData();
        md31.level = 31;
        md31.attack = 2900;
        md31.hp = 45840;
        md31.gainExp = 1760;
        md31.attackSpeedRate = 1f;
        md31.moveSpeed = 3.2f;
        md31.critProb = 0.01f;
        // Later rows sometimes write 1 and sometimes 1f for attackProb. The integer literal
        // converts to the same value, so both spellings store 1.
        md31.attackProb = 1;
        md31.rangeAttackProb = 0;
        md31.specialAttackProb = 0.3f;
        md31.attackDelayRate =2f;
        md31.decisionInterval = 2f;
        md31.chanceToHit = 0;
        md31.armor = 10;
        md31.timeEarned = 0;
        md31.blockProb = 0;
        _mobLevelDataList.Add(md31);

        MobLevelData md32 = new MobLevelData();
        md32.level = 32;
        md32.attack = 2900;
        md32.hp = 45840;
        md32.gainExp = 1793;
        md32.attackSpeedRate = 1f;
        md32.moveSpeed = 3.2f;
        md32.critProb = 0.01f;
        md32.attackProb = 1f;
        md32.rangeAttackProb = 0;
        md32.specialAttackProb = 0.3f;
        md32.attackDelayRate =2f;
        md32.decisionInterval = 2f;
        md32.chanceToHit = 0;
        md32.armor = 10;
        md32.timeEarned = 0;
        md32.blockProb = 0;
        _mobLevelDataList.Add(md32);

        MobLevelData md33 = new MobLevelData();
        md33.level = 33;
        md33.attack = 2900;
        md33.hp = 45840;
        md33.gainExp = 1825;
        md33.attackSpeedRate = 1f;
        md33.moveSpeed = 3.2f;
        md33.critProb = 0.01f;
        md33.attackProb = 1f;
        md33.rangeAttackProb = 0;
        md33.specialAttackProb = 0.3f;
        md33.attackDelayRate =2f;
        md33.decisionInterval = 2f;
        md33.chanceToHit = 0;
        md33.armor = 10;
        md33.timeEarned = 0;
        md33.blockProb = 0;
        _mobLevelDataList.Add(md33);

        MobLevelData md34 = new MobLevelData();
        md34.level = 34;
        md34.attack = 2900;
        md34.hp = 45840;
        md34.gainExp = 1857;
        md34.attackSpeedRate = 1f;
        md34.moveSpeed = 3.2f;
        md34.critProb = 0.01f;
        md34.attackProb = 1f;
        md34.rangeAttackProb = 0;
        md34.specialAttackProb = 0.3f;
        md34.attackDelayRate =2f;
        md34.decisionInterval = 2f;
        md34.chanceToHit = 0;
        md34.armor = 10;
        md34.timeEarned = 0;
        md34.blockProb = 0;
        _mobLevelDataList.Add(md34);

        MobLevelData md35 = new MobLevelData();
        md35.level = 35;
        md35.attack = 2900;
        md35.hp = 45840;
        md35.gainExp = 1887;
        md35.attackSpeedRate = 1f;
        md35.moveSpeed = 3.2f;
        md35.critProb = 0.01f;
        md35.attackProb = 1f;
        md35.rangeAttackProb = 0;
        md35.specialAttackProb = 0.3f;
        md35.attackDelayRate =2f;
        md35.decisionInterval = 2f;
        md35.chanceToHit = 0;
        md35.armor = 10;
        md35.timeEarned = 0;
        md35.blockProb = 0;
        _mobLevelDataList.Add(md35);

        // Level 36 moves to attack 3880 and hp 57240, about 14.75 times, with armor 15. Levels 36
        // to 39 share these stats, so the hp-to-attack ratio keeps shrinking at higher tiers.
        MobLevelData md36 = new MobLevelData();
        md36.level = 36;
        md36.attack = 3880;
        md36.hp = 57240;
        md36.gainExp = 1917;
        md36.attackSpeedRate = 1f;
        md36.moveSpeed = 3.2f;
        md36.critProb = 0.01f;
        md36.attackProb = 1;
        md36.rangeAttackProb = 0;
        md36.specialAttackProb = 0.3f;
        md36.attackDelayRate =2f;
        md36.decisionInterval = 2f;
        md36.chanceToHit = 0;
        md36.armor = 15;
        md36.timeEarned = 0;
        md36.blockProb = 0;
        _mobLevelDataList.Add(md36);
        
        MobLevelData md37 = new MobLevelData();
        md37.level = 37;
        md37.attack = 3880;
        md37.hp = 57240;
        md37.gainExp = 1946;
        md37.attackSpeedRate = 1f;
        md37.moveSpeed = 3.2f;
        md37.critProb = 0.01f;
        md37.attackProb = 1f;
        md37.rangeAttackProb = 0;
        md37.specialAttackProb = 0.3f;
        md37.attackDelayRate =2f;
        md37.decisionInterval = 2f;
        md37.chanceToHit = 0;
        md37.armor = 15;
        md37.timeEarned = 0;
        md37.blockProb = 0;
        _mobLevelDataList.Add(md37);

        MobLevelData md38 = new MobLevelData();
        md38.level = 38;
        md38.attack = 3880;
        md38.hp = 57240;
        md38.gainExp = 1974;
        md38.attackSpeedRate = 1f;
        md38.moveSpeed = 3.2f;
        md38.critProb = 0.01f;
        md38.attackProb = 1f;
        md38.rangeAttackProb = 0;
        md38.specialAttackProb = 0.3f;
        md38.attackDelayRate =2f;
        md38.decisionInterval = 2f;
        md38.chanceToHit = 0;
        md38.armor = 15;
        md38.timeEarned = 0;
        md38.blockProb = 0;
        _mobLevelDataList.Add(md38);

        MobLevelData md39 = new MobLevelData();
        md39.level = 39;
        md39.attack = 3880;
        md39.hp = 57240;
        md39.gainExp = 2002;
        md39.attackSpeedRate = 1f;
        md39.moveSpeed = 3.2f;
        md39.critProb = 0.01f;
        md39.attackProb = 1;
        md39.rangeAttackProb = 0;
        md39.specialAttackProb = 0.3f;
        md39.attackDelayRate =2f;
        md39.decisionInterval = 2f;
        md39.chanceToHit = 0;
        md39.armor = 15;
        md39.timeEarned = 0;
        md39.blockProb = 0;
        _mobLevelDataList.Add(md39);

        // Level 40 keeps attack 3880 and armor 15 but raises hp alone to 63164, so the top level
        // outlasts levels 36 to 39 without hitting harder.
        MobLevelData md40 = new MobLevelData();
        md40.level = 40;
        md40.attack = 3880;
        md40.hp = 63164;
        md40.gainExp = 2029;
        md40.attackSpeedRate = 1f;
        md40.moveSpeed = 3.2f;
        md40.critProb = 0.01f;
        md40.attackProb = 1;
        md40.rangeAttackProb = 0;
        md40.specialAttackProb = 0.3f;
        md40.attackDelayRate =2f;
        md40.decisionInterval = 2f;
        md40.chanceToHit = 0;
        md40.armor = 15;
        md40.timeEarned = 0;
        md40.blockProb = 0;
        _mobLevelDataList.Add(md40);

        // The forty collected entries become one array, stored in _table under key 20. This is the
        // only output of the method, so anything that reads this mob's stats by level goes through
        // this entry.
        _table.Add(20, _mobLevelDataList.ToArray());
    }
}
