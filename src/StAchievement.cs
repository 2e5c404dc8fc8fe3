/*
 * Maps the st_achievement table, marked E_Static, to rows keyed by id. target and reward are
 * single string columns, so per-stage values arrive as one delimited string that the reading code
 * has to split.
 */
using DB;

/// <summary>
/// 成就系统静态表 干P_CLASS_NAME静态类
/// </summary>
[DBTableAttribute(Name = "st_achievement", TableType = DB_Type_Enum.E_Static)]
public class StAchievement
{
    public StAchievement() { }

    /// <summary>
    /// 成就id
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 成就名称
    /// </summary>
    [DBColumn(Name = "desc", ColumnType = DBColumn_Type_Enum.E_String)]
    public string desc { get; set; }

    /// <summary>
    /// 成就不同阶段的目标，数组，如：10|20|40|80
    /// </summary>
    [DBColumn(Name = "target", ColumnType = DBColumn_Type_Enum.E_String)]
    public string target { get; set; }

    /// <summary>
    /// 成就奖励，数组
    /// </summary>
    [DBColumn(Name = "reward", ColumnType = DBColumn_Type_Enum.E_String)]
    public string reward { get; set; }
}
