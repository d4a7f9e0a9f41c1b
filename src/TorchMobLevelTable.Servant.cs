/*
 * Builds one fixed 40-level stat table and answers lookups from a keyed table of per-level arrays.
 * AddServantLevelData fills the shared list field _mobLevelDataList with one MobLevelData per
 * level, in ascending order. It then stores a copy of that list as an array in _table under the
 * int key 130. GetLevelData and GetMaxLevel turn an eRaceID into an int key and return null or 0
 * when nothing is stored under it. Otherwise they read the array, relying on the entry for level n
 * sitting at index n - 1, so the builder has to run before either lookup can return data for key
 * 130.
 */
using UnityEngine;

public partial class TorchMobLevelTable : MonoBehaviour
{
	// 서번트 레벨테이블 추가
	void AddServantLevelData()
	{
		// _mobLevelDataList is a field used as scratch space, so it is emptied first. Without
		// this, entries left from an earlier fill would sit ahead of level 1 and shift every index
		// that GetLevelData computes as level - 1.
		_mobLevelDataList.Clear();
		
		// Each block below creates a fresh MobLevelData, so every stored entry is a separate
		// object. The blocks must stay in ascending level order, because a lookup picks an entry
		// by its position, not by its level field.
		MobLevelData level1 = new MobLevelData();
		level1.level = 1;
		// Attack stays at 90 for levels 1 to 4, while hp climbs 600, 700, 800, 1080 over the same
		// span.
		level1.attack = 90;
		level1.hp = 600;
		// gainExp rises at every level, from 120 here to 1384 at level 40. The step between
		// neighbours mostly narrows, for example 56 from level 1 to 2 and 19 from level 39 to 40.
		level1.gainExp = 120;
		// Across all 40 levels, attackSpeedRate and attackDelayRate stay at 1, moveSpeed at 3.5,
		// critProb at 0.01, attackProb at 0.8 and decisionInterval at 1.5. rangeAttackProb,
		// chanceToHit, timeEarned and blockProb stay at 0. Only attack, hp, gainExp,
		// specialAttackProb and armor change from one level to the next.
		level1.attackSpeedRate = 1;
		level1.moveSpeed = 3.5f;
		level1.critProb = 0.01f;
		level1.attackProb = 0.8f;
		level1.rangeAttackProb = 0;
		// specialAttackProb moves in four bands: 0.1 for levels 1 to 9, 0.25 for 10 to 20, 0.3 for
		// 21 to 30 and 0.4 for 31 to 40.
		level1.specialAttackProb = 0.1f;
		level1.attackDelayRate = 1;
		level1.decisionInterval = 1.5f;
		level1.chanceToHit = 0;
		// armor is 5 for levels 1 to 9, 10 for levels 10 to 30, 15 for levels 31 and 32, and 20
		// from level 33 on.
		level1.armor = 5;
		level1.timeEarned = 0;
		level1.blockProb = 0;
		_mobLevelDataList.Add(level1);
		
		MobLevelData level2 = new MobLevelData();
		level2.level = 2;
		level2.attack = 90;
		level2.hp = 700;
		level2.gainExp = 176;
		level2.attackSpeedRate = 1;
		level2.moveSpeed = 3.5f;
		level2.critProb = 0.01f;
		level2.attackProb = 0.8f;
		level2.rangeAttackProb = 0;
		level2.specialAttackProb = 0.1f;
		level2.attackDelayRate = 1;
		level2.decisionInterval = 1.5f;
		level2.chanceToHit = 0;
		level2.armor = 5;
		level2.timeEarned = 0;
		level2.blockProb = 0;
		_mobLevelDataList.Add(level2);
		
		MobLevelData level3 = new MobLevelData();
		level3.level = 3;
		level3.attack = 90;
		level3.hp = 800;
		level3.gainExp = 229;
		level3.attackSpeedRate = 1;
		level3.moveSpeed = 3.5f;
		level3.critProb = 0.01f;
		level3.attackProb = 0.8f;
		level3.rangeAttackProb = 0;
		level3.specialAttackProb = 0.1f;
		level3.attackDelayRate = 1;
		level3.decisionInterval = 1.5f;
		level3.chanceToHit = 0;
		level3.armor = 5;
		level3.timeEarned = 0;
		level3.blockProb = 0;
		_mobLevelDataList.Add(level3);
		
		MobLevelData level4 = new MobLevelData();
		level4.level = 4;
		level4.attack = 90;
		level4.hp = 1080;
		level4.gainExp = 281;
		level4.attackSpeedRate = 1;
		level4.moveSpeed = 3.5f;
		level4.critProb = 0.01f;
		level4.attackProb = 0.8f;
		level4.rangeAttackProb = 0;
		level4.specialAttackProb = 0.1f;
		level4.attackDelayRate = 1;
		level4.decisionInterval = 1.5f;
		level4.chanceToHit = 0;
		level4.armor = 5;
		level4.timeEarned = 0;
		level4.blockProb = 0;
		_mobLevelDataList.Add(level4);
		
		MobLevelData level5 = new MobLevelData();
		level5.level = 5;
		// Level 5 brings the first attack increase, from 90 to 150, and hp rises to 1680.
		level5.attack = 150;
		level5.hp = 1680;
		level5.gainExp = 332;
		level5.attackSpeedRate = 1;
		level5.moveSpeed = 3.5f;
		level5.critProb = 0.01f;
		level5.attackProb = 0.8f;
		level5.rangeAttackProb = 0;
		level5.specialAttackProb = 0.1f;
		level5.attackDelayRate = 1;
		level5.decisionInterval = 1.5f;
		level5.chanceToHit = 0;
		level5.armor = 5;
		level5.timeEarned = 0;
		level5.blockProb = 0;
		_mobLevelDataList.Add(level5);
		
		MobLevelData level6 = new MobLevelData();
		level6.level = 6;
		// Level 6 doubles attack to 300 and lifts hp from 1680 to 4500; attack then holds at 300
		// through level 10.
		level6.attack = 300;
		level6.hp = 4500;
		level6.gainExp = 380;
		level6.attackSpeedRate = 1;
		level6.moveSpeed = 3.5f;
		level6.critProb = 0.01f;
		level6.attackProb = 0.8f;
		level6.rangeAttackProb = 0;
		level6.specialAttackProb = 0.1f;
		level6.attackDelayRate = 1;
		level6.decisionInterval = 1.5f;
		level6.chanceToHit = 0;
		level6.armor = 5;
		level6.timeEarned = 0;
		level6.blockProb = 0;
		_mobLevelDataList.Add(level6);
		
		MobLevelData level7 = new MobLevelData();
		level7.level = 7;
		level7.attack = 300;
		level7.hp = 4600;
		level7.gainExp = 426;
		level7.attackSpeedRate = 1;
		level7.moveSpeed = 3.5f;
		level7.critProb = 0.01f;
		level7.attackProb = 0.8f;
		level7.rangeAttackProb = 0;
		level7.specialAttackProb = 0.1f;
		level7.attackDelayRate = 1;
		level7.decisionInterval = 1.5f;
		level7.chanceToHit = 0;
		level7.armor = 5;
		level7.timeEarned = 0;
		level7.blockProb = 0;
		_mobLevelDataList.Add(level7);
		
		MobLevelData level8 = new MobLevelData();
		level8.level = 8;
		level8.attack = 300;
		level8.hp = 4800;
		level8.gainExp = 472;
		level8.attackSpeedRate = 1;
		level8.moveSpeed = 3.5f;
		level8.critProb = 0.01f;
		level8.attackProb = 0.8f;
		level8.rangeAttackProb = 0;
		level8.specialAttackProb = 0.1f;
		level8.attackDelayRate = 1;
		level8.decisionInterval = 1.5f;
		level8.chanceToHit = 0;
		level8.armor = 5;
		level8.timeEarned = 0;
		level8.blockProb = 0;
		_mobLevelDataList.Add(level8);
		
		MobLevelData level9 = new MobLevelData();
		level9.level = 9;
		level9.attack = 300;
		level9.hp = 4900;
		level9.gainExp = 515;
		level9.attackSpeedRate = 1;
		level9.moveSpeed = 3.5f;
		level9.critProb = 0.01f;
		level9.attackProb = 0.8f;
		level9.rangeAttackProb = 0;
		level9.specialAttackProb = 0.1f;
		level9.attackDelayRate = 1;
		level9.decisionInterval = 1.5f;
		level9.chanceToHit = 0;
		level9.armor = 5;
		level9.timeEarned = 0;
		level9.blockProb = 0;
		_mobLevelDataList.Add(level9);
		
		MobLevelData level10 = new MobLevelData();
		level10.level = 10;
		level10.attack = 300;
		level10.hp = 5000;
		level10.gainExp = 558;
		level10.attackSpeedRate = 1;
		level10.moveSpeed = 3.5f;
		level10.critProb = 0.01f;
		level10.attackProb = 0.8f;
		level10.rangeAttackProb = 0;
		// At level 10, specialAttackProb rises from 0.1 to 0.25 and armor from 5 to 10, both in
		// the same entry.
		level10.specialAttackProb = 0.25f;
		level10.attackDelayRate = 1;
		level10.decisionInterval = 1.5f;
		level10.chanceToHit = 0;
		level10.armor = 10;
		level10.timeEarned = 0;
		level10.blockProb = 0;
		_mobLevelDataList.Add(level10);
		
		MobLevelData level11 = new MobLevelData();
		level11.level = 11;
		// From level 11, attack climbs by 30 per level (500, 530, and so on to 770 at level 20),
		// while hp sits at 6000 for levels 11 to 15.
		level11.attack = 500;
		level11.hp = 6000;
		level11.gainExp = 598;
		level11.attackSpeedRate = 1;
		level11.moveSpeed = 3.5f;
		level11.critProb = 0.01f;
		level11.attackProb = 0.8f;
		level11.rangeAttackProb = 0;
		level11.specialAttackProb = 0.25f;
		level11.attackDelayRate = 1;
		level11.decisionInterval = 1.5f;
		level11.chanceToHit = 0;
		level11.armor = 10;
		level11.timeEarned = 0;
		level11.blockProb = 0;
		_mobLevelDataList.Add(level11);
		
		MobLevelData level12 = new MobLevelData();
		level12.level = 12;
		level12.attack = 530;
		level12.hp = 6000;
		level12.gainExp = 637;
		level12.attackSpeedRate = 1;
		level12.moveSpeed = 3.5f;
		level12.critProb = 0.01f;
		level12.attackProb = 0.8f;
		level12.rangeAttackProb = 0;
		level12.specialAttackProb = 0.25f;
		level12.attackDelayRate = 1;
		level12.decisionInterval = 1.5f;
		level12.chanceToHit = 0;
		level12.armor = 10;
		level12.timeEarned = 0;
		level12.blockProb = 0;
		_mobLevelDataList.Add(level12);
		
		MobLevelData level13 = new MobLevelData();
		level13.level = 13;
		level13.attack = 560;
		level13.hp = 6000;
		level13.gainExp = 675;
		level13.attackSpeedRate = 1;
		level13.moveSpeed = 3.5f;
		level13.critProb = 0.01f;
		level13.attackProb = 0.8f;
		level13.rangeAttackProb = 0;
		level13.specialAttackProb = 0.25f;
		level13.attackDelayRate = 1;
		level13.decisionInterval = 1.5f;
		level13.chanceToHit = 0;
		level13.armor = 10;
		level13.timeEarned = 0;
		level13.blockProb = 0;
		_mobLevelDataList.Add(level13);
		
		MobLevelData level14 = new MobLevelData();
		level14.level = 14;
		level14.attack = 590;
		level14.hp = 6000;
		level14.gainExp = 713;
		level14.attackSpeedRate = 1;
		level14.moveSpeed = 3.5f;
		level14.critProb = 0.01f;
		level14.attackProb = 0.8f;
		level14.rangeAttackProb = 0;
		level14.specialAttackProb = 0.25f;
		level14.attackDelayRate = 1;
		level14.decisionInterval = 1.5f;
		level14.chanceToHit = 0;
		level14.armor = 10;
		level14.timeEarned = 0;
		level14.blockProb = 0;
		_mobLevelDataList.Add(level14);
		
		MobLevelData level15 = new MobLevelData();
		level15.level = 15;
		level15.attack = 620;
		level15.hp = 6000;
		level15.gainExp = 748;
		level15.attackSpeedRate = 1;
		level15.moveSpeed = 3.5f;
		level15.critProb = 0.01f;
		level15.attackProb = 0.8f;
		level15.rangeAttackProb = 0;
		level15.specialAttackProb = 0.25f;
		level15.attackDelayRate = 1;
		level15.decisionInterval = 1.5f;
		level15.chanceToHit = 0;
		level15.armor = 10;
		level15.timeEarned = 0;
		level15.blockProb = 0;
		_mobLevelDataList.Add(level15);
		
		MobLevelData level16 = new MobLevelData();
		level16.level = 16;
		level16.attack = 650;
		// hp steps to 7800 for levels 16 and 17, then to 9700 for levels 18 to 20.
		level16.hp = 7800;
		level16.gainExp = 783;
		level16.attackSpeedRate = 1;
		level16.moveSpeed = 3.5f;
		level16.critProb = 0.01f;
		level16.attackProb = 0.8f;
		level16.rangeAttackProb = 0;
		level16.specialAttackProb = 0.25f;
		level16.attackDelayRate = 1;
		level16.decisionInterval = 1.5f;
		level16.chanceToHit = 0;
		level16.armor = 10;
		level16.timeEarned = 0;
		level16.blockProb = 0;
		_mobLevelDataList.Add(level16);
		
		MobLevelData level17 = new MobLevelData();
		level17.level = 17;
		level17.attack = 680;
		level17.hp = 7800;
		level17.gainExp = 816;
		level17.attackSpeedRate = 1;
		level17.moveSpeed = 3.5f;
		level17.critProb = 0.01f;
		level17.attackProb = 0.8f;
		level17.rangeAttackProb = 0;
		level17.specialAttackProb = 0.25f;
		level17.attackDelayRate = 1;
		level17.decisionInterval = 1.5f;
		level17.chanceToHit = 0;
		level17.armor = 10;
		level17.timeEarned = 0;
		level17.blockProb = 0;
		_mobLevelDataList.Add(level17);
		
		MobLevelData level18 = new MobLevelData();
		level18.level = 18;
		level18.attack = 710;
		level18.hp = 9700;
		level18.gainExp = 849;
		level18.attackSpeedRate = 1;
		level18.moveSpeed = 3.5f;
		level18.critProb = 0.01f;
		level18.attackProb = 0.8f;
		level18.rangeAttackProb = 0;
		level18.specialAttackProb = 0.25f;
		level18.attackDelayRate = 1;
		level18.decisionInterval = 1.5f;
		level18.chanceToHit = 0;
		level18.armor = 10;
		level18.timeEarned = 0;
		level18.blockProb = 0;
		_mobLevelDataList.Add(level18);
		
		MobLevelData level19 = new MobLevelData();
		level19.level = 19;
		level19.attack = 740;
		level19.hp = 9700;
		level19.gainExp = 880;
		level19.attackSpeedRate = 1;
		level19.moveSpeed = 3.5f;
		level19.critProb = 0.01f;
		level19.attackProb = 0.8f;
		level19.rangeAttackProb = 0;
		level19.specialAttackProb = 0.25f;
		level19.attackDelayRate = 1;
		level19.decisionInterval = 1.5f;
		level19.chanceToHit = 0;
		level19.armor = 10;
		level19.timeEarned = 0;
		level19.blockProb = 0;
		_mobLevelDataList.Add(level19);
		
		MobLevelData level20 = new MobLevelData();
		level20.level = 20;
		level20.attack = 770;
		level20.hp = 9700;
		level20.gainExp = 911;
		level20.attackSpeedRate = 1;
		level20.moveSpeed = 3.5f;
		level20.critProb = 0.01f;
		level20.attackProb = 0.8f;
		level20.rangeAttackProb = 0;
		level20.specialAttackProb = 0.25f;
		level20.attackDelayRate = 1;
		level20.decisionInterval = 1.5f;
		level20.chanceToHit = 0;
		level20.armor = 10;
		level20.timeEarned = 0;
		level20.blockProb = 0;
		_mobLevelDataList.Add(level20);
		
		MobLevelData level21 = new MobLevelData();
		level21.level = 21;
		// Level 21 opens a five-level plateau with attack 810 and hp 11520 through level 25, and
		// specialAttackProb is now 0.3.
		level21.attack = 810;
		level21.hp = 11520;
		level21.gainExp = 942;
		level21.attackSpeedRate = 1;
		level21.moveSpeed = 3.5f;
		level21.critProb = 0.01f;
		level21.attackProb = 0.8f;
		level21.rangeAttackProb = 0;
		level21.specialAttackProb = 0.3f;
		level21.attackDelayRate = 1;
		level21.decisionInterval = 1.5f;
		level21.chanceToHit = 0;
		level21.armor = 10;
		level21.timeEarned = 0;
		level21.blockProb = 0;
		_mobLevelDataList.Add(level21);
		
		MobLevelData level22 = new MobLevelData();
		level22.level = 22;
		level22.attack = 810;
		level22.hp = 11520;
		level22.gainExp = 971;
		level22.attackSpeedRate = 1;
		level22.moveSpeed = 3.5f;
		level22.critProb = 0.01f;
		level22.attackProb = 0.8f;
		level22.rangeAttackProb = 0;
		level22.specialAttackProb = 0.3f;
		level22.attackDelayRate = 1;
		level22.decisionInterval = 1.5f;
		level22.chanceToHit = 0;
		level22.armor = 10;
		level22.timeEarned = 0;
		level22.blockProb = 0;
		_mobLevelDataList.Add(level22);
		
		MobLevelData level23 = new MobLevelData();
		level23.level = 23;
		level23.attack = 810;
		level23.hp = 11520;
		level23.gainExp = 999;
		level23.attackSpeedRate = 1;
		level23.moveSpeed = 3.5f;
		level23.critProb = 0.01f;
		level23.attackProb = 0.8f;
		level23.rangeAttackProb = 0;
		level23.specialAttackProb = 0.3f;
		level23.attackDelayRate = 1;
		level23.decisionInterval = 1.5f;
		level23.chanceToHit = 0;
		level23.armor = 10;
		level23.timeEarned = 0;
		level23.blockProb = 0;
		_mobLevelDataList.Add(level23);
		
		MobLevelData level24 = new MobLevelData();
		level24.level = 24;
		level24.attack = 810;
		level24.hp = 11520;
		level24.gainExp = 1026;
		level24.attackSpeedRate = 1;
		level24.moveSpeed = 3.5f;
		level24.critProb = 0.01f;
		level24.attackProb = 0.8f;
		level24.rangeAttackProb = 0;
		level24.specialAttackProb = 0.3f;
		level24.attackDelayRate = 1;
		level24.decisionInterval = 1.5f;
		level24.chanceToHit = 0;
		level24.armor = 10;
		level24.timeEarned = 0;
		level24.blockProb = 0;
		_mobLevelDataList.Add(level24);
		
		MobLevelData level25 = new MobLevelData();
		level25.level = 25;
		level25.attack = 810;
		level25.hp = 11520;
		level25.gainExp = 1053;
		level25.attackSpeedRate = 1;
		level25.moveSpeed = 3.5f;
		level25.critProb = 0.01f;
		level25.attackProb = 0.8f;
		level25.rangeAttackProb = 0;
		level25.specialAttackProb = 0.3f;
		level25.attackDelayRate = 1;
		level25.decisionInterval = 1.5f;
		level25.chanceToHit = 0;
		level25.armor = 10;
		level25.timeEarned = 0;
		level25.blockProb = 0;
		_mobLevelDataList.Add(level25);
		
		MobLevelData level26 = new MobLevelData();
		level26.level = 26;
		// Levels 26 to 29 share attack 1050 and hp 13820; level 30 keeps that attack but raises hp
		// to 14220.
		level26.attack = 1050;
		level26.hp = 13820;
		level26.gainExp = 1080;
		level26.attackSpeedRate = 1;
		level26.moveSpeed = 3.5f;
		level26.critProb = 0.01f;
		level26.attackProb = 0.8f;
		level26.rangeAttackProb = 0;
		level26.specialAttackProb = 0.3f;
		level26.attackDelayRate = 1;
		level26.decisionInterval = 1.5f;
		level26.chanceToHit = 0;
		level26.armor = 10;
		level26.timeEarned = 0;
		level26.blockProb = 0;
		_mobLevelDataList.Add(level26);
		
		MobLevelData level27 = new MobLevelData();
		level27.level = 27;
		level27.attack = 1050;
		level27.hp = 13820;
		level27.gainExp = 1105;
		level27.attackSpeedRate = 1;
		level27.moveSpeed = 3.5f;
		level27.critProb = 0.01f;
		level27.attackProb = 0.8f;
		level27.rangeAttackProb = 0;
		level27.specialAttackProb = 0.3f;
		level27.attackDelayRate = 1;
		level27.decisionInterval = 1.5f;
		level27.chanceToHit = 0;
		level27.armor = 10;
		level27.timeEarned = 0;
		level27.blockProb = 0;
		_mobLevelDataList.Add(level27);
		
		MobLevelData level28 = new MobLevelData();
		level28.level = 28;
		level28.attack = 1050;
		level28.hp = 13820;
		level28.gainExp = 1129;
		level28.attackSpeedRate = 1;
		level28.moveSpeed = 3.5f;
		level28.critProb = 0.01f;
		level28.attackProb = 0.8f;
		level28.rangeAttackProb = 0;
		level28.specialAttackProb = 0.3f;
		level28.attackDelayRate = 1;
		level28.decisionInterval = 1.5f;
		level28.chanceToHit = 0;
		level28.armor = 10;
		level28.timeEarned = 0;
		level28.blockProb = 0;
		_mobLevelDataList.Add(level28);
		
		MobLevelData level29 = new MobLevelData();
		level29.level = 29;
		level29.attack = 1050;
		level29.hp = 13820;
		level29.gainExp = 1154;
		level29.attackSpeedRate = 1;
		level29.moveSpeed = 3.5f;
		level29.critProb = 0.01f;
		level29.attackProb = 0.8f;
		level29.rangeAttackProb = 0;
		level29.specialAttackProb = 0.3f;
		level29.attackDelayRate = 1;
		level29.decisionInterval = 1.5f;
		level29.chanceToHit = 0;
		level29.armor = 10;
		level29.timeEarned = 0;
		level29.blockProb = 0;
		_mobLevelDataList.Add(level29);
		
		MobLevelData level30 = new MobLevelData();
		level30.level = 30;
		level30.attack = 1050;
		level30.hp = 14220;
		level30.gainExp = 1178;
		level30.attackSpeedRate = 1;
		level30.moveSpeed = 3.5f;
		level30.critProb = 0.01f;
		level30.attackProb = 0.8f;
		level30.rangeAttackProb = 0;
		level30.specialAttackProb = 0.3f;
		level30.attackDelayRate = 1;
		level30.decisionInterval = 1.5f;
		level30.chanceToHit = 0;
		level30.armor = 10;
		level30.timeEarned = 0;
		level30.blockProb = 0;
		_mobLevelDataList.Add(level30);
		
		MobLevelData level31 = new MobLevelData();
		level31.level = 31;
		// Level 31 is the steepest jump in the table. Attack goes from 1050 to 2800 (about 2.7
		// times) and hp from 14220 to 29920, with specialAttackProb at 0.4 and armor at 15.
		level31.attack = 2800;
		level31.hp = 29920;
		level31.gainExp = 1200;
		level31.attackSpeedRate = 1;
		level31.moveSpeed = 3.5f;
		level31.critProb = 0.01f;
		level31.attackProb = 0.8f;
		level31.rangeAttackProb = 0;
		level31.specialAttackProb = 0.4f;
		level31.attackDelayRate = 1;
		level31.decisionInterval = 1.5f;
		level31.chanceToHit = 0;
		level31.armor = 15;
		level31.timeEarned = 0;
		level31.blockProb = 0;
		_mobLevelDataList.Add(level31);

		MobLevelData level32 = new MobLevelData();
		level32.level = 32;
		level32.attack = 2800;
		level32.hp = 29920;
		level32.gainExp = 1223;
		level32.attackSpeedRate = 1;
		level32.moveSpeed = 3.5f;
		level32.critProb = 0.01f;
		level32.attackProb = 0.8f;
		level32.rangeAttackProb = 0;
		level32.specialAttackProb = 0.4f;
		level32.attackDelayRate = 1;
		level32.decisionInterval = 1.5f;
		level32.chanceToHit = 0;
		level32.armor = 15;
		level32.timeEarned = 0;
		level32.blockProb = 0;
		_mobLevelDataList.Add(level32);
		
		MobLevelData level33 = new MobLevelData();
		level33.level = 33;
		level33.attack = 2800;
		level33.hp = 29920;
		level33.gainExp = 1245;
		level33.attackSpeedRate = 1;
		level33.moveSpeed = 3.5f;
		level33.critProb = 0.01f;
		level33.attackProb = 0.8f;
		level33.rangeAttackProb = 0;
		level33.specialAttackProb = 0.4f;
		level33.attackDelayRate = 1;
		level33.decisionInterval = 1.5f;
		level33.chanceToHit = 0;
		// Armor reaches 20 at level 33, two levels after attack and hp change, and stays there to
		// level 40.
		level33.armor = 20;
		level33.timeEarned = 0;
		level33.blockProb = 0;
		_mobLevelDataList.Add(level33);
		
		MobLevelData level34 = new MobLevelData();
		level34.level = 34;
		level34.attack = 2800;
		level34.hp = 29920;
		level34.gainExp = 1266;
		level34.attackSpeedRate = 1;
		level34.moveSpeed = 3.5f;
		level34.critProb = 0.01f;
		level34.attackProb = 0.8f;
		level34.rangeAttackProb = 0;
		level34.specialAttackProb = 0.4f;
		level34.attackDelayRate = 1;
		level34.decisionInterval = 1.5f;
		level34.chanceToHit = 0;
		level34.armor = 20;
		level34.timeEarned = 0;
		level34.blockProb = 0;
		_mobLevelDataList.Add(level34);
		
		MobLevelData level35 = new MobLevelData();
		level35.level = 35;
		level35.attack = 2800;
		level35.hp = 29920;
		level35.gainExp = 1286;
		level35.attackSpeedRate = 1;
		level35.moveSpeed = 3.5f;
		level35.critProb = 0.01f;
		level35.attackProb = 0.8f;
		level35.rangeAttackProb = 0;
		level35.specialAttackProb = 0.4f;
		level35.attackDelayRate = 1;
		level35.decisionInterval = 1.5f;
		level35.chanceToHit = 0;
		level35.armor = 20;
		level35.timeEarned = 0;
		level35.blockProb = 0;
		_mobLevelDataList.Add(level35);
		
		MobLevelData level36 = new MobLevelData();
		level36.level = 36;
		// Level 36 raises attack to 4150 and hp to 33620; hp then stays at 33620 up to the last
		// level.
		level36.attack = 4150;
		level36.hp = 33620;
		level36.gainExp = 1307;
		level36.attackSpeedRate = 1;
		level36.moveSpeed = 3.5f;
		level36.critProb = 0.01f;
		level36.attackProb = 0.8f;
		level36.rangeAttackProb = 0;
		level36.specialAttackProb = 0.4f;
		level36.attackDelayRate = 1;
		level36.decisionInterval = 1.5f;
		level36.chanceToHit = 0;
		level36.armor = 20;
		level36.timeEarned = 0;
		level36.blockProb = 0;
		_mobLevelDataList.Add(level36);
		
		MobLevelData level37 = new MobLevelData();
		level37.level = 37;
		level37.attack = 4150;
		level37.hp = 33620;
		level37.gainExp = 1327;
		level37.attackSpeedRate = 1;
		level37.moveSpeed = 3.5f;
		level37.critProb = 0.01f;
		level37.attackProb = 0.8f;
		level37.rangeAttackProb = 0;
		level37.specialAttackProb = 0.4f;
		level37.attackDelayRate = 1;
		level37.decisionInterval = 1.5f;
		level37.chanceToHit = 0;
		level37.armor = 20;
		level37.timeEarned = 0;
		level37.blockProb = 0;
		_mobLevelDataList.Add(level37);
		
		MobLevelData level38 = new MobLevelData();
		level38.level = 38;
		level38.attack = 4150;
		level38.hp = 33620;
		level38.gainExp = 1347;
		level38.attackSpeedRate = 1;
		level38.moveSpeed = 3.5f;
		level38.critProb = 0.01f;
		level38.attackProb = 0.8f;
		level38.rangeAttackProb = 0;
		level38.specialAttackProb = 0.4f;
		level38.attackDelayRate = 1;
		level38.decisionInterval = 1.5f;
		level38.chanceToHit = 0;
		level38.armor = 20;
		level38.timeEarned = 0;
		level38.blockProb = 0;
		_mobLevelDataList.Add(level38);
		
		MobLevelData level39 = new MobLevelData();
		level39.level = 39;
		level39.attack = 4150;
		level39.hp = 33620;
		level39.gainExp = 1365;
		level39.attackSpeedRate = 1;
		level39.moveSpeed = 3.5f;
		level39.critProb = 0.01f;
		level39.attackProb = 0.8f;
		level39.rangeAttackProb = 0;
		level39.specialAttackProb = 0.4f;
		level39.attackDelayRate = 1;
		level39.decisionInterval = 1.5f;
		level39.chanceToHit = 0;
		level39.armor = 20;
		level39.timeEarned = 0;
		level39.blockProb = 0;
		
		// The level 39 entry is added here and the level 40 entry is started on the same line.
		// Level 40 is the last entry, so it sets the array length, and with it the cap
		// GetLevelData applies, at 40.
		_mobLevelDataList.Add(level39);MobLevelData level40 = new MobLevelData();
		level40.level = 40;
		// Level 40 differs from level 39 only in attack, from 4150 to 4500, and gainExp, from 1365
		// to 1384.
		level40.attack = 4500;
		level40.hp = 33620;
		level40.gainExp = 1384;
		level40.attackSpeedRate = 1;
		level40.moveSpeed = 3.5f;
		level40.critProb = 0.01f;
		level40.attackProb = 0.8f;
		level40.rangeAttackProb = 0;
		level40.specialAttackProb = 0.4f;
		level40.attackDelayRate = 1;
		level40.decisionInterval = 1.5f;
		level40.chanceToHit = 0;
		level40.armor = 20;
		level40.timeEarned = 0;
		level40.blockProb = 0;
		
		_mobLevelDataList.Add(level40);
		

		// ToArray copies the list into a new array, so the stored table is not affected when
		// _mobLevelDataList is cleared or refilled later. The lookups below compare the key 130
		// with (int)objectType, so only an eRaceID whose underlying value is 130 reaches this
		// table.
		_table.Add(130, _mobLevelDataList.ToArray());
	}
	
