/*
 * Maps the dy_canmaker table, marked E_Dynamic, onto a class with one property per column, and id
 * is the primary key. Each DBColumn attribute gives the column name and its stored type. The four
 * quality columns are floats with no further description, refreshtime is an int, and
 * userefreshtime is kept as a string rather than a date type.
 */
using DB;

/// <summary>
/// 燃料生产机动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_canmaker", TableType = DB_Type_Enum.E_Dynamic)]
public class DyCanMaker
{
    public DyCanMaker() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    [DBColumn(Name = "quality1", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float quality1 { get; set; }
    [DBColumn(Name = "quality2", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float quality2 { get; set; }
    [DBColumn(Name = "quality3", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float quality3 { get; set; }
    [DBColumn(Name = "quality4", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float quality4 { get; set; }
    /// <summary>
    /// 刷新时间 单位：分
    /// </summary>
    [DBColumn(Name = "refreshtime", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int refreshtime { get; set; }

    /// <summary>
    /// 燃料刷新有效期
    /// </summary>
    [DBColumn(Name = "userefreshtime", ColumnType = DBColumn_Type_Enum.E_String)]
    public string userefreshtime { get; set; }
}
