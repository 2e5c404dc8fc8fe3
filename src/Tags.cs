/*
 * Static store shared across scenes: the local player, the PK opponent and rank record, rank and
 * reward lists, guide thresholds and tuning constants. The three record properties each keep one
 * object and copy incoming values into it instead of replacing the reference, so code holding the
 * returned object keeps seeing current data. The helper methods turn a player's attack strings
 * into one attack number, map player levels to the zombie types that may appear, and map rarity
 * and rank numbers to display labels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Tags {
    
    /// <summary>
    /// The setter hands the new value to CoverOther on the stored instance, so the reference the
    /// getter returns never changes.
    /// </summary>
    public static HttpPlayer MHttpPlayer {
        get {
            return _httpPlayer;
        } set {
            _httpPlayer.CoverOther(value);
        }
    }
    private static HttpPlayer _httpPlayer = new HttpPlayer();
    public static bool isWin = false;

    /// <summary>
    /// Combines the two dps strings into one attack value: 0.7 × leadDps plus 0.25 × heroDps
    /// divided by the number of nonzero hero levels. For leadDps 100, heroDps 800 and four nonzero
    /// levels, that is 70 + 0.25 × 200 = 120. heroLevel must hold at least ten comma-separated
    /// integers, or int.Parse or the array index throws; only the first ten are read. A result that
    /// truncates to 0 is replaced by 3.
    /// </summary>
    public static BigInteger GetPlayerAttack(HttpPlayer player) {
        string dp = player.heroDps.Contains (".") ? player.heroDps : player.heroDps + ".0";
        string dp2 = player.leadDps.Contains (".") ? player.leadDps : player.leadDps + ".0";
        BigNumber atk1 = new BigNumber(dp);
        BigNumber atk2 = new BigNumber(dp2);
        Dictionary<int, int> hs = new Dictionary<int, int>();
        string[] levelSplit = player.heroLevel.Split (',');
        for(int i = 1; i <= 10; i++)
        {
            int level = int.Parse(levelSplit[i-1]);
            if(level != 0)
            {
                hs.Add(i, level);
            }
        }
        BigNumber wuqiAtk = atk2 * new BigNumber("0.7");
        // With no nonzero levels the hero share is set to zero instead of dividing by a zero
        // count.
        BigNumber heroAtk = (hs.Count == 0) ? new BigNumber("0.0") : atk1 / new BigNumber(hs.Count.ToString() + ".0");
        BigNumber heroAtk1 = new BigNumber("0.25") * heroAtk;
        BigInteger result = new BigInteger((wuqiAtk + heroAtk1).ToIntString(), 10);

        if(result == 0)
        {
            result = new BigInteger("3", 10);
        }
        return result;
    }

    public static HttpRankPlayer MRankPlayer
    {
        get
        {
            return _rankPlayer;
        }
        set
        {
            // Copies each field into the stored instance so the reference the getter returns stays
            // the same.
            _rankPlayer.id = value.id;
            _rankPlayer.point = value.point;
            _rankPlayer.rankId = value.rankId;
            _rankPlayer.rankLv = value.rankLv;
            _rankPlayer.srankLv = value.srankLv;
            _rankPlayer.status = value.status;
            _rankPlayer.straight = value.straight;
            _rankPlayer.totalPoint = value.totalPoint;
            _rankPlayer.upRank = value.upRank;
            _rankPlayer.downRank = value.downRank;
            _rankPlayer.userId = value.userId;
            _rankPlayer.win = value.win;
            _rankPlayer.lose = value.lose;
        }
    }
    private static HttpRankPlayer _rankPlayer = new HttpRankPlayer();

    public static string _pkId = string.Empty;
    public static Dictionary<string, object> _pkResult = new Dictionary<string, object>();
    public static HttpPlayer MRankOtherPlayer
    {
        get
        {
            return _rankOtherPlayer;
        }
        set
        {
            _rankOtherPlayer.id = value.id;
            _rankOtherPlayer.name = value.name;
            _rankOtherPlayer.password = value.password;
            _rankOtherPlayer.gateLevel = value.gateLevel;
            _rankOtherPlayer.cengLevel = value.cengLevel;
            _rankOtherPlayer.diamonds = value.diamonds;
            _rankOtherPlayer.gold = value.gold;
            _rankOtherPlayer.artifactPoint = value.artifactPoint;
            _rankOtherPlayer.heroLevel = value.heroLevel;
            _rankOtherPlayer.equipment = value.equipment;
            _rankOtherPlayer.heroDps = value.heroDps;
            _rankOtherPlayer.leadDps = value.leadDps;
            _rankOtherPlayer.crit = value.crit;
            _rankOtherPlayer.regenerationTimes = value.regenerationTimes;
            _rankOtherPlayer.artifactLv = value.artifactLv;
            _rankOtherPlayer.systemTime = value.systemTime;
            _rankOtherPlayer.userId = value.userId;
            _rankOtherPlayer.loginName = value.loginName;
        }
    }
    private static HttpPlayer _rankOtherPlayer = new HttpPlayer();

    public static List<HttpPlayer> _rankTops = new List<HttpPlayer>();
    public static List<HttpReward> _rewards = new List<HttpReward>();
    public static HttpReward _data = new HttpReward();

    public static string TagFirst = "first";
    public static string TagGuide = "guide";
    public static string TagName = "name";
    public static string TagCanGuide = "canGuide";
    public static string TagEquipGuide = "equipGuide";
    public static string TagArtifactGuide = "artifactGuide";
    public static int _canHero = 2;
    public static int _canShowGuide = 5;
    public static int _equipShowGuide = 10;
    public static int _pkGuide = 12;
    public static int rankLv1 = 0;
    public static int srankLv1 = 0;
    public static int point1 = 0;
    public static int rankLv2 = 0;
    public static int srankLv2 = 0;
    public static int point2 = 0;
    public static float _flushTime = 0.8f;
    public static int DropWeaponLevel = 14;
    public static int RobbersWorkCount = 10;
    public static int RobbersWorkOneTime = 10;
    public static int MaxChatCount = 10;

    /// <summary>
    /// Zombie types unlock in five-level bands. Below level 6 only id 1 is allowed; from level 6
    /// on, each band allows every id up to its limit, which rises by one every five levels up to 9
    /// for levels 41 to 45. For example, level 23 allows ids up to 5. From level 46 on the result
    /// is always false.
    /// </summary>
    public static bool IsFactoryCanShowZombie(int zId, int playerLevel) {
        if (playerLevel < 6 && zId == 1) {
            return true;
        }
        if (playerLevel < 11 && playerLevel >= 6 && zId <= 2) {
            return true;
        }
        if (playerLevel < 16 && playerLevel >= 11 && zId <= 3) {
            return true;
        }
        if (playerLevel < 21 && playerLevel >= 16 && zId <= 4) {
            return true;
        }
        if (playerLevel < 26 && playerLevel >= 21 && zId <= 5) {
            return true;
        }
        if (playerLevel < 31 && playerLevel >= 26 && zId <= 6) {
            return true;
        }
        if (playerLevel < 36 && playerLevel >= 31 && zId <= 7) {
            return true;
        }
        if (playerLevel < 41 && playerLevel >= 36 && zId <= 8) {
            return true;
        }
        if(playerLevel < 46 && playerLevel >= 41 && zId <= 9) {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Returns the id that IsFactoryCanShowZombie newly allows at the first level of a band, from 6
    /// → 2 through 41 → 9; any other level returns 0.
    /// </summary>
    public static int GetNewZombieIdByLevel(int level) {
        if (level == 6) {
            return 2;
        }
        if (level == 11) {
            return 3;
        }
        if (level == 16) {
            return 4;
        }
        if (level == 21) {
            return 5;
        }
        if (level == 26) {
            return 6;
        }
        if (level == 31) {
            return 7;
        }
        if (level == 36) {
            return 8;
        }
        if (level == 41) {
            return 9;
        }
        return 0;
    }
    
    /// <summary>
    /// Levels 1 to 5 each have their own label; any other level gets the same label as level 2.
    /// </summary>
    public static string GetStringByRarityLevel(int level) {
        if (level == 1) {
            return "普通";
        } else if (level == 2) {
            return "稀有";
        } else if (level == 3) {
            return "史诗";
        } else if (level == 4) {
            return "传说";
        } else if (level == 5) {
            return "远古传说";
        }
        
        return "稀有";
    }

    /// <summary>
    /// rankLv 5 or above with srankLv 3 or above returns the top label with the point count
    /// appended. Otherwise the tier label for rankLv 1 to 5 is followed by a, b or c for srankLv 3,
    /// 2 or 1. Values outside those ranges give an empty part.
    /// </summary>
    public static string GetStringByRankLvAndSRankLv(int rankLv, int srankLv, int point) {
        if (rankLv >= 5 && srankLv >= 3) {
            return "王者大神a胜点" + point;
        }
        
        string hname = string.Empty;
        if (rankLv == 1) {
            hname = "塑料勇者";
        } else if (rankLv == 2) {
            hname = "荣耀黄金";
        } else if (rankLv == 3) {
            hname = "超凡钻石";
        } else if (rankLv == 4) {
            hname = "无敌大师";
        } else if (rankLv == 5) {
            hname = "王者大神";
        }
        string sname = string.Empty;
        if (srankLv == 3) {
            sname = "a";
        } else if (srankLv == 2) {
            sname = "b";
        } else if (srankLv == 1) {
            sname = "c";
        }
        return hname + sname;
    }
    
    /// <summary>
    /// Decodes a rank stored as tens and units: 42 gives rankLv 4 and srankLv 2.
    /// </summary>
    public static string GetStringByRank(int value) {
        int rankLv = value / 10;
        int srankLv = value % 10;
        return GetStringByRankLvAndSRankLv2(rankLv, srankLv);
    }
    
    /// <summary>
    /// Same tier and sub-level mapping as GetStringByRankLvAndSRankLv, without the top-rank point
    /// label.
    /// </summary>
    public static string GetStringByRankLvAndSRankLv2(int rankLv, int srankLv) {
        string hname = string.Empty;
        if (rankLv == 1) {
            hname = "塑料勇者";
        } else if (rankLv == 2) {
            hname = "荣耀黄金";
        } else if (rankLv == 3) {
            hname = "超凡钻石";
        } else if (rankLv == 4) {
            hname = "无敌大师";
        } else if (rankLv == 5) {
            hname = "王者大神";
        }
        string sname = string.Empty;
        if (srankLv == 3) {
            sname = "a";
        } else if (srankLv == 2) {
            sname = "b";
        } else if (srankLv == 1) {
            sname = "c";
        }
        return hname + sname;
    }
}
