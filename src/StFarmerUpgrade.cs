using DB;

/// <summary>
/// st_farmerupgrade
/// </summary>
[DBTableAttribute(Name = "st_farmerupgrade", TableType = DB_Type_Enum.E_Static)]
public class StFarmerUpgrade
{
    /// <summary>
    /// Static row of the st_farmerupgrade table; id is the hero level and N in heroN is the hero's quality.
    /// heroNcoin is the price of the next level, heroNdps the dps at this level, heroN_10Level the
    /// total price of levels 1 to id.
    /// </summary>
    public StFarmerUpgrade() { }

    /// <summary>
    /// Hero level
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// Price of the next level, quality 1
    /// </summary>
    [DBColumn(Name = "hero1coin", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero1coin { get; set; }

    /// <summary>
    /// Dps, quality 1
    /// </summary>
    [DBColumn(Name = "hero1dps", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero1dps { get; set; }

    /// <summary>
    /// Total price up to this level, quality 1
    /// </summary>
    [DBColumn(Name = "hero1_10Level", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero1_10Level { get; set; }

    /// <summary>
    /// Price of the next level, quality 2
    /// </summary>
    [DBColumn(Name = "hero2coin", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero2coin { get; set; }

    /// <summary>
    /// Dps, quality 2
    /// </summary>
    [DBColumn(Name = "hero2dps", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero2dps { get; set; }

    /// <summary>
    /// Total price up to this level, quality 2
    /// </summary>
    [DBColumn(Name = "hero2_10Level", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero2_10Level { get; set; }

    /// <summary>
    /// Price of the next level, quality 3
    /// </summary>
    [DBColumn(Name = "hero3coin", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero3coin { get; set; }

    /// <summary>
    /// Dps, quality 3
    /// </summary>
    [DBColumn(Name = "hero3dps", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero3dps { get; set; }

    /// <summary>
    /// Total price up to this level, quality 3
    /// </summary>
    [DBColumn(Name = "hero3_10Level", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero3_10Level { get; set; }

    /// <summary>
    /// Price of the next level, quality 4
    /// </summary>
    [DBColumn(Name = "hero4coin", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero4coin { get; set; }

    /// <summary>
    /// Dps, quality 4
    /// </summary>
    [DBColumn(Name = "hero4dps", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero4dps { get; set; }

    /// <summary>
    /// Total price up to this level, quality 4
    /// </summary>
    [DBColumn(Name = "hero4_10Level", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger hero4_10Level { get; set; }
}
