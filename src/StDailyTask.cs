using DB;

/// <summary>
/// 每日任务静态信息表 干P_CLASS_NAME静态类
/// </summary>
[DBTableAttribute(Name = "st_dailytask", TableType = DB_Type_Enum.E_Static)]
public class StDailyTask
{
    /// <summary>
    /// Static row of the st_dailytask table. progress is the target that dy_dailytask.progress
    /// counts toward, and point is the reward.
    /// </summary>
    public StDailyTask() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 任务内容
    /// </summary>
    [DBColumn(Name = "desc", ColumnType = DBColumn_Type_Enum.E_String)]
    public string desc { get; set; }

    /// <summary>
    /// 任务目标
    /// </summary>
    [DBColumn(Name = "progress", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int progress { get; set; }

    /// <summary>
    /// 任务奖励
    /// </summary>
    [DBColumn(Name = "point", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int point { get; set; }
}
