/*
 * Maps the dy_dailytaskreward table, marked E_Dynamic, to one row per id with a bool gained column
 * and a gaintime column. gaintime is stored as a string, so any time value must be formatted and
 * parsed by the code using it.
 */
using DB;

/// <summary>
/// 每日任务奖励动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_dailytaskreward", TableType = DB_Type_Enum.E_Dynamic)]
public class DyDailyTaskReward
{
    public DyDailyTaskReward() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 是否已发放
    /// </summary>
    [DBColumn(Name = "gained", ColumnType = DBColumn_Type_Enum.E_Bool)]
    public bool gained { get; set; }

    /// <summary>
    /// 发放时间
    /// </summary>
    [DBColumn(Name = "gaintime", ColumnType = DBColumn_Type_Enum.E_String)]
    public string gaintime { get; set; }
}
