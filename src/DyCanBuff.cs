using DB;

/// <summary>
/// 燃料加持动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_canbuff", TableType = DB_Type_Enum.E_Dynamic)]
public class DyCanBuff
{
    /// <summary>
    /// Row of the dy_canbuff table; type 1 marks a normal buff and 2 a production buff. usetime is
    /// kept as text.
    /// </summary>
    public DyCanBuff() { }

    /// <summary>
    /// 加持类型，与CanUsePopup中 (st_id - 2) / 4 的值一致
    /// </summary>
    public enum Type
    {
        ClickAttack,
        ClickHeroAttack,
        PickUpCoin,
        SubZombieHP,
        Critical,
        SkillLifeTime,
        ClickAttackEnhanceValue,
        PickUpCoinEnhanceValue,
        AllAttackValue
    }

    /// <summary>
    /// 加持ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 加持静态表ID
    /// </summary>
    [DBColumn(Name = "st_id", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int st_id { get; set; }

    /// <summary>
    /// 加持类型 1:普通加持 2:生产加持
    /// </summary>
    [DBColumn(Name = "type", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int type { get; set; }

    /// <summary>
    /// 当前加持有效期
    /// </summary>
    [DBColumn(Name = "usetime", ColumnType = DBColumn_Type_Enum.E_String)]
    public string usetime { get; set; }
}
