/*
 * Reward kinds for PK results, numbered 0 to 6 from E_Gold.
 */
using UnityEngine;

/// <summary>
/// PK奖励类型
/// </summary>
public enum PKGift_Type_Enum
{
    E_Gold,
    E_Diamond,
    E_Cailiao,
    E_Weapon,
    E_ArtifactPoint,
    E_Hero,
    E_SkillPoint
}
