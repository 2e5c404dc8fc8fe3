/*
 * Shared definitions used across the UI, message and audio code: delegate signatures for
 * messaging, loading and UI state changes, plus enums for message types, UI states and types,
 * music clips and categories, registration modes, scenes and log types. The enums carry no
 * explicit values, and in each one E_None is first, so it is the default value 0.
 */
using UnityEngine;

public class UIDefine {

    /// <summary>
    /// The signature every MessageManager listener must match; it receives the whole MessageInfo.
    /// </summary>
    public delegate void MessageEvent(MessageInfo mess);
    public delegate void LoadCallback(object obj);
    public delegate void UIChangeState(object obj, UI_State_Enum oldState, UI_State_Enum newState);

    /// <summary>
    /// 发送消息枚举
    /// </summary>
    public enum Message_Type_Enum
    {
        /// <summary>
        /// MessageManager's enum overloads use each member's ToString text as the key, so renaming
        /// a member changes the key its listeners use.
        /// </summary>
        E_None,
        E_Currency_Change,
        E_GateLevel_Change,
        E_HP_Change,
        E_FarmerLevelUpdate,
        E_FarmerUILevelChange,
        E_LeaderSkillLevelUp,
        E_Artifact_Change,
        E_Equip_Change,
        E_LeaderChange,
        E_FarmerCreate,
    }

    /// <summary>
    /// UI状态控制
    /// </summary>
    public enum UI_State_Enum {
        E_None,
        E_Init,
        E_Load,
        E_Ready,
        E_Disable,
        E_Close,
    }

    /// <summary>
    /// UI所有类型
    /// </summary>
    public enum UI_Type_Enum {
        E_None,
        /// <summary>
        /// Each member except E_None and E_HeroCtrl has a case in PathTools.GetPathByUIType, and
        /// each except E_None has one in GetScriptTypeByUIType.
        /// </summary>
        E_MainGameUI,
        E_HeroUI,
        E_HeroCtrl,
        E_MainGameTitle,
        E_HeroInfo,
        E_LeaderCtrl,
        E_PKGameTitle,
        E_PKUIPanel,
        E_PKLoad,
        E_NewHero, 
        E_InfoPopup,
        E_PKTime,
        E_DailyTask,
        E_AchievementUIPanel,
        E_SkillTreeUIPanel,
        E_OfflinePanel,
        E_PkPopup,
        E_Login,
        E_SignTask,
        E_RankList,
    }

    /// <summary>
    /// 背景音乐
    /// </summary>
    public enum Music_Enum
    {
        E_None,
        /// <summary>
        /// Each member except E_None maps to a resource path in PathTools.GetPathByMusicEnum.
        /// </summary>
        E_RecruitmentHero,
        E_SkillLeader2,
        E_SkillLeader3,
        E_SkillLeader4,
        E_SkillLeader5,
        E_SkillLeader6,
        E_SkillLeader7,
        E_AttackLeft,
        E_AttackRight,
        E_LevelUp,
        E_EnemyDead1,
        E_EnemyDead2,
        E_BtnClick,
        E_CoinGet,
        E_HeroAttack1,
        E_HeroAttack2,
        E_HeroLevel,
        E_BGM,
        E_BossDead,
        E_PKWin,
        E_PKLose,
        E_PKBG,
        E_PKLast,
       
    }

    /// <summary>
    /// 音频类型
    /// </summary>
    public enum Music_Type_Enum
    {
        E_None,
        /// <summary>
        /// AudioManager tags pooled items with E_Effect or E_BGM, and CloseOther filters on these
        /// values.
        /// </summary>
        E_Effect,
        E_BGM,
    }

    /// <summary>
    /// 注册方式
    /// </summary>
    public enum Register_Type_Enum
    {
        E_None,
        E_Auto,
        E_NotAuto,
        E_Have,
    }

    /// <summary>
    /// 场景名称
    /// </summary>
    public enum Scene_Type_Enum
    {
        E_None,
        E_Cover,
        E_Load,
        E_Main,
        E_Story,
        E_PK
    }

    /// <summary>
    /// 日志显示
    /// </summary>
    public enum Log_Type_Enum
    {
        E_None,
        E_SteerBy,
        E_Catch,
        E_Success,
    }
   
}