	/// <summary>
	/// Returns the stat entry for a key and level, or null when nothing is stored under the key, so
	/// callers have to check for null. Levels above the table length are capped: for this table,
	/// asking for level 55 gives min(40, 55) = 40 and returns index 39, the level 40 entry.
	/// </summary>
	public MobLevelData GetLevelData(TorchRaceContext.eRaceID objectType, int level)
	{
		// Checking the key first keeps the cast and the index below from running on a missing
		// entry.
		if(_table.ContainsKey((int)objectType) == false  )
			return null;

		// The stored value is cast back to MobLevelData[], so anything added under a key has to be
		// such an array for this cast to succeed.
		MobLevelData[] levelTable = (MobLevelData[])_table[(int)objectType];

		// Only the upper bound is clamped; a level of 0 or below passes through unchanged.
		level = Mathf.Min(levelTable.Length , level );
		
		// Levels start at 1 and array indexes at 0, hence the minus one, so level 1 reads index 0.
		// With level 0 the index is -1, and the array access throws IndexOutOfRangeException.
		return levelTable[level - 1];
	}

	/// <summary>
	/// Gives the highest level stored for a key, or 0 when the key is absent, so 0 also serves as
	/// the answer for "no table". For key 130 the result is 40.
	/// </summary>
	public int GetMaxLevel(TorchRaceContext.eRaceID objectType)
	{
		// The same key check as in GetLevelData, but a missing key yields 0 instead of null.
		if(_table.ContainsKey((int)objectType) == false  )
			return 0;

		MobLevelData[] levelTable = (MobLevelData[])_table[(int)objectType];

		// The length equals the highest level only because the entries are stored in order,
		// starting at level 1 with no gaps.
		return levelTable.Length;
	}
}
