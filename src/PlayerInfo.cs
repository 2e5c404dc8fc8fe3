using DB;

/// <summary>
/// 玩家信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "playerinfo", TableType = DB_Type_Enum.E_Dynamic)]
public class PlayerInfo
{
    /// <summary>
    /// Row of the playerinfo table. isFirst is an int flag, not a bool, and gametutorial holds a
    /// tutorial stage from 0 to 12. coin is a BigInteger so it can pass the int range.
    /// </summary>
    public PlayerInfo() { }

    /// <summary>
    /// 编号
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 钻石
    /// </summary>
    [DBColumn(Name = "diamond", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int diamond { get; set; }

    /// <summary>
    /// 金币
    /// </summary>
    [DBColumn(Name = "coin", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger coin { get; set; }

    /// <summary>
    /// 关卡进度
    /// </summary>
    [DBColumn(Name = "gateLevel", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int gateLevel { get; set; }

    /// <summary>
    /// 最后天赋点获取关卡进度
    /// </summary>
    [DBColumn(Name = "skillpoint_gatelevel", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int skillpoint_gatelevel { get; set; }

    /// <summary>
    /// 层进度
    /// </summary>
    [DBColumn(Name = "minutiaLevel", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int minutiaLevel { get; set; }

    /// <summary>
    /// 上次退出游戏时间
    /// </summary>
    [DBColumn(Name = "lastQuitTime", ColumnType = DBColumn_Type_Enum.E_String)]
    public string lastQuitTime { get; set; }

    /// <summary>
    /// 是否第一次登陆
    /// </summary>
    [DBColumn(Name = "isFirst", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int isFirst { get; set; }

    /// <summary>
    /// 游戏指引标志（0到12阶段）
    /// </summary>
    [DBColumn(Name = "gametutorial", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int gametutorial { get; set; }

    /// <summary>
    /// 用户名
    /// </summary>
    [DBColumn(Name = "username", ColumnType = DBColumn_Type_Enum.E_String)]
    public string username { get; set; }

    /// <summary>
    /// 用户头像
    /// </summary>
    [DBColumn(Name = "head", ColumnType = DBColumn_Type_Enum.E_String)]
    public string head { get; set; }

    /// <summary>
    /// 用户天赋点
    /// </summary>
    [DBColumn(Name = "skillpoint", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int skillpoint { get; set; }

    /// <summary>
    /// 雅尔兹权杖的点数
    /// </summary>
    [DBColumn(Name = "artifact", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int artifact { get; set; }

    /// <summary>
    /// 雅尔兹使用次数
    /// </summary>
    [DBColumn(Name = "artifactreusecount", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int artifactreusecount { get; set; }

    /// <summary>
    /// 当前武器ID
    /// </summary>
    [DBColumn(Name = "curweaponid", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int curweaponid { get; set; }

    /// <summary>
    /// 当前翅膀ID
    /// </summary>
    [DBColumn(Name = "curwingid", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int curwingid { get; set; }

    /// <summary>
    /// 当前肩膀ID
    /// </summary>
    [DBColumn(Name = "curshoulderid", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int curshoulderid { get; set; }

    /// <summary>
    /// 当前装甲ID
    /// </summary>
    [DBColumn(Name = "curarmorid", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int curarmorid { get; set; }

    /// <summary>
    /// 当前光ID
    /// </summary>
    [DBColumn(Name = "curlightid", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int curlightid { get; set; }

    /// <summary>
    /// 抗锯齿 用于图形设置
    /// </summary>
    [DBColumn(Name = "antialiasing", ColumnType = DBColumn_Type_Enum.E_Bool)]
    public bool antialiasing { get; set; }

    /// <summary> 
    /// 阴影 用于图形设置
    /// </summary>
    [DBColumn(Name = "shadow", ColumnType = DBColumn_Type_Enum.E_Bool)]
    public bool shadow { get; set; }

    /// <summary>
    /// 音乐 用于声音设置
    /// </summary>
    [DBColumn(Name = "music", ColumnType = DBColumn_Type_Enum.E_Bool)]
    public bool music { get; set; }

    /// <summary>
    /// 音效 用于声音设置
    /// </summary>
    [DBColumn(Name = "sound", ColumnType = DBColumn_Type_Enum.E_Bool)]
    public bool sound { get; set; }

    /// <summary>
    /// 语言 用于声音设置
    /// </summary>
    [DBColumn(Name = "language", ColumnType = DBColumn_Type_Enum.E_String)]
    public string language { get; set; }

    /// <summary>
    /// 登陆次数 暂时有登陆次数来判定 是否领取过登陆奖励
    /// </summary>
    [DBColumn(Name = "day", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int day { get; set; }

    /// <summary>
    /// 英雄配置
    /// </summary>
    [DBColumn(Name = "heroconfig", ColumnType = DBColumn_Type_Enum.E_String)]
    public string heroconfig { get; set; }
}
