using UnityEngine;

/// <summary>
/// Zero-based level indices. Each row's level is its member's value plus one, so inserting or
/// reordering members shifts every level in the table.
/// </summary>
enum HellWhispererLevel
{
	/// <summary>
	/// Later members count up by one from this zero, so Forty is 39 and yields level 40.
	/// </summary>
	One = 0,		
	Two,		
	Three,		
	Four,		
	Five,		
	Six,		
	Seven,		
	Eight,		
	Nine,		
	Ten,		
	Eleven,		
	Twelve,		
	Thirteen,		
	Fourteen,		
	Fifteen,		
	Sixteen,		
	Seventeen,		
	Eighteen,		
	Nineteen,		
	Twenty,
	TwentyOne,
	TwentyTwo,
	TwentyThree,
	TwentyFour,
	TwentyFive,
	TwentySix,
	TwentySeven,
	TwentyEight,
	TwentyNine,
	Thirty,
	ThirtyOne,
	ThirtyTwo,
	ThirtyThree,
	ThirtyFour,
	ThirtyFive,
	ThirtySix,
	ThirtySeven,
	ThirtyEight,
	ThirtyNine,
	/// <summary>
	/// This is the last member and the method adds one row per member, so the table has 40 rows.
	/// </summary>
	Forty,
}

public partial class TorchMobLevelTable : MonoBehaviour
{
	// Hell Whisperer
	void AddHellWhispererLevelData()
	{
		// Fills the shared list with this monster's 40 rows in level order and stores an array of
		// them under key 80. The list is a shared buffer, so it is emptied first; otherwise rows
		// left from an earlier fill would end up in this monster's array ahead of level 1.
		_mobLevelDataList.Clear();

		// The first row is named data; every later row is named after its level.
		var data = new MobLevelData();
		// The cast applies before the + 1, so this is the enum value plus one: One (0) gives level
		// 1.
		data.level = (sbyte)HellWhispererLevel.One + 1;
		// Attack rises in steps, not every level: 30, 45, 60, 70 and 80 for levels 1 to 5, then
		// 105 for 6 to 10, 300 for 11 to 15, 402 for 16 to 20, 640 for 21 to 25, 790 for 26 to 30,
		// 1600 for 31 to 35, 2800 for 36 to 39, and 3200 at 40.
		data.attack = 30;
		// HP also moves in tiers: 540 for levels 1 and 2, 720 for 3 to 5, then it stays flat
		// within each five-level band, ending at 27042 for level 40 alone.
		data.hp = 540;
		// Experience reward is the only stat that rises at every level. The gain per level shrinks
		// as levels climb: level 1 to 2 adds 56 (120 to 176), while level 39 to 40 adds 19 (1365
		// to 1384).
		data.gainExp = 120;
		// attackSpeedRate and attackDelayRate are 1 at every level of this table.
		data.attackSpeedRate = 1;
		// Move speed, crit chance and decision interval are the same at all 40 levels: 4.0, 0.01
		// and 2.
		data.moveSpeed = 4.0f;
		data.critProb = 0.01f;
		// Attack probability is 0.6 for levels 1 to 10 and 0.7 from level 11 on.
		data.attackProb = 0.6f;					// 공격 확률
		// Ranged attack probability is zero at every level of this table.
		data.rangeAttackProb = 0;					// 원거리 공격 확률
		// Special attack probability is 0.2 for levels 1 to 20 and 0.5 from level 21 on.
		data.specialAttackProb = 0.2f;
		data.attackDelayRate = 1;					// 공격 딜레이 비율
		data.decisionInterval = 2f;					// AI 판단 주기
		// Chance to hit, time earned and block probability are zero at every level of this table.
		data.chanceToHit = 0f;						// 명중률
		// Armour equals the level for levels 1 to 10. It then stays at 10 through level 30, is 15
		// for 31 to 35, and is 17 for 36 to 40.
		data.armor = 1;								// 방어력
		data.timeEarned = 0f;						// 획득 시간
		data.blockProb = 0f; 						// 블럭 확률

		// Rows must be added in ascending level order. The stored array's index is level minus
		// one: index 0 holds level 1 and index 39 holds level 40.
		_mobLevelDataList.Add(data);

		// LV 2
		var dataLv2 = new MobLevelData();
		// Level 2 raises only attack (30 to 45), experience and armour. HP stays at 540.
		dataLv2.level = (sbyte)HellWhispererLevel.Two + 1;
		dataLv2.attack = 45;
		dataLv2.hp = 540;
		dataLv2.gainExp = 176;
		dataLv2.attackSpeedRate = 1;
		dataLv2.moveSpeed = 4.0f;
		dataLv2.critProb = 0.01f;
		dataLv2.attackProb = 0.6f;					// 공격 확률
		dataLv2.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv2.specialAttackProb = 0.2f;
		dataLv2.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv2.decisionInterval = 2f;				// AI 판단 주기
		dataLv2.chanceToHit = 0f;					// 명중률
		dataLv2.armor = 2;							// 방어력
		dataLv2.timeEarned = 0f;					// 획득 시간
		dataLv2.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv2);

