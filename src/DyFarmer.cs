using DB;

/// <summary>
/// 老农招募动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_farmer", TableType = DB_Type_Enum.E_Dynamic)]
public class DyFarmer
{
    /// <summary>
    /// Row of the dy_farmer table; st_id links it to static data, with a hire level and a count.
    /// </summary>
    public DyFarmer() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 静态表ID
    /// </summary>
    [DBColumn(Name = "st_id", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int st_id { get; set; }

    /// <summary>
    /// 招募等级
    /// </summary>
    [DBColumn(Name = "level", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int level { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    [DBColumn(Name = "count", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int count { get; set; }
}
