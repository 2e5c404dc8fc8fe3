using DB;

/// <summary>
/// 成就系统表 干P_CLASS_NAME成就库类
/// </summary>
[DBTableAttribute(Name = "dy_achievement", TableType = DB_Type_Enum.E_Dynamic)]
public class DyAchievement
{
    /// <summary>
    /// Row of the dy_achievement table, keyed by id; progress is a BigInteger so it can pass the
    /// int range.
    /// </summary>
    public DyAchievement() { }

    /// <summary>
    /// 成就id
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 成就进度
    /// </summary>
    [DBColumn(Name = "progress", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger progress { get; set; }

    /// <summary>
    /// 成就阶段
    /// </summary>
    [DBColumn(Name = "level", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int level { get; set; }
}
