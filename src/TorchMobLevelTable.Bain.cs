/*
 * Fills the shared _mobLevelDataList with one MobLevelData row for each level from 1 to 40, then
 * registers those rows in _table under the key 40. AddBainLevelData does this in three steps: it
 * clears the list, appends the rows in ascending level order, and only then converts the list to
 * an array for the table. That order matters, because the stored array holds exactly the rows
 * built in this call. Across the 40 rows only level, attack, hp, gainExp and attackProb vary;
 * every other field keeps the same value in every row. Attack, hp and attackProb rise in bands of
 * several levels, while gainExp climbs almost every level.
 */
using UnityEngine;

public partial class TorchMobLevelTable : MonoBehaviour {
	
	/// <summary>
	/// Builds the complete 40-row table in one pass and hands it to _table. It takes no input and
	/// returns nothing; its whole effect is the cleared-and-refilled _mobLevelDataList plus the new
	/// _table entry. Calling it a second time rebuilds the list the same way and calls _table.Add
	/// with the same key again, so what that does depends on how _table handles a repeated key.
	/// </summary>
	void AddBainLevelData()
	{
		// The list is a field, not a local, so it may still hold rows from an earlier fill.
		// Clearing it first keeps those rows out of the array stored at the end. Without this
		// step, the array would contain the old rows followed by these 40, and the position of
		// each row would no longer match its level.
		_mobLevelDataList.Clear();
		
		// Each row starts from a fresh instance, so no field value carries over from the previous
		// row's assignments. Every row still sets all sixteen fields explicitly, which makes each
		// block readable on its own. Level 1 is the weakest row in the table: attack 8, hp 45,
		// gainExp 35.
		MobLevelData item = new MobLevelData();
		// Rows are appended in ascending level order with no gaps, so in the final array each row
		// sits at index level − 1. For example, level 1 is at index 0 and level 40 is at index 39.
		item.level = 1;
		item.attack = 8;
		item.hp = 45;
		item.gainExp = 35;
		// From here to blockProb, these values are identical in all 40 rows. The constants are
		// attackSpeedRate 1, moveSpeed 3.9, critProb 0.01, attackDelayRate 0.8 and
		// decisionInterval 0.5, with every remaining field at 0. Editing one of them in a single
		// row would make that level the only one that differs.
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		// attackProb is one of the few fields that changes with level. It steps 0.5 (levels 1–5),
		// 0.6 (6–10), 0.8 (11–20) and 1 (21–40), and never decreases from one row to the next.
		item.attackProb = 0.5f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		// Level 2 raises attack from 8 to 15 and hp from 45 to 55. In levels 1–10, attack and hp
		// move at different rates: hp grows tenfold from 45 to 450 while attack grows 7.5-fold
		// from 8 to 60.
		item = new MobLevelData();
		item.level = 2;
		item.attack = 15;
		item.hp = 55;
		item.gainExp = 50;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.5f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		// Level 3 reaches attack 20. That value then holds for levels 3, 4 and 5, while hp keeps
		// rising (80, 150, 200), so these levels differ only in hp and gainExp.
		item = new MobLevelData();
		item.level = 3;
		item.attack = 20;
		item.hp = 80;
		item.gainExp = 64;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.5f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		// Level 4 keeps attack 20 but nearly doubles hp, from 80 to 150. This is the largest
		// relative hp jump among levels 1–10.
		item = new MobLevelData();
		item.level = 4;
		item.attack = 20;
		item.hp = 150;
		item.gainExp = 77;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.5f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		item = new MobLevelData();
		item.level = 5;
		item.attack = 20;
		item.hp = 200;
		item.gainExp = 89;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.5f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		// Level 6 is where attackProb first rises, from 0.5 to 0.6. Attack also jumps from 20 to
		// 35 here.
		item = new MobLevelData();
		item.level = 6;
		item.attack = 35;
		item.hp = 300;
		item.gainExp = 100;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.6f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		item = new MobLevelData();
		item.level = 7;
		item.attack = 45;
		item.hp = 320;
		item.gainExp = 111;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.6f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		item = new MobLevelData();
		item.level = 8;
		item.attack = 50;
		item.hp = 350;
		item.gainExp = 120;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.6f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		item = new MobLevelData();
		item.level = 9;
		item.attack = 55;
		item.hp = 400;
		item.gainExp = 129;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.6f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		// Level 10 closes the first band, with attack 60, hp 450 and gainExp 138. From here on,
		// attack stops rising every level and instead holds flat across groups of levels.
		item = new MobLevelData();
		item.level = 10;
		item.attack = 60;
		item.hp = 450;
		item.gainExp = 138;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.6f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		// Levels 11–15 share attack 77 and attackProb 0.8, while hp keeps climbing (700, 800, 843,
		// 900, 1000). Across this band, level alone changes hp and gainExp but not damage.
		item = new MobLevelData();
		item.level = 11;
		item.attack = 77;
		item.hp = 700;
		item.gainExp = 145;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 12;
		item.attack = 77;
		item.hp = 800;
		item.gainExp = 152;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		// Level 13's hp of 843 sits between 800 and 900, so hp still increases strictly across
		// levels 11–15.
		item = new MobLevelData();
		item.level = 13;
		item.attack = 77;
		item.hp = 843;
		item.gainExp = 159;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 14;
		item.attack = 77;
		item.hp = 900;
		item.gainExp = 165;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 15;
		item.attack = 77;
		item.hp = 1000;
		item.gainExp = 170;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		// Levels 16–20 repeat attack 110 and hp 1320 in every row; only level and gainExp differ
		// (176 through 193). Here hp is exactly 12 × attack, since 110 × 12 = 1320.
		item = new MobLevelData();
		item.level = 16;
		item.attack = 110;
		item.hp = 1320;
		item.gainExp = 176;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 17;
		item.attack = 110;
		item.hp = 1320;
		item.gainExp = 180;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 18;
		item.attack = 110;
		item.hp = 1320;
		item.gainExp = 185;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 19;
		item.attack = 110;
		item.hp = 1320;
		item.gainExp = 189;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 20;
		item.attack = 110;
		item.hp = 1320;
		// gainExp rises in shrinking steps as level grows. Early steps are +15 and +14 (35 to 50
		// to 64); by levels 30–40 they are +1 or +2.
		item.gainExp = 193;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 0.8f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		// Level 21 starts the attackProb 1 range, which lasts through level 40. Attack nearly
		// doubles from 110 to 213, and hp rises from 1320 to 2134. Levels 21–25 share those two
		// values.
		item = new MobLevelData();
		item.level = 21;
		item.attack = 213;
		item.hp = 2134;
		item.gainExp = 196;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 22;
		item.attack = 213;
		item.hp = 2134;
		item.gainExp = 200;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 23;
		item.attack = 213;
		item.hp = 2134;
		item.gainExp = 203;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 24;
		item.attack = 213;
		item.hp = 2134;
		item.gainExp = 205;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 25;
		item.attack = 213;
		item.hp = 2134;
		item.gainExp = 208;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		// Levels 26–30 share attack 263 and hp 2634. In every band from 21 up to level 38, hp
		// equals attack × 10 + 4; for example, 263 × 10 + 4 = 2634.
		item = new MobLevelData();
		item.level = 26;
		item.attack = 263;
		item.hp = 2634;
		item.gainExp = 210;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 27;
		item.attack = 263;
		item.hp = 2634;
		item.gainExp = 213;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 28;
		item.attack = 263;
		item.hp = 2634;
		item.gainExp = 214;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 29;
		item.attack = 263;
		item.hp = 2634;
		item.gainExp = 216;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 30;
		item.attack = 263;
		item.hp = 2634;
		item.gainExp = 218;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		// Levels 31–35 share attack 303 and hp 3034 (303 × 10 + 4). Their gainExp advances by 1 or
		// 2 per level, from 219 to 224.
		item = new MobLevelData();
		item.level = 31;
		item.attack = 303;
		item.hp = 3034;
		item.gainExp = 219;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 32;
		item.attack = 303;
		item.hp = 3034;
		item.gainExp = 221;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 33;
		item.attack = 303;
		item.hp = 3034;
		item.gainExp = 222;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 34;
		item.attack = 303;
		item.hp = 3034;
		item.gainExp = 223;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 35;
		item.attack = 303;
		item.hp = 3034;
		item.gainExp = 224;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		// Level 36 sets hp 3634, and that value holds unchanged through level 40. Attack 363 holds
		// only for levels 36–38 before it rises again in the last two rows.
		item = new MobLevelData();
		item.level = 36;
		item.attack = 363;
		item.hp = 3634;
		item.gainExp = 225;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 37;
		item.attack = 363;
		item.hp = 3634;
		item.gainExp = 226;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		item = new MobLevelData();
		item.level = 38;
		item.attack = 363;
		item.hp = 3634;
		item.gainExp = 227;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		

		// Level 39 raises attack from 363 to 374 without changing hp. Its gainExp, 227, equals
		// level 38's, so gainExp never decreases but is not strictly increasing. Code that looks a
		// level up by its experience value would find two rows with 227.
		item = new MobLevelData();
		item.level = 39;
		item.attack = 374;
		item.hp = 3634;
		item.gainExp = 227;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		
		// Level 40 is the last and strongest row: attack 427, hp 3634, gainExp 228. Compared with
		// level 1, hp is about 80 times higher (3634 / 45) and attack about 53 times higher (427 /
		// 8).
		item = new MobLevelData();
		item.level = 40;
		item.attack = 427;
		item.hp = 3634;
		item.gainExp = 228;
		item.attackSpeedRate = 1f;
		item.moveSpeed = 3.9f;
		item.critProb = 0.01f;
		item.attackProb = 1f;
		item.rangeAttackProb = 0f;
		item.specialAttackProb = 0.0f;
		item.attackDelayRate = 0.8f;
		item.decisionInterval = 0.5f;
		item.chanceToHit = 0f;
		item.armor = 0f;
		item.timeEarned = 0f;
		item.blockProb = 0f;
		_mobLevelDataList.Add(item);
		
		// This call runs last, so the array is taken only after all 40 rows are in the list. The
		// key 40 equals both the number of rows and the highest level stored. After this call the
		// list still holds the same 40 rows until its next Clear.
		_table.Add(40, _mobLevelDataList.ToArray());	
	}
}
