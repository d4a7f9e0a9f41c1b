#pragma warning disable 1591

using UnityEngine;

public partial class TorchMobLevelTable : MonoBehaviour
{
	/// <summary>
	/// Takes no input and reads nothing but the literals below, so every call builds the same forty
	/// rows. The list is left holding those rows after the method returns.
	/// </summary>
	private void AddWarlockLevelData()
	{
		// _mobLevelDataList is a field that other fills can also use, so it may hold rows already.
		// Without this Clear, those rows would sit ahead of level 1 in the stored array and shift
		// every position, so index would no longer equal level minus one.
		this._mobLevelDataList.Clear();
		// Level 1 is the first row, so it lands at array index 0, and each later block adds one to
		// both level and index; the rows must stay in strict 1-to-40 order for the two to line up.
		// The ten constant fields (attackSpeedRate 1, moveSpeed 3, critProb 0.01, rangeAttackProb
		// 0.5, specialAttackProb 0.3, attackDelayRate 1, decisionInterval 1.5, and chanceToHit,
		// timeEarned and blockProb at 0) are written out in every row, so changing one of them
		// means editing all forty blocks.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 1,
			attack = 80,
			hp = 5200,
			gainExp = 596,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 1f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Levels 1 to 3 raise attack by 40 per step (80, 120, 160) and hp by 2600 (5200, 7800,
		// 10400), so hp stays exactly 65 times attack, for example 120 × 65 = 7800.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 2,
			attack = 120,
			hp = 7800,
			gainExp = 877,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 2f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Level 3 sets the attack and hp pair (160, 10400) that levels 4 and 5 repeat. Across
		// those three rows only gainExp and armor keep climbing.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 3,
			attack = 160,
			hp = 10400,
			gainExp = 1146,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 3f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Armor equals the level number for levels 1 through 10, here 4f. From level 10 on it
		// stays at 10f in every row.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 4,
			attack = 160,
			hp = 10400,
			gainExp = 1406,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 4f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// gainExp rises at every level, but the step keeps shrinking. From 596 to 877 is +281,
		// here 1406 to 1657 is +251, and the final step, 6826 to 6919 at level 40, is only +93.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 5,
			attack = 160,
			hp = 10400,
			gainExp = 1657,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 5f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// This is the second rise in attack and hp: 280 and 18200 (280 × 65) hold for levels 6
		// through 10.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 6,
			attack = 280,
			hp = 18200,
			gainExp = 1899,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 6f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 7,
			attack = 280,
			hp = 18200,
			gainExp = 2132,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 7f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 8,
			attack = 280,
			hp = 18200,
			gainExp = 2357,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 8f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 9,
			attack = 280,
			hp = 18200,
			gainExp = 2575,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 9f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Level 10 is the last row with attackProb 0.6. It is also the first row where armor
		// reaches 10f, the value all thirty rows after it keep.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 10,
			attack = 280,
			hp = 18200,
			gainExp = 2785,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.6f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// From level 11 on, attackProb is 0.7 in every row. Attack more than doubles here, from
		// 280 to 613. Hp 39866 is close to, but not exactly, 65 × 613 = 39845, so the exact 65
		// ratio of the earlier rows does not hold for levels 11 to 15.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 11,
			attack = 613,
			hp = 39866,
			gainExp = 2988,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 12,
			attack = 613,
			hp = 39866,
			gainExp = 3185,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 13,
			attack = 613,
			hp = 39866,
			gainExp = 3375,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 14,
			attack = 613,
			hp = 39866,
			gainExp = 3560,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 15,
			attack = 613,
			hp = 39866,
			gainExp = 3738,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Attack 880 and hp 57200 return to the exact ratio (880 × 65 = 57200), and that pair is
		// shared by levels 16 through 20.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 16,
			attack = 880,
			hp = 57200,
			gainExp = 3912,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 17,
			attack = 880,
			hp = 57200,
			gainExp = 4081,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 18,
			attack = 880,
			hp = 57200,
			gainExp = 4244,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 19,
			attack = 880,
			hp = 57200,
			gainExp = 4402,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 20,
			attack = 880,
			hp = 57200,
			gainExp = 4556,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Levels 21 to 24 use attack 1193 with hp 82000. From this row on, hp is no longer a fixed
		// multiple of attack: 82000 / 1193 is about 68.7.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 21,
			attack = 1193,
			hp = 82000,
			gainExp = 4706,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 22,
			attack = 1193,
			hp = 82000,
			gainExp = 4852,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 23,
			attack = 1193,
			hp = 82000,
			gainExp = 4993,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 24,
			attack = 1193,
			hp = 82000,
			gainExp = 5131,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Level 25 raises attack to 1593 but keeps hp at 82000 from the rows before it. The attack
		// step and the hp step therefore land on different levels here.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 25,
			attack = 1593,
			hp = 82000,
			gainExp = 5265,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Hp moves up to 90548 one level after attack changed, so levels 26 to 30 share the pair
		// 1593 and 90548.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 26,
			attack = 1593,
			hp = 90548,
			gainExp = 5396,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 27,
			attack = 1593,
			hp = 90548,
			gainExp = 5523,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 28,
			attack = 1593,
			hp = 90548,
			gainExp = 5647,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 29,
			attack = 1593,
			hp = 90548,
			gainExp = 5768,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 30,
			attack = 1593,
			hp = 90548,
			gainExp = 5886,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// This is the largest single change in the table: attack goes from 1593 to 4805, about
		// three times as much, while hp rises only from 90548 to 99848.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 31,
			attack = 4805,
			hp = 99848,
			gainExp = 6000,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 32,
			attack = 4805,
			hp = 99848,
			gainExp = 6112,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Attack rises again, to 5905, just two levels after the last jump. Hp stays at 99848 from
		// level 31 through level 35.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 33,
			attack = 5905,
			hp = 99848,
			gainExp = 6222,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 34,
			attack = 5905,
			hp = 99848,
			gainExp = 6329,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 35,
			attack = 5905,
			hp = 99848,
			gainExp = 6432,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Attack 6126 and hp 118934 cover levels 36 through 39. Both rise in the same row here,
		// unlike the split steps at levels 25 to 26 and 31 to 33.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 36,
			attack = 6126,
			hp = 118934,
			gainExp = 6534,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 37,
			attack = 6126,
			hp = 118934,
			gainExp = 6634,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 38,
			attack = 6126,
			hp = 118934,
			gainExp = 6731,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 39,
			attack = 6126,
			hp = 118934,
			gainExp = 6826,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// Level 40 is the last row and the only one with attack 6458 and hp 127828. No row is
		// added above it, so the stored array ends at index 39 and holds forty entries in all.
		this._mobLevelDataList.Add(new MobLevelData
		{
			level = 40,
			attack = 6458,
			hp = 127828,
			gainExp = 6919,
			attackSpeedRate = 1f,
			moveSpeed = 3f,
			critProb = 0.01f,
			attackProb = 0.7f,
			rangeAttackProb = 0.5f,
			specialAttackProb = 0.3f,
			attackDelayRate = 1f,
			decisionInterval = 1.5f,
			chanceToHit = 0f,
			armor = 10f,
			timeEarned = 0f,
			blockProb = 0f
		});
		// ToArray runs after the final Add, so the stored array holds exactly the forty rows above
		// in level order. Anything that reads this data back from _table has to ask for key 60,
		// the literal used here.
		this._table.Add(60, this._mobLevelDataList.ToArray());
	}
}
