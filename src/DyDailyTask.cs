using DB;

/// <summary>
/// 每日任务动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_dailytask", TableType = DB_Type_Enum.E_Dynamic)]
public class DyDailyTask
{
    /// <summary>
    /// Row of the dy_dailytask table; progress is compared against the target in st_dailytask with
    /// the same id.
    /// </summary>
    public DyDailyTask() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 进度
    /// </summary>
    [DBColumn(Name = "progress", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int progress { get; set; }
}
