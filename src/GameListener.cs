/*
 * Applies game events to shared state: damage lowers the board's current HP and broadcasts an
 * HP-change message, kills advance achievement and daily-task counters, and coin, diamond and
 * artifact changes compute a new total from the player's stored value and write it back through
 * the game data. Coin and artifact changes then refresh the main UI's reminders.
 */
using UnityEngine;

/// <summary>
/// all implements must be call in main thread
/// </summary>
public class GameListener : MonoSingleton<GameListener>
{
    public GameListener()
    {
    }

    public void HitDamage(BigInteger bn)
    {
        MonoSingleton<BoardData>.ShareInstance._curHp -= bn;
        // Clamping before the message is sent means listeners see zero, never a negative HP; e.g.
        // 30 HP hit for 50 ends at 0.
        if (MonoSingleton<BoardData>.ShareInstance._curHp < 0) { MonoSingleton<BoardData>.ShareInstance._curHp = 0; }
        Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));
    }

    /// <summary>
    /// KILL ZOMBIE
    /// </summary>
    public void KillZombie(int zombieType,BigInteger maxHp)
    {
        AchievementUIManager.UpdateAchievementState(1, new BigInteger(1));
        DailyTaskUIManager.UpdateDailyTaskState(4, 1);
        DailyTaskUIManager.UpdateDailyTaskState(5, 1);
    }

    public void KillBoss(int bossType, BigInteger maxHp)
    {
        AchievementUIManager.UpdateAchievementState(5, new BigInteger(1));
        DailyTaskUIManager.UpdateDailyTaskState(6, 1);
        DailyTaskUIManager.UpdateDailyTaskState(7, 1);
    }


    /// <summary>
    ///  ADD COIN, DIAMOND, ARTIFACT
    /// </summary>
    public void AddCoin(BigInteger coin)
    {
        BigInteger newCoin = coin + GameManager.MGameData.MPlayerInfo.coin;
        string newCoinStr = newCoin.ToString ();
        // When the number's text has a fractional part, only the digits before the first dot are
        // kept, so the stored coin string stays whole.
        if (newCoinStr.Contains ("."))
        {
            newCoinStr = newCoinStr.Substring(0,newCoinStr.IndexOf (".")); 
        }
        // Diamond is passed as -1 here, just as AddDiamond passes "-1" for coin; the achievement
        // then gets the amount gained, not the new total.
        GameManager.MGameData.UpdateCoinOrDiamond(newCoinStr, -1);
        AchievementUIManager.UpdateAchievementState(2, coin);
        MainGameUIManager.ShareInstance.LeaderUIReminder();
    }


    public void SubCoin(BigInteger coin)
    {
        BigInteger newCoin = GameManager.MGameData.MPlayerInfo.coin - coin;
        // Spending more than is held stores 0, e.g. 40 coins minus 100 writes "0".
        if (newCoin < 0) { newCoin = new BigInteger ("0",10); }
        GameManager.MGameData.UpdateCoinOrDiamond(newCoin.ToString(), -1);
        MainGameUIManager.ShareInstance.LeaderUIReminder();
    }


    public void AddDiamond(int diamond)
    {

        int newDiamond = GameManager.MGameData.MPlayerInfo.diamond + diamond;
        GameManager.MGameData.UpdateCoinOrDiamond("-1", newDiamond);

    }

    public void SubDiamond(int diamond)
    {
        int newDiamond = GameManager.MGameData.MPlayerInfo.diamond- diamond;
        GameManager.MGameData.UpdateCoinOrDiamond("-1", newDiamond);
    }

    public void AddArtifact(int artifact)
    {

        int newArtifact = GameManager.MGameData.MPlayerInfo.artifact + artifact;
        GameManager.MGameData.UpdateArtifact(newArtifact);
        MainGameUIManager.ShareInstance.ArtifactUIReminder();

    }

    public void SubArtifact(int artifact)
    {
        int newArtifact = GameManager.MGameData.MPlayerInfo.artifact - artifact;
        GameManager.MGameData.UpdateArtifact(newArtifact);
        MainGameUIManager.ShareInstance.ArtifactUIReminder();
    }


}
