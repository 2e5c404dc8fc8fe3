using DB;

/// <summary>
/// upgrade_data
/// </summary>
[DBTableAttribute(Name = "upgrade_data", TableType = DB_Type_Enum.E_Static)]
public class UpgradeData
{
    /// <summary>
    /// Static row of the upgrade_data table: id is the gate level.
    /// </summary>
    public UpgradeData() { }

    /// <summary>
    /// Gate level
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// Zombie HP
    /// </summary>
    [DBColumn(Name = "zombieHp", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger zombieHp { get; set; }

    /// <summary>
    /// Boss HP
    /// </summary>
    [DBColumn(Name = "bossHp", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger bossHp { get; set; }

    /// <summary>
    /// Coin a zombie drops
    /// </summary>
    [DBColumn(Name = "zombieCoin", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger zombieCoin { get; set; }
}
