using DB;

/// <summary>
/// st_farmer
/// </summary>
[DBTableAttribute(Name = "st_farmer", TableType = DB_Type_Enum.E_Static)]
public class StFarmer
{
    /// <summary>
    /// Static row of the st_farmer table: one hero. level is not a column: it caches the hero's dy_farmer level.
    /// </summary>
    public StFarmer() { }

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
    /// Attack type: "物理" (physical) or magic
    /// </summary>
    [DBColumn(Name = "type", ColumnType = DBColumn_Type_Enum.E_String)]
    public string type { get; set; }

    /// <summary>
    /// Quality 1 to 4, picks the heroN columns of st_farmerupgrade
    /// </summary>
    [DBColumn(Name = "quality", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int quality { get; set; }

    /// <summary>
    /// Current level, filled from dy_farmer at run time (a field, so it is no column)
    /// </summary>
    public int level;
}
