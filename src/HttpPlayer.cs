/*
 * Carries one player's data in the http_player table, marked E_Dynamic, with id as the primary key
 * and each tagged property as a column. The constructor gives every column property except id a
 * starting value. CoverOther overwrites those same properties from another instance. Three plain
 * public fields sit beside the columns without DBColumn attributes, and neither method touches
 * them.
 */
using DB;

/// <summary>
/// 用来与服务器交互的玩家数据对象 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "http_player", TableType = DB_Type_Enum.E_Dynamic)]
public class HttpPlayer
{
    /// <summary>
    /// rankLv, srankLv and point carry no DBColumn attribute, unlike the properties below. Nothing
    /// in this class sets or copies them, so on a new instance they hold 0.
    /// </summary>
    public int rankLv;
    public int srankLv;
    public int point;

    /// <summary>
    /// id is not assigned here and stays 0. Every other column property gets a non-null starting
    /// value: most text fields are empty and most int counters are 0.
    /// </summary>
    public HttpPlayer()
    {
        artifactLv = string.Empty;
        artifactPoint = 0;
        cengLevel = 0;
        crit = 0;
        diamonds = 0;
        equipment = "-1,-1,-1,-1";
        equipmentLv = string.Empty;
        // gateLevel starts at 1, not 0 like the other int counters.
        gateLevel = 1;
        // gold is a BigInteger built from the text "0" with 10 as the second argument, giving
        // zero.
        gold = new BigInteger("0", 10);
        heroDps = "0";
        heroLevel = string.Empty;
        leadDps = "23.0";
        loginName = string.Empty;
        name = string.Empty;
        password = string.Empty;
        regenerationTimes = 0;
        systemTime = string.Empty;
        userId = 0;
    }
    /// <summary>
    /// 玩家ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 玩家loginName
    /// </summary>
    [DBColumn(Name = "loginname", ColumnType = DBColumn_Type_Enum.E_String)]
    public string loginName { get; set; }

    /// <summary>
    /// 玩家游戏名称
    /// </summary>
    [DBColumn(Name = "name", ColumnType = DBColumn_Type_Enum.E_String)]
    public string name { get; set; }

    /// <summary>
    /// 游戏密码
    /// </summary>
    [DBColumn(Name = "password", ColumnType = DBColumn_Type_Enum.E_String)]
    public string password { get; set; }

    /// <summary>
    /// 关卡进度
    /// </summary>
    [DBColumn(Name = "gateLevel", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int gateLevel { get; set; }

    /// <summary>
    /// 层进度
    /// </summary>
    [DBColumn(Name = "cengLevel", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int cengLevel { get; set; }

    /// <summary>
    /// 钻石数量
    /// </summary>
    [DBColumn(Name = "diamonds", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int diamonds { get; set; }

    /// <summary>
    /// 金币数量
    /// </summary>
    [DBColumn(Name = "gold", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger gold { get; set; }

    /// <summary>
    /// 玩家拥有的雅尔兹杖点数
    /// </summary>
    [DBColumn(Name = "artifactPoint", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int artifactPoint { get; set; }

    /// <summary>
    /// 英雄等级
    /// </summary>
    [DBColumn(Name = "heroLevel", ColumnType = DBColumn_Type_Enum.E_String)]
    public string heroLevel { get; set; }

    /// <summary>
    /// 英雄装备
    /// </summary>
    [DBColumn(Name = "equipment", ColumnType = DBColumn_Type_Enum.E_String)]
    public string equipment { get; set; }

    /// <summary>
    /// 装备等级
    /// </summary>
    [DBColumn(Name = "equipmentLv", ColumnType = DBColumn_Type_Enum.E_String)]
    public string equipmentLv { get; set; }

    /// <summary>
    /// 英雄dps
    /// </summary>
    [DBColumn(Name = "heroDps", ColumnType = DBColumn_Type_Enum.E_String)]
    public string heroDps { get; set; }

    /// <summary>
    /// 领袖dps
    /// </summary>
    [DBColumn(Name = "leadDps", ColumnType = DBColumn_Type_Enum.E_String)]
    public string leadDps { get; set; }

    /// <summary>
    /// 暴击倍率
    /// </summary>
    [DBColumn(Name = "crit", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int crit { get; set; }

    /// <summary>
    /// 再生伊甸园次数
    /// </summary>
    [DBColumn(Name = "regenerationTimes", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int regenerationTimes { get; set; }

    /// <summary>
    /// 雅尔兹杖等级
    /// </summary>
    [DBColumn(Name = "artifactLv", ColumnType = DBColumn_Type_Enum.E_String)]
    public string artifactLv { get; set; }

    /// <summary>
    /// 系统时间
    /// </summary>
    [DBColumn(Name = "systemTime", ColumnType = DBColumn_Type_Enum.E_String)]
    public string systemTime { get; set; }

    /// <summary>
    /// 玩家userID
    /// </summary>
    [DBColumn(Name = "userId", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int userId { get; set; }

    /// <summary>
    /// Copies every column property except id from other, so this object keeps its own primary key.
    /// rankLv, srankLv and point are also left unchanged. other must not be null, since each of its
    /// properties is read.
    /// </summary>
    public void CoverOther(HttpPlayer other)
    {
		this.artifactLv = other.artifactLv;
		this.artifactPoint = other.artifactPoint;
		this.cengLevel = other.cengLevel;
		this.crit = other.crit;
		this.diamonds = other.diamonds;
		this.equipment = other.equipment;
		this.equipmentLv = other.equipmentLv;
		this.gateLevel = other.gateLevel;
		this.gold = other.gold;
		this.heroDps = other.heroDps;
		this.heroLevel = other.heroLevel;
		this.leadDps = other.leadDps;
		this.loginName = other.loginName;
		this.name = other.name;
		this.password = other.password;
		this.regenerationTimes = other.regenerationTimes;
		this.systemTime = other.systemTime;
		this.userId = other.userId;
    }
}
