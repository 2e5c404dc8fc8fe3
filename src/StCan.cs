using DB;

/// <summary>
/// 燃料静态信息表 干P_CLASS_NAME静态类
/// </summary>
[DBTableAttribute(Name = "st_can", TableType = DB_Type_Enum.E_Static)]
public class StCan
{
    /// <summary>
    /// Static row of the st_can table. name is matched to a method on the equipment controller, so
    /// renaming it breaks that link. lefttime holds a craftable count, not a time.
    /// </summary>
    public StCan() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 名称 最终对应parentEquipController相应方法
    /// </summary>
    [DBColumn(Name = "name", ColumnType = DBColumn_Type_Enum.E_String)]
    public string name { get; set; }

    /// <summary>
    /// 用途效果说明
    /// </summary>
    [DBColumn(Name = "desc", ColumnType = DBColumn_Type_Enum.E_String)]
    public string desc { get; set; }

    /// <summary>
    /// 可制作数量
    /// </summary>
    [DBColumn(Name = "lefttime", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int lefttime { get; set; }

    /// <summary>
    /// 制作消耗材料
    /// </summary>
    [DBColumn(Name = "materials", ColumnType = DBColumn_Type_Enum.E_String)]
    public string materials { get; set; }

    /// <summary>
    /// 功能数值
    /// </summary>
    [DBColumn(Name = "value", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float value { get; set; }
}
