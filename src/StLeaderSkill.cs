using DB;

/// <summary>
/// st_leaderskill
/// </summary>
[DBTableAttribute(Name = "st_leaderskill", TableType = DB_Type_Enum.E_Static)]
public class StLeaderSkill
{
    /// <summary>
    /// Static row of the st_leaderskill table: id 1 is the leader's click attack, 2 to 7 the skills it unlocks.
    /// </summary>
    public StLeaderSkill() { }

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
    /// Effect text, a format string
    /// </summary>
    [DBColumn(Name = "effect", ColumnType = DBColumn_Type_Enum.E_String)]
    public string effect { get; set; }

    /// <summary>
    /// Cool-down in seconds
    /// </summary>
    [DBColumn(Name = "cd", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float cd { get; set; }

    /// <summary>
    /// Duration in seconds, 0 for none
    /// </summary>
    [DBColumn(Name = "lefttime", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float lefttime { get; set; }

    /// <summary>
    /// Highest level
    /// </summary>
    [DBColumn(Name = "maxlevel", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int maxlevel { get; set; }

    /// <summary>
    /// Level of hero unlockheroid that unlocks it
    /// </summary>
    [DBColumn(Name = "unlocklevel", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int unlocklevel { get; set; }

    /// <summary>
    /// Hero that unlocks it
    /// </summary>
    [DBColumn(Name = "unlockheroid", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int unlockheroid { get; set; }
}
