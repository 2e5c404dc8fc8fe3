/*
 * Maps UI type and music enum values to resource path strings and to the script Type attached to
 * each UI. Paths are built at call time by joining a folder prefix with an asset name. Changing a
 * prefix field therefore affects every path returned afterwards. AudioManager uses
 * GetPathByMusicEnum to resolve the clip it loads. The two UI lookups share the same enum, but
 * their case lists differ, so a value can map to a script and no path.
 */
using UnityEngine;
using System;

public class PathTools
{
    /// <summary>
    /// 通用UI路径
    /// </summary>
    public static string PathCommon = "UI/Common/";

    /// <summary>
    /// 工厂UI
    /// </summary>
    public static string PathFactory = "UI/Factory/";

    /// <summary>
    /// 主游戏UI
    /// </summary>
    public static string PathMainGame = "UI/MainGame/";

    /// <summary>
    /// 剧情UI
    /// </summary>
    public static string PathStory = "UI/Story/";

    /// <summary>
    /// 探索发现UI
    /// </summary>
    public static string PathDiscovery = "UI/Discovery/";

    /// <summary>
    /// 组合UI
    /// </summary>
    public static string PathTotal = "UI/Total/";

    /// <summary>
    /// A field rather than a constant, like the prefixes above; E_NewHero is the only UI path built
    /// from it.
    /// </summary>
    public static string PathEffect = "Effects/UI/";

    /// <summary>
    /// 根据UIType获取UI路径
    /// </summary>
    /// <param name="uiType"></param>
    /// <returns></returns>
    public static string GetPathByUIType(UIDefine.UI_Type_Enum uiType)
    {
        // Stays empty when no case matches.
        string str = string.Empty;
        // Example: E_MainGameUI gives "UI/MainGame/MainGameUIPanel". Most cases use the MainGame
        // prefix.
        switch (uiType)
        {
            case UIDefine.UI_Type_Enum.E_MainGameUI:
                str = PathMainGame + "MainGameUIPanel";
                break;
            case UIDefine.UI_Type_Enum.E_HeroUI:
                str = PathMainGame + "HeroUIPanel";
                break;
            case UIDefine.UI_Type_Enum.E_MainGameTitle:
                str = PathMainGame + "MainGameTitle";
                break;
            case UIDefine.UI_Type_Enum.E_HeroInfo:
                str = PathMainGame + "HeroInfoUIPanel";
                break;
            case UIDefine.UI_Type_Enum.E_LeaderCtrl:
                str = PathMainGame + "LeaderCtrl";
                break;
            case UIDefine.UI_Type_Enum.E_PKGameTitle:
                str = PathMainGame +"PKGameTitle";
                break;
            case UIDefine.UI_Type_Enum.E_PKUIPanel:
                str = PathMainGame + "PKUIPanel";
                break;
            case UIDefine.UI_Type_Enum.E_PKLoad:
                str = PathMainGame + "PKLoadUIPanel";
                break;
            // Built from the effect prefix, giving "Effects/UI/NewHero".
            case UIDefine.UI_Type_Enum.E_NewHero:
                str = PathEffect + "NewHero";
                break;
            case UIDefine.UI_Type_Enum.E_InfoPopup:
                str = PathMainGame + "InfoPopup";
                break;
            case UIDefine.UI_Type_Enum.E_PKTime:
                str = PathMainGame + "PKTimePanel";
                break;
            case UIDefine.UI_Type_Enum.E_DailyTask:
                str = PathMainGame + "DailyTaskUIPanel";
                break;
            case UIDefine.UI_Type_Enum.E_AchievementUIPanel:
                str = PathMainGame + "AchievementUIPanel";
                break;
            case UIDefine.UI_Type_Enum.E_SkillTreeUIPanel:
                str = PathMainGame + "SkillTreeUIPanel";
                break;
            case UIDefine.UI_Type_Enum.E_OfflinePanel:
                str = PathMainGame + "OfflineRewardsUIPanel";
                break;
            case UIDefine.UI_Type_Enum.E_PkPopup:
                str = PathMainGame + "PKPopupPanel";
                break;
            // Built from the story prefix, giving "UI/Story/LoginPanel".
            case UIDefine.UI_Type_Enum.E_Login:
                str = PathStory + "LoginPanel";
                break;
            case UIDefine.UI_Type_Enum.E_SignTask:
                str = PathMainGame + "SignUIPanel";
                break;
            case UIDefine.UI_Type_Enum.E_RankList:
                str = PathMainGame + "LevelRankUIPanel";
                break;
            // Reached by E_None and E_HeroCtrl; the call logs and returns an empty string.
            default:
                DebugEx.Log(uiType.ToString() + " Path isNull!");
                break;
        }
        return str;
    }

