using DB;

/// <summary>
/// 燃料动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_can", TableType = DB_Type_Enum.E_Dynamic)]
public class DyCan
{
    /// <summary>
    /// Row of the dy_can table; st_id links it to the matching st_can row, and num is the count
    /// held.
    /// </summary>
    public DyCan() { }

    /// <summary>
    /// 燃料ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 燃料静态表ID
    /// </summary>
    [DBColumn(Name = "st_id", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int st_id { get; set; }

    /// <summary>
    /// 等级
    /// </summary>
    [DBColumn(Name = "level", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int level { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    [DBColumn(Name = "num", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int num { get; set; }
}
