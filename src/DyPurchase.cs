using DB;

/// <summary>
/// 钻石充值动态信息表 干P_CLASS_NAME动态类
/// </summary>
[DBTableAttribute(Name = "dy_purchase", TableType = DB_Type_Enum.E_Dynamic)]
public class DyPurchase
{
    /// <summary>
    /// Row of the dy_purchase table; purchasetime is stored as text, so no date format is enforced
    /// here.
    /// </summary>
    public DyPurchase() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 静态表ID
    /// </summary>
    [DBColumn(Name = "st_id", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int st_id { get; set; }

    /// <summary>
    /// 购买日期
    /// </summary>
    [DBColumn(Name = "purchasetime", ColumnType = DBColumn_Type_Enum.E_String)]
    public string purchasetime { get; set; }
}