    /// <summary>
    /// 根据UIType与UILogicBase脚本类名Type
    /// </summary>
    /// <param name="uiType"></param>
    /// <returns></returns>
    public static Type GetScriptTypeByUIType(UIDefine.UI_Type_Enum uiType)
    {
        // Stays null when no case matches.
        Type type = null;
        switch (uiType)
        {
            case UIDefine.UI_Type_Enum.E_MainGameUI:
                type = typeof(MainGameUIManager);
                break;
            case UIDefine.UI_Type_Enum.E_HeroUI:
                type = typeof(HeroUIManager);
                break;
            // E_HeroCtrl has a script type here but no case in GetPathByUIType.
            case UIDefine.UI_Type_Enum.E_HeroCtrl:
                type = typeof(HeroCtrl);
                break;
            case UIDefine.UI_Type_Enum.E_MainGameTitle:
                type = typeof(MainGameTitleManager);
                break;
            case UIDefine.UI_Type_Enum.E_HeroInfo:
                type = typeof(HeroInfo);
                break;
            case UIDefine.UI_Type_Enum.E_LeaderCtrl:
                type = typeof(LeaderCtrl);
                break;
            case UIDefine.UI_Type_Enum.E_PKGameTitle:
                type = typeof(PKGameTitleCtrl);
                break;
            case UIDefine.UI_Type_Enum.E_PKUIPanel:
                type = typeof(PKUIPanelManager);
                break;
            case UIDefine.UI_Type_Enum.E_PKLoad:
                type = typeof(PKLoadManager);
                break;
            case UIDefine.UI_Type_Enum.E_NewHero:
                type = typeof(NewHeroCtrl);
                break;
            case UIDefine.UI_Type_Enum.E_InfoPopup:
                type = typeof(InfoPopupPanelCtrl);
                break;
            case UIDefine.UI_Type_Enum.E_PKTime:
                type = typeof(PKTimePanel);
                break;
            case UIDefine.UI_Type_Enum.E_DailyTask:
                type = typeof(DailyTaskUIManager);
                break;
            case UIDefine.UI_Type_Enum.E_AchievementUIPanel:
                type = typeof(AchievementUIManager);
                break;
            case UIDefine.UI_Type_Enum.E_SkillTreeUIPanel:
                type = typeof(SkillTreeUIManager);
                break;
            case UIDefine.UI_Type_Enum.E_OfflinePanel:
                type = typeof(OfflineRewardsUIPanel);
                break;
            case UIDefine.UI_Type_Enum.E_PkPopup:
                type = typeof(PKPopupAllManager);
                break;
            case UIDefine.UI_Type_Enum.E_Login:
                type = typeof(LoginPanelCtrl);
                break;
            case UIDefine.UI_Type_Enum.E_SignTask:
                type = typeof(SignTaskUIManager);
                break;
            case UIDefine.UI_Type_Enum.E_RankList:
                type = typeof(LevelRankListManager);
                break;
            // Reached by E_None; the call logs and returns null.
            default:
                DebugEx.Log(uiType.ToString() + " ScriptType isNull!");
                break;
        }
        return type;
    }

    /// <summary>
    /// 根据MusicEnum获取Path
    /// </summary>
    /// <param name="musicEnum"></param>
    /// <returns></returns>
    public static string GetPathByMusicEnum(UIDefine.Music_Enum musicEnum)
    {
        // Stays empty for unmapped values such as E_None, which return without a log.
        string path = string.Empty;
        if (musicEnum == UIDefine.Music_Enum.E_RecruitmentHero)
        {
            // Paths carry no file extension; AudioManager passes them to ResourceManager.LoadSync
            // as they are.
            path = "Music/RecruitmentHero";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_SkillLeader2)
        {
            path = "Music/SkillLeader2";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_SkillLeader3)
        {
            path = "Music/SkillLeader3";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_SkillLeader4)
        {
            path = "Music/SkillLeader4";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_SkillLeader5)
        {
            path = "Music/SkillLeader5";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_SkillLeader6)
        {
            path = "Music/SkillLeader6";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_SkillLeader7)
        {
            path = "Music/SkillLeader7";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_AttackLeft)
        {
            path = "Music/AttackLeft";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_AttackRight)
        {
            path = "Music/AttackRight";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_LevelUp)
        {
            path = "Music/LevelUp";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_EnemyDead1)
        {
            path = "Music/EnemyDead1";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_EnemyDead2)
        {
            path = "Music/EnemyDead2";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_BtnClick)
        {
            path = "Music/BtnClick";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_CoinGet)
        {
            path = "Music/CoinGet";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_HeroAttack1)
        {
            path = "Music/HeroAttack1";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_HeroAttack2)
        {
            path = "Music/HeroAttack2";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_HeroLevel)
        {
            path = "Music/HeroLevel";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_BGM)
        {
            path = "Music/BGM";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_BossDead)
        {
            path = "Music/BossDead";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_PKWin)
        {
            // The PK entries use lowercase asset names that differ from the enum text. Example:
            // E_PKWin gives "Music/pkwin".
            path = "Music/pkwin";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_PKLose)
        {
            path = "Music/pklose";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_PKBG)
        {
            // E_PKBG maps to "Music/pkmusic", not to a name derived from the enum.
            path = "Music/pkmusic";
        }
        else if (musicEnum == UIDefine.Music_Enum.E_PKLast)
        {
            path = "Music/pklast";
        }
        return path;
    }
}
