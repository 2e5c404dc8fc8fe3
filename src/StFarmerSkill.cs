using DB;

/// <summary>
/// st_farmerskill
/// </summary>
[DBTableAttribute(Name = "st_farmerskill", TableType = DB_Type_Enum.E_Static)]
public class StFarmerSkill
{
    /// <summary>
    /// Static row of the st_farmerskill table: a skill of the farmer st_id, unlocked at a hero level.
    /// </summary>
    public StFarmerSkill() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// Farmer ID
    /// </summary>
    [DBColumn(Name = "st_id", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int st_id { get; set; }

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
    /// Hero level that unlocks it
    /// </summary>
    [DBColumn(Name = "unlocklevel", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int unlocklevel { get; set; }
}
