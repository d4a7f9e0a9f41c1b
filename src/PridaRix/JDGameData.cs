/*
 * Keeps all of the player's persistent state in static fields: settings in CustomPlayerPrefs, and
 * the encrypted save file data.jd, which is deserialized into _saveData. LoadGameData reads,
 * decrypts, deserializes and hashes the file, and compares the hash with the one stored under
 * "checksum". If any step fails, it restores data.jd.bak. saveGameData does the reverse, writing
 * through a .tmp file and turning the old file into .bak. SelectChar sets _selCharData and
 * rebuilds the derived combat stats, which many per-character members then use without a null
 * check. Changes set _dirty, and Flush writes the file only when it is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using obritia.Game;
using obritia.Shop;
using ProtoBuf.Meta;
using UnityEngine;

namespace PridaRix
{
    public class JDGameData
    {
        /// <summary>
        /// Results of LoadGameData. e_CannotOpen, e_DeserializeFailed and e_InvalidHashCode mean
        /// the backup was copied back over data.jd and _inited was left false, so a later call
        /// loads the restored file. e_RevertDataFailed means no .bak file existed.
        /// </summary>
        public enum GameDataError
        {
            e_OK = 0,
            e_CannotOpen = 1,
            e_DeserializeFailed = 2,
            e_InvalidHashCode = 3,
            e_RevertDataFailed = 4,
        }

        /// <summary>
        /// Kept in prefs as an int under "tutorial"; AdvanceTutorial moves it forward one step per
        /// call.
        /// </summary>
        public enum TutorialPhase
        {
            e_CharCreate = 0,
            e_SinglePlay = 1,
            e_Complete = 2
        }

        /// <summary>
        /// RecalculateAllStats builds this only for elemental options on a weapon. _applyProb is
        /// set to 1 there, and _applyRate is the option value modulo 100 divided by 100, so 250
        /// gives 0.5.
        /// </summary>
        public class ElementalAttack
        {
            public float _applyProb;
            public float _applyRate;
        }

        /// <summary>
        /// Starting currency that initGameData writes before encoding. _initialInvenSize is also
        /// the floor that MaxInvenSize enforces on read.
        /// </summary>
        const uint _initialGold = 500;
        const uint _initialGem = 5;
        public const uint _initialInvenSize = 20;

        /// <summary>
        /// Written into the save document's ver field by initGameData and into prefs under
        /// "data_ver" by saveMetaData.
        /// </summary>
        public static uint _dataVer = 1;
        public static uint _dataChecksum = 0;
        /// <summary>
        /// Cached id. GetInstallId treats null, or any length other than 32, as not yet loaded.
        /// </summary>
        public static string _install_id = null;


        /// <summary>
        /// The whole save document. LoadGameData replaces it with the deserialized object, and
        /// saveGameData serializes it. While in memory, its gold, gem and battlePoint fields hold
        /// values encoded by _memEnc.
        /// </summary>
        static JDSaveData_v1 _saveData = new JDSaveData_v1();
        /// <summary>
        /// Per-class growth from JDLevelUpTable. SelectChar sets it, and RecalculateAllStats reads
        /// attUnit and defUnit from it.
        /// </summary>
        static TorchRaceContext.BaseStat _baseStat;
        /// <summary>
        /// The selected character's own entry inside _saveData.chars, so edits through it change
        /// the save document directly. It is null until SelectChar succeeds, and again after the
        /// selected slot is deleted.
        /// </summary>
        static JDSaveData_v1.PerCharData _selCharData = null;
        static MessageSerializer _serializer = new MessageSerializer();
        /// <summary>
        /// Set by changes to save data. saveGameData returns at once while it is false, and clears
        /// it before writing.
        /// </summary>
        static bool _dirty = false;
        /// <summary>
        /// Only a successful LoadGameData sets this; later calls then return e_OK without reading
        /// the file. revertGameData clears it.
        /// </summary>
        static bool _inited = false;
        static string _gameDataFilePath =  Application.persistentDataPath + "/data.jd";
        /// <summary>
        /// Slot of the selected character, where 0 means none. saveMetaData stores it and
        /// LoadGameData restores it only when it is above 0.
        /// </summary>
        static uint _selSlotNo = 0;
        /// <summary>
        /// Encode and Decode must stay paired on the three currency fields, as encodeMemory and
        /// decodeMemory keep them.
        /// </summary>
        static SimpleMemoryEncoder _memEnc = new SimpleMemoryEncoder();

        // about settings
        public static int Settings_Lang
        {
            get
            {
                return CustomPlayerPrefs.GetInt("lang");
            }
            set
            {
                CustomPlayerPrefs.SetInt("lang", value);
            }
        }

        /// <summary>
        /// The sound and push notification toggles default to true when their key is absent; the
        /// action camera further down defaults to false.
        /// </summary>
        public static bool Settings_BgSound
        {
            get
            {
                return CustomPlayerPrefs.GetBool("bg_sound", true);
            }
            set
            {
                CustomPlayerPrefs.SetBool("bg_sound", value);
            }
        }

        public static bool Settings_EffectSound
        {
            get
            {
                return CustomPlayerPrefs.GetBool("effect_sound", true);
            }
            set
            {
                CustomPlayerPrefs.SetBool("effect_sound", value);
            }
        }

        public static bool Settings_PushNoti
        {
            get
            {
                return CustomPlayerPrefs.GetBool("push_noti", true);
            }
            set
            {
                CustomPlayerPrefs.SetBool("push_noti", value);
            }
        }

        /// <summary>
        /// Returns -1 until a zone is stored; findServerZone stores one on a first run.
        /// </summary>
        public static int Settings_Server
        {
            get
            {
                return CustomPlayerPrefs.GetInt("server_id", -1);
            }
            set
            {
                CustomPlayerPrefs.SetInt("server_id", value);
            }
        }

        public static bool Settings_ActionCamera
        {
            get
            {
                return CustomPlayerPrefs.GetBool("action_cam", false);
            }
            set
            {
                CustomPlayerPrefs.SetBool("action_cam", value);
            }
        }

        /// <summary>
        /// The setter both stores the value and applies it through TorchQualitySetting.
        /// </summary>
        public static TorchQualitySetting.Quality Settings_GraphicQuality
        {
            get
            {
                int quality = -1;
                quality = CustomPlayerPrefs.GetInt("graphic", -1);
                // With no stored value, the detected quality is stored right away, so later reads
                // return it without detecting again.
                if (-1 == quality)
                {
                    quality = (int)TorchQualitySetting.Instance.CheckQuality();
                    CustomPlayerPrefs.SetInt("graphic", quality);
                }
                return (TorchQualitySetting.Quality)quality;
            }
            set
            {
                CustomPlayerPrefs.SetInt("graphic", (int)value);
                TorchQualitySetting.Instance.SetQuality(value);
            }
        }

        /// <summary>
        /// The settings setters stage values with CustomPlayerPrefs but never call Flush
        /// themselves; this does.
        /// </summary>
        public static void FlushSettings()
        {
            CustomPlayerPrefs.Flush();
        }

        /// <summary>
        /// Returns the cached id, or else the one stored in prefs. If neither has 32 characters, it
        /// treats the call as a first run. It wipes every pref, makes a new id, and then picks a
        /// server zone, stores the metadata and creates fresh game data, in that order.
        /// </summary>
        public static string GetInstallId()
        {
            if (_install_id == null ||
                _install_id.Length != 32)
            {
                _install_id = CustomPlayerPrefs.GetString("install_id");
                if (_install_id == null ||
                    _install_id.Length != 32)
                {
                    // first run
                    CustomPlayerPrefs.DeleteAll();
                    // A GUID's text has 36 characters; removing its 4 hyphens leaves exactly the
                    // 32 that the checks above expect.
                    _install_id = Guid.NewGuid().ToString().Replace("-", string.Empty);
                    findServerZone();
                    // Runs before initGameData and stores the new install id and data version in
                    // prefs.
                    saveMetaData();
                    initGameData();
                    // initGameData has just set _dirty, so this call really writes data.jd and
                    // stores its checksum.
                    saveGameData();
                }
                else
                {
                    // already in use
                }
            }
            return _install_id;
        }

        public static string GetUUID()
        {
            // getCryptoKey derives the file key from this same UUID, so the key depends on it.
            return RalratiaManager.Instance.GetUUID();
        }

        // return null when file open failed.
        static MemoryStream readGameDataToMemoryStream()
        {
            // Reads the whole file into this stream's buffer and passes it to
            // AESCrypto.DecryptString. That call reports the valid length through
            // decryptedDataLen, and only that many bytes go into the returned stream, which is
            // positioned at 0. Any exception, a missing file included, returns null.
            MemoryStream memoryStream = new MemoryStream();

            try
            {
                // read file to memory
                FileStream fileStream = File.OpenRead(_gameDataFilePath);
                // SetLength grows the internal buffer, so GetBuffer can be filled in place by
                // Read.
                memoryStream.SetLength(fileStream.Length);
                fileStream.Read(memoryStream.GetBuffer(), 0, (int)fileStream.Length);
                memoryStream.Position = 0;

                TorchLogger.Log(
                    string.Format("readGameDataToMemoryStream: load data.jd [file size={0}][ms size={1}][ms_buf size={2}]",
                        fileStream.Length, memoryStream.Length, memoryStream.GetBuffer().Length));

                fileStream.Close();

                // decrypt
                int decryptedDataLen = 0;
                // ToArray copies only Length bytes, not the spare capacity that GetBuffer may
                // expose.
                byte[] decryptedBuf = AESCrypto.DecryptString(memoryStream.ToArray(), getCryptoKey(), ref decryptedDataLen);

                // A fresh stream holds the decrypted bytes in place of the encrypted ones.
                memoryStream = new MemoryStream();
                memoryStream.Write(decryptedBuf, 0, decryptedDataLen);
                memoryStream.Position = 0;
                return memoryStream;
            }
            catch (Exception e)
            {
                TorchLogger.Log(string.Format("readGameDataToMemoryStream: exception {0}", e.Message));
                return null;
            }
        }

        // return an error code when any errors occured.
        public static GameDataError LoadGameData()
        {
            // Only a successful load sets _inited; a failed load is tried again on the next call.
            if (_inited)
            {
                return GameDataError.e_OK; // 이미 초기화 되었음
            }

         
            // Every failure path below calls revertGameData, which copies data.jd.bak over data.jd
            // and restores the earlier checksum. The returned code tells which step failed, and
            // nothing is adopted into _saveData on such a call.
            MemoryStream memoryStream = readGameDataToMemoryStream();
            if (null == memoryStream)
            {
                TorchLogger.Log("LoadGameData: data.jd file open failed");
                if (revertGameData())
                {
                    return GameDataError.e_CannotOpen;
                }
                else
                {
                    return GameDataError.e_RevertDataFailed;
                }
            }
            JDSaveData_v1 loadedData = null;

            try
            {
                // Deserialized into a local first, so _saveData keeps its old contents when the
                // data is rejected.
                loadedData = _serializer.Deserialize(memoryStream, null, typeof(JDSaveData_v1)) as JDSaveData_v1;
            }
            catch (Exception)
            {
                TorchLogger.Log("LoadGameData: data file is corrupted!! -> initialize game data...");
                if (revertGameData())
                {
                    return GameDataError.e_DeserializeFailed;
                }
                else
                {
                    return GameDataError.e_RevertDataFailed;
                }
            }
            // Hashes the decrypted bytes, the same plain bytes that saveGameData hashed before
            // encrypting, so an unchanged file matches the value stored under "checksum".
            int hashCode = FNVLikeHash32.ComputeHash(memoryStream.GetBuffer(), (int)memoryStream.Length);
            int checksum = CustomPlayerPrefs.GetInt("checksum");

            if (checksum != hashCode)
            {
                TorchLogger.Log(string.Format("LoadGameData: invalid game data. (hack??) -> reverted to old game data... {0} vs. {1}", hashCode, checksum));
				if (revertGameData())
                {
                    return GameDataError.e_InvalidHashCode;
                }
                else
                {
                    return GameDataError.e_RevertDataFailed;
                }
            }

            // Loaded data holds plain currency values, so it is encoded right after being adopted,
            // keeping gold, gem and battlePoint encoded in memory.
            _saveData = loadedData;
            encodeMemory();
           
            TorchLogger.Log(string.Format("LoadGameData: hash code = {0}, checksum = {1}", hashCode, checksum));
            // Restores the slot last stored by saveMetaData or SaveSlotNo. If no character uses
            // that slot any more, the number falls back to 0 and _selCharData stays as it was.
            _selSlotNo = (uint)CustomPlayerPrefs.GetInt("slot_no");
            if (_selSlotNo > 0)
            {
                if (!SelectChar(_selSlotNo))
                {
                    _selSlotNo = 0;
                }
            }
            _inited = true;
            return GameDataError.e_OK;
        }

        /// <summary>
        /// saveGameData calls this just before serializing, so the file holds plain values, and
        /// calls encodeMemory after writing. Two decodes in a row would decode values that are
        /// already plain.
        /// </summary>
        static void decodeMemory()
        {
            _saveData.gold = _memEnc.Decode(_saveData.gold);
            _saveData.gem = _memEnc.Decode(_saveData.gem);
            _saveData.battlePoint = _memEnc.Decode(_saveData.battlePoint);
        }

        static void encodeMemory()
        {
            _saveData.gold = _memEnc.Encode(_saveData.gold);
            _saveData.gem = _memEnc.Encode(_saveData.gem);
            _saveData.battlePoint = _memEnc.Encode(_saveData.battlePoint);
        }

        public static int GetCharCount()
        {
            return _saveData.chars.Count;
        }

        /// <summary>
        /// Linear search that returns the first character with a matching slotNo, or null.
        /// CreateChar refuses a slot that is already taken, so at most one match is expected.
        /// </summary>
        public static JDSaveData_v1.PerCharData GetCharData(uint slotNo)
        {
            foreach (JDSaveData_v1.PerCharData charData in _saveData.chars)
            {
                if (charData.slotNo == slotNo)
                {
                    return charData;
                }
            }
            return null;
        }

        /// <summary>
        /// charNo comes from the save-wide counter that CreateChar increments, so each created
        /// character gets a new number even when a slot is reused.
        /// </summary>
        public static JDSaveData_v1.PerCharData GetCharDataByCharNo(uint charNo)
        {
            foreach (JDSaveData_v1.PerCharData charData in _saveData.chars)
            {
                if (charData.charNo == charNo)
                {
                    return charData;
                }
            }
            return null;
        }

        /// <summary>
        /// Points _selCharData at the slot's entry, loads the class's base stat, and rebuilds the
        /// derived stats, which read both of them. Returns false and changes nothing when no
        /// character uses slotNo. It does not store slot_no in prefs; SaveSlotNo and saveMetaData
        /// do that.
        /// </summary>
        public static bool SelectChar(uint slotNo)
        {
            foreach (JDSaveData_v1.PerCharData charData in _saveData.chars)
            {
                if (charData.slotNo == slotNo)
                {
                    _selSlotNo = slotNo;
                    _selCharData = charData;
                    _baseStat = JDLevelUpTable.GetBaseStat((TorchRaceContext.eRaceID)charData.classType);
                    RecalculateAllStats();
                    return true;
                }
            }
            return false;
        }

        public static JDSaveData_v1.PerCharData GetSelectedCharData()
        {
            return _selCharData;
        }

        public static uint GetSelectedSlotNo()
        {
            return _selSlotNo;
        }

        public static uint GetSelCharClassType()
        {
            // Returns 0 when no character is selected.
            if (null != _selCharData)
            {
                return _selCharData.classType;
            }
            return 0;
        }

        /// <summary>
        /// Returns the first item of this type in the selected character's list, or null. A
        /// character must be selected, since _selCharData is used without a null check.
        /// </summary>
        public static JDSaveData_v1.PerItemInfo GetSelCharItem(TorchItemDef.ItemType itemType)
        {
            foreach (JDSaveData_v1.PerItemInfo itemInfo in _selCharData.items)
            {
                if (itemInfo.itemType == (uint)itemType)
                {
                    return itemInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares entries by GetHashCode rather than by reference, and returns the first matching
        /// position or -1.
        /// </summary>
        public static int GetSelCharItemIndex(JDSaveData_v1.PerItemInfo itemInfo)
        {
            int itemCount = _selCharData.items.Count;
            for (int i = 0; i < itemCount; ++i)
            {
                if (_selCharData.items[i].GetHashCode() == itemInfo.GetHashCode())
                {
                    return i;
                }
            }
            return -1;
        }

        public static JDSaveData_v1.PerSkillInfo GetSelCharSkill(uint skillIndex)
        {
            foreach (JDSaveData_v1.PerSkillInfo skillInfo in _selCharData.skills)
            {
                if (skillInfo.skillIndex == skillIndex)
                {
                    return skillInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Every new skill starts at level 1. This adds without looking for an existing entry, so
        /// callers check first.
        /// </summary>
        static void AddNewSkill(uint skillIndex, bool equipNow)
        {
            JDSaveData_v1.PerSkillInfo newSkill = new JDSaveData_v1.PerSkillInfo();
            newSkill.skillIndex = skillIndex;
            newSkill.skillLevel = 1;
            newSkill.equiped = equipNow;
            _selCharData.skills.Add(newSkill);
            SetDirty();
        }

        public static void SaveAutoLearnedSkill(uint skillIndex, bool equipNow)
        {
            // Unlike LearnSkill, this consults no skill table and does not rebuild stats, even for
            // a passive index.
            foreach (JDSaveData_v1.PerSkillInfo perSkill in _selCharData.skills)
            {
                if (perSkill.skillIndex == skillIndex)
                {
                    return; // 이미 배웠음
                }
            }

            // 새로운 스킬을 배움
            AddNewSkill(skillIndex, equipNow);
        }

        /// <summary>
        /// Accepts a change of exactly one level. A first purchase must ask for level 1, and a
        /// skill owned at level n must ask for n+1. Example: owned at 2, a request for 3 stores 3,
        /// while a request for 2 or 4 returns false. Indices above 1000 need a passive table entry;
        /// other indices need an active entry for the selected class.
        /// </summary>
        public static bool LearnSkill(uint skillIndex, uint skillLevel)
        {
            JDSaveData_v1.PerSkillInfo skillInfo = GetSelCharSkill(skillIndex);

            // 처음 배우는 거면
            if (null == skillInfo)
            {
                if (1 != skillLevel)
                {
                    return false;
                }

                // passive skill
                if (skillIndex > 1000)
                {
                    PassiveSkillLevelData passiveData = TorchSkillLevelTable.GetPassiveSkillLevelData(skillIndex, 1);
                    if (null == passiveData)
                    {
                        return false;
                    }

                    AddNewSkill(skillIndex, true);
                }
                // active skill
                else
                {
                    SkillLevelData skillLevelData = TorchSkillLevelTable.GetSkillLevelData((TorchRaceContext.eRaceID)_selCharData.classType, skillIndex, 1);
                    if (null == skillLevelData)
                    {
                        return false;
                    }

                    // Active skills start equipped only when the table marks them AutoLearn.
                    AddNewSkill(skillIndex, skillLevelData.AutoLearn);
                }
            }
            // 레벨업 하는 경우이면
            else
            {
                // 레벨이 업보다 크면 오류. 중복 구매
                if (skillLevel - 1 != skillInfo.skillLevel)
                {
                    return false;
                    
                }

                skillInfo.skillLevel = skillInfo.skillLevel + 1;
                SetDirty();
            }

            // recalculate stats if the skill is passive
            if (skillIndex > 1000)
            {
                // Passive skills feed the skill loop in RecalculateAllStats; active ones do not
                // touch the cached stats, so recalculation is skipped for them.
                RecalculateAllStats();
            }

            return true;
        }

        /// <summary>
        /// Returns true only when a new entry is added. For a stackable type (maxStackSize above 1)
        /// that the character already owns, the count is merged into the existing entry and false
        /// is returned, so itemInfo itself is not stored. An item type unknown to TorchItemManager
        /// also returns false.
        /// </summary>
        public static bool AddSelCharItem(JDSaveData_v1.PerItemInfo itemInfo, bool setNewMark = false)
        {
            TorchItemDef.ItemData itemData = TorchItemManager.Instance.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
            if (null == itemData)
            {
                return false;
            }

            // 스택 정보 업데이트
            if (itemData.maxStackSize > 1)
            {
                JDSaveData_v1.PerItemInfo selCharItemInfo = GetSelCharItem((TorchItemDef.ItemType)itemInfo.itemType);
                if (null != selCharItemInfo)
                {
                    selCharItemInfo.stackCount += itemInfo.stackCount;
                    if (setNewMark)
                    {
                        // The Contains check keeps a serial from appearing twice in the new-item
                        // list when the same stack grows again.
                        if (false == _selCharData.newItemSerials.Contains(selCharItemInfo.serial))
                        {
                            _selCharData.newItemSerials.Add(selCharItemInfo.serial);
                        }
                    }
                    _dirty = true;
                    return false;
                }
            }

            // The serial comes from a counter in _saveData, so serials are unique across all
            // characters; newItemSerials tracks items by this value.
            itemInfo.serial = _saveData.curItemSerial++;    // 시리얼 발급
            _selCharData.items.Add(itemInfo);

            if (setNewMark)
            {
                _selCharData.newItemSerials.Add(itemInfo.serial);
            }
            _dirty = true;
            return true;
        }

        public static bool RemoveSelCharItem(uint itemType)
        {
            // Removes the first item of that type. Every branch returns right after Remove, so the
            // foreach never continues over the changed list.
            foreach (JDSaveData_v1.PerItemInfo itemInfo in _selCharData.items)
            {
                if (itemInfo.itemType == itemType)
                {
                    if (_selCharData.items.Remove(itemInfo))
                    {
                        _dirty = true;
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        public static bool RemoveSelCharItem(JDSaveData_v1.PerItemInfo itemInfo)
        {
            if (_selCharData.items.Remove(itemInfo))
            {
                _dirty = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the category from JDItemTable and skips items unknown there. Returns the first
        /// equipped item of the category, or null.
        /// </summary>
        public static JDSaveData_v1.PerItemInfo GetSelCharEquipedItem(TorchItemDef.ItemCategory category)
        {
            foreach (JDSaveData_v1.PerItemInfo itemInfo in _selCharData.items)
            {
                TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
                if (null == itemData)
                {
                    continue;
                }

                if (itemData.category == category)
                {
                    if (true == itemInfo.equiped)
                    {
                        return itemInfo;
                    }
                }
            }
            return null;
        }

        // Derived stats
        static float _critPer100;
        /// <summary>
        /// Cached results of RecalculateAllStats for the selected character. They are stale until
        /// it runs again after an equipment, level or passive skill change.
        /// </summary>
        static float _critDmg;
        static float _weaponMinAttack;
        static float _weaponMaxAttack;
        static float _charAttack;
        static float _charArmor;
        static float _totalArmor;

        /// <summary>
        /// Per-slot armor from the equipped cloth of each category. Only an equipped cloth of that
        /// category sets them.
        /// </summary>
        static uint _armorHair;
        static uint _armorBody;
        static uint _armorGloves;
        static uint _armorBoots;

        static float _dodgePer100;
        static uint _maxHp;
        static uint _maxMp;
        static float _addMpRegenRate;
        static float _mpRegenFactor;
        static uint _addXp;
        static float _dropGoldQuantityPer;
        static float _dropMagicItemPer;
        static uint _fireResist;
        static uint _poisonResist;
        static uint _iceResist;
        static float _attackSpeedRate;
        /// <summary>
        /// Null unless an equipped weapon carries the matching elemental option.
        /// </summary>
        static ElementalAttack _fireAttack;
        static ElementalAttack _poisonAttack;
        static ElementalAttack _iceAttack;

        static float _addPotionPer;

        static int _rageDecReqCount;
        static float _rageAddDuration;

        /// <summary>
        /// Scales TotalArmor only. It is set from outside through ArmorFactor, and
        /// RecalculateAllStats does not reset it.
        /// </summary>
        static float _armorFactor = 1f;

        /// <summary>
        /// A percentage: 5 means a 5% chance.
        /// </summary>
        public static float CritPer
        {
            get
            {
                return _critPer100;
            }
        }

        public static float CharAttack
        {
            get
            {
                return _charAttack;
            }
        }

        /// <summary>
        /// Draws a new roll between the weapon's min and max on each read; both are 0 when no
        /// weapon is equipped.
        /// </summary>
        public static float WeaponRandomAttack
        {
            get
            {
                return UnityEngine.Random.Range(_weaponMinAttack, _weaponMaxAttack);
            }
        }

        public static float WeaponMinAttack
        {
            get
            {
                return _weaponMinAttack;
            }
        }

        public static float WeaponMaxAttack
        {
            get
            {
                return _weaponMaxAttack;
            }
        }

        /// <summary>
        /// Example: character attack 12 with a 4 to 8 weapon gives 12 + 6 = 18.
        /// </summary>
        public static float TotalAverageAttack
        {
            get
            {
                return _charAttack + (WeaponMinAttack + WeaponMaxAttack) / 2f;
            }
        }

        public static float CharArmor
        {
            get
            {
                return _charArmor;
            }
        }

        /// <summary>
        /// Example: _totalArmor of 40 with ArmorFactor 0.5 gives 20.
        /// </summary>
        public static float TotalArmor
        {
            get
            {
                return _totalArmor * _armorFactor;
            }
        }

        public static uint ArmorHair
        {
            get
            {
                return _armorHair;
            }
        }

        public static uint ArmorBody
        {
            get
            {
                return _armorBody;
            }
        }

        public static uint ArmorGloves
        {
            get
            {
                return _armorGloves;
            }
        }

        public static uint ArmorBoots
        {
            get
            {
                return _armorBoots;
            }
        }

        public static float ArmorFactor
        {
            get
            {
                return _armorFactor;
            }
            set
            {
                _armorFactor = value;
            }
        }

        /// <summary>
        /// A percentage, built from level and then raised by options and passive skills.
        /// </summary>
        public static float DodgePer
        {
            get
            {
                return _dodgePer100;
            }
        }

        /// <summary>
        /// A multiplier that starts at 2 and is raised by options and passive skills.
        /// </summary>
        public static float CritDmg
        {
            get
            {
                return _critDmg;
            }
        }

        public static float MaxHP
        {
            get
            {
                return (float)_maxHp;
            }
        }

        public static float MaxMP
        {
            get
            {
                return (float)_maxMp;
            }
        }

        public static float AddMPRegenRate
        {
            get
            {
                return _addMpRegenRate;
            }
        }

        public static float MPRegenFactor
        {
            get
            {
                return _mpRegenFactor;
            }
        }

        public static uint AddXP
        {
            get
            {
                return _addXp;
            }
        }

        public static float DropGoldQuantityPer
        {
            get
            {
                return _dropGoldQuantityPer;
            }
        }

        public static float DropMagicItemPer
        {
            get
            {
                return _dropMagicItemPer;
            }
        }

        public static uint FireResist
        {
            get
            {
                return _fireResist;
            }
        }

        public static uint PoisonResist
        {
            get
            {
                return _poisonResist;
            }
        }

        public static uint IceResist
        {
            get
            {
                return _iceResist;
            }
        }

        public static ElementalAttack FireAttack
        {
            get
            {
                return _fireAttack;
            }
        }

        public static ElementalAttack PoisonAttack
        {
            get
            {
                return _poisonAttack;
            }
        }

        public static ElementalAttack IceAttack
        {
            get
            {
                return _iceAttack;
            }
        }

        public static float AttackSpeedRate
        {
            get
            {
                return _attackSpeedRate;
            }
        }

        public static float AddPotionPer
        {
            get
            {
                return _addPotionPer;
            }
        }

        public static int DecRageReqCount
        {
            get
            {
                return _rageDecReqCount;
            }
        }

        public static float AddRageDuration
        {
            get
            {
                return _rageAddDuration;
            }
        }

        /// <summary>
        /// Resets every derived stat from the level and class, adds what equipped items and their
        /// unlocked options give, then applies passive skills in list order. It needs _selCharData
        /// and _baseStat to be set, as SelectChar does. Order matters because the passive
        /// multipliers scale what the items added earlier, and each one scales the running total,
        /// so two +10% skills give 1.1 × 1.1.
        /// </summary>
        public static void RecalculateAllStats()
        {
            // Example: level 11 gives (0.05 + 10 × 0.002) × 100 = 7 percent.
            _critPer100 = (0.05f + (float)(Level - 1) * 0.002f) * 100f;
            _critDmg = 2f;
            // Example: attUnit 2 at level 6 gives 10 + 2 × 5 = 20. Armor below follows the same
            // pattern from 1 with defUnit.
            _charAttack =  10f + _baseStat.attUnit * (float)(Level-1);
            _weaponMinAttack = 0f;
            _weaponMaxAttack = 0f;
            _charArmor = 1f + _baseStat.defUnit * (float)(Level - 1);
            _totalArmor = _charArmor;
            // Uses Level rather than Level - 1: level 10 gives 10 × 0.002 × 100 = 2 percent.
            _dodgePer100 = (float)Level * 0.002f * 100f;
            uint charLevel = Level;
			_maxHp = (uint)JDLevelUpTable.GetMaxHp((TorchRaceContext.eRaceID)_selCharData.classType, charLevel);
			_maxMp = (uint)JDLevelUpTable.GetMaxMp((TorchRaceContext.eRaceID)_selCharData.classType, charLevel);
            _addMpRegenRate = 0;
            _mpRegenFactor = 1;
            _addXp = 0;
            _dropGoldQuantityPer = 1f;
            _dropMagicItemPer = 0;
            _fireResist = 0;
            _poisonResist = 0;
            _iceResist = 0;
            _fireAttack = null;
            _poisonAttack = null;
            _iceAttack = null;
            _attackSpeedRate = 1f;

            _addPotionPer = 0f;
            _rageDecReqCount = 0;
            _rageAddDuration = 0f;

            foreach (JDSaveData_v1.PerItemInfo itemInfo in _selCharData.items)
            {
                if (false == itemInfo.equiped) continue;

                TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
                if (null == itemData)
                {
                    continue;
                }

                // weapon
                if (itemData.IsWeapon())
                {
                    // A weapon speed of 0.01 or below leaves the attack speed rate at its default
                    // of 1.
                    _weaponMinAttack = (float)itemInfo.minVal;
                    _weaponMaxAttack = (float)itemInfo.maxVal;
                    if( itemData.speed > 0.01f )
                        _attackSpeedRate = itemData.speed;
                }

                // cloth
                if( itemData.IsCloth() )
                {
                    // Cloth base armor adds to the running total, which starts at _charArmor.
                    _totalArmor += (float)itemInfo.minVal;
                    switch(itemData.category)
                    {
                        case TorchItemDef.ItemCategory.Cloth_Hair:
                            _armorHair = itemInfo.minVal;
                            break;
                        case TorchItemDef.ItemCategory.Cloth_Body:
                            _armorBody = itemInfo.minVal;
                            break;
                        case TorchItemDef.ItemCategory.Cloth_Gloves:
                            _armorGloves = itemInfo.minVal;
                            break;
                        case TorchItemDef.ItemCategory.Cloth_Boots:
                            _armorBoots = itemInfo.minVal;
                            break;
                    }
                }

                // 아이템에 달린 옵션들도 계산에 포함
                foreach (ItemOption itemOption in itemInfo.options)
                {
                    // Locked options are ignored. Each option value is capped by the item
                    // definition's field for that option, so a value of 80 on an item whose cap is
                    // 50 counts as 50.
                    if (true == itemOption.locked) continue;
                    switch ((TorchItemDef.ItemData.OptionName)itemOption.index)
                    {
                        case TorchItemDef.ItemData.OptionName.ADD_CRIT_PER:
                            // Converts per-1000 units to percent: 50 adds 5 to _critPer100.
                            _critPer100 += Mathf.Min(itemData.addCritPer1000, itemOption.val) / 10f;
                            break;
                        case TorchItemDef.ItemData.OptionName.ADD_CRIT_DMG_PER:
                            // Converts per-1000 units to a multiplier: 500 adds 0.5, raising 2 to
                            // 2.5.
                            _critDmg += Mathf.Min(itemData.addCritDmgPer1000, itemOption.val) / 1000f;
                            break;
                        case TorchItemDef.ItemData.OptionName.ADD_ARMOR:
                            _totalArmor += Mathf.Min(itemData.addArmor, itemOption.val);
                            break;
                        case TorchItemDef.ItemData.OptionName.ADD_DODGE_PER:
                            _dodgePer100 += Mathf.Min(itemData.addDodgePer1000, itemOption.val) / 10f;
                            break;
                        case TorchItemDef.ItemData.OptionName.ADD_HP:
                            _maxHp += (uint)Mathf.Min(itemData.addHp, itemOption.val);
                            break;
                        case TorchItemDef.ItemData.OptionName.ADD_MP:
                            _maxMp += (uint)Mathf.Min(itemData.addMp, itemOption.val);
                            break;
                        case TorchItemDef.ItemData.OptionName.ADD_MP_REGEN_PER:
                            // Divides by 100: a value of 50 adds 0.5 to _addMpRegenRate.
                            _addMpRegenRate += Mathf.Min(itemData.addMpRegenPer1000, itemOption.val) / 100f;
                            break;
                        case TorchItemDef.ItemData.OptionName.ADD_XP:
                            _addXp += (uint)Mathf.Min(itemData.addXp, itemOption.val);
                            break;
                        case TorchItemDef.ItemData.OptionName.ADD_GOLD_DROP_PER:
                            // 200 adds 0.2 to the gold multiplier, which starts at 1.
                            _dropGoldQuantityPer += Mathf.Min(itemData.addGoldDropPer1000, itemOption.val) / 1000f;
                            break;
                        case TorchItemDef.ItemData.OptionName.ADD_MAGIC_ITEM_DROP_PER:
                            _dropMagicItemPer += Mathf.Min(itemData.addMagicItemDropPer1000, itemOption.val) / 1000f;
                            break;
                        case TorchItemDef.ItemData.OptionName.FIRE_RESIST:
                            // On a weapon, a resist option index becomes an elemental attack whose
                            // rate is the value modulo 100, so 35 gives 0.35. On any other item it
                            // adds capped resistance. The other two elements below work the same
                            // way.
                            if (itemData.IsWeapon())
                            {
                                _fireAttack = new ElementalAttack();
                                _fireAttack._applyProb = 1f;
                                _fireAttack._applyRate = (itemOption.val % 100) / 100f;
                            }
                            else
                            {
                                _fireResist += (uint)Mathf.Min(itemData.fireResist, itemOption.val);
                            }
                            break;
                        case TorchItemDef.ItemData.OptionName.POISON_RESIST:
                            if (itemData.IsWeapon())
                            {
                                _poisonAttack = new ElementalAttack();
                                _poisonAttack._applyProb = 1f;
                                _poisonAttack._applyRate = (itemOption.val % 100) / 100f;
                            }
                            else
                            {
                                _poisonResist += (uint)Mathf.Min(itemData.poisonResist, itemOption.val);
                            }
                            break;
                        case TorchItemDef.ItemData.OptionName.ICE_RESIST:
                            if (itemData.IsWeapon())
                            {
                                _iceAttack = new ElementalAttack();
                                _iceAttack._applyProb = 1f;
                                _iceAttack._applyRate = (itemOption.val % 100) / 100f;
                            }
                            else
                            {
                                _iceResist += (uint)Mathf.Min(itemData.iceResist, itemOption.val);
                            }
                            break;
                    }
                }
            }

            foreach (JDSaveData_v1.PerSkillInfo skillInfo in _selCharData.skills)
            {
				// Only indices above 1000 are passive, as in LearnSkill. A skill with no table
				// entry for its level is logged and skipped.
				if (skillInfo.skillIndex <= 1000) continue;

				PassiveSkillLevelData passiveSkillData = TorchSkillLevelTable.GetPassiveSkillLevelData
					(skillInfo.skillIndex, skillInfo.skillLevel);

				if (null == passiveSkillData) {
					TorchLogger.LogError(string.Format("[RecalculateAllStats] failed to get passive skill level data - skillIndex {0}, skillLevel {1}", skillInfo.skillIndex, skillInfo.skillLevel));
					continue;
				}
				// The rage values take the largest among all passive skills instead of a sum.
				_rageDecReqCount = Mathf.Max(passiveSkillData.DecRageReqCount, _rageDecReqCount);
				_rageAddDuration = Mathf.Max(passiveSkillData.AddRageDuration, _rageAddDuration);
				_critDmg += passiveSkillData.CritDmg1000 / 1000f;
				_critPer100 += passiveSkillData.CritPer1000 / 10f;
				_maxHp += (uint)passiveSkillData.AddHp;
				_maxMp += (uint)passiveSkillData.AddMp;
				_dodgePer100 += passiveSkillData.DodgePer1000 / 10f;
				_mpRegenFactor += passiveSkillData.MpRegenPer1000 / 1000f;
				// Example: AttackPer1000 of 100 gives 1.1, so a 10 to 20 weapon becomes 11 to 22.
				// With no weapon, both values stay 0.
				float damage = 1f + (passiveSkillData.AttackPer1000) / 1000f;
				_weaponMinAttack *= damage;
				_weaponMaxAttack *= damage;
				float def = 1f + (passiveSkillData.ResistPer1000) / 1000f;
				// Resists are truncated to uint after each skill: 15 × 1.1 = 16.5 becomes 16.
				_iceResist = (uint)(_iceResist * def);
				_fireResist = (uint)(_fireResist * def);
				_poisonResist = (uint)(_poisonResist * def);
				_addPotionPer += passiveSkillData.PotionPer1000 / 1000f;
                _dropGoldQuantityPer += passiveSkillData.AddGoldPer1000 / 1000f;
				// Multiplies total armor, including cloth and options. ArmorFactor is applied
				// later, when TotalArmor is read.
				_totalArmor *= 1 + (passiveSkillData.ArmorPer1000 / 1000f);
            }
        }

        // Load Parts
        public static void ChangeParts(JDSaveData_v1.PerItemInfo itemInfo, bool saveData, Transform localPc = null)
        {
            // With no transform given, it uses the local player from ObjectManager. When saveData
            // is true, the item is first equipped through Equip, which also rebuilds stats, and
            // only then is the model updated. Accessories change data only and load no visual
            // part.
            if(null == localPc)
            {
                localPc = ObjectManager.Instance.GetLocalPC();
            }

            TorchCharacterCustomizer customizer = localPc.GetComponent<TorchCharacterCustomizer>();
            if(null == customizer)
            {
                TorchLogger.LogWarning("there is no character customizer in pc.");
                return;
            }

            TorchItemDef.ItemData itemData = TorchItemManager.Instance.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
            if (null == itemData)
            {
                TorchLogger.LogError("cannot find item type - " + itemInfo.itemType.ToString());
                return;
            }

            // weapon
            if (itemData.IsWeapon())
            {
                if (saveData)
                {
                    if (false == Equip(itemData, itemInfo))
                    {
                        return;
                    }
                }
                customizer.LoadWeapon(itemData.name, itemData.GetItemElementalOption(itemInfo.options));
            }
            // cloth
            else if (itemData.IsCloth())
            {
                if (saveData)
                {
                    if (false == Equip(itemData, itemInfo))
                    {
                        return;
                    }
                }
                customizer.LoadCustomizingPart(itemData);
            }
            else if (itemData.IsAccessary())
            {
                if (saveData)
                {
                    if (false == Equip(itemData, itemInfo))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Adds nothing, so an Archer starts with no items and, since no skill is added either, no
        /// skills.
        /// </summary>
        static void addArchDefaultItem(JDSaveData_v1.PerCharData charData)
        {
        }

        static void addAssassinDefaultItem(JDSaveData_v1.PerCharData charData)
        {
            // Gives five equipped starter items, a weapon and four clothes, each with stack 1 and
            // enchant 0. Each type must exist in JDItemTable, because itemData is used without a
            // null check. Serials are not drawn here the way AddSelCharItem draws them.
            JDSaveData_v1.PerItemInfo itemInfo = new JDSaveData_v1.PerItemInfo();
            
            // default item & options
            
            // weapon
            itemInfo.itemType = 100000;
            itemInfo.stackCount = 1;
            itemInfo.enchantLevel = 0;
            itemInfo.equiped = true;
            TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
			// Rounds the table value to the nearest whole number by adding 0.5 and truncating: 7.5
			// becomes 8, and 7.4 becomes 7.
			itemInfo.minVal = (uint)(itemData.unionValueMin+0.5f);
			itemInfo.maxVal = (uint)(itemData.unionValueMax+0.5f);
            charData.items.Add(itemInfo);

            // clothes
            itemInfo = new JDSaveData_v1.PerItemInfo();
            itemInfo.itemType = 110000;
            itemInfo.stackCount = 1;
            itemInfo.enchantLevel = 0;
            itemInfo.equiped = true;
            itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
            itemInfo.minVal = (uint)(itemData.unionValueMin+0.5f);
            itemInfo.maxVal = (uint)(itemData.unionValueMax+0.5f);
            charData.items.Add(itemInfo);

            itemInfo = new JDSaveData_v1.PerItemInfo();
            itemInfo.itemType = 120000;
            itemInfo.stackCount = 1;
            itemInfo.enchantLevel = 0;
            itemInfo.equiped = true;
            itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
            itemInfo.minVal = (uint)(itemData.unionValueMin + 0.5f);
            itemInfo.maxVal = (uint)(itemData.unionValueMax + 0.5f);
            charData.items.Add(itemInfo);

            itemInfo = new JDSaveData_v1.PerItemInfo();
            itemInfo.itemType = 130000;
            itemInfo.stackCount = 1;
            itemInfo.enchantLevel = 0;
            itemInfo.equiped = true;
            itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
            itemInfo.minVal = (uint)(itemData.unionValueMin + 0.5f);
            itemInfo.maxVal = (uint)(itemData.unionValueMax + 0.5f);
            charData.items.Add(itemInfo);

            itemInfo = new JDSaveData_v1.PerItemInfo();
            itemInfo.itemType = 140000;
            itemInfo.stackCount = 1;
            itemInfo.enchantLevel = 0;
            itemInfo.equiped = true;
            itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
            itemInfo.minVal = (uint)(itemData.unionValueMin + 0.5f);
            itemInfo.maxVal = (uint)(itemData.unionValueMax + 0.5f);
            charData.items.Add(itemInfo);
        }

        static void addAssassinDefaultSkill(JDSaveData_v1.PerCharData charData)
        {
            // Starts the character with skill index 0 at level 1, equipped.
            JDSaveData_v1.PerSkillInfo skillInfo = new JDSaveData_v1.PerSkillInfo();
            skillInfo.skillIndex = 0;
            skillInfo.skillLevel = 1;
            skillInfo.equiped = true;
            charData.skills.Add(skillInfo);
        }

        /// <summary>
        /// Returns null for classes other than Assassin and Archer, which CreateChar reports as
        /// unsupported. The slot, name, charNo, tower fields and statistics are left for CreateChar
        /// to fill.
        /// </summary>
        public static JDSaveData_v1.PerCharData GetDefaultCharData(TorchItemDef.CharClass classType)
        {
            JDSaveData_v1.PerCharData charData = new JDSaveData_v1.PerCharData();
            charData.classType = (uint)classType;
            charData.exp = 0;
            charData.level = 1;
            charData.curStageNo = 1;
            charData.dirtyInven = false;
            charData.dirtySkill = false;
            if (classType == TorchItemDef.CharClass.Assassin)
            {
                addAssassinDefaultItem(charData);
                addAssassinDefaultSkill(charData);
            }
            else if (classType == TorchItemDef.CharClass.Archer)
            {
                addArchDefaultItem(charData);
            }
            else
            {
                return null;
            }
            return charData;
        }

        public static bool CreateChar(uint slotNo, TorchItemDef.CharClass classType, string name)
        {
            // Fails when the slot is already taken or the class is unsupported. It neither selects
            // nor saves the new character; _dirty makes the next Flush write it.
            foreach (JDSaveData_v1.PerCharData charData in _saveData.chars)
            {
                if (charData.slotNo == slotNo)
                {
                    return false;
                }
            }

            JDSaveData_v1.PerCharData newChar = GetDefaultCharData(classType);
            if (null == newChar)
            {
                TorchLogger.LogWarning("not supported class type");
                return false;
            }

            newChar.name = name;
            newChar.slotNo = slotNo;
            // Post-increment: after initGameData the first character gets 1, and the counter moves
            // to 2.
            newChar.charNo = _saveData.curCharNo++;
            newChar.towerLevel = 0;
            newChar.towerBestScore = 0;
            // Every new character starts with 5 tower tries and the initial inventory size of 20.
            newChar.towerRestTryCount = 5;
            newChar.invenSize = _initialInvenSize;
            newChar.statistics = new Statistics();
            _saveData.chars.Add(newChar);

            _dirty = true;
            return true;
        }

        public static bool DeleteChar(uint slotNo)
        {
            // Returns right after Remove, so the foreach never continues over the changed list.
            // When the deleted slot was the selected one, the selection is cleared. After that,
            // members that use _selCharData without a null check need SelectChar first.
            foreach (JDSaveData_v1.PerCharData charData in _saveData.chars)
            {
                if (charData.slotNo == slotNo)
                {
                    _saveData.chars.Remove(charData);
                    if (_selSlotNo == slotNo)
                    {
                        _selSlotNo = 0;
                        _selCharData = null;
                    }

                    _dirty = true;
                    return true;
                }
            }
            TorchLogger.Log("DeleteChar: cannot find char slot");
            return false;
        }

        public static uint GetCharExp()
        {
            if (null != _selCharData)
            {
                return _selCharData.exp;
            }
            return 0;
        }

        public static string GetClassTypeName(uint classType)
        {
            // Uses the CharClass enum name as the key into the string table.
            return TorchStringTable.Instance.GetString(((TorchItemDef.CharClass)classType).ToString(), true);
        }

        // 같은 카테고리의 이미 장착한 장비를 해제
        public static bool Equip(TorchItemDef.ItemData itemData, JDSaveData_v1.PerItemInfo itemInfo)
        {
            // Finds only the first equipped item of the category to unequip. Always returns true,
            // and stats are rebuilt at once.
            JDSaveData_v1.PerItemInfo equipedItemInfo = GetSelCharEquipedItem(itemData.category);
            if (null != equipedItemInfo)
            {
                equipedItemInfo.equiped = false;
            }

            itemInfo.equiped = true;
            SetDirty();

            RecalculateAllStats();
            return true;
        }

        public static void SetDirty()
        {
            _dirty = true;
        }

        public static void Flush()
        {
            // Metadata is staged in prefs every time, but the save file is written only when
            // _dirty is set. saveGameData calls CustomPlayerPrefs.Flush only when it writes.
            saveMetaData();
            saveGameData();
        }

        // Data Access
        public static uint Gold
        {
            get
            {
                // Values above 4,000,000,000 are reset to 0, both on read and on write. Example:
                // 10 gold minus 20 as uint gives 4,294,967,286, which the setter stores as 0.
                uint gold = _memEnc.Decode(_saveData.gold);
                if (gold > 4000000000)
                {
                    gold = 0;   // overflowed
                    _saveData.gold = _memEnc.Encode(gold);
                    _dirty = true;
                }
                return gold;
            }
            set
            {
                uint newGold = value;
                if (newGold > 4000000000)
                {
                    newGold = 0;        // overflowed
                }
                _saveData.gold = _memEnc.Encode(newGold);
                _dirty = true;
            }
        }

        public static uint Gem
        {
            get
            {
                // Uses the same encoding and the same 4,000,000,000 limit as Gold.
                uint gem = _memEnc.Decode(_saveData.gem);
                if (gem > 4000000000)
                {
                    gem = 0;   // overflowed
                    _saveData.gem = _memEnc.Encode(gem);
                    _dirty = true;
                }
                return gem;
            }
            set
            {
                uint newGem = value;
                if (newGem > 4000000000)
                {
                    newGem = 0;        // overflowed
                }
                _saveData.gem = _memEnc.Encode(newGem);
                _dirty = true;
            }
        }

        public static uint BP
        {
            get
            {
                // Uses the same encoding and the same 4,000,000,000 limit as Gold.
                uint bp = _memEnc.Decode(_saveData.battlePoint);
                if (bp > 4000000000)
                {
                    bp = 0;   // overflowed
                    _saveData.battlePoint = _memEnc.Encode(bp);
                    _dirty = true;
                }
                return bp;
            }
            set
            {
                uint newBp = value;
                if (newBp > 4000000000)
                {
                    newBp = 0;        // overflowed
                }
                _saveData.battlePoint = _memEnc.Encode(newBp);
                _dirty = true;
            }
        }

        public static bool StarGrade
        {
            get
            {
                return _saveData.recvStarGrade;
            }
            set
            {
                _saveData.recvStarGrade = value;
                _dirty = true;
            }
        }

        public static uint Exp
        {
            get
            {
                if (null == _selCharData)
                {
                    return 0;
                }
                return _selCharData.exp;
            }
            // The setter needs a selected character. It derives the level from the table, and the
            // Level setter rebuilds stats only when the level actually changes.
            set
            {
                _selCharData.exp = value;

                // 레벨 계산
                Level = JDLevelUpTable.GetLevel(value);
                _dirty = true;
            }
        }

        public static uint Level
        {
            get
            {
                if(null == _selCharData)
                {
                    return 0;
                }

                return _selCharData.level;
            }
            set
            {
                if (_selCharData.level != value)
                {
                    _selCharData.level = value;
                    _dirty = true;
                    RecalculateAllStats();
                }
            }
        }

        public static string Name
        {
            get
            {
                if (null == _selCharData)
                {
                    return string.Empty;
                }

                return _selCharData.name;
            }
        }

        public static uint Stage
        {
            get
            {
                // No null check here, so a character must be selected. The same holds for
                // TowerRestTryCount.
                return _selCharData.curStageNo;
            }

            set
            {
                if (_selCharData.curStageNo != value)
                {
                    _selCharData.curStageNo = value;
                    _dirty = true;
                }
            }
        }

        public static uint TowerRestTryCount
        {
            get
            {
                return _selCharData.towerRestTryCount;
            }

            set
            {
                if (_selCharData.towerRestTryCount != value)
                {
                    _selCharData.towerRestTryCount = value;
                    _dirty = true;
                }
            }
        }

        public static bool DirtyInven
        {
            // A per-character flag saved with the character; changing it also marks the save data
            // dirty. DirtySkill below works the same way.
            get
            {
                if (null == _selCharData)
                {
                    return false;
                }
                return _selCharData.dirtyInven;
            }

            set
            {
                if (_selCharData.dirtyInven != value)
                {
                    _selCharData.dirtyInven = value;
                    _dirty = true;
                }
            }
        }

        public static bool DirtySkill
        {
            get
            {
                if (null == _selCharData)
                {
                    return false;
                }
                return _selCharData.dirtySkill;
            }

            set
            {
                if (_selCharData.dirtySkill != value)
                {
                    _selCharData.dirtySkill = value;
                    _dirty = true;
                }
            }
        }

        public static uint CurInvenSize
        {
            get
            {
                // Counts entries, so a whole stack counts as one.
                return (uint)_selCharData.items.Count;
            }
        }

        public static uint MaxInvenSize
        {
            // Raises a stored size below _initialInvenSize up to it on read and marks the data
            // dirty. The setter stores any value as given.
            get
            {
                if (null == _selCharData)
                {
                    return 0;
                }

                if (_selCharData.invenSize < _initialInvenSize)
                {
                    _selCharData.invenSize = _initialInvenSize;
                    _dirty = true;
                }

                return _selCharData.invenSize;
            }

            set
            {
                _selCharData.invenSize = value;
                _dirty = true;
            }
        }

        public static Statistics GetStatistics()
        {
            // Returns null with no selection. A character saved without statistics gets a new
            // object attached, so it is saved along with the character.
            if (null == _selCharData)
            {
                return null;
            }

            // legacy
            if (null == _selCharData.statistics)
            {
                _selCharData.statistics = new Statistics();
            }
            return _selCharData.statistics;
        }

        public static void ClearStatistics()
        {
            // Replaces the statistics of every character, not just the selected one.
            foreach (JDSaveData_v1.PerCharData charData in _saveData.chars)
            {
                // clear all stats
                charData.statistics = new Statistics();
            }
        }

		/// <summary>
		/// When the language is Korean, the local server is always chosen. Otherwise the whole
		/// hours of the UTC offset pick the zone: 0 to 5 gives North America, 6 to 12 gives Asia,
		/// and everything else, negative offsets included, gives Europe. An offset of +5:30 counts as
		/// 5.
		/// </summary>
		static void findServerZone ()
		{
			if (TorchStringTable.GetLangId () == TorchStringTable.LangID.e_Korean) {
				// for local zone
				Settings_Server = (int)Network.ServerInfo.Location.e_Korea;
				return;
			}

			// Uses the offset at the current local time, so daylight saving can move the same
			// device across the 5/6 boundary between seasons.
			int relativeTimeDiff_Hours = TimeZone.CurrentTimeZone.GetUtcOffset (DateTime.Now).Hours;

			int nearestZone = (int)Network.ServerInfo.Location.e_Europe;
			if (relativeTimeDiff_Hours >= 0 && relativeTimeDiff_Hours <= 5) {
				// for US East
				nearestZone = (int)Network.ServerInfo.Location.e_NorthAmeria;
			} else if (relativeTimeDiff_Hours > 5 && relativeTimeDiff_Hours <= 12) {
				// for Asia
				nearestZone = (int)Network.ServerInfo.Location.e_Asia;
			} else {
				// for EU
				nearestZone = (int)Network.ServerInfo.Location.e_Europe;
			}
			Settings_Server = nearestZone;
		}

        static void saveMetaData()
        {
            // Only stages values with CustomPlayerPrefs; nothing here calls Flush.
            CustomPlayerPrefs.SetString("install_id", _install_id);
            CustomPlayerPrefs.SetInt("data_ver", (int)_dataVer);

            if (_selSlotNo > 0)
            {
                CustomPlayerPrefs.SetInt("slot_no", (int)_selSlotNo);    // 마지막에 선택했던 슬롯을 기억
            }
        }

        static void initGameData()
        {
            // Resets account-level fields only. The counters start at 1, and the plain starting
            // currency is encoded before the method returns. Characters are cleared by
            // ResetGameData, not here.
            _saveData.ver = _dataVer;
            _saveData.gold = _initialGold;
            _saveData.gem = _initialGem;
			_saveData.battlePoint = 0;
            _saveData.curCharNo = 1;
            _saveData.curPurchaseId = 1;
            _saveData.curItemSerial = 1;
            _saveData.lastRunDay = (uint)DateTime.Now.DayOfYear;
            encodeMemory();
            _dirty = true;
        }

        public static void ResetGameData()
        {
            // Purchases and the current selection are left as they are.
            initGameData();
            _saveData.chars.Clear();
            _dirty = true;
        }

        static string getCryptoKey()
        {
            // The key text is the hash of the UUID's ASCII bytes in decimal, followed by the UUID
            // rotated left by three characters. Example: hash 123 and UUID abcdef give 123defabc.
            // A UUID of three characters or fewer is appended unrotated.
            string uuid = RalratiaManager.Instance.GetUUID();
            byte[] temp = Encoding.ASCII.GetBytes(uuid);
            int hashCode = FNVLikeHash32.ComputeHash(temp, temp.Length);

            string key = hashCode.ToString();
            if (uuid.Length > 3)
            {
                key += uuid.Substring(3, uuid.Length - 3);
                key += uuid.Substring(0, 3);
            }
            else
            {
                key += uuid;
            }
            return key;
        }

        static void saveGameData()
        {
            // Returns before changing anything when nothing is dirty, so the decode and encode
            // below stay paired.
            if (!_dirty)
            {
                return;
            }
            _dirty = false;

            // The int overload of Random.Range excludes its maximum. The unchecked cast to uint
            // keeps the bit pattern of negative results.
            _saveData.dummy1 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            _saveData.dummy2 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            _saveData.dummy3 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            _saveData.dummy4 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            foreach (JDSaveData_v1.PerCharData charData in _saveData.chars)
            {
                charData.dummy1 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                charData.dummy2 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                charData.dummy3 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                charData.dummy4 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                charData.dummy5 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                charData.dummy6 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                charData.dummy7 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                charData.dummy8 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                foreach (JDSaveData_v1.PerItemInfo itemInfo in charData.items)
                {
                    itemInfo.dummy1 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                    itemInfo.dummy2 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                    itemInfo.dummy3 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                    itemInfo.dummy4 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                    itemInfo.dummy5 = (uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                }
            }
            // Currency is decoded only for serialization; the encodeMemory call at the end
            // restores the encoded form in memory.
            decodeMemory();


            // serialize
            MemoryStream memoryStream = new MemoryStream();
            _serializer.Serialize(memoryStream, _saveData);

            // calc hashcode
            int hashCode = FNVLikeHash32.ComputeHash(memoryStream.GetBuffer(), (int)memoryStream.Length);
            TorchLogger.Log(string.Format("saveGameData: hashCode = {0}, length = {1}", hashCode, memoryStream.Length));

            // encrypt
            byte[] encryptedBuf = AESCrypto.EncryptString(memoryStream.ToArray(), getCryptoKey());

            // write to file
            string tempPath = _gameDataFilePath + ".tmp";
            // Writes to .tmp first. Only after it is closed does the current file become .bak and
            // .tmp take its name, so data.jd.bak holds the previous save for revertGameData.
            if(File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
            // Any old .tmp was deleted above, so OpenWrite starts a new file with no leftover
            // bytes past the new length.
            FileStream fileStream = File.OpenWrite(tempPath);
            fileStream.Write(encryptedBuf, 0, encryptedBuf.Length);
            TorchLogger.Log(string.Format("saveGameData: write data.jd [size={0}]", fileStream.Length));
            fileStream.Close();

            // file operations
            string bakPath = _gameDataFilePath + ".bak";
            if (File.Exists(bakPath))
            {
                File.Delete(bakPath);
            }
            if (File.Exists(_gameDataFilePath))
            {
                File.Move(_gameDataFilePath, bakPath);
            }

            File.Move(tempPath, _gameDataFilePath);

            // protect from delete prefs
            int prevChecksum = CustomPlayerPrefs.GetInt("checksum");
            // The outgoing checksum moves to "c2", pairing it with the file that just became .bak;
            // revertGameData restores it from there.
            CustomPlayerPrefs.SetInt("c2", prevChecksum);

            // save checksum
            CustomPlayerPrefs.SetInt("checksum", hashCode);
            CustomPlayerPrefs.Flush();
            encodeMemory();
        }

        static bool revertGameData()
        {
            // Deletes the current file and copies the backup rather than moving it, so .bak is
            // still there for a later revert. When no backup exists, it returns false with data.jd
            // already gone. Otherwise it clears _inited, so the next LoadGameData reads the
            // restored file.
            if (File.Exists(_gameDataFilePath))
            {
                File.Delete(_gameDataFilePath);
            }
            string bakPath = _gameDataFilePath + ".bak";
            if (File.Exists(bakPath))
            {
                File.Copy(bakPath, _gameDataFilePath);

                // reset c2
                int prevChecksum = CustomPlayerPrefs.GetInt("c2");
                CustomPlayerPrefs.SetInt("checksum", prevChecksum);
                CustomPlayerPrefs.Flush();

                _inited = false;
                return true;                
            }
            return false;
        }

        public static void AddOfflinePurchaseRecord_Resurrect()
        {
            // Stores a purchase record in the save with a UTC timestamp and an id from the
            // save-wide purchase counter. A character must be selected, since charNo is read from
            // it without a check.
            PurchaseInfo purchaseInfo = new PurchaseInfo();
            purchaseInfo.localTime = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
            purchaseInfo.purchaseType = PurchaseInfo.Type.Resurrect;
            purchaseInfo.purchaseId = _saveData.curPurchaseId++;
            purchaseInfo.charNo = GetSelectedCharData().charNo;
            purchaseInfo.classType = GetSelCharClassType();
            purchaseInfo.level = Level;
            purchaseInfo.resurrect = new PurchaseInfo.ResurrectInfo();
            purchaseInfo.resurrect.roomType = (uint)JDConfig.Instance._roomType;
            purchaseInfo.resurrect.stageNo = JDConfig.Instance._stageNo;
            _saveData.purchases.Add(purchaseInfo);
            _dirty = true;
        }

        public static void AddOfflinePurchaseRecord_BuySkill(uint skillIndex, uint skillLevel, bool useGem)
        {
            // Same record shape as the resurrect one, but it carries the skill index, the level
            // and whether gems were used.
            PurchaseInfo purchaseInfo = new PurchaseInfo();
            purchaseInfo.localTime = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
            purchaseInfo.purchaseType = PurchaseInfo.Type.BuySkill;
            purchaseInfo.purchaseId = _saveData.curPurchaseId++;
            purchaseInfo.charNo = GetSelectedCharData().charNo;
            purchaseInfo.classType = GetSelCharClassType();
            purchaseInfo.level = Level;
            purchaseInfo.skill = new PurchaseInfo.SkillInfo();
            purchaseInfo.skill.skillIndex = skillIndex;
            purchaseInfo.skill.skillLevel = skillLevel;
            purchaseInfo.skill.useGem = useGem;
            _saveData.purchases.Add(purchaseInfo);
            _dirty = true;
        }

        public static List<PurchaseInfo> GetOfflinePurchaseRecords()
        {
            // Returns the live list, so changes made by the caller go straight into the saved
            // data.
            return _saveData.purchases;
        }

        public static uint LastRunDate
        {
            get
            {
                // Day of the year, from 1 to 366, with no year attached, so the same number comes
                // around again each year.
                return _saveData.lastRunDay;
            }
        }

        public static void SaveLastRunDate()
        {
            _saveData.lastRunDay = (uint)DateTime.Now.DayOfYear;
            _dirty = true;
        }

        public static JDSaveData_v1.PerStageInfo GetSelCharStage(uint stageNo)
        {
            // A stage seen for the first time gets a record with both ranks set to None, attached
            // to the character without setting _dirty.
            foreach (JDSaveData_v1.PerStageInfo stageInfo in _selCharData.stages)
            {
                if (stageInfo.stageNo == stageNo)
                {
                    return stageInfo;
                }
            }

            JDSaveData_v1.PerStageInfo newStageInfo = new JDSaveData_v1.PerStageInfo();
            newStageInfo.stageNo = stageNo;
            newStageInfo.normalRank = JDSaveData_v1.PerStageInfo.Rank.None; // for normal
            newStageInfo.timeAttackRank = JDSaveData_v1.PerStageInfo.Rank.None; // for time attack
            _selCharData.stages.Add(newStageInfo);
            return newStageInfo;
        }

        static Dictionary<uint, JDSaveData_v1.PerStageInfo> _tempStageTable = new Dictionary<uint,JDSaveData_v1.PerStageInfo>();
        public static Dictionary<uint, JDSaveData_v1.PerStageInfo> GetSelCharStageInfos()
        {
            // Refills and returns one shared dictionary, so a result a caller keeps changes on the
            // next call. When stageNo values repeat, the first entry in the list wins.
            _tempStageTable.Clear();
            foreach (JDSaveData_v1.PerStageInfo stageInfo in _selCharData.stages)
            {
                if(false == _tempStageTable.ContainsKey(stageInfo.stageNo))
                {
                    _tempStageTable.Add(stageInfo.stageNo, stageInfo);
                }
            }
            return _tempStageTable;
        }

        public static void SaveSlotNo(uint slotNo)
        {
            // Stores and flushes the slot at once but does not select the character; SelectChar
            // does that and rebuilds stats.
            _selSlotNo = slotNo;
            CustomPlayerPrefs.SetInt("slot_no", (int)_selSlotNo);
            CustomPlayerPrefs.Flush();
        }

        public static void ClearNewItemMark()
        {
            if (null != _selCharData)
            {
                // Empties the new-item list of the selected character only; with nothing selected,
                // nothing happens.
                _selCharData.newItemSerials.Clear();
                _dirty = true;
            }
        }

        public static bool IsNewItem(uint itemSerial)
        {
            if (null != _selCharData)
            {
                return _selCharData.newItemSerials.Contains(itemSerial);
            }
            return false;
        }

        public static void UpdateTowerLevelScore(int towerLevel, int towerScore)
        {
            if (null != _selCharData)
            {
                // Keeps the larger of the stored and the given value for each field. Stored level
                // 3 given 5 becomes 5, and stored 7 given 4 stays 7. A negative argument never
                // replaces a stored value.
                _selCharData.towerLevel = (uint)Mathf.Max(towerLevel, (int)_selCharData.towerLevel);
                _selCharData.towerBestScore = (uint)Mathf.Max(towerScore, (int)_selCharData.towerBestScore);
                _dirty = true;
            }
        }

        public static void ClearTowerLevel()
        {
            if (null != _selCharData)
            {
                // Resets only the level and keeps the best score, then saves at once through
                // Flush.
                _selCharData.towerLevel = 0;
                _dirty = true;
                Flush();
            }
        }

        /// <summary>
        /// Holds whatever a caller last passed to SetGameDataError; nothing else in this class sets
        /// it.
        /// </summary>
        static GameDataError    _lastDataError = GameDataError.e_OK;
        public static void SetGameDataError(GameDataError lastError)
        {
            _lastDataError = lastError;
        }
        public static GameDataError GetGameDataError()
        {
            return _lastDataError;
        }

        static TutorialPhase    _tutorial = TutorialPhase.e_CharCreate;

        public static TutorialPhase GetTutorialPhase()
        {
            // Reloads the phase from prefs on each call, defaulting to e_CharCreate.
            // AdvanceTutorial steps from the last value loaded or advanced, so this should run
            // first to start from the stored phase.
            _tutorial = (TutorialPhase)CustomPlayerPrefs.GetInt("tutorial",0);
            return _tutorial;
        }

        public static void AdvanceTutorial()
        {
            _tutorial = _tutorial + 1;
            CustomPlayerPrefs.SetInt("tutorial", (int)_tutorial);
            CustomPlayerPrefs.Flush();
        }

    }
}
