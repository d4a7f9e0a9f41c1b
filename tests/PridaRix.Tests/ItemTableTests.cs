/*
 * Checks the item, enchant, composition and skill-level tables through the character data that
 * JDGameData keeps in static state. The equip and skill tests start from NewAssassin, which resets
 * all game data, so they don't rely on what other tests left; the enchant test reads only tables.
 * Stats such as WeaponMinAttack, TotalArmor and CritPer are read back after each change to show
 * the tables fed them.
 */
using obritia.Game;
using PridaRix;
using Xunit;

public class ItemTableTests
{
	/// <summary>
	/// Resets the game data, then creates and selects an Assassin in slot 1; the asserts fail the
	/// test at once if either step is refused.
	/// </summary>
	static void NewAssassin()
	{
		JDGameData.ResetGameData();
		Assert.True(JDGameData.CreateChar(1, TorchItemDef.CharClass.Assassin, "tester"));
		Assert.True(JDGameData.SelectChar(1));
	}

	[Fact]
	public void NewAssassinWearsTheDefaultSetAndEquipsAnotherWeapon()
	{
		NewAssassin();
		JDSaveData_v1.PerItemInfo oldWeapon = JDGameData.GetSelCharEquipedItem(TorchItemDef.ItemCategory.Weapon);
		Assert.Equal("DualSword01_a", JDItemTable.GetItemData((TorchItemDef.ItemType)oldWeapon.itemType).name);
		Assert.Equal(8f, JDGameData.WeaponMinAttack);
		// character armor 1 plus hair 2, body 4, gloves 2, boots 2
		Assert.Equal(11f, JDGameData.TotalArmor);

		TorchItemDef.ItemData magic = JDItemTable.GetItemData((TorchItemDef.ItemType)100001);
		JDSaveData_v1.PerItemInfo magicInfo = new JDSaveData_v1.PerItemInfo();
		magicInfo.itemType = (uint)magic.id;
		magicInfo.stackCount = 1;
		magicInfo.minVal = 15;
		magicInfo.maxVal = 19;
		// The item goes straight into the character's list before Equip; the 15 asserted
		// afterwards matches the minVal set here.
		JDGameData.GetSelectedCharData().items.Add(magicInfo);

		Assert.True(JDGameData.Equip(magic, magicInfo));
		Assert.False(oldWeapon.equiped);
		Assert.Same(magicInfo, JDGameData.GetSelCharEquipedItem(TorchItemDef.ItemCategory.Weapon));
		Assert.Equal(15f, JDGameData.WeaponMinAttack);
		Assert.Equal(1.05f, JDGameData.AttackSpeedRate);
	}

	[Fact]
	public void EnchantFallsBackToTheGradeTableAndStonesCompose()
	{
		// normal and rare weapons are not enchant keys: they use the G (4 levels) and SS (7) lists
		TorchItemDef.ItemData weapon = JDItemTable.GetItemData((TorchItemDef.ItemType)100000);
		Assert.Equal(4u, TorchItemEnchantTable.GetMaxEnchantLevel(weapon.id));
		Assert.Equal(7u, TorchItemEnchantTable.GetMaxEnchantLevel((TorchItemDef.ItemType)100002));
		TorchItemDef.ItemEnchantData enchant = TorchItemEnchantTable.GetEnchantData(weapon.id, 2);
		Assert.Equal(200u + 60u, enchant.CalcGold(weapon.level));

		// The weapon's stone must compose into MiddleStone, an item the table holds, while
		// HighStone composes into nothing.
		TorchItemDef.ItemData stone = JDItemTable.GetItemData(weapon.GetStoneType());
		Assert.True(stone.IsCompositable());
		TorchItemDef.ItemCompositionData composition = TorchItemCompositionTable.GetCompositionData(stone.id);
		Assert.Equal(TorchItemDef.ItemType.MiddleStone, composition._dstItemType);
		Assert.NotNull(JDItemTable.GetItemData(composition._dstItemType));
		Assert.False(JDItemTable.GetItemData(TorchItemDef.ItemType.HighStone).IsCompositable());
	}

	[Fact]
	public void LearnedSkillsFindTheirLevelRows()
	{
		NewAssassin();
		JDSaveData_v1.PerSkillInfo normal = JDGameData.GetSelCharSkill(0);
		SkillLevelData row = TorchSkillLevelTable.GetSkillLevelData(TorchRaceContext.eRaceID.e_Assassin, normal.skillIndex, normal.skillLevel);
		Assert.Equal(1, row.SkillGroup);

		// levels are learned one at a time; a passive level row changes the stats
		Assert.False(JDGameData.LearnSkill(0, 3));
		float critPer = JDGameData.CritPer;
		Assert.True(JDGameData.LearnSkill(1003, 1));
		// Compared to three decimal places, as the passive adds 1 to a float.
		Assert.Equal(critPer + 1f, JDGameData.CritPer, 3);

		// the rage duration is the longest a learned passive gives, and a new character's own
		Assert.True(JDGameData.LearnSkill(1001, 1));
		Assert.True(JDGameData.LearnSkill(1002, 1));
		Assert.Equal(0.5f, JDGameData.AddRageDuration);
		// Another reset drops both passives learned above, leaving only the new character's own
		// value of 0.
		NewAssassin();
		Assert.Equal(0f, JDGameData.AddRageDuration);
	}
}
