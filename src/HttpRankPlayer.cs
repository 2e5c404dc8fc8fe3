/*
 * Maps one player's ranking row in the http_rankplayer table, marked E_Dynamic, with id as the
 * primary key. SaveDB writes this object's values through the DBManager singleton's
 * MHttpRankPlayerDB. It updates the existing row for the current player, or inserts a new row when
 * none is found. This instance itself is never stored; its twelve ranking fields are copied onto
 * another instance that is.
 */
using DB;

/// <summary>
/// 排行榜玩家动态表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "http_rankplayer", TableType = DB_Type_Enum.E_Dynamic)]
public class HttpRankPlayer
{
    public HttpRankPlayer()
    {
    }

    /// <summary>
    /// 序列
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 玩家排位 表内自增
    /// </summary>
    [DBColumn(Name = "rankId", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int rankId { get; set; }

    /// <summary>
    /// 玩家ID
    /// </summary>
    [DBColumn(Name = "userId", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int userId { get; set; }

    /// <summary>
    /// 玩家段位(主段位，根据分数计算)
    /// </summary>
    [DBColumn(Name = "rankLv", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int rankLv { get; set; }

    /// <summary>
    /// 玩家副段位(副段位，胜败计算)
    /// </summary>
    [DBColumn(Name = "srankLv", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int srankLv { get; set; }

    /// <summary>
    /// 玩家状态:加油：0、升3、持2、锁1 降4
    /// </summary>
    [DBColumn(Name = "status", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int status { get; set; }

    /// <summary>
    /// 玩家分数（段位）默认加3000开始 
    /// </summary>
    [DBColumn(Name = "point", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int point { get; set; }

    /// <summary>
    /// 玩家分数（总分）
    /// </summary>
    [DBColumn(Name = "totalPoint", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int totalPoint { get; set; }

    /// <summary>
    /// 玩家连胜
    /// </summary>
    [DBColumn(Name = "straight", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int straight { get; set; }

    /// <summary>
    /// 上次排名
    /// </summary>
    [DBColumn(Name = "upRank", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int upRank { get; set; }

    /// <summary>
    /// 下来排名
    /// </summary>
    [DBColumn(Name = "downRank", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int downRank { get; set; }

    /// <summary>
    /// 胜利次数
    /// </summary>
    [DBColumn(Name = "win", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int win { get; set; }

    /// <summary>
    /// 失败次数
    /// </summary>
    [DBColumn(Name = "lose", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int lose { get; set; }

    /// <summary>
    /// Both branches copy the same twelve fields and must stay in step. A field added to only one
    /// block would be saved on update only or on insert only.
    /// </summary>
    public void SaveDB()
    {
        // The lookup key is the userId of Tags.MHttpPlayer, not this object's own userId, which is
        // only copied into the row below.
        HttpRankPlayer curHttpRankPlayer = MonoSingleton<DBManager>.ShareInstance.MHttpRankPlayerDB.GetHttpRankPlayerByUserId(Tags.MHttpPlayer.userId);
        if (curHttpRankPlayer != null)
        {
            // Every field except id is copied, so the stored row keeps its primary key while all
            // ranking values are replaced.
            curHttpRankPlayer.downRank = downRank;
            curHttpRankPlayer.point = point;
            curHttpRankPlayer.rankId = rankId;
            curHttpRankPlayer.rankLv = rankLv;
            curHttpRankPlayer.srankLv = srankLv;
            curHttpRankPlayer.status = status;
            curHttpRankPlayer.straight = straight;
            curHttpRankPlayer.totalPoint = totalPoint;
            curHttpRankPlayer.upRank = upRank;
            curHttpRankPlayer.userId = userId;
            curHttpRankPlayer.win = win;
            curHttpRankPlayer.lose = lose;
            // Update receives the instance returned by the lookup, which now holds this object's
            // values.
            MonoSingleton<DBManager>.ShareInstance.MHttpRankPlayerDB.Update(curHttpRankPlayer);
        }
        else
        {
            // No row was found, so a fresh instance is filled with the same twelve fields. Its id
            // is never set here and is still 0 when passed to Insert.
            curHttpRankPlayer = new HttpRankPlayer();
            curHttpRankPlayer.downRank = downRank;
            curHttpRankPlayer.point = point;
            curHttpRankPlayer.rankId = rankId;
            curHttpRankPlayer.rankLv = rankLv;
            curHttpRankPlayer.srankLv = srankLv;
            curHttpRankPlayer.status = status;
            curHttpRankPlayer.straight = straight;
            curHttpRankPlayer.totalPoint = totalPoint;
            curHttpRankPlayer.upRank = upRank;
            curHttpRankPlayer.userId = userId;
            curHttpRankPlayer.win = win;
            curHttpRankPlayer.lose = lose;
            MonoSingleton<DBManager>.ShareInstance.MHttpRankPlayerDB.Insert(curHttpRankPlayer);
        }
    }
}
