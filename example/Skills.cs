// TorchPCSkillTable's inspector data (_pcSkills), which the start scene holds: one PCSkill per race a
// player can create (the Assassin), its skills in TorchSkillLevelTable's index order. Only what the
// code reads is set: the category, the melee combos (a clip and a hit each) or the projectile
// context, the resist priorities and the arrays the code walks; the basic attack (0) is learned and
// equipped. Levels, cooldowns, mana and damage rates come from TorchSkillLevelTable.
using UnityEngine;

namespace Example
{
	static class Skills
	{
		// index -> name (as TorchSkillLevelTable has it) and melee combo count (its MaxCombo); no combos:
		// a projectile skill (the shuriken)
		static readonly string[] Names = { "as_ass_normal", "as_ass_dash", "as_ass_escape", "as_ass_fast5", "as_ass_shuriken", "as_ass_blitz5" };
		static readonly int[] Combos = { 4, 1, 1, 5, 0, 5 };

		public static TorchPCSkillTable.PCSkill[] PCSkills()
		{
			TorchPCSkillTable.PCSkill assassin = new TorchPCSkillTable.PCSkill();
			assassin._raceID = TorchRaceContext.eRaceID.e_Assassin;
			assassin._skillList = new TorchPCSkillTable.Skill[Names.Length];
			for (int i = 0; i < Names.Length; i++)
			{
				TorchPCSkillTable.Skill skill = new TorchPCSkillTable.Skill();
				skill._skillCategory = Combos[i] > 0 ? TorchPCSkillTable.SkillCategory.e_Melee : TorchPCSkillTable.SkillCategory.e_Projectile;
				skill._meleeContext = new TorchPCSkillTable.Skill_Melee();
				skill._meleeContext._combos = new TorchPCSkillTable.ComboData[Combos[i]];
				for (int c = 0; c < Combos[i]; c++)
				{
					TorchPCSkillTable.ComboData combo = new TorchPCSkillTable.ComboData();
					combo._anim = Clip(Names[i] + "_" + (c + 1));
					TorchPCSkillTable.HitDetectContext hit = new TorchPCSkillTable.HitDetectContext();
					hit._damage = 100;
					hit._applyAttr = Attr();
					combo._hitDetects = new TorchPCSkillTable.HitDetectContext[] { hit };
					combo._resistPriority = TorchCharacterController.ResistPriority.zero;
					combo._illusionContexts = new TorchPCSkillTable.Skill_Illusion[0];
					combo._sounds = new TorchCharacterController.SoundData[0];
					combo._radialBlurEvents = new TorchCharacterController.RadialBlurEvent[0];
					skill._meleeContext._combos[c] = combo;
				}
				skill._projContext = new TorchPCSkillTable.Skill_Projectile();
				skill._projContext._resistPriority = TorchCharacterController.ResistPriority.zero;
				skill._projContext._sounds = new TorchCharacterController.SoundData[0];
				skill._projContext._applyAttr = Attr();
				if (Combos[i] == 0)
				{
					skill._projContext._anim = Clip(Names[i]);
					skill._projContext._damage = 100;
				}
				skill._hitSounds = new TorchCharacterController.SoundData[0];
				skill._learned = i == 0;
				skill._equiped = i == 0;
				assassin._skillList[i] = skill;
			}
			return new TorchPCSkillTable.PCSkill[] { assassin };
		}

		static AnimationClip Clip(string name)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			return clip;
		}

		static TorchCharacterController.HitStatusAttr Attr()
		{
			TorchCharacterController.HitStatusAttr attr = new TorchCharacterController.HitStatusAttr();
			attr._elementalContext = new TorchCharacterController.ElementalContext();
			return attr;
		}
	}
}
