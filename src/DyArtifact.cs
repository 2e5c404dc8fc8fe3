using DB;

/// <summary>
/// 雅尔兹权杖动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_artifact", TableType = DB_Type_Enum.E_Dynamic)]
public class DyArtifact
{
    /// <summary>
    /// Row of the dy_artifact table; st_id links it to the matching st_artifact row, and level is
    /// its upgrade level.
    /// </summary>
    public DyArtifact() { }

    /// <summary>
    /// 雅尔兹权杖ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 雅尔兹权杖静态表ID
    /// </summary>
    [DBColumn(Name = "st_id", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int st_id { get; set; }

    /// <summary>
    /// 强化等级
    /// </summary>
    [DBColumn(Name = "level", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int level { get; set; }

    /// <summary>
    /// 解锁要点 1，2，3
    /// </summary>
    [DBColumn(Name = "unlockpoint", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int unlockpoint { get; set; }
}
