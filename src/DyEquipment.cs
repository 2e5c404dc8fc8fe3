using DB;

/// <summary>
/// 装备动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_equipment", TableType = DB_Type_Enum.E_Dynamic)]
public class DyEquipment
{
    /// <summary>
    /// Row of the dy_equipment table; st_id links it to static equipment data, and isequiped marks
    /// whether the piece is worn.
    /// </summary>
    public DyEquipment() { }

    /// <summary>
    /// 装备ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 装备静态表ID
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
    [DBColumn(Name = "count", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int count { get; set; }

    /// <summary>
    /// 是否装备上
    /// </summary>
    [DBColumn(Name = "isequiped", ColumnType = DBColumn_Type_Enum.E_Bool)]
    public bool isequiped { get; set; }
}
