using DB;

/// <summary>
/// 领袖技能动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_leaderskill", TableType = DB_Type_Enum.E_Dynamic)]
public class DyLeaderSkill
{
    /// <summary>
    /// Row of the dy_leaderskill table; usetime is the last use, stored as text, and cdrate is the
    /// cooldown reduction ratio.
    /// </summary>
    public DyLeaderSkill() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 等级
    /// </summary>
    [DBColumn(Name = "level", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int level { get; set; }

    /// <summary>
    /// 上次使用时间
    /// </summary>
    [DBColumn(Name = "usetime", ColumnType = DBColumn_Type_Enum.E_String)]
    public string usetime { get; set; }

    /// <summary>
    /// 是否处于CD中
    /// </summary>
    [DBColumn(Name = "cd", ColumnType = DBColumn_Type_Enum.E_Bool)]
    public bool cd { get; set; }

    /// <summary>
    /// CD缩短比例
    /// </summary>
    [DBColumn(Name = "cdrate", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float cdrate { get; set; }
}