		// LV 3
		var dataLv3 = new MobLevelData();
		dataLv3.level = (sbyte)HellWhispererLevel.Three + 1;
		dataLv3.attack = 60;
		// Level 3 starts the 720-HP band that lasts to level 5.
		dataLv3.hp = 720;
		dataLv3.gainExp = 229;
		dataLv3.attackSpeedRate = 1;
		dataLv3.moveSpeed = 4.0f;
		dataLv3.critProb = 0.01f;
		dataLv3.attackProb = 0.6f;					// 공격 확률
		dataLv3.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv3.specialAttackProb = 0.2f;
		dataLv3.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv3.decisionInterval = 2f;				// AI 판단 주기
		dataLv3.chanceToHit = 0f;					// 명중률
		dataLv3.armor = 3;							// 방어력
		dataLv3.timeEarned = 0f;					// 획득 시간
		dataLv3.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv3);


		// LV 4
		var dataLv4 = new MobLevelData();
		dataLv4.level = (sbyte)HellWhispererLevel.Four + 1;
		dataLv4.attack = 70;
		dataLv4.hp = 720;
		dataLv4.gainExp = 281;
		dataLv4.attackSpeedRate = 1;
		dataLv4.moveSpeed = 4.0f;
		dataLv4.critProb = 0.01f;
		dataLv4.attackProb = 0.6f;					// 공격 확률
		dataLv4.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv4.specialAttackProb = 0.2f;
		dataLv4.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv4.decisionInterval = 2f;				// AI 판단 주기
		dataLv4.chanceToHit = 0f;					// 명중률
		dataLv4.armor = 4;							// 방어력
		dataLv4.timeEarned = 0f;					// 획득 시간
		dataLv4.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv4);

		// LV 5
		var dataLv5 = new MobLevelData();
		dataLv5.level = (sbyte)HellWhispererLevel.Five + 1;
		dataLv5.attack = 80;
		dataLv5.hp = 720;
		dataLv5.gainExp = 332;
		dataLv5.attackSpeedRate = 1;
		dataLv5.moveSpeed = 4.0f;
		dataLv5.critProb = 0.01f;
		dataLv5.attackProb = 0.6f;					// 공격 확률
		dataLv5.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv5.specialAttackProb = 0.2f;
		dataLv5.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv5.decisionInterval = 2f; 				// AI 판단 주기
		dataLv5.chanceToHit = 0f;					// 명중률
		dataLv5.armor = 5;							// 방어력
		dataLv5.timeEarned = 0f;					// 획득 시간
		dataLv5.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv5);

		// LV 6
		var dataLv6 = new MobLevelData();
		dataLv6.level = (sbyte)HellWhispererLevel.Six + 1;
		// Level 6 opens a band where attack and HP stay fixed at 105 and 1512 through level 10.
		// That is more than double the level 5 HP of 720.
		dataLv6.attack = 105;
		dataLv6.hp = 1512;
		dataLv6.gainExp = 380;
		dataLv6.attackSpeedRate = 1;
		dataLv6.moveSpeed = 4.0f;
		dataLv6.critProb = 0.01f;
		dataLv6.attackProb = 0.6f;					// 공격 확률
		dataLv6.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv6.specialAttackProb = 0.2f;
		dataLv6.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv6.decisionInterval = 2f;				// AI 판단 주기
		dataLv6.chanceToHit = 0f;					// 명중률
		dataLv6.armor = 6;							// 방어력
		dataLv6.timeEarned = 0f;					// 획득 시간
		dataLv6.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv6);

		// LV 7
		var dataLv7 = new MobLevelData();
		dataLv7.level = (sbyte)HellWhispererLevel.Seven + 1;
		dataLv7.attack = 105;
		dataLv7.hp = 1512;
		dataLv7.gainExp = 426;
		dataLv7.attackSpeedRate = 1;
		dataLv7.moveSpeed = 4.0f;
		dataLv7.critProb = 0.01f;
		dataLv7.attackProb = 0.6f;					// 공격 확률
		dataLv7.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv7.specialAttackProb = 0.2f;
		dataLv7.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv7.decisionInterval = 2f; 				// AI 판단 주기
		dataLv7.chanceToHit = 0f;					// 명중률
		dataLv7.armor = 7;							// 방어력
		dataLv7.timeEarned = 0f;					// 획득 시간
		dataLv7.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv7);

		// LV 8
		var dataLv8 = new MobLevelData();
		dataLv8.level = (sbyte)HellWhispererLevel.Eight + 1;
		dataLv8.attack = 105;
		dataLv8.hp = 1512;
		dataLv8.gainExp = 472;
		dataLv8.attackSpeedRate = 1;
		dataLv8.moveSpeed = 4.0f;
		dataLv8.critProb = 0.01f;
		dataLv8.attackProb = 0.6f;					// 공격 확률
		dataLv8.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv8.specialAttackProb = 0.2f;
		dataLv8.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv8.decisionInterval = 2f;				// AI 판단 주기
		dataLv8.chanceToHit = 0f;					// 명중률
		dataLv8.armor = 8;							// 방어력
		dataLv8.timeEarned = 0f;					// 획득 시간
		dataLv8.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv8);

		// LV 9
		var dataLv9 = new MobLevelData();
		dataLv9.level = (sbyte)HellWhispererLevel.Nine + 1;
		dataLv9.attack = 105;
		dataLv9.hp = 1512;
		dataLv9.gainExp = 515;
		dataLv9.attackSpeedRate = 1;
		dataLv9.moveSpeed = 4.0f;
		dataLv9.critProb = 0.01f;
		dataLv9.attackProb = 0.6f;					// 공격 확률
		dataLv9.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv9.specialAttackProb = 0.2f;
		dataLv9.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv9.decisionInterval = 2f;				// AI 판단 주기
		dataLv9.chanceToHit = 0f;					// 명중률
		dataLv9.armor = 9;							// 방어력
		dataLv9.timeEarned = 0f;					// 획득 시간
		dataLv9.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv9);

		// LV 10
		var dataLv10 = new MobLevelData();
		dataLv10.level = (sbyte)HellWhispererLevel.Ten + 1;
		dataLv10.attack = 105;
		dataLv10.hp = 1512;
		dataLv10.gainExp = 558;
		dataLv10.attackSpeedRate = 1;
		dataLv10.moveSpeed = 4.0f;
		dataLv10.critProb = 0.01f;
		dataLv10.attackProb = 0.6f;					// 공격 확률
		dataLv10.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv10.specialAttackProb = 0.2f;
		dataLv10.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv10.decisionInterval = 2f;				// AI 판단 주기
		dataLv10.chanceToHit = 0f;					// 명중률
		dataLv10.armor = 10;						// 방어력
		dataLv10.timeEarned = 0f;					// 획득 시간
		dataLv10.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv10);

		// LV 11
		var dataLv11 = new MobLevelData();
		dataLv11.level = (sbyte)HellWhispererLevel.Eleven + 1;
		// Level 11 jumps to 300 attack and 3812 HP, nearly three times the attack of level 10.
		// Attack probability rises at the same level.
		dataLv11.attack = 300;
		dataLv11.hp = 3812;
		dataLv11.gainExp = 598;
		dataLv11.attackSpeedRate = 1;
		dataLv11.moveSpeed = 4.0f;
		dataLv11.critProb = 0.01f;
		dataLv11.attackProb = 0.7f;					// 공격 확률
		dataLv11.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv11.specialAttackProb = 0.2f;
		dataLv11.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv11.decisionInterval = 2f;				// AI 판단 주기
		dataLv11.chanceToHit = 0f;					// 명중률
		// Armour stops rising here: it stays at 10 from level 10 through level 30 while attack and
		// HP keep climbing.
		dataLv11.armor = 10;						// 방어력
		dataLv11.timeEarned = 0f;					// 획득 시간
		dataLv11.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv11);

		// LV 12
		var dataLv12 = new MobLevelData();
		dataLv12.level = (sbyte)HellWhispererLevel.Twelve + 1;
		dataLv12.attack = 300;
		dataLv12.hp = 3812;
		dataLv12.gainExp = 637;
		dataLv12.attackSpeedRate = 1;
		dataLv12.moveSpeed = 4.0f;
		dataLv12.critProb = 0.01f;
		dataLv12.attackProb = 0.7f;					// 공격 확률
		dataLv12.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv12.specialAttackProb = 0.2f;
		dataLv12.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv12.decisionInterval = 2f;				// AI 판단 주기
		dataLv12.chanceToHit = 0f;					// 명중률
		dataLv12.armor = 10;						// 방어력
		dataLv12.timeEarned = 0f;					// 획득 시간
		dataLv12.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv12);

		// LV 13
		var dataLv13 = new MobLevelData();
		dataLv13.level = (sbyte)HellWhispererLevel.Thirteen + 1;
		dataLv13.attack = 300;
		dataLv13.hp = 3812;
		dataLv13.gainExp = 675;
		dataLv13.attackSpeedRate = 1;
		dataLv13.moveSpeed = 4.0f;
		dataLv13.critProb = 0.01f;
		dataLv13.attackProb = 0.7f;					// 공격 확률
		dataLv13.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv13.specialAttackProb = 0.2f;
		dataLv13.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv13.decisionInterval = 2f;				// AI 판단 주기
		dataLv13.chanceToHit = 0f;					// 명중률
		dataLv13.armor = 10;						// 방어력
		dataLv13.timeEarned = 0f;					// 획득 시간
		dataLv13.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv13);

		// LV 14
		var dataLv14 = new MobLevelData();
		dataLv14.level = (sbyte)HellWhispererLevel.Fourteen + 1;
		dataLv14.attack = 300;
		dataLv14.hp = 3812;
		dataLv14.gainExp = 713;
		dataLv14.attackSpeedRate = 1;
		dataLv14.moveSpeed = 4.0f;
		dataLv14.critProb = 0.01f;
		dataLv14.attackProb = 0.7f;					// 공격 확률
		dataLv14.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv14.specialAttackProb = 0.2f;
		dataLv14.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv14.decisionInterval = 2f;				// AI 판단 주기
		dataLv14.chanceToHit = 0f;					// 명중률
		dataLv14.armor = 10;						// 방어력
		dataLv14.timeEarned = 0f;					// 획득 시간
		dataLv14.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv14);

		// LV 15
		var dataLv15 = new MobLevelData();
		dataLv15.level = (sbyte)HellWhispererLevel.Fifteen + 1;
		dataLv15.attack = 300;
		dataLv15.hp = 3812;
		dataLv15.gainExp = 748;
		dataLv15.attackSpeedRate = 1;
		dataLv15.moveSpeed = 4.0f;
		dataLv15.critProb = 0.01f;
		dataLv15.attackProb = 0.7f;					// 공격 확률
		dataLv15.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv15.specialAttackProb = 0.2f;
		dataLv15.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv15.decisionInterval = 2f;				// AI 판단 주기
		dataLv15.chanceToHit = 0f;					// 명중률
		dataLv15.armor = 10;						// 방어력
		dataLv15.timeEarned = 0f;					// 획득 시간
		dataLv15.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv15);

		// LV 16
		var dataLv16 = new MobLevelData();
		dataLv16.level = (sbyte)HellWhispererLevel.Sixteen + 1;
		// Level 16 band: 402 attack and 4752 HP through level 20.
		dataLv16.attack = 402;
		dataLv16.hp = 4752;
		dataLv16.gainExp = 783;
		dataLv16.attackSpeedRate = 1;
		dataLv16.moveSpeed = 4.0f;
		dataLv16.critProb = 0.01f;
		dataLv16.attackProb = 0.7f;					// 공격 확률
		dataLv16.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv16.specialAttackProb = 0.2f;
		dataLv16.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv16.decisionInterval = 2f;				// AI 판단 주기
		dataLv16.chanceToHit = 0f;					// 명중률
		dataLv16.armor = 10;						// 방어력
		dataLv16.timeEarned = 0f;					// 획득 시간
		dataLv16.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv16);

		// LV 17
		var dataLv17 = new MobLevelData();
		dataLv17.level = (sbyte)HellWhispererLevel.Seventeen + 1;
		dataLv17.attack = 402;
		dataLv17.hp = 4752;
		dataLv17.gainExp = 816;
		dataLv17.attackSpeedRate = 1;
		dataLv17.moveSpeed = 4.0f;
		dataLv17.critProb = 0.01f;
		dataLv17.attackProb = 0.7f;					// 공격 확률
		dataLv17.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv17.specialAttackProb = 0.2f;
		dataLv17.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv17.decisionInterval = 2f;				// AI 판단 주기
		dataLv17.chanceToHit = 0f;					// 명중률
		dataLv17.armor = 10;						// 방어력
		dataLv17.timeEarned = 0f;					// 획득 시간
		dataLv17.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv17);

		// LV 18
		var dataLv18 = new MobLevelData();
		dataLv18.level = (sbyte)HellWhispererLevel.Eighteen + 1;
		dataLv18.attack = 402;
		dataLv18.hp = 4752;
		dataLv18.gainExp = 849;
		dataLv18.attackSpeedRate = 1;
		dataLv18.moveSpeed = 4.0f;
		dataLv18.critProb = 0.01f;
		dataLv18.attackProb = 0.7f;					// 공격 확률
		dataLv18.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv18.specialAttackProb = 0.2f;
		dataLv18.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv18.decisionInterval = 2f;				// AI 판단 주기
		dataLv18.chanceToHit = 0f;					// 명중률
		dataLv18.armor = 10;						// 방어력
		dataLv18.timeEarned = 0f;					// 획득 시간
		dataLv18.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv18);

		// LV 19
		var dataLv19 = new MobLevelData();
		dataLv19.level = (sbyte)HellWhispererLevel.Nineteen + 1;
		dataLv19.attack = 402;
		dataLv19.hp = 4752;
		dataLv19.gainExp = 880;
		dataLv19.attackSpeedRate = 1;
		dataLv19.moveSpeed = 4.0f;
		dataLv19.critProb = 0.01f;
		dataLv19.attackProb = 0.7f;					// 공격 확률
		dataLv19.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv19.specialAttackProb = 0.2f;
		dataLv19.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv19.decisionInterval = 2f;				// AI 판단 주기
		dataLv19.chanceToHit = 0f;					// 명중률
		dataLv19.armor = 10;						// 방어력
		dataLv19.timeEarned = 0f;					// 획득 시간
		dataLv19.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv19);

		// LV 20
		var dataLv20 = new MobLevelData();
		dataLv20.level = (sbyte)HellWhispererLevel.Twenty + 1;
		dataLv20.attack = 402;
		dataLv20.hp = 4752;
		dataLv20.gainExp = 911;
		dataLv20.attackSpeedRate = 1;
		dataLv20.moveSpeed = 4.0f;
		dataLv20.critProb = 0.01f;
		dataLv20.attackProb = 0.7f;					// 공격 확률
		dataLv20.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv20.specialAttackProb = 0.2f;
		dataLv20.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv20.decisionInterval = 2f;				// AI 판단 주기
		dataLv20.chanceToHit = 0f;					// 명중률
		dataLv20.armor = 10;						// 방어력
		dataLv20.timeEarned = 0f;					// 획득 시간
		dataLv20.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv20);

		// LV 21
		var dataLv21 = new MobLevelData();
		dataLv21.level = (sbyte)HellWhispererLevel.TwentyOne + 1;
		// Level 21 band: 640 attack and 7680 HP through level 25.
		dataLv21.attack = 640;
		dataLv21.hp = 7680;
		dataLv21.gainExp = 942;
		dataLv21.attackSpeedRate = 1;
		dataLv21.moveSpeed = 4.0f;
		dataLv21.critProb = 0.01f;
		dataLv21.attackProb = 0.7f;					// 공격 확률
		dataLv21.rangeAttackProb = 0;				// 원거리 공격 확률
		// Special attack probability rises from 0.2 to 0.5 from this level on.
		dataLv21.specialAttackProb = 0.5f;
		dataLv21.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv21.decisionInterval = 2f;				// AI 판단 주기
		dataLv21.chanceToHit = 0f;					// 명중률
		dataLv21.armor = 10;						// 방어력
		dataLv21.timeEarned = 0f;					// 획득 시간
		dataLv21.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv21);

		// LV 22
		var dataLv22 = new MobLevelData();
		dataLv22.level = (sbyte)HellWhispererLevel.TwentyTwo + 1;
		dataLv22.attack = 640;
		dataLv22.hp = 7680;
		dataLv22.gainExp = 971;
		dataLv22.attackSpeedRate = 1;
		dataLv22.moveSpeed = 4.0f;
		dataLv22.critProb = 0.01f;
		dataLv22.attackProb = 0.7f;					// 공격 확률
		dataLv22.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv22.specialAttackProb = 0.5f;
		dataLv22.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv22.decisionInterval = 2f;				// AI 판단 주기
		dataLv22.chanceToHit = 0f;					// 명중률
		dataLv22.armor = 10;						// 방어력
		dataLv22.timeEarned = 0f;					// 획득 시간
		dataLv22.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv22);

		// LV 23
		var dataLv23 = new MobLevelData();
		dataLv23.level = (sbyte)HellWhispererLevel.TwentyThree + 1;
		dataLv23.attack = 640;
		dataLv23.hp = 7680;
		dataLv23.gainExp = 999;
		dataLv23.attackSpeedRate = 1;
		dataLv23.moveSpeed = 4.0f;
		dataLv23.critProb = 0.01f;
		dataLv23.attackProb = 0.7f;					// 공격 확률
		dataLv23.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv23.specialAttackProb = 0.5f;
		dataLv23.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv23.decisionInterval = 2f;				// AI 판단 주기
		dataLv23.chanceToHit = 0f;					// 명중률
		dataLv23.armor = 10;						// 방어력
		dataLv23.timeEarned = 0f;					// 획득 시간
		dataLv23.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv23);

		// LV 24
		var dataLv24 = new MobLevelData();
		dataLv24.level = (sbyte)HellWhispererLevel.TwentyFour + 1;
		dataLv24.attack = 640;
		dataLv24.hp = 7680;
		dataLv24.gainExp = 1026;
		dataLv24.attackSpeedRate = 1;
		dataLv24.moveSpeed = 4.0f;
		dataLv24.critProb = 0.01f;
		dataLv24.attackProb = 0.7f;					// 공격 확률
		dataLv24.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv24.specialAttackProb = 0.5f;
		dataLv24.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv24.decisionInterval = 2f;				// AI 판단 주기
		dataLv24.chanceToHit = 0f;					// 명중률
		dataLv24.armor = 10;						// 방어력
		dataLv24.timeEarned = 0f;					// 획득 시간
		dataLv24.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv24);

		// LV 25
		var dataLv25 = new MobLevelData();
		dataLv25.level = (sbyte)HellWhispererLevel.TwentyFive + 1;
		dataLv25.attack = 640;
		dataLv25.hp = 7680;
		dataLv25.gainExp = 1053;
		dataLv25.attackSpeedRate = 1;
		dataLv25.moveSpeed = 4.0f;
		dataLv25.critProb = 0.01f;
		dataLv25.attackProb = 0.7f;					// 공격 확률
		dataLv25.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv25.specialAttackProb = 0.5f;
		dataLv25.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv25.decisionInterval = 2f;				// AI 판단 주기
		dataLv25.chanceToHit = 0f;					// 명중률
		dataLv25.armor = 10;						// 방어력
		dataLv25.timeEarned = 0f;					// 획득 시간
		dataLv25.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv25);

		// LV 26
		var dataLv26 = new MobLevelData();
		dataLv26.level = (sbyte)HellWhispererLevel.TwentySix + 1;
		// Level 26 band: 790 attack and 9480 HP through level 30.
		dataLv26.attack = 790;
		dataLv26.hp = 9480;
		dataLv26.gainExp = 1080;
		dataLv26.attackSpeedRate = 1;
		dataLv26.moveSpeed = 4.0f;
		dataLv26.critProb = 0.01f;
		dataLv26.attackProb = 0.7f;					// 공격 확률
		dataLv26.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv26.specialAttackProb = 0.5f;
		dataLv26.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv26.decisionInterval = 2f;				// AI 판단 주기
		dataLv26.chanceToHit = 0f;					// 명중률
		dataLv26.armor = 10;						// 방어력
		dataLv26.timeEarned = 0f;					// 획득 시간
		dataLv26.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv26);

		// LV 27
		var dataLv27 = new MobLevelData();
		dataLv27.level = (sbyte)HellWhispererLevel.TwentySeven + 1;
		dataLv27.attack = 790;
		dataLv27.hp = 9480;
		dataLv27.gainExp = 1105;
		dataLv27.attackSpeedRate = 1;
		dataLv27.moveSpeed = 4.0f;
		dataLv27.critProb = 0.01f;
		dataLv27.attackProb = 0.7f;					// 공격 확률
		dataLv27.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv27.specialAttackProb = 0.5f;
		dataLv27.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv27.decisionInterval = 2f;				// AI 판단 주기
		dataLv27.chanceToHit = 0f;					// 명중률
		dataLv27.armor = 10;						// 방어력
		dataLv27.timeEarned = 0f;					// 획득 시간
		dataLv27.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv27);

		// LV 28
		var dataLv28 = new MobLevelData();
		dataLv28.level = (sbyte)HellWhispererLevel.TwentyEight + 1;
		dataLv28.attack = 790;
		dataLv28.hp = 9480;
		dataLv28.gainExp = 1129;
		dataLv28.attackSpeedRate = 1;
		dataLv28.moveSpeed = 4.0f;
		dataLv28.critProb = 0.01f;
		dataLv28.attackProb = 0.7f;					// 공격 확률
		dataLv28.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv28.specialAttackProb = 0.5f;
		dataLv28.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv28.decisionInterval = 2f;				// AI 판단 주기
		dataLv28.chanceToHit = 0f;					// 명중률
		dataLv28.armor = 10;						// 방어력
		dataLv28.timeEarned = 0f;					// 획득 시간
		dataLv28.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv28);

		// LV 29
		var dataLv29 = new MobLevelData();
		dataLv29.level = (sbyte)HellWhispererLevel.TwentyNine + 1;
		dataLv29.attack = 790;
		dataLv29.hp = 9480;
		dataLv29.gainExp = 1154;
		dataLv29.attackSpeedRate = 1;
		dataLv29.moveSpeed = 4.0f;
		dataLv29.critProb = 0.01f;
		dataLv29.attackProb = 0.7f;					// 공격 확률
		dataLv29.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv29.specialAttackProb = 0.5f;
		dataLv29.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv29.decisionInterval = 2f;				// AI 판단 주기
		dataLv29.chanceToHit = 0f;					// 명중률
		dataLv29.armor = 10;						// 방어력
		dataLv29.timeEarned = 0f;					// 획득 시간
		dataLv29.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv29);

		// LV 30
		var dataLv30 = new MobLevelData();
		dataLv30.level = (sbyte)HellWhispererLevel.Thirty + 1;
		dataLv30.attack = 790;
		dataLv30.hp = 9480;
		dataLv30.gainExp = 1178;
		dataLv30.attackSpeedRate = 1;
		dataLv30.moveSpeed = 4.0f;
		dataLv30.critProb = 0.01f;
		dataLv30.attackProb = 0.7f;					// 공격 확률
		dataLv30.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv30.specialAttackProb = 0.5f;
		dataLv30.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv30.decisionInterval = 2f;				// AI 판단 주기
		dataLv30.chanceToHit = 0f;					// 명중률
		dataLv30.armor = 10;						// 방어력
		dataLv30.timeEarned = 0f;					// 획득 시간
		dataLv30.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv30);

		// LV 31
		var dataLv31 = new MobLevelData();
		dataLv31.level = (sbyte)HellWhispererLevel.ThirtyOne + 1;
		// Level 31 roughly doubles attack (790 to 1600) and more than doubles HP (9480 to 21280).
		// This is the largest single step in the table.
		dataLv31.attack = 1600;
		dataLv31.hp = 21280;
		dataLv31.gainExp = 1200;
		dataLv31.attackSpeedRate = 1;
		dataLv31.moveSpeed = 4.0f;
		dataLv31.critProb = 0.01f;
		dataLv31.attackProb = 0.7f;					// 공격 확률
		dataLv31.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv31.specialAttackProb = 0.5f;
		dataLv31.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv31.decisionInterval = 2f;				// AI 판단 주기
		dataLv31.chanceToHit = 0f;					// 명중률
		// Armour rises from 10 to 15 at level 31, the first armour change since level 10.
		dataLv31.armor = 15;						// 방어력
		dataLv31.timeEarned = 0f;					// 획득 시간
		dataLv31.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv31);

		// LV 32
		var dataLv32 = new MobLevelData();
		dataLv32.level = (sbyte)HellWhispererLevel.ThirtyTwo + 1;
		dataLv32.attack = 1600;
		dataLv32.hp = 21280;
		dataLv32.gainExp = 1223;
		dataLv32.attackSpeedRate = 1;
		dataLv32.moveSpeed = 4.0f;
		dataLv32.critProb = 0.01f;
		dataLv32.attackProb = 0.7f;					// 공격 확률
		dataLv32.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv32.specialAttackProb = 0.5f;
		dataLv32.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv32.decisionInterval = 2f;				// AI 판단 주기
		dataLv32.chanceToHit = 0f;					// 명중률
		dataLv32.armor = 15;						// 방어력
		dataLv32.timeEarned = 0f;					// 획득 시간
		dataLv32.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv32);

		// LV 33
		var dataLv33 = new MobLevelData();
		dataLv33.level = (sbyte)HellWhispererLevel.ThirtyThree + 1;
		dataLv33.attack = 1600;
		dataLv33.hp = 21280;
		dataLv33.gainExp = 1245;
		dataLv33.attackSpeedRate = 1;
		dataLv33.moveSpeed = 4.0f;
		dataLv33.critProb = 0.01f;
		dataLv33.attackProb = 0.7f;					// 공격 확률
		dataLv33.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv33.specialAttackProb = 0.5f;
		dataLv33.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv33.decisionInterval = 2f;				// AI 판단 주기
		dataLv33.chanceToHit = 0f;					// 명중률
		dataLv33.armor = 15;						// 방어력
		dataLv33.timeEarned = 0f;					// 획득 시간
		dataLv33.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv33);

		// LV 34
		var dataLv34 = new MobLevelData();
		dataLv34.level = (sbyte)HellWhispererLevel.ThirtyFour + 1;
		dataLv34.attack = 1600;
		dataLv34.hp = 21280;
		dataLv34.gainExp = 1266;
		dataLv34.attackSpeedRate = 1;
		dataLv34.moveSpeed = 4.0f;
		dataLv34.critProb = 0.01f;
		dataLv34.attackProb = 0.7f;					// 공격 확률
		dataLv34.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv34.specialAttackProb = 0.5f;
		dataLv34.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv34.decisionInterval = 2f;				// AI 판단 주기
		dataLv34.chanceToHit = 0f;					// 명중률
		dataLv34.armor = 15;						// 방어력
		dataLv34.timeEarned = 0f;					// 획득 시간
		dataLv34.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv34);

		// LV 35
		var dataLv35 = new MobLevelData();
		dataLv35.level = (sbyte)HellWhispererLevel.ThirtyFive + 1;
		dataLv35.attack = 1600;
		dataLv35.hp = 21280;
		dataLv35.gainExp = 1286;
		dataLv35.attackSpeedRate = 1;
		dataLv35.moveSpeed = 4.0f;
		dataLv35.critProb = 0.01f;
		dataLv35.attackProb = 0.7f;					// 공격 확률
		dataLv35.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv35.specialAttackProb = 0.5f;
		dataLv35.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv35.decisionInterval = 2f;				// AI 판단 주기
		dataLv35.chanceToHit = 0f;					// 명중률
		dataLv35.armor = 15;						// 방어력
		dataLv35.timeEarned = 0f;					// 획득 시간
		dataLv35.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv35);

		// LV 36
		var dataLv36 = new MobLevelData();
		dataLv36.level = (sbyte)HellWhispererLevel.ThirtySix + 1;
		// Levels 36 to 39 form a four-level band at 2800 attack and 25080 HP. Level 40 sits on its
		// own.
		dataLv36.attack = 2800;
		dataLv36.hp = 25080;
		dataLv36.gainExp = 1307;
		dataLv36.attackSpeedRate = 1;
		dataLv36.moveSpeed = 4.0f;
		dataLv36.critProb = 0.01f;
		dataLv36.attackProb = 0.7f;					// 공격 확률
		dataLv36.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv36.specialAttackProb = 0.5f;
		dataLv36.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv36.decisionInterval = 2f;				// AI 판단 주기
		dataLv36.chanceToHit = 0f;					// 명중률
		// Armour rises to 17 at level 36 and holds there to level 40.
		dataLv36.armor = 17;						// 방어력
		dataLv36.timeEarned = 0f;					// 획득 시간
		dataLv36.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv36);

		// LV 37
		var dataLv37 = new MobLevelData();
		dataLv37.level = (sbyte)HellWhispererLevel.ThirtySeven + 1;
		dataLv37.attack = 2800;
		dataLv37.hp = 25080;
		dataLv37.gainExp = 1327;
		dataLv37.attackSpeedRate = 1;
		dataLv37.moveSpeed = 4.0f;
		dataLv37.critProb = 0.01f;
		dataLv37.attackProb = 0.7f;					// 공격 확률
		dataLv37.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv37.specialAttackProb = 0.5f;
		dataLv37.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv37.decisionInterval = 2f;				// AI 판단 주기
		dataLv37.chanceToHit = 0f;					// 명중률
		dataLv37.armor = 17;						// 방어력
		dataLv37.timeEarned = 0f;					// 획득 시간
		dataLv37.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv37);

		// LV 38
		var dataLv38 = new MobLevelData();
		dataLv38.level = (sbyte)HellWhispererLevel.ThirtyEight + 1;
		dataLv38.attack = 2800;
		dataLv38.hp = 25080;
		dataLv38.gainExp = 1347;
		dataLv38.attackSpeedRate = 1;
		dataLv38.moveSpeed = 4.0f;
		dataLv38.critProb = 0.01f;
		dataLv38.attackProb = 0.7f;					// 공격 확률
		dataLv38.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv38.specialAttackProb = 0.5f;
		dataLv38.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv38.decisionInterval = 2f;				// AI 판단 주기
		dataLv38.chanceToHit = 0f;					// 명중률
		dataLv38.armor = 17;						// 방어력
		dataLv38.timeEarned = 0f;					// 획득 시간
		dataLv38.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv38);

		// LV 39
		var dataLv39 = new MobLevelData();
		dataLv39.level = (sbyte)HellWhispererLevel.ThirtyNine + 1;
		dataLv39.attack = 2800;
		dataLv39.hp = 25080;
		dataLv39.gainExp = 1365;
		dataLv39.attackSpeedRate = 1;
		dataLv39.moveSpeed = 4.0f;
		dataLv39.critProb = 0.01f;
		dataLv39.attackProb = 0.7f;					// 공격 확률
		dataLv39.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv39.specialAttackProb = 0.5f;
		dataLv39.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv39.decisionInterval = 2f;				// AI 판단 주기
		dataLv39.chanceToHit = 0f;					// 명중률
		dataLv39.armor = 17;						// 방어력
		dataLv39.timeEarned = 0f;					// 획득 시간
		dataLv39.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv39);

		// LV 40
		var dataLv40 = new MobLevelData();
		dataLv40.level = (sbyte)HellWhispererLevel.Forty + 1;
		// Level 40 is the only level with its own attack and HP values (3200 and 27042). Its
		// armour matches levels 36 to 39.
		dataLv40.attack = 3200;
		dataLv40.hp = 27042;
		dataLv40.gainExp = 1384;
		dataLv40.attackSpeedRate = 1;
		dataLv40.moveSpeed = 4.0f;
		dataLv40.critProb = 0.01f;
		dataLv40.attackProb = 0.7f;					// 공격 확률
		dataLv40.rangeAttackProb = 0;				// 원거리 공격 확률
		dataLv40.specialAttackProb = 0.5f;
		dataLv40.attackDelayRate = 1;				// 공격 딜레이 비율
		dataLv40.decisionInterval = 2f;				// AI 판단 주기
		dataLv40.chanceToHit = 0f;					// 명중률
		dataLv40.armor = 17;						// 방어력
		dataLv40.timeEarned = 0f;					// 획득 시간
		dataLv40.blockProb = 0f; 					// 블럭 확률

		_mobLevelDataList.Add(dataLv40);

		// ToArray copies the list into a new array. Because of that, the next Clear on the shared
		// list does not empty what is stored here. Key 80 is this monster's entry, and it holds
		// exactly the 40 rows added above.
		_table.Add(80, _mobLevelDataList.ToArray());
	}
}
