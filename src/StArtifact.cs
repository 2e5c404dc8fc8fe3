using DB;

/// <summary>
/// 雅尔兹权杖静态信息表 干P_CLASS_NAME静态类
/// </summary>
[DBTableAttribute(Name = "st_artifact", TableType = DB_Type_Enum.E_Static)]
public class StArtifact
{
    /// <summary>
    /// Static row of the st_artifact table. It holds base and increase values for two formulas, and
    /// artifactpoints is stored as text that holds an array.
    /// </summary>
    public StArtifact() { }

    /// <summary>
    /// ID
    /// </summary>
    [DBColumn(Name = "id", ColumnType = DBColumn_Type_Enum.E_Int, PrimaryKey = true)]
    public int id { get; set; }

    /// <summary>
    /// 权杖名字
    /// </summary>
    [DBColumn(Name = "name", ColumnType = DBColumn_Type_Enum.E_String)]
    public string name { get; set; }

    /// <summary>
    /// 权杖buff类型
    /// </summary>
    [DBColumn(Name = "buff", ColumnType = DBColumn_Type_Enum.E_Int)]
    public int buff { get; set; }

    /// <summary>
    /// 描述说明
    /// </summary>
    [DBColumn(Name = "desc", ColumnType = DBColumn_Type_Enum.E_String)]
    public string desc { get; set; }

    /// <summary>
    /// 实际值计算公式 基础值1
    /// </summary>
    [DBColumn(Name = "basicvalue1", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float basicvalue1 { get; set; }

    /// <summary>
    /// 实际值计算公式 增值1
    /// </summary>
    [DBColumn(Name = "increasevalue1", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float increasevalue1 { get; set; }

    /// <summary>
    /// 实际值计算公式 基础值2
    /// </summary>
    [DBColumn(Name = "basicvalue2", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float basicvalue2 { get; set; }

    /// <summary>
    /// 实际值计算公式 增值2
    /// </summary>
    [DBColumn(Name = "increasevalue2", ColumnType = DBColumn_Type_Enum.E_Float)]
    public float increasevalue2 { get; set; }

    /// <summary>
    /// 特效
    /// </summary>
    [DBColumn(Name = "effect", ColumnType = DBColumn_Type_Enum.E_String)]
    public string effect { get; set; }

    /// <summary>
    /// 兑换雅尔兹点数 数组
    /// </summary>
    [DBColumn(Name = "artifactpoints", ColumnType = DBColumn_Type_Enum.E_String)]
    public string artifactpoints { get; set; }
}
