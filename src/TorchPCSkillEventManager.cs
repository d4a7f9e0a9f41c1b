/*
 * Attaches animation events to a race's skill clips from the skill table, at most once per race.
 * For melee skills, each combo clip gets weapon trail start and end events for each hit detect. It
 * also gets a sound event for each sound that has a clip and a blur start event for each radial
 * blur entry. Projectile skills get only sound events. Each event carries an int that the receiver
 * uses to find the matching entry, and each is sent with DontRequireReceiver.
 */
using UnityEngine;

public class TorchPCSkillEventManager
{
  /// <summary>
  /// One flag per race id value, indexed by the enum cast, so race ids must be below the array
  /// length.
  /// </summary>
  static bool[]     _inited = new bool[907];
      public static void Init(TorchRaceContext.eRaceID objectType)
  {
    // This guard matters because AddEvent adds to the shared clip asset, and a second pass would
    // add duplicate events that fire twice.
    if (_inited[(int)objectType]) return;
    _inited[(int)objectType] = true;

    TorchPCSkillTable.Skill[] skillList = TorchPCSkillTable.Instance.GetSkillList(objectType);

    foreach (TorchPCSkillTable.Skill skill in skillList)
    {
      if(TorchPCSkillTable.SkillCategory.e_Melee == skill._skillCategory)
      {
        TorchPCSkillTable.ComboData[] combos = skill._meleeContext._combos;
        foreach (TorchPCSkillTable.ComboData combo in combos)
        {
          foreach (TorchPCSkillTable.HitDetectContext context in combo._hitDetects)
          {
            // -1, the table's default, means no trail, so only times that have been set produce
            // events.
            if (context._weaponTrailStartTime != -1f)
            {
              AnimationEvent startWeaponTrail = new AnimationEvent();
              startWeaponTrail.functionName = "OnStartWeaponTrail";
              startWeaponTrail.time = context._weaponTrailStartTime;
              // The weapon side (left, right or both) is passed as the event's int parameter.
              startWeaponTrail.intParameter = (int)context._currUsedWeapon;
              startWeaponTrail.messageOptions = SendMessageOptions.DontRequireReceiver;
              combo._anim.AddEvent(startWeaponTrail);
            }

            if (context._weaponTrailEndTime != -1f)
            {
              AnimationEvent endWeaponTrail = new AnimationEvent();
              endWeaponTrail.functionName = "OnEndWeaponTrail";
              endWeaponTrail.time = context._weaponTrailEndTime;
              endWeaponTrail.intParameter = (int)context._currUsedWeapon;
              endWeaponTrail.messageOptions = SendMessageOptions.DontRequireReceiver;
              combo._anim.AddEvent(endWeaponTrail);
            }
          }
          TorchCharacterController.SoundData[] sounds = combo._sounds;
          for (int i = 0; i < sounds.Length; ++i )
          {
            if (sounds[i].clipToPlay != null)
            {
              AnimationEvent playSoundEvent = new AnimationEvent();
              playSoundEvent.functionName = "OnPlaySkillSound";
              playSoundEvent.time = sounds[i].playTime;
              // The sound's index in combo._sounds is passed so the receiver can look it up;
              // entries without a clip are skipped but keep their index.
              playSoundEvent.intParameter = i;
              playSoundEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
              combo._anim.AddEvent(playSoundEvent);
            }
          }
          // A blur event is added for every entry, with no filter, and passes the entry's index.
          TorchCharacterController.RadialBlurEvent[] radialBlurEvents = combo._radialBlurEvents;
          for (int i = 0; i < radialBlurEvents.Length; ++i)
          {
            AnimationEvent startRadialBlurEvent = new AnimationEvent();
            startRadialBlurEvent.functionName = "OnStartBlurEvent";
            startRadialBlurEvent.time = radialBlurEvents[i].startTime;
            startRadialBlurEvent.intParameter = i;
            startRadialBlurEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
            combo._anim.AddEvent(startRadialBlurEvent);
          }
        }
    }
      else if (TorchPCSkillTable.SkillCategory.e_Projectile == skill._skillCategory)
      {
          // Projectile skills add only sound events, to the projectile clip.
          TorchCharacterController.SoundData[] sounds = skill._projContext._sounds;
          for (int i = 0; i < sounds.Length; ++i)
          {
              if (sounds[i].clipToPlay != null)
              {
                  AnimationEvent playSoundEvent = new AnimationEvent();
                  playSoundEvent.functionName = "OnPlaySkillSound";
                  playSoundEvent.time = sounds[i].playTime;
                  playSoundEvent.intParameter = i;
                  playSoundEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
                  skill._projContext._anim.AddEvent(playSoundEvent);
              }
          }
      }
    }
  }
}
