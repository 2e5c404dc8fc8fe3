/*
 * Maps the gift_db table, marked E_Dynamic, to an id primary key and a getDate column held as a
 * plain string.
 */
using DB;

///<summary>
/// 礼包数据库类
///</summary>
[DBTableAttribute(Name = "gift_db", TableType = DB_Type_Enum.E_Dynamic)]
public class GiftDB
{
    public GiftDB() { }

    /// <summary>
    /// 礼包ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 领取日期
    /// </summary>
    [DBColumn(Name = "getDate", ColumnType = DBColumn_Type_Enum.E_String)]
    public string getDate { get; set; }
}
