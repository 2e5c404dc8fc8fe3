using DB;

/// <summary>
/// 统一局内、局外任务信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_signtask", TableType = DB_Type_Enum.E_Dynamic)]
public class DySignTask
{
    /// <summary>
    /// Row of the dy_signtask table; signCount counts how many times it was claimed, and signTime
    /// is stored as text.
    /// </summary>
    public DySignTask() { }

    /// <summary>
    /// 局外id
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 任务类型
    /// </summary>
    [DBColumn(Name = "signType", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int signType { get; set; }

    /// <summary>
    /// 局外id
    /// </summary>
    [DBColumn(Name = "signId", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int signId { get; set; }

    /// <summary>
    /// 领取次数
    /// </summary>
    [DBColumn(Name = "signCount", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int signCount { get; set; }

    /// <summary>
    /// 签到时间
    /// </summary>
    [DBColumn(Name = "signTime", ColumnType = DBColumn_Type_Enum.E_String)]
    public string signTime { get; set; }
}
