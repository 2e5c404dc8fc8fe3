using DB;

/// <summary>
/// st_material
/// </summary>
[DBTableAttribute(Name = "st_material", TableType = DB_Type_Enum.E_Static)]
public class StMaterial
{
    /// <summary>
    /// Static row of the st_material table.
    /// </summary>
    public StMaterial() { }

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
}
