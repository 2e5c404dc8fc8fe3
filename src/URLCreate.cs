/// <summary>
/// Every entry is built on HttpUrl.host, the server's scheme, host and port.
/// </summary>
public class URLCreate
{
    /// <summary>
    /// 创建用户
    /// </summary>
    public static string CreateUser = HttpUrl.host + "/api/user/zombieLogin2.do";
    /// <summary>
    /// 登陆
    /// </summary>
    public static string LoginUrl = HttpUrl.host + "/api/user/zombieLogin.do";
    /// <summary>
    /// 获取排名信息
    /// </summary>
    public static string GetRankUrl = HttpUrl.host + "/api/user/zombieGetRank.do";
    /// <summary>
    /// 开始PK
    /// </summary>
    public static string ReadyPK = HttpUrl.host + "/api/user/zombieReadyPK.do";
    /// <summary>
    /// PK结束
    /// </summary>
    public static string OverPK = HttpUrl.host + "/api/user/zombieFinishPK.do";

    /// <summary>
    /// 获取top3
    /// </summary>
    public static string Top3 = HttpUrl.host + "/api/user/zombieTOP3.do";
    /// <summary>
    /// 查看是否有奖励
    /// alibi    type
    /// 1   是星星排行
    /// 2   是等级排名
    /// </summary>
    public static string Reward = HttpUrl.host + "/api/user/zombieReward.do";

    /// <summary>
    /// 领取奖励
    /// </summary>
    public static string Reward2 = HttpUrl.host + "/api/user/zombieReward2.do";

    /// <summary>
    /// 获取排行榜信息
    /// 
    /// </summary>
    public static string RankList = HttpUrl.host + "/api/user/floorRank.do";

    /// <summary>
    /// 领取排行榜排名奖励
    /// alibi    type
    /// 1   是星星排行
    /// 2   是等级排名
    /// class    index  位置
    /// </summary>
    public static string GetRankGift = HttpUrl.host + "/api/user/getZombieReward2.do";

    /// <summary>
    /// 设置排名
    /// </summary>
    public static string SaveRankLevel = HttpUrl.host + "/api/user/saveFloor.do";
}
