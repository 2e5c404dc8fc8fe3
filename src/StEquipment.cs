using DB;

/// <summary>
/// st_equipment
/// </summary>
[DBTableAttribute(Name = "st_equipment", TableType = DB_Type_Enum.E_Static)]
public class StEquipment
{
    /// <summary>
    /// Static row of the st_equipment table. type: 1 weapon, 2 wing, 3 shoulder, 4 armor, 5 light;
    /// buff is an UpdateEquip_Enum value; the value at level L is basicvalue + (L-1) * increasevalue.
    /// </summary>
    public StEquipment() { }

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
    /// Description, a format string for the value
    /// </summary>
    [DBColumn(Name = "desc", ColumnType = DBColumn_Type_Enum.E_String)]
    public string desc { get; set; }

    /// <summary>
    /// Equipment type
    /// </summary>
    [DBColumn(Name = "type", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int type { get; set; }

    /// <summary>
    /// Buff type
    /// </summary>
    [DBColumn(Name = "buff", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int buff { get; set; }

    /// <summary>
    /// Value at level 1
    /// </summary>
    [DBColumn(Name = "basicvalue", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float basicvalue { get; set; }

    /// <summary>
    /// Value added per level
    /// </summary>
    [DBColumn(Name = "increasevalue", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float increasevalue { get; set; }

    /// <summary>
    /// Model index when worn
    /// </summary>
    [DBColumn(Name = "wearIndex", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int wearIndex { get; set; }
}
