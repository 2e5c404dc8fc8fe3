using DB;

/// <summary>
/// st_skilltree
/// </summary>
[DBTableAttribute(Name = "st_skilltree", TableType = DB_Type_Enum.E_Static)]
public class StSkillTree
{
    /// <summary>
    /// Static row of the st_skilltree table: type is the tree column, pre_id the skill needed first (0 for none),
    /// skillpoint the price and data the effect value.
    /// </summary>
    public StSkillTree() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// Name
    /// </summary>
    [DBColumn(Name = "name", ColumnType = DBColumn_Type_Enum.E_String)]
    public string name { get; set; }

    /// <summary>
    /// Description
    /// </summary>
    [DBColumn(Name = "desc", ColumnType = DBColumn_Type_Enum.E_String)]
    public string desc { get; set; }

    /// <summary>
    /// Tree column
    /// </summary>
    [DBColumn(Name = "type", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int type { get; set; }

    /// <summary>
    /// Skill needed first, 0 for none
    /// </summary>
    [DBColumn(Name = "pre_id", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int pre_id { get; set; }

    /// <summary>
    /// Price in skill points
    /// </summary>
    [DBColumn(Name = "skillpoint", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int skillpoint { get; set; }

    /// <summary>
    /// Effect value
    /// </summary>
    [DBColumn(Name = "data", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float data { get; set; }
}
