using DB;

/// <summary>
/// 随机技能树动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_skilltree", TableType = DB_Type_Enum.E_Dynamic)]
public class DySkillTree
{
    /// <summary>
    /// Row of the dy_skilltree table, mapping an id to its static skill id.
    /// </summary>
    public DySkillTree() { }

    /// <summary>
    /// 技能ID 技能表中或者静态表中的id
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 技能静态表Id 技能表中或者静态表中的id
    /// </summary>
    [DBColumn(Name = "st_id", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int st_id { get; set; }
}
