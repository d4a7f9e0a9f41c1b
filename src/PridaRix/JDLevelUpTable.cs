/*
 * Maps experience points to character levels 1 to 40, maps each level back to its experience
 * range, and derives per-race maximum HP and MP from a per-race base stat record. GetLevel and
 * GetExp hold the same thresholds in two forms, a chain of exclusive upper bounds and a switch of
 * inclusive ranges, so a change to one table has to be made in the other as well. GetMaxHp and
 * GetMaxMp both go through GetBaseStat. GetBaseStat builds a race's record on its first request
 * and keeps it in a shared static Hashtable for every later call.
 */
using UnityEngine;
using System.Collections;

namespace PridaRix
{
    // 레벨 업 테이블

    class JDLevelUpTable
    {
        /// <summary>
        /// Cache of built BaseStat records keyed by race id. Only GetBaseStat fills it and nothing
        /// removes entries, so a change to that switch reaches only races that have not yet been
        /// requested.
        /// </summary>
        private static Hashtable _baseStats = new Hashtable();

        // 레벨 리턴 (값에 따른 범위 확인)
        public static uint GetLevel(uint exp)
        {
            if (exp < 0)
                return 0;

            // Each test returns the first level whose exclusive upper bound exceeds exp, so a
            // threshold value belongs to the next level: exp 1299 gives 1, exp 1300 gives 2 and
            // exp 6712 gives 3.
            if (exp < 1300) { return 1; }
            if (exp < 6712) { return 2; }
            if (exp < 14704) { return 3; }
            if (exp < 25546) { return 4; }
            if (exp < 39322) { return 5; }
            if (exp < 56242) { return 6; }
            if (exp < 76402) { return 7; }
            if (exp < 99944) { return 8; }
            if (exp < 127072) { return 9; }
            if (exp < 157852) { return 10; }
            if (exp < 192292) { return 11; }
            if (exp < 230596) { return 12; }
            if (exp < 272836) { return 13; }
            if (exp < 318928) { return 14; }
            if (exp < 369184) { return 15; }
            if (exp < 423484) { return 16; }
            if (exp < 481984) { return 17; }
            if (exp < 544678) { return 18; }
            if (exp < 611542) { return 19; }
            if (exp < 682882) { return 20; }
            if (exp < 758482) { return 21; }
            if (exp < 838462) { return 22; }
            if (exp < 922942) { return 23; }
            if (exp < 1011844) { return 24; }
            if (exp < 1105276) { return 25; }
            if (exp < 1203346) { return 26; }
            if (exp < 1305946) { return 27; }
            if (exp < 1413172) { return 28; }
            if (exp < 1525120) { return 29; }
            if (exp < 1641652) { return 30; }
            if (exp < 1762852) { return 31; }
            if (exp < 1888804) { return 32; }
            if (exp < 2019592) { return 33; }
            if (exp < 2155042) { return 34; }
            if (exp < 2295226) { return 35; }
            if (exp < 2440216) { return 36; }
            if (exp < 2590048) { return 37; }
            if (exp < 2744902) { return 38; }
            if (exp < 2904454) { return 39; }
            // Any exp of 2904454 or more gives 40 with no upper cap, so exp above the 3068799 that
            // GetExp lists for level 40 still reports level 40.
            return 40;
        }

        // 최대 레벨
        public static uint GetMaxLevel()
        { return 40; }



        // 레벨업 경험치 리턴
        public static bool GetExp(uint level, ref uint minExp, ref uint maxExp)
        {
            // Each case sets minExp to the bound at which GetLevel starts returning that level and
            // maxExp to one below the next bound. Level 2 gives 1300 to 6711, which matches
            // GetLevel(1300) == 2 and GetLevel(6712) == 3.
            switch (level)
            {
                case 1: minExp = 0 ; maxExp = 1299 ; return true ;
                case 2: minExp = 1300 ; maxExp = 6711 ; return true ;
                case 3: minExp = 6712 ; maxExp = 14703 ; return true ;
                case 4: minExp = 14704 ; maxExp = 25545 ; return true ;
                case 5: minExp = 25546 ; maxExp = 39321 ; return true ;
                case 6: minExp = 39322 ; maxExp = 56241 ; return true ;
                case 7: minExp = 56242 ; maxExp = 76401 ; return true ;
                case 8: minExp = 76402 ; maxExp = 99943 ; return true ;
                case 9: minExp = 99944 ; maxExp = 127071 ; return true ;
                case 10: minExp = 127072 ; maxExp = 157851 ; return true ;
                case 11: minExp = 157852 ; maxExp = 192291 ; return true ;
                case 12: minExp = 192292 ; maxExp = 230595 ; return true ;
                case 13: minExp = 230596 ; maxExp = 272835 ; return true ;
                case 14: minExp = 272836 ; maxExp = 318927 ; return true ;
                case 15: minExp = 318928 ; maxExp = 369183 ; return true ;
                case 16: minExp = 369184 ; maxExp = 423483 ; return true ;
                case 17: minExp = 423484 ; maxExp = 481983 ; return true ;
                case 18: minExp = 481984 ; maxExp = 544677 ; return true ;
                case 19: minExp = 544678 ; maxExp = 611541 ; return true ;
                case 20: minExp = 611542 ; maxExp = 682881 ; return true ;
                case 21: minExp = 682882 ; maxExp = 758481 ; return true ;
                case 22: minExp = 758482 ; maxExp = 838461 ; return true ;
                case 23: minExp = 838462 ; maxExp = 922941 ; return true ;
                case 24: minExp = 922942 ; maxExp = 1011843 ; return true ;
                case 25: minExp = 1011844 ; maxExp = 1105275 ; return true ;
                case 26: minExp = 1105276 ; maxExp = 1203345 ; return true ;
                case 27: minExp = 1203346 ; maxExp = 1305945 ; return true ;
                case 28: minExp = 1305946 ; maxExp = 1413171 ; return true ;
                case 29: minExp = 1413172 ; maxExp = 1525119 ; return true ;
                case 30: minExp = 1525120 ; maxExp = 1641651 ; return true ;
                case 31: minExp = 1641652 ; maxExp = 1762851 ; return true ;
                case 32: minExp = 1762852 ; maxExp = 1888803 ; return true ;
                case 33: minExp = 1888804 ; maxExp = 2019591 ; return true ;
                case 34: minExp = 2019592 ; maxExp = 2155041 ; return true ;
                case 35: minExp = 2155042 ; maxExp = 2295225 ; return true ;
                case 36: minExp = 2295226 ; maxExp = 2440215 ; return true ;
                case 37: minExp = 2440216 ; maxExp = 2590047 ; return true ;
                case 38: minExp = 2590048 ; maxExp = 2744901 ; return true ;
                case 39: minExp = 2744902 ; maxExp = 2904453 ; return true ;
                case 40: minExp = 2904454 ; maxExp = 3068799 ; return true ;
            }
            // Level 0 or any level above 40 matches no case, so this returns false and leaves both
            // ref arguments as the caller passed them.
            return false;


        }

