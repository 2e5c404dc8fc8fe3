using DB;

/// <summary>
/// upgradeskill_data
/// </summary>
[DBTableAttribute(Name = "upgradeskill_data", TableType = DB_Type_Enum.E_Static)]
public class UpgradeSkillData
{
    /// <summary>
    /// Static row of the upgradeskill_data table: id is the leader's click skill level.
    /// </summary>
    public UpgradeSkillData() { }

    /// <summary>
    /// Skill level
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// Price of the next level
    /// </summary>
    [DBColumn(Name = "skill1coin", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger skill1coin { get; set; }

    /// <summary>
    /// Click damage added by the next level
    /// </summary>
    [DBColumn(Name = "skill1value", ColumnType = DBColumn_Type_Enum.E_BigInteger)]
    public BigInteger skill1value { get; set; }
}
