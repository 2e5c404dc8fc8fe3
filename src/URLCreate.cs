/// <summary>
/// These are static but not readonly, so any entry can be reassigned at runtime. Every entry
/// repeats the same host and port, so moving the server means changing each string.
/// </summary>
public class URLCreate
{
    /// <summary>
    /// 创建用户
    /// </summary>
    public static string CreateUser = "http://203.0.113.10:8080/api/user/zombieLogin2.do";
    /// <summary>
    /// 登陆
    /// </summary>
    public static string LoginUrl = "http://203.0.113.10:8080/api/user/zombieLogin.do";
    /// <summary>
    /// 获取排名信息
    /// </summary>
    public static string GetRankUrl = "http://203.0.113.10:8080/api/user/zombieGetRank.do";
    /// <summary>
    /// 开始PK
    /// </summary>
    public static string ReadyPK = "http://203.0.113.10:8080/api/user/zombieReadyPK.do";
    /// <summary>
    /// PK结束
    /// </summary>
    public static string OverPK = "http://203.0.113.10:8080/api/user/zombieFinishPK.do";

    /// <summary>
    /// 获取top3
    /// </summary>
    public static string Top3 = "http://203.0.113.10:8080/api/user/zombieTOP3.do";
    /// <summary>
    /// 查看是否有奖励
    /// alibi    type
    /// 1   是星星排行
    /// 2   是等级排名
    /// </summary>
    public static string Reward = "http://203.0.113.10:8080/api/user/zombieReward.do";

    /// <summary>
    /// 领取奖励
    /// </summary>
    public static string Reward2 = "http://203.0.113.10:8080/api/user/zombieReward2.do";

    /// <summary>
    /// 获取排行榜信息
    /// 
    /// </summary>
    public static string RankList = "http://203.0.113.10:8080/api/user/floorRank.do";

    /// <summary>
    /// 领取排行榜排名奖励
    /// alibi    type
    /// 1   是星星排行
    /// 2   是等级排名
    /// class    index  位置
    /// </summary>
    public static string GetRankGift = "http://203.0.113.10:8080/api/user/getZombieReward2.do";

    /// <summary>
    /// 设置排名
    /// </summary>
    public static string SaveRankLevel = "http://203.0.113.10:8080/api/user/saveFloor.do";
}
