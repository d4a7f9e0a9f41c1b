/*
 * Plain data records for skill level rows. A shared base holds the index, name, level, level cap,
 * costs and description. One subclass adds active skill values such as cooldown, mana, damage and
 * combo count, and another adds passive stat bonuses.
 */
using UnityEngine;

public class SkillLevelDataBase
{
  public int SkillIndex;
  public string SkillName;
  public int SkillLevel;
  public int PCLevelCap;
  public int Gold;
  public int Gem;
  public string Description;
}

/// <summary>
/// This is the type referred to by Skill._levelData in the skill table.
/// </summary>
public class SkillLevelData : SkillLevelDataBase
{
  public int SkillGroup;
  public int HitResistPriorityIncVal;
  public int PushResistPriorityIncVal;
  public float Cooltime;
  public int ManaCost;
  public int DamageRate100;       // 100=1.0
  public float SpeedRate;
  public int MaxCombo;
  public bool AutoLearn;
}

public class PassiveSkillLevelData : SkillLevelDataBase
{
    public int DecRageReqCount;
    public float AddRageDuration;
    public int CritDmg1000;
    public int CritPer1000;
    public int AddHp;
    public int AddMp;
    public int DodgePer1000;
    public int MpRegenPer1000;
    public int AttackPer1000;
    public int ResistPer1000;
    public int PotionPer1000;
    public int AddGoldPer1000;
    public int ArmorPer1000;
}
