/*
 * Fills a per-level stat table for one mob kind. AddSkeleton_SoldierLevelData clears the shared
 * _mobLevelDataList buffer, appends forty MobLevelData entries for levels 1 through 40 in
 * ascending order, and then stores an array of them in _table under key 90. The buffer is a field
 * of TorchMobLevelTable, not a local, so it is emptied before filling. The array is built only
 * after the last entry is added, so it holds exactly these forty entries, with level n at index n
 * - 1. Only attack, hp, gainExp, attackProb and specialAttackProb differ between levels; every
 * other stat has the same value at all forty levels.
 */
using UnityEngine;

public partial class TorchMobLevelTable : MonoBehaviour
{
	/// <summary>
	/// Takes no input and returns nothing; its only effects are the refilled _mobLevelDataList and
	/// one new entry in _table. Each entry comes from its own new MobLevelData() followed by field
	/// assignments, so no two entries share an object. A second call would clear the buffer again
	/// and call _table.Add with key 90 again; what that second Add does depends on _table's type.
	/// </summary>
	private void AddSkeleton_SoldierLevelData()
	{		
		// The buffer is shared class state, so whatever an earlier fill left in it must be removed
		// first. Without this Clear, the array built at the end would also carry those older
		// entries ahead of level 1, and level n would no longer sit at index n - 1.
		_mobLevelDataList.Clear();

		// Level 1 is the baseline the later levels grow from: attack 10, hp 90, gainExp 84. Every
		// field is assigned explicitly, the zeros included, in every one of the forty blocks.
		MobLevelData md1 = new MobLevelData();
		// The level value is always one more than the index this entry lands at, because entries
		// are appended in order from 1 to 40.
		md1.level = 1;
		md1.attack = 10;
		md1.hp = 90;
		// gainExp rises at every level, but by a shrinking step: 84 to 125 is +41 and 125 to 163
		// is +38, while 971 to 984 at the top is only +13. The curve flattens while hp keeps
		// climbing in jumps.
		md1.gainExp = 84;
		// Apart from attackProb and specialAttackProb, every field from attackSpeedRate through
		// blockProb is the same at all forty levels. attackSpeedRate is 1.0, moveSpeed 2.0,
		// critProb 0.01, attackDelayRate 0.8 and decisionInterval 1.0; rangeAttackProb,
		// chanceToHit, armor, timeEarned and blockProb are 0. Changing one of these for the whole
		// mob means editing all forty blocks.
		md1.attackSpeedRate = 1.0f;
		md1.moveSpeed = 2.0f;
		md1.critProb = 0.01f;
		// attackProb and specialAttackProb step up in bands. They are 0.3 and 0.05 for levels 1 to
		// 4, 0.5 and 0.1 at level 5, 0.55 and 0.1 for levels 6 to 10, 0.8 and 0.15 for 11 to 20,
		// and 1.0 and 0.2 for 21 to 40.
		md1.attackProb = 0.3f;
		md1.rangeAttackProb = 0.0f;
		md1.specialAttackProb = 0.05f;
		md1.attackDelayRate = 0.8f;
		md1.decisionInterval = 1.0f;
		md1.chanceToHit = 0.0f;
		md1.armor = 0.0f;
		md1.timeEarned = 0.0f;
		md1.blockProb = 0.0f;
		// Each Add appends at the end, so the order of these blocks fixes each entry's index;
		// moving a block would put its level in the wrong slot of the stored array.
		_mobLevelDataList.Add(md1);

		// Level 2 doubles hp from 90 to 180 and raises attack from 10 to 15. Across levels 1 to
		// 10, hp changes at every level and attack at all but level 4, unlike the five-level bands
		// that start at 11.
		MobLevelData md2 = new MobLevelData();
		md2.level = 2;
		md2.attack = 15;
		md2.hp = 180;
		md2.gainExp = 125;
		md2.attackSpeedRate = 1.0f;
		md2.moveSpeed = 2.0f;
		md2.critProb = 0.01f;
		md2.attackProb = 0.3f;
		md2.rangeAttackProb = 0.0f;
		md2.specialAttackProb = 0.05f;
		md2.attackDelayRate = 0.8f;
		md2.decisionInterval = 1.0f;
		md2.chanceToHit = 0.0f;
		md2.armor = 0.0f;
		md2.timeEarned = 0.0f;
		md2.blockProb = 0.0f;
		_mobLevelDataList.Add(md2);

		// Level 3 continues the hp step of 90 (90, 180, 270), while attack jumps to 30.
		MobLevelData md3 = new MobLevelData();
		md3.level = 3;
		md3.attack = 30;
		md3.hp = 270;
		md3.gainExp = 163;
		md3.attackSpeedRate = 1.0f;
		md3.moveSpeed = 2.0f;
		md3.critProb = 0.01f;
		md3.attackProb = 0.3f;
		md3.rangeAttackProb = 0.0f;
		md3.specialAttackProb = 0.05f;
		md3.attackDelayRate = 0.8f;
		md3.decisionInterval = 1.0f;
		md3.chanceToHit = 0.0f;
		md3.armor = 0.0f;
		md3.timeEarned = 0.0f;
		md3.blockProb = 0.0f;
		_mobLevelDataList.Add(md3);

		// Level 4 keeps attack at 30, the one level from 2 to 10 where attack does not rise; only
		// hp (270 to 350) and gainExp (163 to 200) grow.
		MobLevelData md4 = new MobLevelData();
		md4.level = 4;
		md4.attack = 30;
		md4.hp = 350;
		md4.gainExp = 200;
		md4.attackSpeedRate = 1.0f;
		md4.moveSpeed = 2.0f;
		md4.critProb = 0.01f;
		md4.attackProb = 0.3f;
		md4.rangeAttackProb = 0.0f;
		md4.specialAttackProb = 0.05f;
		md4.attackDelayRate = 0.8f;
		md4.decisionInterval = 1.0f;
		md4.chanceToHit = 0.0f;
		md4.armor = 0.0f;
		md4.timeEarned = 0.0f;
		md4.blockProb = 0.0f;
		_mobLevelDataList.Add(md4);

		MobLevelData md5 = new MobLevelData();
		md5.level = 5;
		md5.attack = 40;
		md5.hp = 400;
		md5.gainExp = 235;
		md5.attackSpeedRate = 1.0f;
		md5.moveSpeed = 2.0f;
		md5.critProb = 0.01f;
		// At level 5, attackProb moves from 0.3 to 0.5 and specialAttackProb from 0.05 to 0.1, the
		// first change in either value.
		md5.attackProb = 0.5f;
		md5.rangeAttackProb = 0.0f;
		md5.specialAttackProb = 0.1f;
		md5.attackDelayRate = 0.8f;
		md5.decisionInterval = 1.0f;
		md5.chanceToHit = 0.0f;
		md5.armor = 0.0f;
		md5.timeEarned = 0.0f;
		md5.blockProb = 0.0f;
		_mobLevelDataList.Add(md5);

		// Level 6 doubles both attack (40 to 80) and hp (400 to 800), the largest relative jump
		// among levels 2 to 10 apart from level 2's doubled hp.
		MobLevelData md6 = new MobLevelData();
		md6.level = 6;
		md6.attack = 80;
		md6.hp = 800;
		md6.gainExp = 270;
		md6.attackSpeedRate = 1.0f;
		md6.moveSpeed = 2.0f;
		md6.critProb = 0.01f;
		// attackProb is 0.55 from here through level 10, with specialAttackProb still 0.1.
		md6.attackProb = 0.55f;
		md6.rangeAttackProb = 0.0f;
		md6.specialAttackProb = 0.1f;
		md6.attackDelayRate = 0.8f;
		md6.decisionInterval = 1.0f;
		md6.chanceToHit = 0.0f;
		md6.armor = 0.0f;
		md6.timeEarned = 0.0f;
		md6.blockProb = 0.0f;
		_mobLevelDataList.Add(md6);

		MobLevelData md7 = new MobLevelData();
		md7.level = 7;
		md7.attack = 100;
		md7.hp = 900;
		md7.gainExp = 304;
		md7.attackSpeedRate = 1.0f;
		md7.moveSpeed = 2.0f;
		md7.critProb = 0.01f;
		md7.attackProb = 0.55f;
		md7.rangeAttackProb = 0.0f;
		md7.specialAttackProb = 0.1f;
		md7.attackDelayRate = 0.8f;
		md7.decisionInterval = 1.0f;
		md7.chanceToHit = 0.0f;
		md7.armor = 0.0f;
		md7.timeEarned = 0.0f;
		md7.blockProb = 0.0f;
		_mobLevelDataList.Add(md7);

		MobLevelData md8 = new MobLevelData();
		md8.level = 8;
		md8.attack = 115;
		md8.hp = 1000;
		md8.gainExp = 335;
		md8.attackSpeedRate = 1.0f;
		md8.moveSpeed = 2.0f;
		md8.critProb = 0.01f;
		md8.attackProb = 0.55f;
		md8.rangeAttackProb = 0.0f;
		md8.specialAttackProb = 0.1f;
		md8.attackDelayRate = 0.8f;
		md8.decisionInterval = 1.0f;
		md8.chanceToHit = 0.0f;
		md8.armor = 0.0f;
		md8.timeEarned = 0.0f;
		md8.blockProb = 0.0f;
		_mobLevelDataList.Add(md8);

		MobLevelData md9 = new MobLevelData();
		md9.level = 9;
		md9.attack = 130;
		md9.hp = 1050;
		md9.gainExp = 366;
		md9.attackSpeedRate = 1.0f;
		md9.moveSpeed = 2.0f;
		md9.critProb = 0.01f;
		md9.attackProb = 0.55f;
		md9.rangeAttackProb = 0.0f;
		md9.specialAttackProb = 0.1f;
		md9.attackDelayRate = 0.8f;
		md9.decisionInterval = 1.0f;
		md9.chanceToHit = 0.0f;
		md9.armor = 0.0f;
		md9.timeEarned = 0.0f;
		md9.blockProb = 0.0f;
		_mobLevelDataList.Add(md9);

		MobLevelData md10 = new MobLevelData();
		md10.level = 10;
		md10.attack = 150;
		// Level 10 closes the per-level stage at attack 150 and hp 1100; hp has gained only 50 per
		// level since level 8.
		md10.hp = 1100;
		md10.gainExp = 396;
		md10.attackSpeedRate = 1.0f;
		md10.moveSpeed = 2.0f;
		md10.critProb = 0.01f;
		md10.attackProb = 0.55f;
		md10.rangeAttackProb = 0.0f;
		md10.specialAttackProb = 0.1f;
		md10.attackDelayRate = 0.8f;
		md10.decisionInterval = 1.0f;
		md10.chanceToHit = 0.0f;
		md10.armor = 0.0f;
		md10.timeEarned = 0.0f;
		md10.blockProb = 0.0f;
		_mobLevelDataList.Add(md10);

		// From level 11 on, attack and hp change only at the start of each five-level band (11,
		// 16, 21, 26, 31, 36) and stay fixed inside it, while gainExp still rises every level.
		// Level 11 raises hp from 1100 to 1534 and attack from 150 to 180.
		MobLevelData md11 = new MobLevelData();
		md11.level = 11;
		md11.attack = 180;
		md11.hp = 1534;
		md11.gainExp = 425;
		md11.attackSpeedRate = 1.0f;
		md11.moveSpeed = 2.0f;
		md11.critProb = 0.01f;
		// attackProb 0.8 and specialAttackProb 0.15 hold for levels 11 to 20, across two attack
		// and hp bands.
		md11.attackProb = 0.8f;
		md11.rangeAttackProb = 0.0f;
		md11.specialAttackProb = 0.15f;
		md11.attackDelayRate = 0.8f;
		md11.decisionInterval = 1.0f;
		md11.chanceToHit = 0.0f;
		md11.armor = 0.0f;
		md11.timeEarned = 0.0f;
		md11.blockProb = 0.0f;
		_mobLevelDataList.Add(md11);

		// Levels 12 to 15 repeat level 11's attack of 180 and hp of 1534; only level and gainExp
		// differ.
		MobLevelData md12 = new MobLevelData();
		md12.level = 12;
		md12.attack = 180;
		md12.hp = 1534;
		md12.gainExp = 453;
		md12.attackSpeedRate = 1.0f;
		md12.moveSpeed = 2.0f;
		md12.critProb = 0.01f;
		md12.attackProb = 0.8f;
		md12.rangeAttackProb = 0.0f;
		md12.specialAttackProb = 0.15f;
		md12.attackDelayRate = 0.8f;
		md12.decisionInterval = 1.0f;
		md12.chanceToHit = 0.0f;
		md12.armor = 0.0f;
		md12.timeEarned = 0.0f;
		md12.blockProb = 0.0f;
		_mobLevelDataList.Add(md12);

		MobLevelData md13 = new MobLevelData();
		md13.level = 13;
		md13.attack = 180;
		md13.hp = 1534;
		md13.gainExp = 480;
		md13.attackSpeedRate = 1.0f;
		md13.moveSpeed = 2.0f;
		md13.critProb = 0.01f;
		md13.attackProb = 0.8f;
		md13.rangeAttackProb = 0.0f;
		md13.specialAttackProb = 0.15f;
		md13.attackDelayRate = 0.8f;
		md13.decisionInterval = 1.0f;
		md13.chanceToHit = 0.0f;
		md13.armor = 0.0f;
		md13.timeEarned = 0.0f;
		md13.blockProb = 0.0f;
		_mobLevelDataList.Add(md13);

		MobLevelData md14 = new MobLevelData();
		md14.level = 14;
		md14.attack = 180;
		md14.hp = 1534;
		md14.gainExp = 506;
		md14.attackSpeedRate = 1.0f;
		md14.moveSpeed = 2.0f;
		md14.critProb = 0.01f;
		md14.attackProb = 0.8f;
		md14.rangeAttackProb = 0.0f;
		md14.specialAttackProb = 0.15f;
		md14.attackDelayRate = 0.8f;
		md14.decisionInterval = 1.0f;
		md14.chanceToHit = 0.0f;
		md14.armor = 0.0f;
		md14.timeEarned = 0.0f;
		md14.blockProb = 0.0f;
		_mobLevelDataList.Add(md14);

		MobLevelData md15 = new MobLevelData();
		md15.level = 15;
		md15.attack = 180;
		md15.hp = 1534;
		md15.gainExp = 532;
		md15.attackSpeedRate = 1.0f;
		md15.moveSpeed = 2.0f;
		md15.critProb = 0.01f;
		md15.attackProb = 0.8f;
		md15.rangeAttackProb = 0.0f;
		md15.specialAttackProb = 0.15f;
		md15.attackDelayRate = 0.8f;
		md15.decisionInterval = 1.0f;
		md15.chanceToHit = 0.0f;
		md15.armor = 0.0f;
		md15.timeEarned = 0.0f;
		md15.blockProb = 0.0f;
		_mobLevelDataList.Add(md15);

		// Level 16 opens the next band: attack goes from 180 to 370 (about 2.06 times) and hp from
		// 1534 to 3500 (about 2.28 times), held through level 20.
		MobLevelData md16 = new MobLevelData();
		md16.level = 16;
		md16.attack = 370;
		md16.hp = 3500;
		md16.gainExp = 556;
		md16.attackSpeedRate = 1.0f;
		md16.moveSpeed = 2.0f;
		md16.critProb = 0.01f;
		md16.attackProb = 0.8f;
		md16.rangeAttackProb = 0.0f;
		md16.specialAttackProb = 0.15f;
		md16.attackDelayRate = 0.8f;
		md16.decisionInterval = 1.0f;
		md16.chanceToHit = 0.0f;
		md16.armor = 0.0f;
		md16.timeEarned = 0.0f;
		md16.blockProb = 0.0f;
		_mobLevelDataList.Add(md16);

		MobLevelData md17 = new MobLevelData();
		md17.level = 17;
		md17.attack = 370;
		md17.hp = 3500;
		md17.gainExp = 581;
		md17.attackSpeedRate = 1.0f;
		md17.moveSpeed = 2.0f;
		md17.critProb = 0.01f;
		md17.attackProb = 0.8f;
		md17.rangeAttackProb = 0.0f;
		md17.specialAttackProb = 0.15f;
		md17.attackDelayRate = 0.8f;
		md17.decisionInterval = 1.0f;
		md17.chanceToHit = 0.0f;
		md17.armor = 0.0f;
		md17.timeEarned = 0.0f;
		md17.blockProb = 0.0f;
		_mobLevelDataList.Add(md17);

		MobLevelData md18 = new MobLevelData();
		md18.level = 18;
		md18.attack = 370;
		md18.hp = 3500;
		md18.gainExp = 604;
		md18.attackSpeedRate = 1.0f;
		md18.moveSpeed = 2.0f;
		md18.critProb = 0.01f;
		md18.attackProb = 0.8f;
		md18.rangeAttackProb = 0.0f;
		md18.specialAttackProb = 0.15f;
		md18.attackDelayRate = 0.8f;
		md18.decisionInterval = 1.0f;
		md18.chanceToHit = 0.0f;
		md18.armor = 0.0f;
		md18.timeEarned = 0.0f;
		md18.blockProb = 0.0f;
		_mobLevelDataList.Add(md18);

		MobLevelData md19 = new MobLevelData();
		md19.level = 19;
		md19.attack = 370;
		md19.hp = 3500;
		// gainExp steps here are about 22 per level (604, 626, 648), down from 41 at the start of
		// the table.
		md19.gainExp = 626;
		md19.attackSpeedRate = 1.0f;
		md19.moveSpeed = 2.0f;
		md19.critProb = 0.01f;
		md19.attackProb = 0.8f;
		md19.rangeAttackProb = 0.0f;
		md19.specialAttackProb = 0.15f;
		md19.attackDelayRate = 0.8f;
		md19.decisionInterval = 1.0f;
		md19.chanceToHit = 0.0f;
		md19.armor = 0.0f;
		md19.timeEarned = 0.0f;
		md19.blockProb = 0.0f;
		_mobLevelDataList.Add(md19);

		MobLevelData md20 = new MobLevelData();
		md20.level = 20;
		md20.attack = 370;
		md20.hp = 3500;
		md20.gainExp = 648;
		md20.attackSpeedRate = 1.0f;
		md20.moveSpeed = 2.0f;
		md20.critProb = 0.01f;
		md20.attackProb = 0.8f;
		md20.rangeAttackProb = 0.0f;
		md20.specialAttackProb = 0.15f;
		md20.attackDelayRate = 0.8f;
		md20.decisionInterval = 1.0f;
		md20.chanceToHit = 0.0f;
		md20.armor = 0.0f;
		md20.timeEarned = 0.0f;
		md20.blockProb = 0.0f;
		_mobLevelDataList.Add(md20);

		// Level 21 opens a band with attack 510 and hp 4866, held through level 25.
		MobLevelData md21 = new MobLevelData();
		md21.level = 21;
		md21.attack = 510;
		md21.hp = 4866;
		md21.gainExp = 669;
		md21.attackSpeedRate = 1.0f;
		md21.moveSpeed = 2.0f;
		md21.critProb = 0.01f;
		// attackProb reaches 1.0 here and specialAttackProb 0.2; both keep these values at every
		// remaining level up to 40.
		md21.attackProb = 1.0f;
		md21.rangeAttackProb = 0.0f;
		md21.specialAttackProb = 0.2f;
		md21.attackDelayRate = 0.8f;
		md21.decisionInterval = 1.0f;
		md21.chanceToHit = 0.0f;
		md21.armor = 0.0f;
		md21.timeEarned = 0.0f;
		md21.blockProb = 0.0f;
		_mobLevelDataList.Add(md21);

		MobLevelData md22 = new MobLevelData();
		md22.level = 22;
		md22.attack = 510;
		md22.hp = 4866;
		md22.gainExp = 690;
		md22.attackSpeedRate = 1.0f;
		md22.moveSpeed = 2.0f;
		md22.critProb = 0.01f;
		md22.attackProb = 1.0f;
		md22.rangeAttackProb = 0.0f;
		md22.specialAttackProb = 0.2f;
		md22.attackDelayRate = 0.8f;
		md22.decisionInterval = 1.0f;
		md22.chanceToHit = 0.0f;
		md22.armor = 0.0f;
		md22.timeEarned = 0.0f;
		md22.blockProb = 0.0f;
		_mobLevelDataList.Add(md22);

		MobLevelData md23 = new MobLevelData();
		md23.level = 23;
		md23.attack = 510;
		md23.hp = 4866;
		md23.gainExp = 710;
		md23.attackSpeedRate = 1.0f;
		md23.moveSpeed = 2.0f;
		md23.critProb = 0.01f;
		md23.attackProb = 1.0f;
		md23.rangeAttackProb = 0.0f;
		md23.specialAttackProb = 0.2f;
		md23.attackDelayRate = 0.8f;
		md23.decisionInterval = 1.0f;
		md23.chanceToHit = 0.0f;
		md23.armor = 0.0f;
		md23.timeEarned = 0.0f;
		md23.blockProb = 0.0f;
		_mobLevelDataList.Add(md23);

		MobLevelData md24 = new MobLevelData();
		md24.level = 24;
		md24.attack = 510;
		md24.hp = 4866;
		md24.gainExp = 730;
		md24.attackSpeedRate = 1.0f;
		md24.moveSpeed = 2.0f;
		md24.critProb = 0.01f;
		md24.attackProb = 1.0f;
		md24.rangeAttackProb = 0.0f;
		md24.specialAttackProb = 0.2f;
		md24.attackDelayRate = 0.8f;
		md24.decisionInterval = 1.0f;
		md24.chanceToHit = 0.0f;
		md24.armor = 0.0f;
		md24.timeEarned = 0.0f;
		md24.blockProb = 0.0f;
		_mobLevelDataList.Add(md24);

		MobLevelData md25 = new MobLevelData();
		md25.level = 25;
		md25.attack = 510;
		md25.hp = 4866;
		md25.gainExp = 749;
		md25.attackSpeedRate = 1.0f;
		md25.moveSpeed = 2.0f;
		md25.critProb = 0.01f;
		md25.attackProb = 1.0f;
		md25.rangeAttackProb = 0.0f;
		md25.specialAttackProb = 0.2f;
		md25.attackDelayRate = 0.8f;
		md25.decisionInterval = 1.0f;
		md25.chanceToHit = 0.0f;
		md25.armor = 0.0f;
		md25.timeEarned = 0.0f;
		md25.blockProb = 0.0f;
		_mobLevelDataList.Add(md25);

		// Level 26 opens a band with attack 690 and hp 6200, held through level 30.
		MobLevelData md26 = new MobLevelData();
		md26.level = 26;
		md26.attack = 690;
		md26.hp = 6200;
		md26.gainExp = 767;
		md26.attackSpeedRate = 1.0f;
		md26.moveSpeed = 2.0f;
		md26.critProb = 0.01f;
		md26.attackProb = 1.0f;
		md26.rangeAttackProb = 0.0f;
		md26.specialAttackProb = 0.2f;
		md26.attackDelayRate = 0.8f;
		md26.decisionInterval = 1.0f;
		md26.chanceToHit = 0.0f;
		md26.armor = 0.0f;
		md26.timeEarned = 0.0f;
		md26.blockProb = 0.0f;
		_mobLevelDataList.Add(md26);

		MobLevelData md27 = new MobLevelData();
		md27.level = 27;
		md27.attack = 690;
		md27.hp = 6200;
		md27.gainExp = 786;
		md27.attackSpeedRate = 1.0f;
		md27.moveSpeed = 2.0f;
		md27.critProb = 0.01f;
		md27.attackProb = 1.0f;
		md27.rangeAttackProb = 0.0f;
		md27.specialAttackProb = 0.2f;
		md27.attackDelayRate = 0.8f;
		md27.decisionInterval = 1.0f;
		md27.chanceToHit = 0.0f;
		md27.armor = 0.0f;
		md27.timeEarned = 0.0f;
		md27.blockProb = 0.0f;
		_mobLevelDataList.Add(md27);

		MobLevelData md28 = new MobLevelData();
		md28.level = 28;
		md28.attack = 690;
		md28.hp = 6200;
		md28.gainExp = 803;
		md28.attackSpeedRate = 1.0f;
		md28.moveSpeed = 2.0f;
		md28.critProb = 0.01f;
		md28.attackProb = 1.0f;
		md28.rangeAttackProb = 0.0f;
		md28.specialAttackProb = 0.2f;
		md28.attackDelayRate = 0.8f;
		md28.decisionInterval = 1.0f;
		md28.chanceToHit = 0.0f;
		md28.armor = 0.0f;
		md28.timeEarned = 0.0f;
		md28.blockProb = 0.0f;
		_mobLevelDataList.Add(md28);

		MobLevelData md29 = new MobLevelData();
		md29.level = 29;
		md29.attack = 690;
		md29.hp = 6200;
		md29.gainExp = 820;
		md29.attackSpeedRate = 1.0f;
		md29.moveSpeed = 2.0f;
		md29.critProb = 0.01f;
		md29.attackProb = 1.0f;
		md29.rangeAttackProb = 0.0f;
		md29.specialAttackProb = 0.2f;
		md29.attackDelayRate = 0.8f;
		md29.decisionInterval = 1.0f;
		md29.chanceToHit = 0.0f;
		md29.armor = 0.0f;
		md29.timeEarned = 0.0f;
		md29.blockProb = 0.0f;
		_mobLevelDataList.Add(md29);

		MobLevelData md30 = new MobLevelData();
		md30.level = 30;
		md30.attack = 690;
		md30.hp = 6200;
		md30.gainExp = 837;
		md30.attackSpeedRate = 1.0f;
		md30.moveSpeed = 2.0f;
		md30.critProb = 0.01f;
		md30.attackProb = 1.0f;
		md30.rangeAttackProb = 0.0f;
		md30.specialAttackProb = 0.2f;
		md30.attackDelayRate = 0.8f;
		md30.decisionInterval = 1.0f;
		md30.chanceToHit = 0.0f;
		md30.armor = 0.0f;
		md30.timeEarned = 0.0f;
		md30.blockProb = 0.0f;
		_mobLevelDataList.Add(md30);

		MobLevelData md31 = new MobLevelData();
		md31.level = 31;
		md31.attack = 810;
		// Level 31 opens a band with hp 9520, a rise of 3320 over 6200, while attack grows only by
		// 120 to 810.
		md31.hp = 9520;
		md31.gainExp = 853;
		md31.attackSpeedRate = 1.0f;
		md31.moveSpeed = 2.0f;
		md31.critProb = 0.01f;
		md31.attackProb = 1.0f;
		md31.rangeAttackProb = 0.0f;
		md31.specialAttackProb = 0.2f;
		md31.attackDelayRate = 0.8f;
		md31.decisionInterval = 1.0f;
		md31.chanceToHit = 0.0f;
		md31.armor = 0.0f;
		md31.timeEarned = 0.0f;
		md31.blockProb = 0.0f;
		_mobLevelDataList.Add(md31);

		MobLevelData md32 = new MobLevelData();
		md32.level = 32;
		md32.attack = 810;
		md32.hp = 9520;
		md32.gainExp = 870;
		md32.attackSpeedRate = 1.0f;
		md32.moveSpeed = 2.0f;
		md32.critProb = 0.01f;
		md32.attackProb = 1.0f;
		md32.rangeAttackProb = 0.0f;
		md32.specialAttackProb = 0.2f;
		md32.attackDelayRate = 0.8f;
		md32.decisionInterval = 1.0f;
		md32.chanceToHit = 0.0f;
		md32.armor = 0.0f;
		md32.timeEarned = 0.0f;
		md32.blockProb = 0.0f;
		_mobLevelDataList.Add(md32);

		MobLevelData md33 = new MobLevelData();
		md33.level = 33;
		md33.attack = 810;
		md33.hp = 9520;
		md33.gainExp = 885;
		md33.attackSpeedRate = 1.0f;
		md33.moveSpeed = 2.0f;
		md33.critProb = 0.01f;
		md33.attackProb = 1.0f;
		md33.rangeAttackProb = 0.0f;
		md33.specialAttackProb = 0.2f;
		md33.attackDelayRate = 0.8f;
		md33.decisionInterval = 1.0f;
		md33.chanceToHit = 0.0f;
		md33.armor = 0.0f;
		md33.timeEarned = 0.0f;
		md33.blockProb = 0.0f;
		_mobLevelDataList.Add(md33);

		MobLevelData md34 = new MobLevelData();
		md34.level = 34;
		md34.attack = 810;
		md34.hp = 9520;
		md34.gainExp = 900;
		md34.attackSpeedRate = 1.0f;
		md34.moveSpeed = 2.0f;
		md34.critProb = 0.01f;
		md34.attackProb = 1.0f;
		md34.rangeAttackProb = 0.0f;
		md34.specialAttackProb = 0.2f;
		md34.attackDelayRate = 0.8f;
		md34.decisionInterval = 1.0f;
		md34.chanceToHit = 0.0f;
		md34.armor = 0.0f;
		md34.timeEarned = 0.0f;
		md34.blockProb = 0.0f;
		_mobLevelDataList.Add(md34);

		MobLevelData md35 = new MobLevelData();
		md35.level = 35;
		md35.attack = 810;
		md35.hp = 9520;
		// In this band gainExp rises by a steady 15 per level (885, 900, 915).
		md35.gainExp = 915;
		md35.attackSpeedRate = 1.0f;
		md35.moveSpeed = 2.0f;
		md35.critProb = 0.01f;
		md35.attackProb = 1.0f;
		md35.rangeAttackProb = 0.0f;
		md35.specialAttackProb = 0.2f;
		md35.attackDelayRate = 0.8f;
		md35.decisionInterval = 1.0f;
		md35.chanceToHit = 0.0f;
		md35.armor = 0.0f;
		md35.timeEarned = 0.0f;
		md35.blockProb = 0.0f;
		_mobLevelDataList.Add(md35);

		// Level 36 opens the last band: attack 970 and hp 12464, held through level 40.
		MobLevelData md36 = new MobLevelData();
		md36.level = 36;
		md36.attack = 970;
		md36.hp = 12464;
		md36.gainExp = 929;
		md36.attackSpeedRate = 1.0f;
		md36.moveSpeed = 2.0f;
		md36.critProb = 0.01f;
		md36.attackProb = 1.0f;
		md36.rangeAttackProb = 0.0f;
		md36.specialAttackProb = 0.2f;
		md36.attackDelayRate = 0.8f;
		md36.decisionInterval = 1.0f;
		md36.chanceToHit = 0.0f;
		md36.armor = 0.0f;
		md36.timeEarned = 0.0f;
		md36.blockProb = 0.0f;
		_mobLevelDataList.Add(md36);

		MobLevelData md37 = new MobLevelData();
		md37.level = 37;
		md37.attack = 970;
		md37.hp = 12464;
		md37.gainExp = 944;
		md37.attackSpeedRate = 1.0f;
		md37.moveSpeed = 2.0f;
		md37.critProb = 0.01f;
		md37.attackProb = 1.0f;
		md37.rangeAttackProb = 0.0f;
		md37.specialAttackProb = 0.2f;
		md37.attackDelayRate = 0.8f;
		md37.decisionInterval = 1.0f;
		md37.chanceToHit = 0.0f;
		md37.armor = 0.0f;
		md37.timeEarned = 0.0f;
		md37.blockProb = 0.0f;
		_mobLevelDataList.Add(md37);

		MobLevelData md38 = new MobLevelData();
		md38.level = 38;
		md38.attack = 970;
		md38.hp = 12464;
		md38.gainExp = 957;
		md38.attackSpeedRate = 1.0f;
		md38.moveSpeed = 2.0f;
		md38.critProb = 0.01f;
		md38.attackProb = 1.0f;
		md38.rangeAttackProb = 0.0f;
		md38.specialAttackProb = 0.2f;
		md38.attackDelayRate = 0.8f;
		md38.decisionInterval = 1.0f;
		md38.chanceToHit = 0.0f;
		md38.armor = 0.0f;
		md38.timeEarned = 0.0f;
		md38.blockProb = 0.0f;
		_mobLevelDataList.Add(md38);

		MobLevelData md39 = new MobLevelData();
		md39.level = 39;
		md39.attack = 970;
		md39.hp = 12464;
		md39.gainExp = 971;
		md39.attackSpeedRate = 1.0f;
		md39.moveSpeed = 2.0f;
		md39.critProb = 0.01f;
		md39.attackProb = 1.0f;
		md39.rangeAttackProb = 0.0f;
		md39.specialAttackProb = 0.2f;
		md39.attackDelayRate = 0.8f;
		md39.decisionInterval = 1.0f;
		md39.chanceToHit = 0.0f;
		md39.armor = 0.0f;
		md39.timeEarned = 0.0f;
		md39.blockProb = 0.0f;
		_mobLevelDataList.Add(md39);

		// Level 40 is the last entry, so the stored array has length 40, and its highest index,
		// 39, holds this level.
		MobLevelData md40 = new MobLevelData();
		md40.level = 40;
		md40.attack = 970;
		md40.hp = 12464;
		md40.gainExp = 984;
		md40.attackSpeedRate = 1.0f;
		md40.moveSpeed = 2.0f;
		md40.critProb = 0.01f;
		md40.attackProb = 1.0f;
		md40.rangeAttackProb = 0.0f;
		md40.specialAttackProb = 0.2f;
		md40.attackDelayRate = 0.8f;
		md40.decisionInterval = 1.0f;
		md40.chanceToHit = 0.0f;
		md40.armor = 0.0f;
		md40.timeEarned = 0.0f;
		md40.blockProb = 0.0f;
		_mobLevelDataList.Add(md40);

		// ToArray runs only after all forty Adds, so the array stored under key 90 has every
		// level, with level n at index n - 1. The buffer keeps its forty entries after this call
		// until the next Clear empties it.
		_table.Add(90, _mobLevelDataList.ToArray());
	}
}
