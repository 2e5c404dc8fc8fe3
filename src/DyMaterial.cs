using DB;

/// <summary>
/// 碎片动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_material", TableType = DB_Type_Enum.E_Dynamic)]
public class DyMaterial
{
    /// <summary>
    /// Row of the dy_material table for fragments; num is the amount held of the fragment named by
    /// st_id.
    /// </summary>
    public DyMaterial() { }

    /// <summary>
    /// 碎片ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 碎片静态表ID
    /// </summary>
    [DBColumn(Name = "st_id", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int st_id { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    [DBColumn(Name = "num", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int num { get; set; }
}
