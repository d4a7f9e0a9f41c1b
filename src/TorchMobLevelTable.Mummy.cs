/*
 * Builds a fixed table of forty per-level stat rows, levels 1 through 40, and stores it under the
 * key 120 in the shared _table. AddMummyLevelData uses the shared _mobLevelDataList as a scratch
 * buffer. It clears the list, appends one new MobLevelData per level in ascending order, then
 * copies the list into an array that becomes the stored value. Because the buffer is shared, the
 * clear must come first and the copy must come last.
 */
using UnityEngine;
using System.Linq;

public partial class TorchMobLevelTable : MonoBehaviour {

	/// <summary>
	/// Every row sets all sixteen fields explicitly. Seven fields hold the same value in all forty
	/// rows: attackSpeedRate 1.1, moveSpeed 1.2, critProb 0.01 and attackDelayRate 1, with
	/// rangeAttackProb, chanceToHit and timeEarned at 0. The other fields change in bands, mostly
	/// five levels wide. Changing one band therefore usually means editing every row inside it.
	/// </summary>
	private void AddMummyLevelData(){
		// Clearing first drops any rows an earlier fill of this shared list left behind. Without
		// it, those rows would be copied into the stored array ahead of level 1, and the array
		// would no longer run in level order.
		_mobLevelDataList.Clear ();

		{ MobLevelData m = new MobLevelData();
			// Each row sits in its own brace block so the local name m can be declared again for
			// the next row. Rows are appended in ascending level order, so index i of the stored
			// array holds level i + 1: index 0 holds level 1 and index 39 holds level 40. Keep
			// that order when adding or removing rows.
			m.level = 1; m.attack = 36; m.hp = 500; m.gainExp = 120; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.4f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 2f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.02f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// gainExp grows at every level while its step shrinks. From 120 to 176 is +56, and 176
			// to 229 is +53. By the last row, 1365 to 1384 is only +19.
			m.level = 2; m.attack = 48; m.hp = 600; m.gainExp = 176; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.45f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 2f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.02f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// Levels 1 to 3 raise hp by a flat 100 each (500, 600, 700). Attack rises by a flat 12
			// from level 1 through level 5 (36, 48, 60, 72, 84).
			m.level = 3; m.attack = 60; m.hp = 700; m.gainExp = 229; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.5f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 2f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.02f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// hp jumps to 972 here and stays at 972 for level 5, so these two rows share one
			// value. attackProb also stays at 0.5 for this level and the previous one.
			m.level = 4; m.attack = 72; m.hp = 972; m.gainExp = 281; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.5f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 2f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.02f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// decisionInterval drops from 2 to 1.5 at level 5 and remains 1.5 through level 10.
			// attackProb reaches 0.6 here and holds for levels 5 to 7.
			m.level = 5; m.attack = 84; m.hp = 972; m.gainExp = 332; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.6f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 1.5f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.02f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// Level 6 opens the second band. hp more than doubles from 972 to 2001, blockProb
			// moves from 0.02 to 0.04, and attack jumps by 24 instead of 12. Through level 10, hp
			// climbs by exactly 100 per level (2001, 2101, 2201, 2301, 2401).
			m.level = 6; m.attack = 108; m.hp = 2001; m.gainExp = 380; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.6f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 1.5f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.04f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 7; m.attack = 130; m.hp = 2101; m.gainExp = 426; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.6f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 1.5f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.04f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// attackProb rises to 0.8 at level 8 and stays there through level 25.
			m.level = 8; m.attack = 150; m.hp = 2201; m.gainExp = 472; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 1.5f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.04f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 9; m.attack = 170; m.hp = 2301; m.gainExp = 515; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 1.5f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.04f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// Level 10 ends the run of +100 hp steps at 2401. The next row jumps to 4471 and
			// starts a new band.
			m.level = 10; m.attack = 190; m.hp = 2401; m.gainExp = 558; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.08f; m.attackDelayRate = 1f; m.decisionInterval = 1.5f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.04f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// From level 11 onward, hp is flat within each five-level band: 4471 for 11 to 15,
			// 7100 for 16 to 20, 10368 for 21 to 25, 12798 for 26 to 30, 17228 for 31 to 35 and
			// 19658 for 36 to 40. This row also sets decisionInterval to 1.1, which holds to the
			// last row. It raises specialAttackProb from 0.08 to 0.1 and blockProb to 0.06.
			m.level = 11; m.attack = 250; m.hp = 4471; m.gainExp = 598; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.06f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 12; m.attack = 280; m.hp = 4471; m.gainExp = 637; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.06f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 13; m.attack = 330; m.hp = 4471; m.gainExp = 675; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.06f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 14; m.attack = 360; m.hp = 4471; m.gainExp = 713; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.06f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 15; m.attack = 380; m.hp = 4471; m.gainExp = 748; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.06f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// blockProb steps up by 0.02 at the start of each band, here to 0.08. It reaches 0.1
			// at level 21 and stays there for every later row.
			m.level = 16; m.attack = 420; m.hp = 7100; m.gainExp = 783; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.08f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 17; m.attack = 450; m.hp = 7100; m.gainExp = 816; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.08f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 18; m.attack = 500; m.hp = 7100; m.gainExp = 849; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.08f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 19; m.attack = 576; m.hp = 7100; m.gainExp = 880; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.08f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 20; m.attack = 624; m.hp = 7100; m.gainExp = 911; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.1f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.08f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// specialAttackProb rises to 0.15 here and holds through level 30. Within this band
			// attack steps by 50 from 670 to 720, then by 48 each level (768, 816, 864).
			m.level = 21; m.attack = 670; m.hp = 10368; m.gainExp = 942; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 22; m.attack = 720; m.hp = 10368; m.gainExp = 971; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 23; m.attack = 768; m.hp = 10368; m.gainExp = 999; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);}
		{ MobLevelData m = new MobLevelData();
			m.level = 24; m.attack = 816; m.hp = 10368; m.gainExp = 1026; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 25; m.attack = 864; m.hp = 10368; m.gainExp = 1053; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.8f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// attackProb goes to 0.9 at level 26 and holds through level 30. Attack jumps from 864
			// to 936 and then rises unevenly: 960, 1008, 1100, 1150.
			m.level = 26; m.attack = 936; m.hp = 12798; m.gainExp = 1080; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.9f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 27; m.attack = 960; m.hp = 12798; m.gainExp = 1105; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.9f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 28; m.attack = 1008; m.hp = 12798; m.gainExp = 1129; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.9f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 29; m.attack = 1100; m.hp = 12798; m.gainExp = 1154; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.9f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 30; m.attack = 1150; m.hp = 12798; m.gainExp = 1178; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 0.9f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.15f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 0f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// Level 31 is where armor first becomes non-zero, and it stays at 15 for all ten
			// remaining rows. The same row sets attackProb to 1 and specialAttackProb to 0.2.
			// Attack jumps from 1150 to 1660 and stays at 1660 through level 35, so within this
			// band only level and gainExp differ between rows.
			m.level = 31; m.attack = 1660; m.hp = 17228; m.gainExp = 1200; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 32; m.attack = 1660; m.hp = 17228; m.gainExp = 1223; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 33; m.attack = 1660; m.hp = 17228; m.gainExp = 1245; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 34; m.attack = 1660; m.hp = 17228; m.gainExp = 1266; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 35; m.attack = 1660; m.hp = 17228; m.gainExp = 1286; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// Attack and hp step up together here, to 1980 and 19658, and both stay flat to level
			// 40. As in the previous band, only level and gainExp change from row to row.
			m.level = 36; m.attack = 1980; m.hp = 19658; m.gainExp = 1307; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 37; m.attack = 1980; m.hp = 19658; m.gainExp = 1327; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 38; m.attack = 1980; m.hp = 19658; m.gainExp = 1347; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			m.level = 39; m.attack = 1980; m.hp = 19658; m.gainExp = 1365; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}
		{ MobLevelData m = new MobLevelData();
			// Level 40 is the highest row. The array holds nothing for any level above 40, so
			// extending the table means appending rows after this block, in level order.
			m.level = 40; m.attack = 1980; m.hp = 19658; m.gainExp = 1384; m.attackSpeedRate = 1.1f; m.moveSpeed = 1.2f; m.critProb = 0.01f; m.attackProb = 1f; m.rangeAttackProb = 0f; m.specialAttackProb = 0.2f; m.attackDelayRate = 1f; m.decisionInterval = 1.1f; m.chanceToHit = 0f; m.armor = 15f; m.timeEarned = 0f; m.blockProb = 0.1f;
			_mobLevelDataList.Add(m);
		}

		// ToArray produces a new array, so clearing the shared list on a later fill leaves the
		// stored rows untouched. The rows are stored under the fixed key 120, and this method
		// writes nothing else into _table.
		_table.Add(120, _mobLevelDataList.ToArray ());
	}

}