        // 최고 체력
        public static uint GetMaxHp(TorchRaceContext.eRaceID objectType, uint level)
        {
            TorchRaceContext.BaseStat data = GetBaseStat(objectType);
            // HP grows linearly from baseHp at level 1: an assassin at level 10 gets 350 + 9 * 40
            // = 710. The level - 1 term is unsigned, so callers are expected to pass a level of at
            // least 1.
            return data.baseHp + (level - 1) * data.hpUnit;
        }


        // 최태 마나
        public static uint GetMaxMp(TorchRaceContext.eRaceID objectType, uint level)
        {
            TorchRaceContext.BaseStat data = GetBaseStat(objectType);
            uint iData = data.baseMp + (level - 1) * data.mpUnit;
            // Caps the linear value at the race's maxMp, comparing int casts of both values. A
            // wizard at level 20 computes 50 + 19 * 15 = 335 and is capped to 200. An assassin at
            // level 10 gets 30 + 9 * 10 = 120, which is under the cap.
            return (uint)Mathf.Min((int)iData, (int)data.maxMp);
        }


        // 기본 스탯
        public static TorchRaceContext.BaseStat GetBaseStat(TorchRaceContext.eRaceID objectType)
        {
            // Returns the cached record when this race was built before, so the switch below runs
            // at most once per race id.
            if (_baseStats.ContainsKey(objectType))
            {
                return (TorchRaceContext.BaseStat)_baseStats[objectType];
            }

            // Only objectType is set here. A race id with no case below keeps whatever defaults
            // BaseStat gives its other fields, and that record is cached like the others.
            TorchRaceContext.BaseStat baseStat = new TorchRaceContext.BaseStat();
            baseStat.objectType = objectType;

            switch (objectType)
            {
                case TorchRaceContext.eRaceID.e_Assassin:
                    {
                        baseStat.hpUnit = 40;
                        baseStat.mpUnit = 10;

                        baseStat.attUnit = 1.0f;
                        baseStat.defUnit = 1.01f;

                        baseStat.attSpeed = 1.0f;
                        baseStat.movSpeed = 1.0f;

                        baseStat.baseHp = 350;
                        baseStat.baseMp = 30;
                        baseStat.maxMp = 200;
                    }
                    break;
            
                // The wizard and vanquisher entries differ only in defUnit, 1.0 against 0.99.
                case TorchRaceContext.eRaceID.RACE_WIZARD:
                    {
                        baseStat.hpUnit = 5;
                        baseStat.mpUnit = 15;

                        baseStat.attUnit = 1.0f;
                        baseStat.defUnit = 1.0f;

                        baseStat.attSpeed = 1.0f;
                        baseStat.movSpeed = 1.0f;

                        baseStat.baseHp = 200;
                        baseStat.baseMp = 50;
                        baseStat.maxMp = 200;
                    }
                    break;
            
                case TorchRaceContext.eRaceID.e_Vanquisher:
                    {
                        baseStat.hpUnit = 5;
                        baseStat.mpUnit = 15;

                        baseStat.attUnit = 1.0f;
                        baseStat.defUnit = 0.99f;

                        baseStat.attSpeed = 1.0f;
                        baseStat.movSpeed = 1.0f;

                        baseStat.baseHp = 200;
                        baseStat.baseMp = 50;
                        baseStat.maxMp = 200;
                    }
                    break;
            }

            // The check above has shown the key is absent, so this Add does not meet a duplicate
            // key.
            _baseStats.Add(objectType, baseStat);
            return baseStat;
        }
    }
}
